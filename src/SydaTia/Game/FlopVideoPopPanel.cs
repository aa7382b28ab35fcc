/*
 * Pop-up that FlopGamePanel opens when its free flips run out, passing itself as the first open
 * argument. A rewarded video that completes adds one free flip to the game panel and closes this
 * pop-up. Continue instead reveals the rest of the cards with their payout and then closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 额外机会缺失场景
    /// </summary>
    public class FlopVideoPopPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnAD;
        [SerializeField]
        private Button m_BtnContinue;

        FlopGamePanel m_Panel;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAD.onClick.AddListener(OnClickAD);
            m_BtnContinue.onClick.AddListener(OnClickContine);
        }
        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }
            // Without arguments, m_Panel keeps its earlier value, and both buttons call into it.
            m_Panel = (FlopGamePanel)args[0];
        }
        protected override void OnClose()
        {
            base.OnClose();
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        private void OnClickAD()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("ShopReward").Show("FlopAgain");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }

        }

        private void OnClickContine()
        {
            m_Panel.ShowAllReward();
            HideSelfWithAnim();
        }
        protected void OnAdFinishedEvent(bool show, bool reward, bool isClickAd, string rewardID)
        {
            // An ad that fails or gives no reward leaves the pop-up open, so the player can retry
            // or continue.
            if (show && reward)
            {
                m_Panel.AddFreeCount(1);
                HideSelfWithAnim();

            }
        }
    }
}
