/*
 * One row of the gear upgrade panel, tied to one UpgradeHandler. SetData swaps the handler, moving
 * its four event subscriptions to the new one, then sets the name and redraws. Every handler event
 * and a per-frame mismatch check call UpdateUI. UpdateUI sets the button's enabled state and
 * sprite, the price or "Max Level", and the value with its unit. A click is forwarded to the
 * handler's ProcessClickAction, and the owning panel calls UnBindHandler when it closes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradeItem : MonoBehaviour
    {
        [SerializeField]
        private Button m_ActionButton;
        [SerializeField]
        private Image m_ButtonStateImage;
        [SerializeField]
        private Text m_NameLabel;
        [SerializeField]
        private Text m_ShowValueLabel;
        [SerializeField]
        private Text m_PriceLabel;

        private GearInfo m_Info;
        private UpgradeHandler m_Handler;
        private UpgradeButtonHolderPanel m_Panel;

        public void SetData(UpgradeButtonHolderPanel Panel, UpgradeHandler handler)
        {
            m_Panel = Panel;
            // The same handler keeps its current subscriptions and labels; only the panel
            // reference is refreshed.
            if (m_Handler == handler)
            {
                return;
            }
            // Unsubscribing first stops the old handler's events from redrawing this row.
            UnBindHandler();
            m_Handler = handler;
            BindHandler();
            InitUI();
        }

        private void InitUI()
        {
            m_NameLabel.text = TDLanguageTable.Get(m_Handler.data.title);
            UpdateUI();
        }

        /// <summary>
        /// Each call adds the handlers again, so two calls without UnBindHandler in between make
        /// every event redraw twice.
        /// </summary>
        internal void BindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent += OnHandlerActionStateUpdate;
                m_Handler.On_PriceUpdateEvent += OnHandlerPriceUpdate;
                m_Handler.On_ValueUpdateEvent += OnHandlerEffectValueUpdate;
                m_Handler.On_SkillTimeTickEvent += OnHandlerTimeTickEvent;
            }
        }

        /// <summary>
        /// m_Handler is kept after unbinding; removing handlers that were never added does nothing
        /// in C#.
        /// </summary>
        internal void UnBindHandler()
        {
            if (m_Handler != null)
            {
                m_Handler.On_ActionStateUpdateEvent -= OnHandlerActionStateUpdate;
                m_Handler.On_PriceUpdateEvent -= OnHandlerPriceUpdate;
                m_Handler.On_ValueUpdateEvent -= OnHandlerEffectValueUpdate;
                m_Handler.On_SkillTimeTickEvent -= OnHandlerTimeTickEvent;
            }
        }
           
        void OnHandlerActionStateUpdate()
        {
            UpdateUI();
        }

        void OnHandlerPriceUpdate()
        {
            UpdateUI();
        }

        void OnHandlerEffectValueUpdate()
        {
            UpdateUI();
        }

        /// <summary>
        /// The tick value is not needed; any tick just redraws.
        /// </summary>
        private void OnHandlerTimeTickEvent(int obj)
        {
            UpdateUI();
        }

        void Awake()
        {
            m_ActionButton.onClick.AddListener(OnClickActionButton);
        }

        void OnClickActionButton()
        {
            // A click before SetData has given a handler is ignored.
            if (m_Handler == null)
            {
                return;
            }           
            m_Handler.ProcessClickAction();
        }

        /// <summary>
        /// Polls as well as listening: it redraws whenever the button's enabled state no longer
        /// matches whether the item can be bought (affordable and below its max level).
        /// </summary>
        void Update()
        {
            if (m_Handler != null && (m_Handler.isActionAble && !m_Handler.isMaxLevel) != m_ActionButton.enabled)
            {
                UpdateUI();
            }
        }

        /// <summary>
        /// Needs both m_Handler and m_Panel, which only SetData provides.
        /// </summary>
        private void UpdateUI()
        {
            // At max level the button is disabled and the price label reads "Max Level".
            if (m_Handler.isMaxLevel)
            {
                m_ActionButton.enabled = false;
                m_ButtonStateImage.sprite = m_Panel.FindSprite("ui-button-1", true);
                m_PriceLabel.text = "Max Level";
            }
            else
            {
                // Usable only when affordable; e.g. a handler that cannot act shows sprite
                // "ui-button-1" and a disabled button but still shows its price.
                m_ActionButton.enabled = m_Handler.isActionAble;
                if (m_Handler.isActionAble)
                {
                    m_ButtonStateImage.sprite = m_Panel.FindSprite("ui-button-2", true);
                }
                else
                {
                    m_ButtonStateImage.sprite = m_Panel.FindSprite("ui-button-1", true);
                }
                m_PriceLabel.text = BigIntToShortHelper.BigToShortString(m_Handler.info.GetPrice());
            }
            // The unit follows the value with no space between them.
            m_ShowValueLabel.text = m_Handler.GetDisplayEffectValue(true) + TDLanguageTable.Get(m_Handler.data.unitDisplay);
        }
    }
}
