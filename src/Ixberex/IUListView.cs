using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 列表. Builds one clone of m_CellTemplate per data item under a child "Content" and hands each
    /// cell to the renderer with its index. The scroll position is only held here: nothing is laid
    /// out or scrolled.
    /// </summary>
    public class IUListView : MonoBehaviour
    {
        [SerializeField]
        protected GameObject m_CellTemplate;

        private Action<Transform, int> m_CellRenderer;
        private Transform m_Content;
        private List<GameObject> m_Cells = new List<GameObject>();
        private float m_ScrollPosition;

        /// <summary>
        /// The normalized scroll fraction of one cell: 1 / cell count, 0 when there is none.
        /// </summary>
        public float cellPrecent
        {
            get
            {
                if (m_Cells.Count == 0)
                {
                    return 0;
                }
                return 1f / m_Cells.Count;
            }
        }

        /// <summary>
        /// Called with (cell root, index) for every cell on each SetDataCount.
        /// </summary>
        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        /// <summary>
        /// Keeps exactly count cells (existing ones are reused, extra ones destroyed) and renders all of them.
        /// </summary>
        public void SetDataCount(int count)
        {
            if (m_Content == null)
            {
                m_Content = new GameObject("Content").transform;
                m_Content.SetParent(transform);
                // An inactive template keeps itself out of the list, and its clones start inactive.
                m_CellTemplate.SetActive(false);
            }

            while (m_Cells.Count > count)
            {
                GameObject cell = m_Cells[m_Cells.Count - 1];
                m_Cells.RemoveAt(m_Cells.Count - 1);
                Destroy(cell);
            }
            while (m_Cells.Count < count)
            {
                GameObject cell = Instantiate(m_CellTemplate, m_Content);
                cell.SetActive(true);
                m_Cells.Add(cell);
            }

            if (m_CellRenderer == null)
            {
                return;
            }
            for (int i = 0; i < m_Cells.Count; ++i)
            {
                m_CellRenderer(m_Cells[i].transform, i);
            }
        }

        /// <summary>
        /// Scrolls so that cell index comes first.
        /// </summary>
        public void MoveByIndex(int index)
        {
            m_ScrollPosition = index * cellPrecent;
        }

        /// <summary>
        /// Scrolls to a normalized position.
        /// </summary>
        public void MoveToTarget(float target)
        {
            m_ScrollPosition = target;
        }
    }
}
