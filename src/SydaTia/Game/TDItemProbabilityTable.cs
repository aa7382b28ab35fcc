/*
 * Loads the item_probability table and serves its turntable slots by id. Parse, registered under
 * "item_probability", empties the cache and the list, reads every row and keeps the first row for
 * each id. count reports how many distinct ids loaded. GetData returns one slot, or null with a
 * logged warning.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDItemProbabilityTable
    {
        private static void CompleteRowAdd(TDItemProbability tdData)
        {
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "item_probability");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDItemProbability> m_DataCache = new Dictionary<int, TDItemProbability>();

        static private readonly List<TDItemProbability> m_DataList = new List<TDItemProbability>();

        public static void Parse(byte[] fileData)
        {
            // Clearing first makes a repeat Parse replace the table rather than add to it.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDItemProbability.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDItemProbability tdData = new TDItemProbability();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDItemProbability"));
        }

        static private void OnAddRow(TDItemProbability memberInstance)
        {
            int key = memberInstance.id;
            // A repeated id is logged and skipped, so GetData returns the first row that had that
            // id.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDItemProbabilityTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static int count
        {
            get
            {
                // Counts distinct ids, not file rows: a table with one duplicate id reports one
                // less than its row count. The ids themselves need not be contiguous.
                return m_DataCache.Count;
            }
        }

        public static TDItemProbability GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDItemProbability", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
