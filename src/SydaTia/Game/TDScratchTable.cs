using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDScratchTable
    {
        private static void CompleteRowAdd(TDScratch tdData)
        {
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "scratch");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDScratch> m_DataCache = new Dictionary<int, TDScratch>();

        static private readonly List<TDScratch> m_DataList = new List<TDScratch>();

        /// <summary>
        /// Clears both stores and refills them from fileData.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDScratch.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDScratch tdData = new TDScratch();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDScratch"));
        }

        /// <summary>
        /// On a repeated id the first row wins, and later ones are logged and dropped.
        /// </summary>
        static private void OnAddRow(TDScratch memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDScratchTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown id.
        /// </summary>
        public static TDScratch GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDScratch", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
