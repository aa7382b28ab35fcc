using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Creates the list items and the winners-ticker rows by prefab name and keeps recycled ones
    /// for reuse, one pool per name.
    /// </summary>
    public class EntityControl : TMonoSingleton<EntityControl>
    {
        private const string WIN_TABLE_PREFAB_NAME = "SingleTable";

        private Dictionary<string, Stack<GameObject>> m_PoolMap = new Dictionary<string, Stack<GameObject>>();

        /// <summary>
        /// The ticker's parent, kept for the rows that chain the next one without a parent.
        /// </summary>
        private Transform m_WinTableParent;

        /// <summary>
        /// A recycled object of that name comes back active; otherwise a new instance is made,
        /// named after the prefab so Recycle finds its pool.
        /// </summary>
        public GameObject GetObjByName(string prefabName)
        {
            Stack<GameObject> pool;
            if (m_PoolMap.TryGetValue(prefabName, out pool) && pool.Count > 0)
            {
                GameObject pooledObj = pool.Pop();
                pooledObj.SetActive(true);
                return pooledObj;
            }

            GameObject obj = Instantiate(Resources.Load(prefabName) as GameObject);
            obj.name = prefabName;
            return obj;
        }

        /// <summary>
        /// Starts a ticker row under the parent; without one, under the last parent given.
        /// </summary>
        public void CreatWinTable(Transform parent = null)
        {
            if (parent != null)
            {
                m_WinTableParent = parent;
            }

            GameObject obj = GetObjByName(WIN_TABLE_PREFAB_NAME);
            obj.GetComponent<SingleTable>().SetPro(m_WinTableParent);
        }

        /// <summary>
        /// Deactivates the object and keeps it, under this object, for the next request of its
        /// name.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.SetParent(transform);

            Stack<GameObject> pool;
            if (!m_PoolMap.TryGetValue(obj.name, out pool))
            {
                pool = new Stack<GameObject>();
                m_PoolMap.Add(obj.name, pool);
            }
            pool.Push(obj);
        }
    }
}
