/*
 * Holds one parsed row of the name table, an id and a name string. ReadRow fills it column by
 * column, and TDNameTable then files it by id.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the name table: a player name shown as a fake winner.
    /// </summary>
    public class TDName
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_Name;
        public string name { get { return m_Name; } }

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
                        // A row with no Name column keeps m_Name null, and
                        // TDNameTable.GetRandomName then returns null for it.
                        m_Name = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Header text must match the table's columns; any other column in the file falls to
        /// ReadRow's default case and is ignored.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(2);
            tempMap.Add("Id", 0);
            tempMap.Add("Name", 1);
            return tempMap;
        }
    }
}
