using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the winning_table table: a winners-ticker line (Win) and its head picture number
    /// (Name).
    /// </summary>
    public class TDWinningTable
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private EInt m_Name = 0;
        public int name { get { return m_Name; } }
        private string m_Win;
        public string win { get { return m_Win; } }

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
                        m_Name = dataR.ReadInt();
                        break;
                    case 2:
                        m_Win = dataR.ReadString();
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
            tempMap.Add("Name", 1);
            tempMap.Add("Win", 2);
            return tempMap;
        }
    }
}
