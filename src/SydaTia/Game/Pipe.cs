using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// One of PipeControl's pipes. It stays hidden until StartAllocateBall; from then on each
    /// AllocateBall drops one stone at the pipe, which PipeControl moves to the stock.
    /// </summary>
    public class Pipe : MonoBehaviour
    {
        /// <summary>
        /// Tooth hits a dropped stone takes before it breaks.
        /// </summary>
        private const int STONE_STATE = 3;

        /// <summary>
        /// The stone pool of each skin 1 to 5, as StoneControl.AddStone picks them (skin 1 takes
        /// the first of its three pools).
        /// </summary>
        private static readonly string[] SKIN_STONE_POOL_NAMES = new string[] { "Stone1", "SkinState4", "SkinState3", "SkinState2", "SkinState4" };

        private int m_Index;
        private bool m_IsActive;

        public void InitPipe(int index)
        {
            m_Index = index;
            m_IsActive = false;
            gameObject.SetActive(false);
        }

        public void StartAllocateBall()
        {
            m_IsActive = true;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns the dropped stone, or null while the pipe is not active.
        /// </summary>
        public Transform AllocateBall()
        {
            if (!m_IsActive)
            {
                return null;
            }

            string poolName = SKIN_STONE_POOL_NAMES[DataClassHandler<GameInfo>.data.GetCurrentSkinIndex() - 1];
            GameObject stoneObj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(poolName);
            Stone stone = stoneObj.GetComponent<Stone>();
            stone.Init(STONE_STATE);
            stone.transform.position = transform.position;
            return stone.transform;
        }
    }
}
