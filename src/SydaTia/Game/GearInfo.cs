/*
 * Holds one gear's saved body id, tooth id, index and upgrade entries. Every change is reported to
 * the player data's dirty recorder. Init must run before GetHandlerByKey. It wraps the upgrade
 * list in a helper for "Gear" items that adds entries missing from the table and marks the data
 * dirty if it did. SetBodyID marks the data dirty, then notifies the registered listeners.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class GearInfo : IDataClass
    {
        public int m_BodyId = 1;
        public int m_ToothId = 1;
        public List<UpgradeInfo> m_UpgradeInfoList;
        /// <summary>
        /// Stays -1 unless the index constructor is used.
        /// </summary>
        public int m_Index = -1;
        private UpgradeInfoHelper m_InfoHelper;
        private System.Action m_OnBodyChangeEvent;
        private System.Action m_OnToothChangeEvent;

        public GearInfo(int index)
        {
            m_Index = index;
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public GearInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void Init()
        {
            // A new gear has no list yet. The helper appends to this same list, so added entries
            // are saved with the gear.
            if (m_UpgradeInfoList == null)
            {
                m_UpgradeInfoList = new List<UpgradeInfo>();
            }

            m_InfoHelper = new UpgradeInfoHelper("Gear", m_UpgradeInfoList);
            if (m_InfoHelper.InitAsTable())
            {
                SetDataDirty();
            }
        }

        public UpgradeHandler GetHandlerByKey(string key)
        {
            // m_InfoHelper is only set by Init, so this needs Init to have run.
            return m_InfoHelper.GetHandlerByKey(key);
        }

        public List<UpgradeInfo> GetUpgradeInfoList()
        {
            return m_UpgradeInfoList;
        }

        public int GetBodyID()
        {
            return m_BodyId;
        }

        public int GetToothID()
        {
            return m_ToothId;
        }

        public void SetBodyID(int id)
        {
            m_BodyId = id;
            SetDataDirty();
            // The null check skips the call when no listener is registered.
            if (m_OnBodyChangeEvent != null)
            {
                m_OnBodyChangeEvent();
            }
        }

        public void RegisterBodyChangeEvent(System.Action handler)
        {
            m_OnBodyChangeEvent += handler;
        }

        public void UnregisterBodyChangeEvent(System.Action handler)
        {
            m_OnBodyChangeEvent -= handler;
        }

        public int GetGearIndex()
        {
            return m_Index;
        }
    }
}
