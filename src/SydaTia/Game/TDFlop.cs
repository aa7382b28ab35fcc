/*
 * Holds one parsed row of the flop table. ReadRow fills the fields column by column from the
 * reader, using the column numbering fixed by GetFieldHeadIndex. TDFlopTable then files the row by
 * id, adds its rate to the draw total and sorts it by isHack.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the flop table: a card reward, Type 0 cash, otherwise tokens. Rate is its weight
    /// in the draw; IsHack rows are the prizes shown on the cards left unopened.
    /// </summary>
    public class TDFlop
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private EInt m_Type = 0;
        public int type { get { return m_Type; } }
        private string m_Num;
        /// <summary>
        /// Weight used by TDFlopTable.SumRate and CalcReward. A row with rate 0 can only be drawn
        /// as the fallback when it is the last row.
        /// </summary>
        private EInt m_Rate = 0;
        public int rate { get { return m_Rate; } }
        private bool m_IsHack;
        public bool isHack { get { return m_IsHack; } }

        #endregion

        public float num
        {
            // Parsed on every read, using invariant culture so "0.5" reads the same under any
            // locale. A missing Num column leaves m_Num null, and float.Parse then throws.
            get { return float.Parse(m_Num, System.Globalization.CultureInfo.InvariantCulture); }
        }

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedCursor;
            while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedCursor])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Type = dataR.ReadInt();
                        break;
                    case 2:
                        m_Num = dataR.ReadString();
                        break;
                    case 3:
                        m_Rate = dataR.ReadInt();
                        break;
                    case 4:
                        m_IsHack = dataR.ReadBool();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(5);
            tempMap.Add("Id", 0);
            tempMap.Add("Type", 1);
            tempMap.Add("Num", 2);
            tempMap.Add("Rate", 3);
            tempMap.Add("IsHack", 4);
            return tempMap;
        }
    }
}
