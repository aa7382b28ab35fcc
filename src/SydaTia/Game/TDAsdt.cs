/*
 * Holds one parsed row of the asdt table and turns its two pipe-separated cash lists into
 * per-count bonuses. TDAsdtTable builds it with ReadRow and keys it by id. Callers then pass a
 * zero-based count to GetCashByCount or GetCatchCashByCount. Each call splits and parses the
 * stored string again, so no parsed values are kept.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the asdt table, keyed by play day: the cash bonus of the n-th scratch and of the
    /// n-th catch game of that day, as lists like "0.1|0.05|0".
    /// </summary>
    public class TDAsdt
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_ScratchCash;
        private string m_CatchCash;

        #endregion

        public float GetCashByCount(int count)
        {
            return GetCash(m_ScratchCash, count);
        }

        public float GetCatchCashByCount(int count)
        {
            return GetCash(m_CatchCash, count);
        }

        /// <summary>
        /// 0 past the end of the list.
        /// </summary>
        private static float GetCash(string cashList, int count)
        {
            if (string.IsNullOrEmpty(cashList))
            {
                return 0;
            }
            string[] cashs = cashList.Split('|');
            if (count >= cashs.Length)
            {
                return 0;
            }
            // Count is a zero-based index: for "0.1|0.05|0", count 0 gives 0.1, count 1 gives 0.05
            // and count 3 gives 0. Invariant culture keeps the dot as the decimal mark under any
            // device locale.
            return float.Parse(cashs[count], System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedCursor;
            // MoreFieldOnRow gives the next column position, or -1 at the end of the row. The
            // switch treats filedIndex at that position as the number GetFieldHeadIndex gave the
            // column's header, and any other number is ignored.
            while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedCursor])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_ScratchCash = dataR.ReadString();
                        break;
                    case 2:
                        m_CatchCash = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(3);
            tempMap.Add("Id", 0);
            tempMap.Add("ScratchCash", 1);
            tempMap.Add("CatchCash", 2);
            return tempMap;
        }
    }
}
