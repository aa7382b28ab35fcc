// Stand-in for the Unity engine (GameObject): a plain stand-in that lets the project's code run; no rendering,
// physics or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal readonly List<Component> m_Components = new List<Component>();
        private Transform m_Transform;
        private bool m_Destroying;

        /// <summary>
        /// A template returned by Resources.Load: kept out of the frame loop (no Awake, no Update); Instantiate makes
        /// scene objects from it.
        /// </summary>
        internal bool isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true, null)
        {
        }

        internal GameObject(string name, bool activeSelf, Transform parent)
        {
            m_Name = name;
            m_ActiveSelf = activeSelf;
            m_Transform = new RectTransform();
            Attach(m_Transform);
            FrameDriver.s_Objects.Add(this);
            if (parent != null)
            {
                m_Transform.SetParent(parent, false);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform trs = m_Transform; (object)trs != null; trs = trs.m_Parent)
                {
                    if (!trs.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Not destroyed and not part of a Resources template.
        /// </summary>
        internal bool isLive
        {
            get
            {
                if (m_Destroyed)
                {
                    return false;
                }
                for (Transform trs = m_Transform; (object)trs != null; trs = trs.m_Parent)
                {
                    if (trs.m_GameObject.isAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                OnHierarchyActivated();
            }
            else if (wasActive && !activeInHierarchy)
            {
                OnHierarchyDeactivated();
            }
        }

        /// <summary>
        /// Awake (first time) and OnEnable of every component that is now active in the hierarchy.
        /// </summary>
        internal void OnHierarchyActivated()
        {
            if (!m_ActiveSelf || !isLive)
            {
                return;
            }
            foreach (Component component in m_Components.ToArray())
            {
                if (!component.m_Destroyed && m_ActiveSelf)
                {
                    component.OnActivated();
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.OnHierarchyActivated();
            }
        }

        /// <summary>
        /// OnDisable of every enabled component that was active in the hierarchy; their coroutines stop.
        /// </summary>
        internal void OnHierarchyDeactivated()
        {
            foreach (Component component in m_Components.ToArray())
            {
                component.OnDeactivated();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    child.m_GameObject.OnHierarchyDeactivated();
                }
            }
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
            FrameDriver.Register(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component, fills its placeholders (Placeholders.Fill), then runs Awake and OnEnable if the object is
        /// active in the scene, as Unity does.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
            {
                return m_Transform;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Placeholders.Fill(component);
            if (!component.m_Destroyed && activeInHierarchy && isLive)
            {
                component.OnActivated();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component) && !component.m_Destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// On this object or its descendants, depth first; inactive objects are skipped, as in Unity.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectComponents(list);
            return list.ToArray();
        }

        private void CollectComponents<T>(List<T> list)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in m_Components)
            {
                if (component is T && !component.m_Destroyed)
                {
                    list.Add((T)(object)component);
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectComponents(list);
            }
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object (any access level), as Unity's SendMessage;
        /// lets a host or test deliver messages the stand-in never raises (OnCollisionEnter2D, OnMouseUp...).
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed)
                {
                    Messages.Send(behaviour, methodName, value);
                }
            }
        }

        internal void DestroyNow()
        {
            if (m_Destroyed || m_Destroying)
            {
                return;
            }
            m_Destroying = true;
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.DestroyNow();
            }
            for (int i = m_Components.Count - 1; i >= 0; i--)
            {
                if (i < m_Components.Count && !(m_Components[i] is Transform))
                {
                    m_Components[i].DestroyNow();
                }
            }
            if (m_Transform.m_Parent != null)
            {
                m_Transform.m_Parent.m_Children.Remove(m_Transform);
                m_Transform.m_Parent = null;
            }
            FrameDriver.s_Objects.Remove(this);
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
        }
    }
}
