using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 内购商品表的一行。price is in cents (199 is 1.99); serviceKey names the ShopModule method
    /// run after a purchase; localPriceString is the store's price text, empty until a store fills it.
    /// </summary>
    public class TDPurchase
    {
        #region Info Fields

        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_Key;
        public string key { get { return m_Key; } }
        private EInt m_Price = 0;
        public int price { get { return m_Price; } }
        private EInt m_ItemNum = 0;
        public int itemNum { get { return m_ItemNum; } }
        private string m_ServiceKey;
        public string serviceKey { get { return m_ServiceKey; } }

        #endregion

        public string localPriceString { get; set; }

        /// <summary>
        /// Reads each present column through filedIndex into the field whose case number it maps to.
        /// </summary>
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
                        m_Key = dataR.ReadString();
                        break;
                    case 2:
                        m_Price = dataR.ReadInt();
                        break;
                    case 3:
                        m_ItemNum = dataR.ReadInt();
                        break;
                    case 4:
                        m_ServiceKey = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Maps each header name to its case number in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempMap = new Dictionary<string, int>(5);
            tempMap.Add("Id", 0);
            tempMap.Add("Key", 1);
            tempMap.Add("Price", 2);
            tempMap.Add("ItemNum", 3);
            tempMap.Add("ServiceKey", 4);
            return tempMap;
        }
    }
}
