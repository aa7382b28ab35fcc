/*
 * Holds one parsed row of the item_probability table, describing a turntable slot. ReadRow fills
 * the six fields from the reader column by column, using the numbers GetFieldHeadIndex gives each
 * header. TDItemProbabilityTable then files the row by id for lookup.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the item_probability table: a turntable slot. Probability is its weight out of
    /// 100, Angle where the wheel stops, AddGold whether it pays gold (GoldReward / 100 times the
    /// base) or a skill.
    /// </summary>
    public class TDItemProbability
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_Name;
        public string name { get { return m_Name; } }
        private EInt m_Probability = 0;
        public int probability { get { return m_Probability; } }
        private EInt m_Angle = 0;
        public int angle { get { return m_Angle; } }
        private bool m_AddGold;
        public bool addGold { get { return m_AddGold; } }
        /// <summary>
        /// Per the class summary this is a percent of the base, so 150 means 1.5 times the base and
        /// 100 means the base itself.
        /// </summary>
        private EInt m_GoldReward = 0;
        public int goldReward { get { return m_GoldReward; } }

        #endregion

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
                        m_Name = dataR.ReadString();
                        break;
                    case 2:
                        m_Probability = dataR.ReadInt();
                        break;
                    case 3:
                        m_Angle = dataR.ReadInt();
                        break;
                    case 4:
                        // ReadBool interprets the cell. A row without an AddGold column keeps
                        // false, and per the class summary it then counts as a skill slot.
                        m_AddGold = dataR.ReadBool();
                        break;
                    case 5:
                        m_GoldReward = dataR.ReadInt();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Header names must match the table's column titles exactly. The numbers here are the case
        /// labels ReadRow switches on, so the two must change together.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(6);
            tempMap.Add("Id", 0);
            tempMap.Add("Name", 1);
            tempMap.Add("Probability", 2);
            tempMap.Add("Angle", 3);
            tempMap.Add("AddGold", 4);
            tempMap.Add("GoldReward", 5);
            return tempMap;
        }
    }
}
