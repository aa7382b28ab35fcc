/*
 * Loads the flop table and draws card rewards from it by weight. Parse rebuilds the id cache, the
 * file-order list and the isHack split. SumRate gives the total weight a caller rolls against, and
 * CalcReward maps that roll back to a row id, which GetData then resolves to the row. Every row in
 * m_DataList, hack or not, counts towards the weight total.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDFlopTable
    {
        private static void CompleteRowAdd(TDFlop tdData)
        {
            // Called for each parsed row after OnAddRow, including a row dropped there as a
            // duplicate id, so these two lists can hold rows that m_DataList lacks.
            if (tdData.isHack)
            {
                dictHack.Add(tdData);
            }
            else
            {
                dictNormal.Add(tdData);
            }
        }

        public static readonly List<TDFlop> dictHack = new List<TDFlop>();
        public static readonly List<TDFlop> dictNormal = new List<TDFlop>();

        public static int SumRate()
        {
            int sum = 0;
            // Sums over m_DataList, so a row dropped as a duplicate id adds nothing.
            for (int i = 0; i < m_DataList.Count; i++)
            {
                sum += m_DataList[i].rate;
            }
            return sum;
        }

        /// <summary>
        /// Maps a roll in [0, SumRate()) to the id of the row it falls on, rows taken in table
        /// order: with rates 50, 30, 20 a roll of 60 gives the second row.
        /// </summary>
        public static int CalcReward(int roll)
        {
            // Running total: with rates 50, 30, 20 the bounds are 50, 80, 100, so a roll of 80
            // already passes the second row and returns the third.
            int sum = 0;
            for (int i = 0; i < m_DataList.Count; i++)
            {
                sum += m_DataList[i].rate;
                if (roll < sum)
                {
                    return m_DataList[i].id;
                }
            }
            // Reached when roll is at or above SumRate(), including when every rate is 0; the last
            // row's id is returned then, and an empty table throws here.
            return m_DataList[m_DataList.Count - 1].id;
        }

        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "flop");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDFlop> m_DataCache = new Dictionary<int, TDFlop>();

        static private readonly List<TDFlop> m_DataList = new List<TDFlop>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            dictHack.Clear();
            dictNormal.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDFlop.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDFlop tdData = new TDFlop();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}", "TDFlop"));
        }

        static private void OnAddRow(TDFlop memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDFlopTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static TDFlop GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDFlop", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
