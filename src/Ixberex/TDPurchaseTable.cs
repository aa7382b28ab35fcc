/*
 * Loads the purchase table into two stores kept in step: a dictionary for lookup by key and a list
 * in file row order for iteration. Parse clears both and refills them row by row, so a reload
 * replaces the earlier contents. GetData and dataList read whatever the last Parse left.
 */
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 内购商品表 purchase.txt，按 key（商店条目的 key）查找。
    /// </summary>
    public static class TDPurchaseTable
    {
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "purchase");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();

        static private readonly List<TDPurchase> m_DataList = new List<TDPurchase>();

        public static void Parse(byte[] fileData)
        {
            // Both stores are cleared together so that dataList and GetData describe the same rows
            // after a reload.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDPurchase.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                // Each row gets a fresh object. ReadRow fills only the columns present, so missing
                // ones keep their defaults: 0 for the numbers and null for the strings.
                TDPurchase tdData = new TDPurchase();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDPurchase"));
        }

        /// <summary>
        /// On a repeated key the first row wins, and later ones are logged and dropped.
        /// </summary>
        static private void OnAddRow(TDPurchase memberInstance)
        {
            string key = memberInstance.key;
            // A row without a Key column also lands here. It is logged with an empty key in the
            // message and left out of both stores, since it could never be looked up.
            if (key == null || m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDPurchaseTable Key already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static List<TDPurchase> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown key.
        /// </summary>
        public static TDPurchase GetData(string key)
        {
            if (key == null || !m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDPurchase", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
