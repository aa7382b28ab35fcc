/*
 * Binds a shop list row to an UpgradeHandler and has a ButtonUpdater, chosen from the handler's
 * data, draw it. SetUpgradeHandler moves the action-state event subscription to the new handler
 * and redraws. After that the row redraws on that event, and whenever Update sees isActionAble
 * change. The two purchase buttons pass clicks on to the handler's purchase or click action.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class ShopButton : IUListItemView
    {
        public Text titleText;
        public Text priceText;
        public Text remaindingdLabel;

        public Image itemIcon;
        public Image shopPriceIcon;
        public Image skillIcon;
        public Image diamondIcon;

        public Image diamondBtnBg;

        public Button moneyPurchaseButton;
        public Button diamondPurchaseButton;

        protected UpgradeHandler m_Handler;

        protected ButtonUpdater m_Updater;

        protected UpgradeButtonHolderPanel m_HolderPanel;

        protected bool m_IsActionable;

        public UpgradeButtonHolderPanel holderPanel
        {
            get
            {
                return m_HolderPanel;
            }
        }
        public void SetUpgradeHandler(UpgradeButtonHolderPanel panel, UpgradeHandler handler)
        {
            // Binding the handler already held returns at once, so a reused row shown again for
            // the same item isn't rebound or redrawn.
            if (m_Handler == handler)
            {
                return;
            }
            // Unsubscribing from the old handler first keeps a reused row from redrawing for an
            // item it no longer shows.
            UnBindHandler();
            m_HolderPanel = panel;
            m_Handler = handler;
            BindHandler();

            // The updater is chosen by the name in the handler's data, after the handler is
            // stored. UpdateUI returns early while no updater is set.
            m_Updater = ButtonUpdater.GetUpdater(handler.data.buttonUpdater);
            UpdateUI(0);
        }

        protected void UnBindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent -= OnHandlerActionStateUpdate;
            }
        }

        protected void BindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent += OnHandlerActionStateUpdate;
            }
        }

        private void OnHandlerActionStateUpdate()
        {
            if (m_Updater != null)
            {
                m_Updater.UpdateShopButtonUI(this,m_Handler);
            }
        }

        protected void UpdateUI(int key, params object[] param)
        {
            if (m_Updater == null)
            {
                return;
            }

            titleText.text = TDLanguageTable.Get(m_Handler.data.title);
            // Both purchase buttons are hidden before the updater runs, so only those it turns on
            // are shown.
            moneyPurchaseButton.gameObject.SetActive(false);
            diamondPurchaseButton.gameObject.SetActive(false);


            m_Updater.UpdateShopButtonUI(this,m_Handler);

            // Cached so that Update redraws only when isActionAble changes.
            m_IsActionable = m_Handler.isActionAble;
        }

        private void Awake()
        {
            diamondPurchaseButton.onClick.AddListener(OnDiamondPurchaseClick);
            moneyPurchaseButton.onClick.AddListener(OnMoneyPurchaseClick);
        }

        /// <summary>
        /// The diamond button calls the handler's ProcessPurchaseAction and the money button calls
        /// ProcessClickAction. Neither does anything before a handler is bound.
        /// </summary>
        private void OnDiamondPurchaseClick()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            if (m_Handler == null)
            {
                return;
            }
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            m_Handler.ProcessPurchaseAction();
        }

        private void OnMoneyPurchaseClick()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            if (m_Handler == null)
            {
                return;
            }
            m_Handler.ProcessClickAction();
        }

        protected void Update()
        {
            // Polls every frame for a change in isActionAble, which the action-state event may not
            // signal. It redraws only through the updater, leaving the title untouched.
            if (m_Handler != null && m_Updater != null && (m_IsActionable != m_Handler.isActionAble))
            {
                m_Updater.UpdateShopButtonUI(this,m_Handler);
                m_IsActionable = m_Handler.isActionAble;
            }
        }

    }

}
