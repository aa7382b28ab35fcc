/*
 * Drives one pooled bomb in the catch game. OnEnable resets its physics, collider and idle loop
 * each time the pool hands it out. Update recycles the bomb once it falls below local y -800.
 * SetSelfBomb freezes it, turns off its collider, plays the one-shot bomb animation and recycles
 * it 0.4 s later.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

namespace SydaTia.Game
{
    public class BombItem : MonoBehaviour
    {
        [SerializeField]
        private SkeletonGraphic m_SkeletonGraphic;

        [SpineAnimation]
        public string AnimationIdle;

        [SpineAnimation]
        public string AnimationBomb;

        private Collider m_SelfCollider;

        private void Awake()
        {
            m_SelfCollider = GetComponent<Collider>();
        }

        private void Start()
        {
            m_SkeletonGraphic.material.shader = Shader.Find("Spine/SkeletonGraphic (Premultiply Alpha)");
        }

        private void OnEnable()
        {
            // Turns physics back on, because SetSelfBomb left the body kinematic before the bomb
            // was recycled.
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            PlayIdleAnim();
        }

        private void PlayIdleAnim()
        {
            m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationIdle, true);
            m_SelfCollider.enabled = true;
        }

        private void Update()
        {
            // Bombs that fall past -800 without being hit go back to the pool instead of falling
            // forever.
            if (transform.localPosition.y <= -800)
            {
                Remove();
            }
        }

        private void Remove()
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        public void SetSelfBomb()
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // The collider is turned off so an exploding bomb cannot be hit a second time.
            m_SelfCollider.enabled = false;
            m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationBomb, false);

            this.CallWithDelay(() =>
            {
                Remove();
            }, 0.4f);
        }

    }
}
