/*
 * Holds one parsed row of the item_common table. ReadRow fills it column by column using the
 * numbering from GetFieldHeadIndex, and TDItemCommonTable then files it by id.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the item_common table (id = ItemCommonType): IsSpin nonzero means the item is
    /// animated with the SpinName skeleton.
    /// </summary>
    public class TDItemCommon
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        /// <summary>
        /// Stored as an int; per the class summary any nonzero value marks a spinning item, so a
        /// value such as 2 counts too.
        /// </summary>
        private EInt m_IsSpin = 0;
        public int isSpin { get { return m_IsSpin; } }
        private string m_SpinName;
        public string spinName { get { return m_SpinName; } }

        #endregion

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedCursor;
            // Loops until MoreFieldOnRow returns -1 at the end of the row. Columns whose mapped
            // number is not 0 to 2 are skipped, and a field whose column is absent keeps its
            // default: 0, or null for SpinName.
            while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedCursor])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_IsSpin = dataR.ReadInt();
                        break;
                    case 2:
                        m_SpinName = dataR.ReadString();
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
            tempMap.Add("IsSpin", 1);
            tempMap.Add("SpinName", 2);
            return tempMap;
        }
    }
}
