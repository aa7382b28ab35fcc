using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDWinningTableTable
    {
        private static void CompleteRowAdd(TDWinningTable tdData)
        {
        }

        /// <summary>
        /// A random row, or null when the table is empty.
        /// </summary>
        public static TDWinningTable GetRandomStrWin()
        {
            if (m_DataList.Count == 0)
            {
                return null;
            }
            return m_DataList[RandomHelper.Range(0, m_DataList.Count)];
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "winning_table");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDWinningTable> m_DataCache = new Dictionary<int, TDWinningTable>();

        static private readonly List<TDWinningTable> m_DataList = new List<TDWinningTable>();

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
            int[] filedIndex = dataR.GetFieldIndex(TDWinningTable.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDWinningTable tdData = new TDWinningTable();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDWinningTable"));
        }

        /// <summary>
        /// On a repeated id the first row wins, and later ones are logged and dropped.
        /// </summary>
        static private void OnAddRow(TDWinningTable memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDWinningTableTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}
