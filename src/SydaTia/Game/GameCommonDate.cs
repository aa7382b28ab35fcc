using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The common item's type and the raffle tickets the player has entered.
    /// </summary>
    public class GameCommonDate : IDataClass
    {
        /// <summary>
        /// An ItemCommonType value, the item_common row the common items show.
        /// </summary>
        public int m_ItemCommonType = (int)ItemCommonType.GoldPop;
        public int m_PlayerTicket50Sum = 0;
        public int m_PlayerTicket100Sum = 0;

        public GameCommonDate()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void SetPlayerTicket50Sum(int sum)
        {
            m_PlayerTicket50Sum = sum;
            SetDataDirty();
        }

        public void SetPlayerTicket100Sum(int sum)
        {
            m_PlayerTicket100Sum = sum;
            SetDataDirty();
        }
    }
}
