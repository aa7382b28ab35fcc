// Stand-in for the Spine runtime (Spine, Spine.Unity): SkeletonGraphic keeps the animation that SetAnimation set; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class TrackEntry
    {
    }

    public class AnimationState
    {
        /// <summary>
        /// Stand-in only: the animation and loop flag of the last SetAnimation (one track is enough for the callers).
        /// </summary>
        public string CurrentAnimationName { get; private set; }

        public bool CurrentLoop { get; private set; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            CurrentAnimationName = animationName;
            CurrentLoop = loop;
            return new TrackEntry();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute
    {
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;

        private Spine.AnimationState m_AnimationState;

        /// <summary>
        /// Created on demand.
        /// </summary>
        public Spine.AnimationState AnimationState
        {
            get
            {
                if (m_AnimationState == null)
                {
                    m_AnimationState = new Spine.AnimationState();
                }
                return m_AnimationState;
            }
        }

        /// <summary>
        /// Overwrite starts a fresh animation state, as the skeleton is rebuilt.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (overwrite)
            {
                m_AnimationState = null;
            }
        }
    }
}
