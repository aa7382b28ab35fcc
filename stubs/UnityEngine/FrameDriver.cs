// Stand-in for the Unity engine's player loop (stand-in-only API): a plain stand-in that lets the project's code run;
// no rendering, physics or sound. The host (tests, the example) runs frames on a simulated clock.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class FrameDriver
    {
        /// <summary>
        /// Live GameObjects in creation order (Resources templates included; they are skipped by the frame).
        /// </summary>
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<float, Object>> s_DelayedDestroys = new List<KeyValuePair<float, Object>>();

        /// <summary>
        /// Raised once a frame after the coroutines step, with the frame's scaled deltaTime.
        /// </summary>
        public static event Action<float> Tick;

        /// <summary>
        /// Raised by ResetScene once every object is destroyed, so other stand-ins clear their state.
        /// </summary>
        public static event Action SceneReset;

        internal static void Register(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && Messages.Get(behaviour.GetType()).runsInFrames)
            {
                s_Behaviours.Add(behaviour);
            }
        }

        internal static void DestroyLater(Object obj, float time)
        {
            s_DelayedDestroys.Add(new KeyValuePair<float, Object>(time, obj));
        }

        private static bool CanRun(MonoBehaviour behaviour)
        {
            return !behaviour.m_Destroyed && behaviour.m_Awoken && behaviour.enabled && behaviour.m_GameObject.activeInHierarchy;
        }

        /// <summary>
        /// One frame: the clock advances by dt; Start of components not yet started, Update, coroutines, Tick,
        /// LateUpdate, then end-of-frame coroutines.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);

            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (!behaviour.m_Started && CanRun(behaviour))
                {
                    behaviour.m_Started = true;
                    Messages.Call(behaviour, Messages.Get(behaviour.GetType()).Start);
                }
            }
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && CanRun(behaviour))
                {
                    Messages.Call(behaviour, Messages.Get(behaviour.GetType()).Update);
                }
            }

            s_Coroutines.RemoveAll(c => c.m_Done);
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.isReady)
                {
                    coroutine.MoveNext();
                }
            }

            if (Tick != null)
            {
                Tick(Time.deltaTime);
            }

            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && CanRun(behaviour))
                {
                    Messages.Call(behaviour, Messages.Get(behaviour.GetType()).LateUpdate);
                }
            }

            foreach (KeyValuePair<float, Object> pair in s_DelayedDestroys.ToArray())
            {
                if (Time.time >= pair.Key)
                {
                    s_DelayedDestroys.Remove(pair);
                    Object.DestroyImmediate(pair.Value);
                }
            }

            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (!coroutine.m_Done && coroutine.m_WaitEndOfFrame)
                {
                    coroutine.MoveNext();
                }
            }
        }

        /// <summary>
        /// Frames of dt until the clock has advanced by seconds (the last frame may be shorter).
        /// </summary>
        public static void Run(float seconds, float dt = 0.05f)
        {
            double remaining = seconds;
            while (remaining > 1e-5)
            {
                float step = (float)Math.Min(dt, remaining);
                Step(step);
                remaining -= step;
            }
        }

        /// <summary>
        /// Destroys every object (and those created meanwhile), clears coroutines and Resources templates, resets the
        /// clock, then raises SceneReset.
        /// </summary>
        public static void ResetScene()
        {
            while (s_Objects.Count > 0)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (go.transform.m_Parent == null || go.transform.m_Parent.m_Destroyed)
                    {
                        go.DestroyNow();
                    }
                }
            }
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DelayedDestroys.Clear();
            Resources.Clear();
            Time.Reset();
            if (SceneReset != null)
            {
                SceneReset();
            }
        }

        /// <summary>
        /// OnApplicationPause(pause) on every component of the active scene objects that has it.
        /// </summary>
        public static void SendApplicationPause(bool pause)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.isLive || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in go.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed)
                    {
                        Messages.Call(behaviour, Messages.Get(behaviour.GetType()).OnApplicationPause, pause);
                    }
                }
            }
        }
    }
}
