using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Creates the pools, each with its own root under this object, and finds the pool of a
    /// recycled instance.
    /// </summary>
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private GameObjectPoolGroup m_Group = new GameObjectPoolGroup();
        private Dictionary<GameObject, GameObjectPool> m_InstancePoolMap = new Dictionary<GameObject, GameObjectPool>();

        public GameObjectPoolGroup group
        {
            get { return m_Group; }
        }

        /// <summary>
        /// Creates the named pool and adds it to the group. A name that already has a pool keeps
        /// that pool, so callers may request it on every bind.
        /// </summary>
        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            if (m_Group.HasPool(poolName))
            {
                return;
            }
            m_Group.AddPool(CreatePool(poolName, prefab, maxCount, initCount));
        }

        /// <summary>
        /// Creates a pool without adding it to the group; the caller adds it through group.
        /// </summary>
        public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            GameObject root = new GameObject(poolName);
            root.transform.SetParent(transform);
            return new GameObjectPool(poolName, prefab, maxCount, initCount, root.transform, m_InstancePoolMap);
        }

        public GameObject Allocate(string poolName)
        {
            return m_Group.GetPool(poolName).Allocate();
        }

        /// <summary>
        /// Returns the instance to the pool that created it.
        /// </summary>
        public void Recycle(GameObject go)
        {
            m_InstancePoolMap[go].Recycle(go);
        }
    }
}
