/*
 * Shows the free-token options: a rewarded video worth 1000 tokens, and an invite panel. Button
 * clicks are wired by name. On each opening the buttons stay hidden behind the waiting panel for a
 * random 0.5 to 1 s before they appear. The back button and the device back key both hide the
 * panel with its animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 弹出免费代币界面
    /// </summary>
    public class FreeTokensPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private Button[] m_BtnFrees;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnBack.onClick.AddListener(OnClickBack);
            foreach (var btn in m_BtnFrees)
            {
                // Each button calls the public method named OnClick plus its GameObject name; for
                // example, a button named Video calls OnClickVideo. OnClickVideo and OnClickInvite
                // are public, so GetMethod can find them.
                var method = GetType().GetMethod(string.Format("OnClick{0}", btn.gameObject.name));
                // If a name has no matching method, wiring stops there, and that button and every
                // later one get no listener.
                if (method == null) return;
                btn.onClick.AddListener(() =>
                {
                    // method is declared inside the loop, so each listener keeps its own method.
                    method.Invoke(this, null);
                });
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(UIID.BottomInfoPanel);

            foreach (var btn in m_BtnFrees)
            {
                btn.gameObject.SetActive(false);
            }

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WaittingPanel);
            StartCoroutine(ShowBtn());
        }


        IEnumerator ShowBtn()
        {
            // The waiting panel opened in OnOpen is closed only after the buttons are shown.
            yield return new WaitForSeconds(RandomHelper.Range(0.5f, 1f));
            foreach (var btn in m_BtnFrees)
            {
                btn.gameObject.SetActive(true);
            }
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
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

        private void OnClickBack()
        {
            HideSelfWithAnim();
        }

        public void OnClickVideo()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("ShopReward").Show("FreeToken");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }

        }

        public void OnClickInvite()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.InvitePanel);
        }

        protected void OnAdFinishedEvent(bool show, bool reward, bool isClickAd, string rewardID)
        {
            if (show && reward)
            {
                PlayerInfoMgr.AddTokens(1000);
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            // The key press is handled here and not passed on.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
