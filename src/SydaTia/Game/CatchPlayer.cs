using Ixberex;
using Spine.Unity;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The catcher of the catch game. Catches arrive as Unity's 3D trigger message: a gift adds a
    /// point and goes back to its pool, a bomb costs 10 points and explodes.
    /// </summary>
    public class CatchPlayer : MonoBehaviour
    {
        /// <summary>
        /// Points per gift; CatchGamePanel pays 20 tokens a point.
        /// </summary>
        private const int GIFT_SCORE = 1;

        [SerializeField]
        private SkeletonGraphic m_SkeletonGraphic;

        private CatchGamePanel m_Panel;

        public void Init(CatchGamePanel panel)
        {
            m_Panel = panel;
        }

        /// <summary>
        /// Loops the Spine animation named after the value ("idle", "run").
        /// </summary>
        public void PlayAnim(CatchPlayerAnim anim)
        {
            m_SkeletonGraphic.AnimationState.SetAnimation(0, anim.ToString(), true);
        }

        /// <summary>
        /// Only catches during play count; the countdown and the time-out catch nothing.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (!m_Panel.GameIsStart)
            {
                return;
            }

            BombItem bomb = other.GetComponent<BombItem>();
            if (bomb != null)
            {
                m_Panel.PlayerColloderbomb();
                bomb.SetSelfBomb();
                return;
            }

            m_Panel.AddScore(GIFT_SCORE);
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(other.gameObject);
        }
    }
}
