// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens run on the stand-in's frames
// (FrameDriver.Tick), honour SetEase/SetLoops/Sequence, fire OnComplete once when they end and stop on Kill.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        InOutCubic,
        OutBounce,
    }

    /// <summary>
    /// Incremental is declared but plays as Restart: no caller uses it.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd,
    }

    public enum PathType
    {
        Linear,
        CatmullRom,
    }

    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D,
    }

    public abstract class Tween
    {
        public object target;
        public float duration;
        /// <summary>
        /// Time played so far, all loops together.
        /// </summary>
        public float elapsed;
        /// <summary>
        /// -1 = infinite.
        /// </summary>
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public Ease ease = Ease.OutQuad;
        public TweenCallback onComplete;

        internal bool m_Active = true;
        /// <summary>
        /// Set when a Sequence takes the tween over: the Sequence drives it from then on.
        /// </summary>
        internal bool m_InSequence;

        public bool IsActive()
        {
            return m_Active;
        }

        public void Kill()
        {
            m_Active = false;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>
        /// Applies the state at the given time (all loops together); true once every loop has ended.
        /// </summary>
        internal bool Goto(float time)
        {
            bool complete = loops >= 0 && time >= duration * loops;
            int loop = complete ? loops - 1 : (int)(time / duration);
            float position = complete ? duration : time - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                position = duration - position;
            }
            ApplyAt(position);
            return complete;
        }

        /// <summary>
        /// Applies the state at a position inside one loop (0..duration).
        /// </summary>
        protected abstract void ApplyAt(float position);

        /// <summary>
        /// True when the target is a destroyed Unity object (one that compares equal to null).
        /// </summary>
        internal bool TargetDestroyed()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> m_Startup;
        private Action<float> m_Apply;

        /// <param name="startup">Reads the start value when the tween first plays and returns the setter of the eased fraction.</param>
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            m_Startup = startup;
        }

        protected override void ApplyAt(float position)
        {
            if (m_Apply == null)
            {
                m_Apply = m_Startup();
            }
            float t = duration > 0 ? position / duration : 1f;
            m_Apply(Evaluate(ease, t));
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2 / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// Plays its tweens on one timeline; each starts at its place and fires its own OnComplete when it ends.
    /// </summary>
    public class Sequence : Tween
    {
        private class Child
        {
            public Tween tween;
            public float start;
            public bool done;
        }

        private readonly List<Child> m_Children = new List<Child>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.m_InSequence = true;
            m_Children.Add(new Child { tween = t, start = atPosition });
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal bool ChildTargetDestroyed()
        {
            foreach (Child child in m_Children)
            {
                if (child.tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        protected override void ApplyAt(float position)
        {
            foreach (Child child in m_Children)
            {
                if (child.done || !child.tween.m_Active || position < child.start)
                {
                    continue;
                }
                if (child.tween.Goto(position - child.start))
                {
                    child.done = true;
                    if (child.tween.onComplete != null)
                    {
                        child.tween.onComplete();
                    }
                }
            }
        }
    }
}
