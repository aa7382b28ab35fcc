/*
 * A time-limited offer that calls AddIncomeMultier with 30, paid for by a reward video or by 10
 * diamonds. OnUIInit schedules AutoClosePanel through the Timer, keeps its id for cancelling, and
 * shows 10 as the starting countdown. Any close cancels the pending timer and marks the gift used
 * through GiftMgr.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GiftPanel : UpgradeButtonHolderPanel
    {
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Button m_UseButton;
        [SerializeField]
        private Button m_DiamondUseButton;
        [SerializeField]
        private Text m_Timelabel;

        private GearInfo m_GearInfo;
        /// <summary>
        /// -1 means no timer is pending.
        /// </summary>
        private int m_CancledId = -1;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(CloseSelfPanel);
            m_UseButton.onClick.AddListener(OnUseButtonClick);
            m_DiamondUseButton.onClick.AddListener(OnDiamondUseButtonClick);

            m_CancledId = TMonoSingleton<Timer>.S.Post2Scale(AutoClosePanel, 1, 10);
            m_Timelabel.text = 10.ToString();
        }

        protected override void OnClose()
        {
            if (m_CancledId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancledId);
                // Reset so that a later OnClose does not cancel the same id again.
                m_CancledId = -1;
            }
            // However the panel closes, the offer is used and the next one waits.
            TSingleton<GiftMgr>.S.GiftUsed();
        }

        void OnDiamondUseButtonClick() {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            // Takes 10 diamonds for the same boost as the video when at least 10 are held,
            // otherwise shows a message and stays open.
            if (DataClassHandler<GameInfo>.data.GetDiamondCount() >= 10)
            {
                DataClassHandler<GameInfo>.data.AddDiamondCount(-10);
                TSingleton<GiftMgr>.S.AddIncomeMultier(30);
                CloseSelfPanel();
            }
            else {
                TSingleton<FloatMessage>.S.ShowMsg("钻石数量不足，观看广告可获得钻石");
            }
        }

        void OnUseButtonClick() {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            // If the ad is not loaded, the click does nothing and the panel stays open.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetPlacementID("ShopReward")
                .SetOnAdShowResultCallback(OnRewardVideoShowResult).Show("GiftPanel");
            }

        }

        void OnRewardVideoShowResult(bool isShowSuccess, bool isRewardSuccess, bool isClickAd , string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<GiftMgr>.S.AddIncomeMultier(30);
            }
            // The panel closes even when the video failed or gave no reward, so the offer is used
            // up either way.
            CloseSelfPanel();
        }

        /// <summary>
        /// Nothing to read from args; all setup happens in OnUIInit.
        /// </summary>
        protected override void OnPanelOpen(params object[] args)
        {
        }
        void AutoClosePanel(int idx) {
            // Tick 10 ends the offer: it is closed, which marks it used. Earlier ticks show the
            // seconds left, e.g. tick 3 shows 7.
            if (idx >= 10) {
                CloseSelfPanel();
            }else {
                m_Timelabel.text = (10 - idx).ToString();
            }
        }
    }
}
