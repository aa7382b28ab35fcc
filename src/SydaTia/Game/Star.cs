using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The star a broken stone leaves; its gold is paid by StoneControl.AddStar. It shows for a
    /// second and goes back to its pool.
    /// </summary>
    public class Star : MonoBehaviour
    {
        private const float SHOW_TIME = 1f;

        private int m_Index;

        public void Init(int index)
        {
            m_Index = index;
            this.CallWithDelay(() =>
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }, SHOW_TIME);
        }
    }
}
