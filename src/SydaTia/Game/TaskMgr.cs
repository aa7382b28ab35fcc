/*
 * Singleton that advances two tasks from game events. Init fetches the upgrade task (index 0) and
 * the watch-ad task (index 1) from GameInfo data before subscribing handlers, so the handlers
 * never see unset fields.
 */
using GlobalGame;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class TaskMgr : TSingleton<TaskMgr>
    {
        private TaskInfo m_UpgradeLevelInfo;
        private TaskInfo m_WatchAdInfo;

        #region Single Interface

        public override void OnSingletonInit()
        {
        }

        #endregion Single Interface

        public void Init()
        {
            m_UpgradeLevelInfo = DataClassHandler<GameInfo>.data.GetTaskInfo(0);
            m_WatchAdInfo = DataClassHandler<GameInfo>.data.GetTaskInfo(1);

            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnUpgradeItem, OnUpgradeItemUpgrade);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnWatchAD, OnWatchADTaskUpdate);
        }

        private void OnWatchADTaskUpdate(int key, params object[] param)
        {
            // Each OnWatchAD event counts as one unit of progress.
            m_WatchAdInfo.AddProcess(1);
        }

        private void OnUpgradeItemUpgrade(int key, params object[] param)
        {
            // Upgrade events without arguments leave progress unchanged; otherwise param[0] must
            // be a boxed int, so 3 adds 3.
            if (param == null || param.Length == 0)
            {
                return;
            }

            int count = (int)param[0];
            m_UpgradeLevelInfo.AddProcess(count);
        }
    }
}
