/*
 * Shop item paid in diamonds. It keeps the purchase record keyed by the item's table key and hands
 * it to the purchase manager on click.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ShopHandler : IntUpgradeHandler
    {

        #region public api

        /// <summary>
        /// Loads the record on first read if initialization has not set it yet.
        /// </summary>
        public TDPurchase purchase
        {
            get
            {
                if (m_Purchase == null)
                    m_Purchase = TDPurchaseTable.GetData(data.key);
                return m_Purchase;
            }
        }
        #endregion

        #region process api

        /// <summary>
        /// Eager load, so the click path has the record once InitValue has run.
        /// </summary>
        protected override void OnHandlerInit()
        {
            m_Purchase = TDPurchaseTable.GetData(data.key);
        }
        public override bool isActionAble
        {
            get
            {
                // The diamond count must be at least the item price; an equal count is enough.
                return DataClassHandler<GameInfo>.data.GetDiamondCount() >= m_Info.GetPrice();
            }
        }
        protected override bool OnProcessClickAction()
        {
            // Uses the field, not the lazy property, so it depends on OnHandlerInit having run.
            TMonoSingleton<PurchaseMgr>.S.DoPurchase(m_Purchase);

            return true;
        }
        #endregion

        #region member

        private TDPurchase m_Purchase;
        #endregion
    }
}
