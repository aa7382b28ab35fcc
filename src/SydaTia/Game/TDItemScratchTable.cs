/*
 * Loads the item_scratch table and exposes its rows both by id and as an ordered list. Parse,
 * registered under "item_scratch", clears both collections. It then reads each row and adds it
 * unless its id is already present, logging an error for repeats. dataList hands out the list
 * itself, which keeps rows in file order, and GetData does keyed lookup, returning null for
 * unknown ids.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDItemScratchTable
    {
        private static void CompleteRowAdd(TDItemScratch tdData)
        {
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "item_scratch");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDItemScratch> m_DataCache = new Dictionary<int, TDItemScratch>();

        static private readonly List<TDItemScratch> m_DataList = new List<TDItemScratch>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDItemScratch.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDItemScratch tdData = new TDItemScratch();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDItemScratch"));
        }

        static private void OnAddRow(TDItemScratch memberInstance)
        {
            // The first row with an id wins; a duplicate stays out of both dataList and the cache.
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDItemScratchTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static List<TDItemScratch> dataList
        {
            // Returns the live List, not a copy: a caller that adds or removes entries changes the
            // table, and a later Parse clears this same list in place.
            get
            {
                return m_DataList;
            }
        }

        public static TDItemScratch GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDItemScratch", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
