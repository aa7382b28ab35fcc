using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The diamonds that fly to the diamond counter when packs are collected; only cosmetic.
    /// </summary>
    public class DiamondFly : MonoBehaviour
    {
        /// <summary>
        /// Moves from where it stands to the target in duration seconds, then hides.
        /// </summary>
        public void Play(RectTransform target, float duration)
        {
            Vector3 startPos = transform.position;
            DOTween.To(() => 0f, (t) =>
            {
                transform.position = startPos + (target.position - startPos) * t;
            }, 1f, duration).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
