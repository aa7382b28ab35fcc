using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 多语言表 language.txt：Key、Value 两列。
    /// </summary>
    public static class TDLanguageTable
    {
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "language");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<string, string> m_DataCache = new Dictionary<string, string>();

        /// <summary>
        /// Clears the store and refills it from fileData.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            TDKeyValueTable.Parse(fileData, m_DataCache);
            Log.i(String.Format("Parse Success {0}", "TDLanguage"));
        }

        /// <summary>
        /// A missing key is logged and returned as the text itself.
        /// </summary>
        public static string Get(string key)
        {
            string value;
            if (key != null && m_DataCache.TryGetValue(key, out value))
            {
                return value;
            }
            Log.w(String.Format("Can't find key {0} in TDLanguage", key));
            return key;
        }

        public static string GetFormat(string key, params object[] args)
        {
            return string.Format(Get(key), args);
        }
    }
}
