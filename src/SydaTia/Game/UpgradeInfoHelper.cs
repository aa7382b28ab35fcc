using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Wraps the upgrade entries belonging to one key, initialises the saved ones and maps each row
    /// key to its handler. InitAsTable appends entries for matching table rows that are missing
    /// from the map and reports whether any were added. The list is shared with the caller, so
    /// additions are saved.
    /// </summary>
    public class UpgradeInfoHelper
    {
        private List<UpgradeInfo> m_UpgradeInfoList;
        private Dictionary<string, UpgradeHandler> m_UpgradeHandlerMap;
        private string m_BelongKey;
        public UpgradeInfoHelper(string belongKey, List<UpgradeInfo> infoList)
        {
            m_BelongKey = belongKey;
            m_UpgradeInfoList = infoList;
            m_UpgradeHandlerMap = new Dictionary<string, UpgradeHandler>();
            for (int i = 0; i < m_UpgradeInfoList.Count; ++i)
            {
                // Saved entries start as not new, and ProcessTask then copies their levels into
                // task progress.
                m_UpgradeInfoList[i].Init(false);
                m_UpgradeInfoList[i].ProcessTask();
                // A duplicate key throws here. An entry whose id has no table row has null data
                // and fails on GetData().key.
                m_UpgradeHandlerMap.Add(m_UpgradeInfoList[i].GetData().key, m_UpgradeInfoList[i].GetHandler());
            }
        }

        public bool InitAsTable()
        {
            var table = TDUpgradeItemTable.dataList;
            bool dirty = false;
            for (int i = 0; i < table.Count; ++i)
            {
                var data = table[i];
                if (data.belong != m_BelongKey)
                {
                    continue;
                }

                if (!m_UpgradeHandlerMap.ContainsKey(data.key))
                {
                    AddItem(data);
                    dirty = true;
                }
            }

            return dirty;
        }

        public UpgradeHandler GetHandlerByKey(string key)
        {
            UpgradeHandler handler;
            if (m_UpgradeHandlerMap.TryGetValue(key, out handler))
            {
                return handler;
            }

            // Unknown keys give null, not an exception.
            return null;
        }

        public UpgradeHandler GetRandomHandler()
        {
            var index = RandomHelper.Range(0, m_UpgradeInfoList.Count);
            return m_UpgradeInfoList[index].GetHandler();
        }

        protected void AddItem(TDUpgradeItem data)
        {
            UpgradeInfo info = new UpgradeInfo();
            // The id must be set before Init, because Init looks up the row by id.
            info.SetItemID(data.id);
            // true makes Init run the handler's new-player setup.
            info.Init(true);
            m_UpgradeInfoList.Add(info);
            m_UpgradeHandlerMap.Add(data.key, info.GetHandler());
        }
    }
}
