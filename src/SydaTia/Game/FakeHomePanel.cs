/*
 * A scripted copy of an upgrade button with fixed numbers. Each click sends OnFakeButtonClick and
 * rewrites gold, production and price text from the click count. The third click clears
 * GameplayMgr's isguide flag and closes the panel.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FakeHomePanel : AbstractPanel
    {
        [SerializeField] private Button m_ActionButton;

        [SerializeField] private Text m_UnitLabel;

        [SerializeField] private Text m_PriceLabel;

        [SerializeField] private Transform m_FingerTransform;

        [SerializeField] private Text m_GoldCount;

        private int m_ClickTime;

        private int m_GoldCountNum = 1000;

        protected override void OnUIInit()
        {
            m_ActionButton.onClick.AddListener(OnActionButtonClick);

            m_GoldCount.text = m_GoldCountNum.ToString();
            m_UnitLabel.text = 5 + TDLanguageTable.Get("UI_UNIT_STONEPRODUCTION");
            m_PriceLabel.text = "150";
        }

        private void OnActionButtonClick()
        {
            // The labels are derived from the fixed start of 1000, not accumulated. Click 1 shows
            // gold 850, production 4.4 and price 250. Click 2 shows 750, 3.8 and 350.
            m_ClickTime++;
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnFakeButtonClick);
            // The event is sent before this check, so listeners also receive the third click,
            // which closes the panel.
            if (m_ClickTime >= 3)
            {
                TMonoSingleton<GameplayMgr>.S.isguide = false;
                CloseSelfPanel();
                return;
            }
            m_GoldCount.text = (m_GoldCountNum - (150 + (m_ClickTime - 1) * 100)).ToString();
            m_UnitLabel.text = (5 - (m_ClickTime  * 0.6f)) + TDLanguageTable.Get("UI_UNIT_STONEPRODUCTION");
            m_PriceLabel.text = (150+ m_ClickTime * 100).ToString();
        }
    }
}
