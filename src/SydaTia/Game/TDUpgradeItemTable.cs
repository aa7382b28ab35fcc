/*
 * Loads the upgrade item table into an id-keyed cache and an ordered list and answers group
 * queries. Parse clears both stores, reads each row through TDUpgradeItem.ReadRow, and adds it
 * unless its id is already cached. GetUpgradeItemByGroup and the other accessors read the stores
 * as the last Parse left them. Reload simply runs Parse again.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDUpgradeItemTable
    {
        private static void CompleteRowAdd(TDUpgradeItem tdData)
        {
        }
        /// <summary>
        /// Builds a new list on every call, in table order; an unknown group gives an empty list,
        /// never null.
        /// </summary>
        public static List<TDUpgradeItem> GetUpgradeItemByGroup(int group)
        {
            List<TDUpgradeItem> items = new List<TDUpgradeItem>();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].group == group)
                {
                    items.Add(dataList[i]);
                }
            }
            return items;
        }
        /// <summary>
        /// Pairs Parse with the table name "upgrade_item".
        /// </summary>
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse , "upgrade_item");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDUpgradeItem> m_DataCache = new Dictionary<int , TDUpgradeItem>();

        static private readonly List<TDUpgradeItem> m_DataList = new List<TDUpgradeItem>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            // GetFieldIndex matches the header against the name-to-id map, and ReadRow then
            // switches on these ids.
            int[] filedIndex = dataR.GetFieldIndex(TDUpgradeItem.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDUpgradeItem tdData = new TDUpgradeItem();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}" , "TDUpgradeItem"));
        }

        static private void OnAddRow(TDUpgradeItem memberInstance)
        {
            int key = memberInstance.id;
            // The first row for an id wins; duplicates are logged and dropped from both stores,
            // which keeps count equal to dataList.Count.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDUpgradeItemTable Id already exists {0}" , key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        public static List<TDUpgradeItem> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown id.
        /// </summary>
        public static TDUpgradeItem GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDUpgradeItem", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
