// Stand-in for the Unity engine (MonoBehaviour, its messages and coroutines): a plain stand-in that lets the
// project's code run; no rendering, physics or sound. Messages are found by name (any access level, the most derived
// declaration) and run by GameObject (Awake, OnEnable, OnDisable, OnDestroy) and FrameDriver (Start, Update,
// LateUpdate, OnApplicationPause).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        private bool m_OnEnableCalled;
        private bool m_Destroying;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            m_Coroutines.Add(coroutine);
            FrameDriver.s_Coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }

        internal override void OnActivated()
        {
            Messages.Set messages = Messages.Get(GetType());
            if (!m_Awoken)
            {
                m_Awoken = true;
                Messages.Call(this, messages.Awake);
            }
            if (enabled && !m_OnEnableCalled && !m_Destroyed && m_GameObject.activeInHierarchy)
            {
                m_OnEnableCalled = true;
                Messages.Call(this, messages.OnEnable);
            }
        }

        internal override void OnDeactivated()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Messages.Call(this, Messages.Get(GetType()).OnDisable);
            }
            StopAllCoroutines();
        }

        internal override void OnEnabledChanged()
        {
            if (!m_Awoken || m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Messages.Call(this, Messages.Get(GetType()).OnEnable);
            }
            else if (!enabled && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Messages.Call(this, Messages.Get(GetType()).OnDisable);
            }
        }

        internal override void DestroyNow()
        {
            if (m_Destroying)
            {
                return;
            }
            m_Destroying = true;
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Messages.Call(this, Messages.Get(GetType()).OnDisable);
            }
            StopAllCoroutines();
            if (m_Awoken)
            {
                Messages.Call(this, Messages.Get(GetType()).OnDestroy);
            }
            base.DestroyNow();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine: null waits for the next frame, WaitForSeconds for the scaled clock, WaitForEndOfFrame for the
    /// end of the frame, a Coroutine or IEnumerator for that routine to finish.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        private readonly IEnumerator m_Routine;
        internal bool m_Done;
        private int m_YieldFrame;
        private float m_WaitUntil;
        private Coroutine m_WaitFor;
        private Coroutine m_Waiter;
        internal bool m_WaitEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        /// <summary>
        /// Ready to resume in the coroutine step of the current frame.
        /// </summary>
        internal bool isReady
        {
            get
            {
                return !m_Done && m_WaitFor == null && !m_WaitEndOfFrame && Time.frameCount > m_YieldFrame && Time.time >= m_WaitUntil;
            }
        }

        internal void MoveNext()
        {
            if (m_Done)
            {
                return;
            }
            m_WaitEndOfFrame = false;
            m_WaitFor = null;
            m_WaitUntil = 0f;
            object current;
            try
            {
                if (!m_Routine.MoveNext())
                {
                    Finish();
                    return;
                }
                current = m_Routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            m_YieldFrame = Time.frameCount;
            if (current is WaitForSeconds)
            {
                m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_WaitEndOfFrame = true;
            }
            else if (current is IEnumerator)
            {
                current = m_Owner.StartCoroutine((IEnumerator)current);
            }
            Coroutine inner = current as Coroutine;
            if (inner != null && !inner.m_Done)
            {
                m_WaitFor = inner;
                inner.m_Waiter = this;
            }
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        private void Finish()
        {
            Stop();
            Coroutine waiter = m_Waiter;
            m_Waiter = null;
            if (waiter != null && waiter.m_WaitFor == this)
            {
                waiter.MoveNext();
            }
        }
    }

    /// <summary>
    /// The Unity messages of each type, found once by reflection.
    /// </summary>
    internal static class Messages
    {
        internal sealed class Set
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo OnDisable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo OnDestroy;
            public MethodInfo OnApplicationPause;

            public bool runsInFrames
            {
                get { return Start != null || Update != null || LateUpdate != null; }
            }
        }

        private static readonly Dictionary<Type, Set> s_Sets = new Dictionary<Type, Set>();
        private static readonly Dictionary<string, MethodInfo> s_Named = new Dictionary<string, MethodInfo>();

        internal static Set Get(Type type)
        {
            Set set;
            if (!s_Sets.TryGetValue(type, out set))
            {
                set = new Set();
                set.Awake = Find(type, "Awake", 0);
                set.OnEnable = Find(type, "OnEnable", 0);
                set.OnDisable = Find(type, "OnDisable", 0);
                set.Start = Find(type, "Start", 0);
                set.Update = Find(type, "Update", 0);
                set.LateUpdate = Find(type, "LateUpdate", 0);
                set.OnDestroy = Find(type, "OnDestroy", 0);
                set.OnApplicationPause = Find(type, "OnApplicationPause", 1);
                s_Sets[type] = set;
            }
            return set;
        }

        /// <summary>
        /// The most derived declaration of the name (paramCount -1: any), walking base classes down to MonoBehaviour.
        /// </summary>
        private static MethodInfo Find(Type type, string name, int paramCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && !method.IsGenericMethod && (paramCount < 0 || method.GetParameters().Length == paramCount))
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        internal static void Call(MonoBehaviour target, MethodInfo method, params object[] args)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                // Whatever the method returns is dropped, so a message declared to return
                // IEnumerator, such as an IEnumerator Start, is not run as a coroutine when it is
                // called through here, whereas Unity starts such a Start as a coroutine.
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Send(MonoBehaviour target, string methodName, object value)
        {
            string key = target.GetType().FullName + "." + methodName + (value == null ? "/0" : "/1");
            MethodInfo method;
            if (!s_Named.TryGetValue(key, out method))
            {
                method = Find(target.GetType(), methodName, value == null ? 0 : 1) ?? Find(target.GetType(), methodName, -1);
                s_Named[key] = method;
            }
            // A behaviour that lacks the method is passed over silently, and nothing here logs
            // when no behaviour of the object has it, unlike Unity's SendMessage, whose default
            // RequireReceiver option logs an error in that case.
            if (method != null)
            {
                Call(target, method, method.GetParameters().Length == 1 ? new object[] { value } : new object[0]);
            }
        }
    }
}
