using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The items of each GamingPanel tab, the state of the 50 and 100 raffle tickets and the ad
    /// item's cooldown.
    /// </summary>
    public class ItemContentDate : IDataClass
    {
        /// <summary>
        /// One list per ItemAreaType, area a at index a - 1.
        /// </summary>
        public List<List<ItemCotentInfo>> m_LstItemContent;
        public ItemTicketState m_Ticket50State = ItemTicketState.Normal;
        public ItemTicketState m_Ticket100State = ItemTicketState.Normal;
        /// <summary>
        /// Unix seconds at which the ad item can be played again; 0 when it can now.
        /// </summary>
        public long m_AdCdOverTime = 0;

        public ItemContentDate()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Lists every item_scratch row under its area, in table order.
        /// </summary>
        public override void InitWithEmptyData()
        {
            m_LstItemContent = new List<List<ItemCotentInfo>>();
            for (int i = 0; i < (int)ItemAreaType.AreaSumMax; i++)
            {
                m_LstItemContent.Add(new List<ItemCotentInfo>());
            }

            List<TDItemScratch> table = TDItemScratchTable.dataList;
            for (int i = 0; i < table.Count; i++)
            {
                ItemCotentInfo info = new ItemCotentInfo();
                info.ItemId = table[i].id;
                info.m_byteShowStyle = (byte)table[i].showStyle;
                m_LstItemContent[table[i].area - 1].Add(info);
            }
            SetDataDirty();
        }

        public List<ItemCotentInfo> GetListItemContent(ItemAreaType itemAreaType)
        {
            return m_LstItemContent[(byte)itemAreaType - 1];
        }

        public void Change50TicketState(ItemTicketState state)
        {
            m_Ticket50State = state;
            SetDataDirty();
        }

        public void Change100TicketState(ItemTicketState state)
        {
            m_Ticket100State = state;
            SetDataDirty();
        }

        /// <summary>
        /// The ad item has been used: it cools down until the items refresh at midnight.
        /// </summary>
        public void HandleCreatAdCd()
        {
            m_AdCdOverTime = Helper.GetCurrentTimeSecond() + UtilTools.GetItemRefreshSurplusSecond();
            SetDataDirty();
        }
    }
}
