/*
 * Holds one parsed row of the scratch table. ReadRow fills it column by column through the numbers
 * GetFieldHeadIndex gives each header. Besides the plain fields, it can draw one of the card's
 * other symbols at random from its OtherShow list.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the scratch table: a card whose winning symbol is Img_Taget. OtherShow lists the
    /// other symbols, e.g. "2|3|5".
    /// </summary>
    public class TDScratch
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private EInt m_Img_Taget = 0;
        public int img_Taget { get { return m_Img_Taget; } }
        /// <summary>
        /// Read as an int; this class never uses it itself.
        /// </summary>
        private EInt m_BounsEarn = 0;
        public int bounsEarn { get { return m_BounsEarn; } }
        /// <summary>
        /// Kept as the raw pipe-separated text and only split when GetRandomOtherShow runs.
        /// </summary>
        private string m_OtherShow;

        #endregion

        /// <summary>
        /// A random symbol from OtherShow.
        /// </summary>
        public int GetRandomOtherShow()
        {
            // Split on every call; for "2|3|5", the part at the index RandomHelper.Range(0, 3)
            // returns goes to int.Parse. A null OtherShow throws NullReferenceException, and a
            // non-numeric part makes int.Parse throw FormatException.
            string[] shows = m_OtherShow.Split('|');
            return int.Parse(shows[RandomHelper.Range(0, shows.Length)]);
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
                        m_Img_Taget = dataR.ReadInt();
                        break;
                    case 2:
                        m_BounsEarn = dataR.ReadInt();
                        break;
                    case 3:
                        m_OtherShow = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(4);
            tempMap.Add("Id", 0);
            tempMap.Add("Img_Taget", 1);
            tempMap.Add("BounsEarn", 2);
            tempMap.Add("OtherShow", 3);
            return tempMap;
        }
    }
}
