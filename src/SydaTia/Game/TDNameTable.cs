/*
 * Loads the name table and serves its rows as a list. Parse, registered under "name", clears both
 * collections and reads each row. It keeps the first row for every id and logs repeats. There is
 * no GetData here; callers work from count and dataList, and GetRandomName just reads the name off
 * a row they picked.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDNameTable
    {
        private static void CompleteRowAdd(TDName tdData)
        {
        }

        /// <summary>
        /// Chooses nothing itself: the result is the given row's name, so any randomness lies in
        /// how the caller picks tdName. A null argument throws NullReferenceException.
        /// </summary>
        public static string GetRandomName(TDName tdName)
        {
            return tdName.name;
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "name");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDName> m_DataCache = new Dictionary<int, TDName>();

        static private readonly List<TDName> m_DataList = new List<TDName>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDName.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDName tdData = new TDName();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDName"));
        }

        static private void OnAddRow(TDName memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDNameTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        /// <summary>
        /// The live list in file order; count equals its length because rows enter both collections
        /// together.
        /// </summary>
        public static List<TDName> dataList
        {
            get
            {
                return m_DataList;
            }
        }
    }
}
