using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Instances of one prefab, kept inactive under the pool's root between uses. A maxCount of -1
    /// keeps every recycled instance.
    /// </summary>
    public class GameObjectPool
    {
        private string m_PoolName;
        private GameObject m_Prefab;
        private int m_MaxCount;
        private Transform m_Root;
        private Stack<GameObject> m_CacheStack = new Stack<GameObject>();
        private Dictionary<GameObject, GameObjectPool> m_InstancePoolMap;

        public string poolName
        {
            get { return m_PoolName; }
        }

        /// <summary>
        /// Every instance the pool creates is entered in instancePoolMap, so the owner can find
        /// the pool from the instance.
        /// </summary>
        public GameObjectPool(string poolName, GameObject prefab, int maxCount, int initCount, Transform root,
            Dictionary<GameObject, GameObjectPool> instancePoolMap)
        {
            m_PoolName = poolName;
            m_Prefab = prefab;
            m_MaxCount = maxCount;
            m_Root = root;
            m_InstancePoolMap = instancePoolMap;

            for (int i = 0; i < initCount; ++i)
            {
                GameObject go = CreateInstance();
                go.SetActive(false);
                m_CacheStack.Push(go);
            }
        }

        /// <summary>
        /// Returns an active instance: a cached one, or a new one under the pool's root.
        /// </summary>
        public GameObject Allocate()
        {
            GameObject go = m_CacheStack.Count > 0 ? m_CacheStack.Pop() : CreateInstance();
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Deactivates the instance and keeps it under the root, or destroys it when the cache
        /// already holds maxCount instances.
        /// </summary>
        public void Recycle(GameObject go)
        {
            if (m_MaxCount >= 0 && m_CacheStack.Count >= m_MaxCount)
            {
                m_InstancePoolMap.Remove(go);
                Object.Destroy(go);
                return;
            }

            go.SetActive(false);
            go.transform.SetParent(m_Root);
            m_CacheStack.Push(go);
        }

        private GameObject CreateInstance()
        {
            GameObject go = Object.Instantiate(m_Prefab);
            go.transform.SetParent(m_Root);
            m_InstancePoolMap[go] = this;
            return go;
        }
    }
}
