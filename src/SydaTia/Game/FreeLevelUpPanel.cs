/*
 * Offers a free upgrade to a given level; the panel is opened with an UpgradeHandler and that
 * level. The upgrade is granted either for 10 diamonds or after a rewarded video, and each of
 * these also shortens GameplayMgr's freeLevelUpTime by 15. Closing the panel instead lengthens it
 * by 15. In each of these paths the value is kept within 30 to 120 and isTimeForFreeLevelUp is
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    // 免费升级界面
    public class FreeLevelUpPanel : AbstractAnimPanel
    {
        UpgradeHandler m_Handler;
        int m_UpgradeLevel;

        [SerializeField]
        private Button m_LevelUpButton;
        [SerializeField]
        private Button m_DiamondButton;
        [SerializeField]
        private Button m_CloseButton;

        [SerializeField]
        private Text m_TitleLabel;

        protected override void OnUIInit()
        {
            m_LevelUpButton.onClick.AddListener(OnLevelUpButtonClick);
            m_DiamondButton.onClick.AddListener(OnDiamondButtonClick);
            m_CloseButton.onClick.AddListener(() =>
            {
                TMonoSingleton<GameplayMgr>.S.isTimeForFreeLevelUp = false;
                // Example: 110 + 15 = 125, which is clamped to 120.
                TMonoSingleton<GameplayMgr>.S.freeLevelUpTime = Mathf.Clamp(TMonoSingleton<GameplayMgr>.S.freeLevelUpTime + 15, 30, 120);
                CloseSelfPanel();
            });
        }

        private void OnDiamondButtonClick()
        {
            // With fewer than 10 diamonds, a message is shown and the panel stays open.
            if (DataClassHandler<GameInfo>.data.GetDiamondCount() >= 10)
            {
                DataClassHandler<GameInfo>.data.AddDiamondCount(-10);
                TMonoSingleton<GameplayMgr>.S.isTimeForFreeLevelUp = false;
                // Example: 40 - 15 = 25, which is clamped to 30.
                TMonoSingleton<GameplayMgr>.S.freeLevelUpTime = Mathf.Clamp(TMonoSingleton<GameplayMgr>.S.freeLevelUpTime - 15, 30, 120);
                DoFreeLevelUp();
                CloseSelfPanel();
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("钻石数量不足");
            }
        }

        private void OnLevelUpButtonClick()
        {
            // When no rewarded ad is ready, the click does nothing.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetPlacementID("ShopReward")
                    .SetOnAdShowResultCallback(OnRewardVideoShowResult)
                    .Show("FreeLevelUpPanel");
            }
        }

        void OnRewardVideoShowResult(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                TMonoSingleton<GameplayMgr>.S.isTimeForFreeLevelUp = false;
                TMonoSingleton<GameplayMgr>.S.freeLevelUpTime = Mathf.Clamp(TMonoSingleton<GameplayMgr>.S.freeLevelUpTime - 15, 30, 120);
                DoFreeLevelUp();
            }
            // The panel closes whether or not the ad paid out. Without a reward, nothing else
            // changes.
            CloseSelfPanel();
        }

        void DoFreeLevelUp()
        {
            // Without a handler from OnPanelOpen, no upgrade is applied, but the timer changes
            // made by the callers still happen.
            if (m_Handler != null)
            {
                m_Handler.DoFreeLevelUp(m_UpgradeLevel);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Expects args[0] to be an UpgradeHandler and args[1] an int level. A first argument
            // that is not an UpgradeHandler leaves m_Handler null.
            if (args == null || args.Length == 0) return;
            m_Handler = args[0] as UpgradeHandler;
            m_UpgradeLevel = (int)args[1];

            m_TitleLabel.text = TDLanguageTable.GetFormat("ui_label_freelevel", m_UpgradeLevel);
        }
    }
}
