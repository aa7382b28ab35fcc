using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// 面板管理. A panel is opened by its ID's enum name: the AbstractPanel subclass of that name in
    /// this assembly (SetPanelType for a class of another name). Open panels are kept in a list from
    /// bottom to top, and each panel's Canvas.sortingOrder is its index in that list.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private static Dictionary<string, Type> s_PanelTypesByName;

        private UIRoot m_UIRoot;
        private List<AbstractPanel> m_PanelList = new List<AbstractPanel>();
        private Dictionary<int, Type> m_PanelTypes = new Dictionary<int, Type>();

        private enum OpenMode
        {
            Normal,
            Top,
            Bottom
        }

        /// <summary>
        /// Created on first use: a GameObject "UIRoot" with the root Canvas and a CanvasScaler, and a
        /// child "UICamera" with the UI camera.
        /// </summary>
        public UIRoot uiRoot
        {
            get
            {
                if (m_UIRoot == null)
                {
                    GameObject rootGo = new GameObject("UIRoot");
                    Canvas canvas = rootGo.AddComponent<Canvas>();
                    rootGo.AddComponent<CanvasScaler>();

                    GameObject cameraGo = new GameObject("UICamera");
                    cameraGo.transform.SetParent(rootGo.transform);
                    Camera camera = cameraGo.AddComponent<Camera>();

                    m_UIRoot = new UIRoot();
                    m_UIRoot.rootCanvas = canvas;
                    m_UIRoot.uiCamera = camera;
                }
                return m_UIRoot;
            }
        }

        /// <summary>
        /// Opens the panel above the open ones; an open panel stays where it is and gets OnOpen and
        /// OnPanelOpen(args) again.
        /// </summary>
        public void OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            DoOpenPanel(uiID, OpenMode.Normal, null, args);
        }

        /// <summary>
        /// Opens the panel, or brings the open one, above every other panel; the listener gets the
        /// panel once it is open.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            DoOpenPanel(uiID, OpenMode.Top, listener, args);
        }

        /// <summary>
        /// Opens the panel, or moves the open one, just under the top panel (the waiting panel its
        /// caller leaves showing while it loads) and above every other panel.
        /// </summary>
        public void OpenBottomPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            DoOpenPanel(uiID, OpenMode.Bottom, null, args);
        }

        /// <summary>
        /// Closes the panel of this ID; nothing happens if it is not open.
        /// </summary>
        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel == null)
            {
                return;
            }
            ClosePanel(panel);
        }

        /// <summary>
        /// The open panel of this ID, or null.
        /// </summary>
        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            int id = uiID.ToInt32(null);
            for (int i = 0; i < m_PanelList.Count; ++i)
            {
                if (m_PanelList[i].uiID == id)
                {
                    return m_PanelList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Names the panel class of an ID whose enum name differs from the class name.
        /// </summary>
        public void SetPanelType<T>(T uiID, Type panelType) where T : IConvertible
        {
            m_PanelTypes[uiID.ToInt32(null)] = panelType;
        }

        /// <summary>
        /// 回退键: asks the open panels from the top down until one returns BLOCK or PROCESS_AND_BLOCK.
        /// </summary>
        public void ProcessBackKey()
        {
            List<AbstractPanel> panels = new List<AbstractPanel>(m_PanelList);
            for (int i = panels.Count - 1; i >= 0; --i)
            {
                if (panels[i].m_IsPanelClosed)
                {
                    continue;
                }
                BackKeyCodeResult result = panels[i].OnBackKeyDown();
                if (result == BackKeyCodeResult.BLOCK || result == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }

        internal void OpenDependPanel<T>(AbstractPanel owner, T uiID, Action<AbstractPanel> listener, object[] args) where T : IConvertible
        {
            if (owner.m_IsPanelClosed)
            {
                return;
            }
            // The panel shows with its owner, so it comes to the top like an OpenTopPanel.
            AbstractPanel panel = DoOpenPanel(uiID, OpenMode.Top, listener, args);
            if (panel == null || panel.m_IsPanelClosed)
            {
                return;
            }
            if (!panel.m_Dependants.Contains(owner))
            {
                panel.m_Dependants.Add(owner);
            }
        }

        /// <summary>
        /// OnClose, remove the panel's events, close the panels only it still depended on,
        /// BeforDestroy, destroy the GameObject. A panel that is not open is left alone.
        /// </summary>
        internal void ClosePanel(AbstractPanel panel)
        {
            if (panel.m_IsPanelClosed || !m_PanelList.Contains(panel))
            {
                return;
            }
            panel.m_IsPanelClosed = true;
            m_PanelList.Remove(panel);

            panel.DoClose();
            panel.UnRegisterAllEvents();

            List<AbstractPanel> panels = new List<AbstractPanel>(m_PanelList);
            for (int i = 0; i < panels.Count; ++i)
            {
                if (panels[i].m_Dependants.Remove(panel) && panels[i].m_Dependants.Count == 0)
                {
                    ClosePanel(panels[i]);
                }
            }

            panel.DoBeforDestroy();
            Destroy(panel.gameObject);

            UpdateSortingOrder();
        }

        private AbstractPanel DoOpenPanel<T>(T uiID, OpenMode mode, Action<AbstractPanel> listener, object[] args) where T : IConvertible
        {
            if (args == null)
            {
                args = new object[0];
            }

            AbstractPanel panel = FindPanel(uiID);
            if (panel == null)
            {
                panel = CreatePanel(uiID);
                if (panel == null)
                {
                    return null;
                }
                if (mode == OpenMode.Bottom)
                {
                    m_PanelList.Insert(Math.Max(0, m_PanelList.Count - 1), panel);
                }
                else
                {
                    m_PanelList.Add(panel);
                }
            }
            else if (mode != OpenMode.Normal)
            {
                m_PanelList.Remove(panel);
                if (mode == OpenMode.Bottom)
                {
                    m_PanelList.Insert(Math.Max(0, m_PanelList.Count - 1), panel);
                }
                else
                {
                    m_PanelList.Add(panel);
                }
            }
            UpdateSortingOrder();

            if (!panel.m_HasUIInit)
            {
                panel.DoUIInit();
            }
            if (!panel.m_IsPanelClosed)
            {
                panel.DoOpen(args);
            }

            if (listener != null)
            {
                listener(panel);
            }
            return panel;
        }

        private AbstractPanel CreatePanel<T>(T uiID) where T : IConvertible
        {
            int id = uiID.ToInt32(null);
            string name = uiID.ToString();

            Type panelType;
            if (!m_PanelTypes.TryGetValue(id, out panelType))
            {
                panelType = FindPanelType(name);
            }
            if (panelType == null)
            {
                Log.w("UIMgr: " + name + " has no panel class, nothing opened");
                return null;
            }

            Log.i("UIMgr: open " + name);
            GameObject go = new GameObject(name);
            go.transform.SetParent(uiRoot.rootCanvas.transform);
            // The Canvas comes first, so the panel finds it from its own Awake on.
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.worldCamera = uiRoot.uiCamera;

            AbstractPanel panel = (AbstractPanel)go.AddComponent(panelType);
            panel.uiID = id;
            panel.m_PanelCanvas = canvas;
            return panel;
        }

        private static Type FindPanelType(string name)
        {
            if (s_PanelTypesByName == null)
            {
                s_PanelTypesByName = new Dictionary<string, Type>();
                Type[] types = typeof(UIMgr).Assembly.GetTypes();
                for (int i = 0; i < types.Length; ++i)
                {
                    Type type = types[i];
                    if (type.IsAbstract || !typeof(AbstractPanel).IsAssignableFrom(type) || s_PanelTypesByName.ContainsKey(type.Name))
                    {
                        continue;
                    }
                    s_PanelTypesByName.Add(type.Name, type);
                }
            }

            Type panelType;
            s_PanelTypesByName.TryGetValue(name, out panelType);
            return panelType;
        }

        private void UpdateSortingOrder()
        {
            List<AbstractPanel> panels = new List<AbstractPanel>(m_PanelList);
            for (int i = 0; i < panels.Count; ++i)
            {
                if (!panels[i].m_IsPanelClosed)
                {
                    panels[i].SetSortingOrder(i);
                }
            }
        }
    }
}
