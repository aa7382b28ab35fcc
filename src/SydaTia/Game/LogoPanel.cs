/*
 * A splash panel waits for a Facebook or guest login event and then moves to gameplay. On open it
 * subscribes to both events, stores an optional callback passed as the first argument, and
 * schedules that callback through the Timer using m_ShowTime. Either login event closes the
 * waiting panel and calls OnClickStart. OnClickStart reopens the waiting panel, then after 1.2
 * seconds closes this panel and opens the gaming panel as a bottom panel.
 */
using System;
using System.Collections;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LogoPanel : AbstractPanel
    {
        [SerializeField]
        float m_ShowTime = 1;

        System.Action m_Listener;
        int m_TimeID;

        protected override void OnPanelOpen(params object[] args)
        {
            this.RegisterEvent(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
            this.RegisterEvent(EventID.OnLoginGuest, OnLoginGuest);

            if (args != null && args.Length > 0)
            {
                // The "as" cast yields null for an argument that isn't an Action, in which case no
                // callback runs.
                m_Listener = args[0] as System.Action;
            }
            // On a reopen before the timer fires, the pending timer is cancelled first.
            // OnTimeReach sets the ID to -1, so a timer that already fired is not cancelled.
            if (m_TimeID > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimeID);
            }
            m_TimeID = TMonoSingleton<Timer>.S.Post2Really(OnTimeReach, m_ShowTime);
            StartCoroutine(ToNext());
        }

        void OnTimeReach(int count)
        {
            m_TimeID = -1;
            // Clearing the listener after calling it means the callback runs at most once for each
            // stored value.
            if(m_Listener != null)
            {
                m_Listener();
                m_Listener = null;
            }
        }

        IEnumerator ToNext()
        {
            yield return new WaitForSeconds(2);
        }

        void OnClickStart()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WaittingPanel);
            StartCoroutine(StartGame());
        }

        IEnumerator StartGame()
        {
            // The delay leaves the waiting panel on screen before this panel closes and the gaming
            // panel opens.
            yield return new WaitForSeconds(1.2f);
            CloseSelfPanel();
            TMonoSingleton<UIMgr>.S.OpenBottomPanel(UIID.GamingPanel);
        }

        private void OnFBLoginEvent(int key, params object[] args)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
            // Both branches end in OnClickStart, so the payload does not change what happens next.
            if (args != null && args.Length > 0)
            {
                bool hasLogin = (bool)args[0];
                OnClickStart();
            }
            else
            {
                OnClickStart();
            }
        }

        void OnLoginGuest(int key, params object[] param)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
            OnClickStart();
        }
    }
}
