/*
 * Holds one parsed row of the item_scratch table, an entry of the item list. ReadRow fills the
 * seven fields from the reader, matching each column to the case number GetFieldHeadIndex assigns
 * its header. TDItemScratchTable then keys the row by id and exposes all rows in file order.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the item_scratch table: an item of the GamingPanel list. Area is the ItemAreaType
    /// tab it is listed under, ShowStyle its ItemShowStyle, Id_Scratch its card in the scratch
    /// table.
    /// </summary>
    public class TDItemScratch
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private EInt m_ShowStyle = 0;
        public int showStyle { get { return m_ShowStyle; } }
        private EInt m_Area = 0;
        public int area { get { return m_Area; } }
        private string m_Img_Banner;
        public string img_Banner { get { return m_Img_Banner; } }
        /// <summary>
        /// Earn_Type and Earn are stored as read; nothing in this class combines or checks them.
        /// </summary>
        private EInt m_Earn_Type = 0;
        public int earn_Type { get { return m_Earn_Type; } }
        private EInt m_Earn = 0;
        public int earn { get { return m_Earn; } }
        /// <summary>
        /// Per the class summary this refers to a card in the scratch table; nothing here checks
        /// that such a row exists.
        /// </summary>
        private EInt m_Id_Scratch = 0;
        public int id_Scratch { get { return m_Id_Scratch; } }

        #endregion

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedCursor;
            // Reads fields until MoreFieldOnRow signals the end of the row with -1. A column
            // absent from the file leaves its field at 0, or null for Img_Banner.
            while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedCursor])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_ShowStyle = dataR.ReadInt();
                        break;
                    case 2:
                        m_Area = dataR.ReadInt();
                        break;
                    case 3:
                        m_Img_Banner = dataR.ReadString();
                        break;
                    case 4:
                        m_Earn_Type = dataR.ReadInt();
                        break;
                    case 5:
                        m_Earn = dataR.ReadInt();
                        break;
                    case 6:
                        m_Id_Scratch = dataR.ReadInt();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Capacity 7 matches the seven headers. The numbers are the case labels in ReadRow, so a
        /// new column needs an entry here and a case there.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(7);
            tempMap.Add("Id", 0);
            tempMap.Add("ShowStyle", 1);
            tempMap.Add("Area", 2);
            tempMap.Add("Img_Banner", 3);
            tempMap.Add("Earn_Type", 4);
            tempMap.Add("Earn", 5);
            tempMap.Add("Id_Scratch", 6);
            return tempMap;
        }
    }
}
