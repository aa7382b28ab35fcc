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
        /// Clears the store and refills it from fileData. On a repeated key the first row wins.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            Dictionary<string, int> headToCase = new Dictionary<string, int>(2);
            headToCase.Add("Key", 0);
            headToCase.Add("Value", 1);
            int[] filedIndex = dataR.GetFieldIndex(headToCase);

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                string key = null;
                string value = string.Empty;
                int filedCursor;
                while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
                {
                    switch (filedIndex[filedCursor])
                    {
                        case 0:
                            key = dataR.ReadString();
                            break;
                        case 1:
                            value = dataR.ReadString();
                            break;
                        default:
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(key) && !m_DataCache.ContainsKey(key))
                {
                    m_DataCache.Add(key, value);
                }
            }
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
