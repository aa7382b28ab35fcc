using DG.Tweening;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// DOTween扩展.
    /// </summary>
    public static class DoTweenExtend
    {
        /// <summary>
        /// Tweens the ScrollRect's horizontalNormalizedPosition to target.
        /// </summary>
        public static Tweener DoScrollHorizontal(ScrollRect sr, float target, float duration)
        {
            return DOTween.To(() => sr.horizontalNormalizedPosition, x => sr.horizontalNormalizedPosition = x, target, duration);
        }
    }
}
