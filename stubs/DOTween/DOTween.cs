// Stand-in for DOTween's static DOTween class: creates tweens and updates them on FrameDriver.Tick (scaled time);
// FrameDriver.SceneReset clears them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static bool s_Hooked;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, () =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        /// <summary>
        /// Kills the running tweens whose target is this object; returns how many.
        /// Tweens nested in a Sequence are not reached, as in DOTween.
        /// </summary>
        public static int Kill(object target)
        {
            int count = 0;
            foreach (Tween t in s_Tweens)
            {
                if (t.m_Active && !t.m_InSequence && Equals(t.target, target))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }

        public static int KillAll()
        {
            int count = 0;
            foreach (Tween t in s_Tweens)
            {
                if (t.m_Active)
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                FrameDriver.Tick += Update;
                FrameDriver.SceneReset += s_Tweens.Clear;
            }
            s_Tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// One frame: tweens made during it start on the next one. A tween whose target was destroyed is killed
        /// silently; one that ends applies its end state, then fires OnComplete once.
        /// </summary>
        private static void Update(float deltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.m_Active || t.m_InSequence)
                {
                    continue;
                }
                Sequence s = t as Sequence;
                if (t.TargetDestroyed() || (s != null && s.ChildTargetDestroyed()))
                {
                    t.Kill();
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.Goto(t.elapsed))
                {
                    t.Kill();
                    if (t.onComplete != null)
                    {
                        t.onComplete();
                    }
                }
            }
            s_Tweens.RemoveAll(t => !t.m_Active || t.m_InSequence);
        }
    }
}
