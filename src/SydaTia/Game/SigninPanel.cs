/*
 * Offers two ways to log in. The login button shows a waiting panel until an OnFBLoginEvent
 * arrives, which closes that panel and shows a success or failure message. The guest button sends
 * OnLoginGuest through the event system.
 */
using Ixberex;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SigninPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnFBLogin;
        [SerializeField]
        private Button m_BtnGuest;

        [SerializeField]
        private SkeletonGraphic m_Anim;

        public SigninPanel() { }

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnFBLogin.onClick.AddListener(OnClickLogin);
            m_BtnGuest.onClick.AddListener(OnClickGuest);

        }
        protected override void OnOpen()
        {
            base.OnOpen();

            RegisterEvent(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);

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

        private void OnClickLogin()
        {
            // This only opens the waiting panel; OnFBLoginEvent closes it when the result arrives.
            UIMgr.S.OpenPanel(UIID.WaittingPanel);
        }

        private void RefeshLoginState()
        {

        }

        private void OnFBLoginEvent(int key, params object[] args)
        {
            // The waiting panel is closed before the argument check, so it goes away even when the
            // event carries no result.
            UIMgr.S.ClosePanelAsUIID(UIID.WaittingPanel);

            if (args == null || args.Length <= 0)
                return;

            // args[0] must be a boolean; any other type makes the cast throw.
            bool bSuccess = (bool)args[0];

            if (bSuccess)
            {
                FloatMessage.S.ShowMsg("Login Success");
            }
            else
            {
                FloatMessage.S.ShowMsg("Login Failed");
            }
        }

        private void OnClickGuest()
        {
            TSingleton<EventSystem>.S.Send(EventID.OnLoginGuest);
        }
    }
}
