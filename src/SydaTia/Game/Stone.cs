using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A stone from the pipes. Each tooth hit takes one of its hits; the last one breaks it into a
    /// star (StoneControl.AddStar pays the gold) and sends it back to its pool.
    /// </summary>
    public class Stone : MonoBehaviour
    {
        [SerializeField]
        protected SpriteRenderer m_SpriteRenderer;

        /// <summary>
        /// The hits it started with.
        /// </summary>
        protected int m_Id;

        /// <summary>
        /// Hits left before it breaks.
        /// </summary>
        protected int m_State;

        public virtual void Init(int id)
        {
            m_Id = id;
            m_State = id;
            UpdateSprite();
        }

        /// <summary>
        /// The current skin's colours, one per hits left: hits left n shows colour n - 1.
        /// </summary>
        public virtual void UpdateSprite()
        {
            TDSkin skin = StoneControl.S.GetCurrentSkinByIndex(0);
            m_SpriteRenderer.color = skin.myColors[m_State - 1];
        }

        /// <summary>
        /// A broken stone takes no more hits.
        /// </summary>
        public void ApplyDamage(int damage)
        {
            if (m_State <= 0)
            {
                return;
            }

            m_State -= damage;
            if (m_State > 0)
            {
                UpdateSprite();
                return;
            }

            StoneControl.S.AddStar(m_Id, transform.position);
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
