/*
 * Damages a Stone by 1 each time its collider starts touching this tooth in 2D physics; contacts
 * with anything else are ignored.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class Tooth : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer m_SpriteRenderer;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            var stone = collision.collider.GetComponent<Stone>();
            if (stone == null)
            {
                return;
            }
            stone.ApplyDamage(1);
        }
    }
}
