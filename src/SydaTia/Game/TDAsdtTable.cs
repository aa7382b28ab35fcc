/*
 * Loads the asdt table from raw file bytes and serves its rows by id. The metadata object ties
 * Parse to the table name "asdt". Each Parse call empties the cache and the list, then reads every
 * row. It keeps the first row for each id and logs an error for later duplicates. GetData looks
 * rows up and returns null with a warning when an id is absent.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDAsdtTable
    {
        private static void CompleteRowAdd(TDAsdt tdData)
        {
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "asdt");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// Id-to-row lookup used by GetData; m_DataList holds the same rows in file order.
        /// </summary>
        static private readonly Dictionary<int, TDAsdt> m_DataCache = new Dictionary<int, TDAsdt>();

        static private readonly List<TDAsdt> m_DataList = new List<TDAsdt>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDAsdt.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDAsdt tdData = new TDAsdt();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                // Reset and CompleteRowAdd run for every parsed row, even one that OnAddRow
                // dropped as a duplicate; both are empty here.
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDAsdt"));
        }

        static private void OnAddRow(TDAsdt memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDAsdtTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static TDAsdt GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDAsdt", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
