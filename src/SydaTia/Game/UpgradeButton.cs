/*
 * A list item view draws one upgrade handler and forwards its button clicks to that handler.
 * SetUpgradeHandler binds the item to a handler and a holder panel. It subscribes to the handler's
 * state, price, value and tick events and to the shared star price. It also picks a ButtonUpdater
 * from the handler's data, and that updater does the actual drawing. Every refresh path calls that
 * updater: handler events, player level-up, and a per-frame poll of isActionAble.
 * isTurntableUpgradeButton selects between two layouts, deciding which buttons Awake wires and
 * whether UpdateUI sets the title and hides the action buttons.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradeButton : IUListItemView
    {
        /// <summary>
        /// Read in Awake to pick which buttons get listeners, so it must be set in the prefab or
        /// inspector. Changing it later does not rewire anything.
        /// </summary>
        public bool isTurntableUpgradeButton = false;
        // UpgradeCard
        public Button detailInfoButton;
        public Image bg0;
        public Text titleLabel;
        public Text currentValueLabel;
        public Text valueUnitLabel;
        public Text adSwitchState;
        public Text count;
        public Button actionButton;
        public Image actionButtonBg0;
        public Button skillActionButton;
        public Image skillActionButtonBg0;
        public Text priceLabel;
        public Text lockModelDesLabel;
        public Image upgradeImage;
        public Image adIcon;
        public Text skillTimeLabel;
        //turnTable
        public Button adFreeButton;
        public Image itemIconImage;
        public Button freeTurntableButton;
        public Button AdTurntableButton;
        public Text freeTurntableTimeLable;
        public Button closeTurntableButton;
        public Text floatMessageLabel;

        /// <summary>
        /// Stays null until SetUpgradeHandler runs. The click handlers return early while it is
        /// null.
        /// </summary>
        protected UpgradeHandler m_Handler;
        protected ButtonUpdater m_Updeter;
        public UpgradeButtonHolderPanel holderPanel
        {
            get
            {
                return m_HolderPanel;
            }
        }
        protected UpgradeButtonHolderPanel m_HolderPanel;
        /// <summary>
        /// Last isActionAble value drawn, compared every frame in Update to detect changes no event
        /// reports.
        /// </summary>
        protected bool m_IsActionAble = false;

        public void SetUpgradeHandler(UpgradeButtonHolderPanel panel, UpgradeHandler handler)
        {
            // Registers the "floatMessage" pool that DoTips allocates from, with floatMessageLabel
            // as the template. It runs on every call, including when the handler is unchanged.
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("floatMessage", floatMessageLabel.gameObject, 100, 5);
            // Rebinding the same handler returns early, which avoids subscribing the same
            // callbacks twice.
            if (m_Handler == handler)
            {
                return;
            }


            // The old handler is unbound before being replaced; otherwise its events would keep
            // redrawing this reused item with the new handler's data.
            UnBindHandler();
            m_HolderPanel = panel;
            m_Handler = handler;
            BindHandler();

            m_Updeter = ButtonUpdater.GetUpdater(handler.data.buttonUpdater);

            // Draws immediately. The key 0 and empty parameters only satisfy UpdateUI's
            // event-callback signature.
            UpdateUI(0, new object[] { });
        }

        void OnPriceValueUpdate()
        {
            // Only the handler whose info item ID is 2 redraws on star price changes; every other
            // item ignores them.
            if(m_Handler.info.GetItemID() != 2)
            {
                return;
            }
            m_Updeter.UpdateButtonUI(this, m_Handler);
        }

        protected void OnDestroy()
        {
            // Handler events are unbound so a handler outliving this view never calls into a
            // destroyed object.
            UnBindHandler();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnPlayerLevelUp, UpdateUI);
        }

        protected void BindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent += OnHandlerActionStateUpdate;
                m_Handler.On_PriceUpdateEvent += OnHandlerPriceUpdate;
                m_Handler.On_ValueUpdateEvent += OnHandlerEffectValueUpdate;
                m_Handler.On_SkillTimeTickEvent += OnHandlerTimeTickEvent;
                // The star price is a shared singleton, so this subscription is added and removed
                // together with the handler's own events.
                TSingleton<SimulationValueControl>.S.starPrice.On_ValueUpdateEvent += OnPriceValueUpdate;
            }
        }
        protected void UnBindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent -= OnHandlerActionStateUpdate;
                m_Handler.On_PriceUpdateEvent -= OnHandlerPriceUpdate;
                m_Handler.On_ValueUpdateEvent -= OnHandlerEffectValueUpdate;
                m_Handler.On_SkillTimeTickEvent -= OnHandlerTimeTickEvent;
                TSingleton<SimulationValueControl>.S.starPrice.On_ValueUpdateEvent -= OnPriceValueUpdate;
            }
        }

        protected void UpdateUI(int key, params object[] param)
        {
            // Before SetUpgradeHandler there is no updater, so a level-up event reaching an
            // unbound item does nothing.
            if (m_Updeter == null)
            {
                return;
            }

            if (!isTurntableUpgradeButton)
            {
                titleLabel.text = TDLanguageTable.Get(m_Handler.data.title);
                // Both action buttons are hidden before the updater runs, so any button visible
                // afterwards was shown by the updater.
                actionButton.gameObject.SetActive(false);
                skillActionButton.gameObject.SetActive(false);
            }

            m_Updeter.UpdateButtonUI(this, m_Handler);
            // Resyncs the cached state so Update doesn't redraw again for the same value.
            m_IsActionAble = m_Handler.isActionAble;
        }

        protected void Awake()
        {
            if (!isTurntableUpgradeButton)
            {
                // The ordinary layout wires four buttons and the turntable layout only the two
                // turntable buttons. Fields belonging to the other layout are never dereferenced
                // here.
                actionButton.onClick.AddListener(OnClickActionButton);
                skillActionButton.onClick.AddListener(OnClickSkillActionButton);
                detailInfoButton.onClick.AddListener(OnClickDetailInfoButton);
                adFreeButton.onClick.AddListener(OnClickAddFreeButton);
            }
            else
            {
                freeTurntableButton.onClick.AddListener(OnClickFreeTurntableButton);
                AdTurntableButton.onClick.AddListener(OnClickAdTurntableButton);
            }    

            // Every instance registers for level-up, and OnDestroy unregisters it.
            TSingleton<EventSystem>.S.Register(EventID.OnPlayerLevelUp, UpdateUI);
        }

        protected void OnClickFreeTurntableButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            // Sound and press animation play before the null check, so the click gives feedback
            // even on an unbound item.
            DoAnim();

            if (m_Handler == null)
            {
                return;
            }
            m_Handler.ProcessClickAction();
        }

        protected void OnClickAdTurntableButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            DoAnim();

            if (m_Handler == null)
            {
                return;
            }
            m_Handler.ProcessClickFreeAction();
        }

        protected void Update()
        {
            // Polling catches isActionAble changes that arrive without an action-state event, and
            // the cache prevents a redraw every frame.
            if (m_Handler != null && m_IsActionAble != m_Handler.isActionAble)
            {
                m_Updeter.UpdateButtonUI(this, m_Handler);
                m_IsActionAble = m_Handler.isActionAble;
            }
        }

        void OnClickAddFreeButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            DoAnim();

            if (m_Handler == null)
            {
                return;
            }
            if (m_HolderPanel != null)
            {
                m_HolderPanel.PlayParticle(actionButton.transform.position);
            }
            m_Handler.ProcessClickFreeAction();
            // Only the free action resets the shared continuousCount; the regular action leaves it
            // unchanged.
            TSingleton<UpgradeHandlerMgr>.S.continuousCount = 0;
        }

        protected void OnClickActionButton()
        {           
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            DoAnim();
            if (m_Handler == null)
            {
                return;
            }
            if (m_HolderPanel != null)
            {
                m_HolderPanel.PlayParticle(actionButton.transform.position);
            }
            // The tip is spawned before the handler processes the click.
            DoTips();
            m_Handler.ProcessClickAction();
        }

        protected void OnClickSkillActionButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            DoAnim();

            if (m_Handler == null)
            {
                return;
            }
            if (m_HolderPanel != null)
            {
                m_HolderPanel.PlayParticle(skillActionButton.transform.position);
            }
            m_Handler.ProcessClickAction();
        }

        protected void OnClickDetailInfoButton()
        {

        }

        protected void OnHandlerActionStateUpdate()
        {
            m_Updeter.UpdateButtonUI(this, m_Handler);
        }
        protected void OnHandlerPriceUpdate()
        {
            m_Updeter.UpdateButtonUI(this, m_Handler);
        }
        protected void OnHandlerEffectValueUpdate()
        {
            m_Updeter.UpdateButtonUI(this, m_Handler);
        }        
        protected void OnHandlerTimeTickEvent(int second)
        {
            // Null-checked because skillTimeLabel may be absent from a layout. The tick value is
            // in seconds.
            if(skillTimeLabel != null)
            {
                skillTimeLabel.text = DateFormatHelper.FormatMaxUnitTimeOutTwo(second);
            }
        }

        private void DoTips()
        {
            GameObject tips = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("floatMessage");
            // Parents the tip to an ancestor four levels up, outside this item, then places it at
            // the item's world position. This needs at least four ancestors above the item.
            tips.transform.SetParent(transform.parent.parent.parent.parent);
            tips.transform.position = transform.position;
            tips.SetActive(true);
            // The text key comes from the handler's data key, so a key of "speed" looks up
            // "tips_speed".
            tips.GetComponent<Text>().text = TDLanguageTable.Get(string.Format("tips_{0}", m_Handler.data.key));
            // The tip rises 180 local units over 1.5 seconds before returning to the pool.
            tips.transform.DOLocalMoveY(tips.transform.localPosition.y + 180, 1.5f)
                .OnComplete(() => {
                    TMonoSingleton<GameObjectPoolMgr>.S.Recycle(tips);
                }); //动画结束执行
        }

        private void DoAnim()
        {
            // Killing earlier tweens lets rapid clicks restart the press from the current scale.
            // The press shrinks to 0.8 in 0.1 seconds, then returns to 1 in 0.05 seconds.
            transform.DOKill();
            var sequencePlay = DOTween.Sequence();
            sequencePlay.Append(transform.DOScale(0.8f, 0.1f))
              .Append(transform.DOScale(1f, 0.05f));
        }
    }
}
