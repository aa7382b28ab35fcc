using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 面板基类. UIMgr drives the virtuals below; panels override them without calling base and
    /// define their own Unity messages, so the bookkeeping lives in UIMgr and in the internal
    /// members here, never in Awake/Start/Update/OnDestroy.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        internal Canvas m_PanelCanvas;
        internal int m_PanelSortingOrder = -1;
        internal bool m_HasUIInit;
        internal bool m_IsPanelClosed;

        /// <summary>
        /// Panels that opened this one with OpenDependPanel; it closes when the last of them closes.
        /// </summary>
        internal List<AbstractPanel> m_Dependants = new List<AbstractPanel>();

        private List<KeyValuePair<int, EventSystem.OnEvent>> m_PanelEvents = new List<KeyValuePair<int, EventSystem.OnEvent>>();

        /// <summary>
        /// The int value of the ID this panel was opened with.
        /// </summary>
        public int uiID { get; internal set; }

        /// <summary>
        /// Called once per instance, before the first open.
        /// </summary>
        protected virtual void OnUIInit()
        {
        }

        /// <summary>
        /// Called on every open, before OnPanelOpen.
        /// </summary>
        protected virtual void OnOpen()
        {
        }

        /// <summary>
        /// Receives the arguments of the open call (an empty array when none).
        /// </summary>
        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        /// <summary>
        /// Called when the panel closes, before its events are removed.
        /// </summary>
        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// Called just before the panel's GameObject is destroyed.
        /// </summary>
        protected virtual void BeforDestroy()
        {
        }

        /// <summary>
        /// Called when UIMgr changes this panel's Canvas.sortingOrder.
        /// </summary>
        protected virtual void OnSortingLayerUpdate()
        {
        }

        /// <summary>
        /// 回退键: UIMgr.ProcessBackKey asks the panels from the top down.
        /// </summary>
        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NONE;
        }

        /// <summary>
        /// Closes this panel. Safe to call again, or after the panel is already closed.
        /// </summary>
        public void CloseSelfPanel()
        {
            if (m_IsPanelClosed)
            {
                return;
            }
            UIMgr.S.ClosePanel(this);
        }

        /// <summary>
        /// The flag does not narrow the lookup: every sprite is found by name in Resources.
        /// </summary>
        public Sprite FindSprite(string spriteName, bool xxx = false)
        {
            return Resources.Load<Sprite>(spriteName);
        }

        /// <summary>
        /// Opens a panel that lives with this one: it closes when the last panel depending on it closes.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            UIMgr.S.OpenDependPanel(this, uiID, listener, args);
        }

        /// <summary>
        /// Registers with the EventSystem (which ignores a handler already registered for the key);
        /// removed when the panel closes.
        /// </summary>
        protected void RegisterEvent<T>(T key, EventSystem.OnEvent fun) where T : IConvertible
        {
            m_PanelEvents.Add(new KeyValuePair<int, EventSystem.OnEvent>(key.ToInt32(null), fun));
            TSingleton<EventSystem>.S.Register(key, fun);
        }

        internal void UnRegisterAllEvents()
        {
            for (int i = 0; i < m_PanelEvents.Count; ++i)
            {
                TSingleton<EventSystem>.S.UnRegister(m_PanelEvents[i].Key, m_PanelEvents[i].Value);
            }
            m_PanelEvents.Clear();
        }

        internal void SetSortingOrder(int order)
        {
            if (m_PanelSortingOrder == order)
            {
                return;
            }
            m_PanelSortingOrder = order;
            m_PanelCanvas.sortingOrder = order;
            OnSortingLayerUpdate();
        }

        internal void DoUIInit()
        {
            m_HasUIInit = true;
            OnUIInit();
        }

        /// <summary>
        /// One open: the show hook, OnOpen, OnPanelOpen; stops if the panel closed itself on the way.
        /// </summary>
        internal void DoOpen(object[] args)
        {
            OnShowPanel();
            if (m_IsPanelClosed)
            {
                return;
            }
            OnOpen();
            if (m_IsPanelClosed)
            {
                return;
            }
            OnPanelOpen(args);
        }

        internal void DoClose()
        {
            OnClosePanel();
            OnClose();
        }

        internal void DoBeforDestroy()
        {
            BeforDestroy();
        }

        /// <summary>
        /// Hook for AbstractAnimPanel: runs on every open, before OnOpen.
        /// </summary>
        internal virtual void OnShowPanel()
        {
        }

        /// <summary>
        /// Hook for AbstractAnimPanel: runs when the panel closes, before OnClose.
        /// </summary>
        internal virtual void OnClosePanel()
        {
        }
    }
}
