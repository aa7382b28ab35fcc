using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 远程配置表 remote_config.txt：Key、Value 两列。There is no remote service: the shipped table
    /// holds the values.
    /// </summary>
    public static class TDRemoteConfigTable
    {
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "remote_config");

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
            Log.i(String.Format("Parse Success {0}", "TDRemoteConfig"));
        }

        /// <summary>
        /// defaultValue when the key is missing or its value is not an int.
        /// </summary>
        public static int QueryInt(string key, int defaultValue)
        {
            string value;
            int result;
            if (m_DataCache.TryGetValue(key, out value) && int.TryParse(value, out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
