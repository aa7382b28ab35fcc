using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The pools reachable by name through GameObjectPoolMgr.
    /// </summary>
    public class GameObjectPoolGroup
    {
        private Dictionary<string, GameObjectPool> m_PoolMap = new Dictionary<string, GameObjectPool>();

        /// <summary>
        /// A pool added under a name already in use replaces the earlier one.
        /// </summary>
        public void AddPool(GameObjectPool pool)
        {
            m_PoolMap[pool.poolName] = pool;
        }

        public bool HasPool(string poolName)
        {
            return m_PoolMap.ContainsKey(poolName);
        }

        public GameObjectPool GetPool(string poolName)
        {
            return m_PoolMap[poolName];
        }
    }
}
