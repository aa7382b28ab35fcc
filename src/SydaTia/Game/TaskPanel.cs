/*
 * Shows daily tasks and achievements in two list views, one visible at a time. Each list is read
 * from TDTaskTable, sorted by task state and drawn by calling TaskItem.Init on each row. A
 * state-change event for either kind refreshes only that list, and the two toggles are kept
 * opposite to each other.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TaskPanel : AbstractPanel
    {
        [SerializeField]
        private USimpleListView m_DailyListView;
        [SerializeField]
        private USimpleListView m_AchievementListView;
        [SerializeField]
        private Toggle m_DailyToggle;
        [SerializeField]
        private Toggle m_AchievementToggle;
        [SerializeField]
        private Button m_CloseButon;

        /// <summary>
        /// Rows index into these lists as they were last sorted, so a refresh must replace the list
        /// before calling SetDataCount.
        /// </summary>
        List<TDTask> m_DailyTask;
        List<TDTask> m_AchievementTask;

        public TaskPanel() { }

        protected override void OnUIInit()
        {
            m_CloseButon.onClick.AddListener(CloseSelfPanel);
            m_DailyToggle.onValueChanged.AddListener(OnDailyToggleChanged);
            m_AchievementToggle.onValueChanged.AddListener(OnAchievementToggleChange);

            m_DailyListView.SetCellRenderer(OnCellRenderer);
            m_AchievementListView.SetCellRenderer(OnAchiCellRenderer);

            // Both events share HandleOnEvent, which picks the list to refresh from the event key.
            RegisterEvent(EventID.OnDailyTaskStateChanged, HandleOnEvent);
            RegisterEvent(EventID.OnAchieveTaskStateChanged, HandleOnEvent);

            RefreshDailyListView();
            RefreshAchievementListView();
            // The daily list is the one shown first.
            SwitchTaskList(true);
        }

        private void OnDailyToggleChanged(bool ison)
        {
            SwitchTaskList(ison);
            // Example: turning daily on sets achievement off. That toggle's handler calls
            // SwitchTaskList(true) and sets daily on, but daily is already on, so Toggle raises no
            // further event and the chain stops.
            m_AchievementToggle.isOn = !ison;
        }

        private void OnAchievementToggleChange(bool ison)
        {
            SwitchTaskList(!ison);
            m_DailyToggle.isOn = !ison;
        }

        private void HandleOnEvent(int key, params object[] param)
        {
            switch (key)
            {
                case (int)EventID.OnDailyTaskStateChanged:
                    RefreshDailyListView();
                    break;
                case (int)EventID.OnAchieveTaskStateChanged:
                    RefreshAchievementListView();
                    break;
            }
        }

        private void RefreshAchievementListView()
        {
            m_AchievementTask = TDTaskTable.GetAchievementTaskList();
            SortByState(m_AchievementTask);
            m_AchievementListView.SetDataCount(m_AchievementTask.Count);
        }

        private void RefreshDailyListView()
        {
            m_DailyTask = TDTaskTable.GetDailyTaskList();
            SortByState(m_DailyTask);
            m_DailyListView.SetDataCount(m_DailyTask.Count);
        }

        private void SortByState(List<TDTask> TaskList)
        {
            TaskList.Sort(SortByTaskState);
        }

        /// <summary>
        /// Orders tasks by ascending taskState value. List.Sort isn't stable, so tasks with equal
        /// state may change order between refreshes.
        /// </summary>
        private int SortByTaskState(TDTask x, TDTask y)
        {
            return GameInfo.data.GetTaskInfo(x.id).taskState - GameInfo.data.GetTaskInfo(y.id).taskState;
        }

        private void OnAchiCellRenderer(Transform root, int index)
        {
            // Each rendered row must carry a TaskItem component.
            root.GetComponent<TaskItem>().Init(m_AchievementTask[index], this);
        }

        private void OnCellRenderer(Transform root, int index)
        {
            root.GetComponent<TaskItem>().Init(m_DailyTask[index], this);
        }

        private void OnAchievementButtonClick()
        {
            SwitchTaskList(false);
        }

        private void OnDailyTaskButtonClick()
        {
            SwitchTaskList(true);
        }

        private void SwitchTaskList(bool isDaily)
        {
            // Exactly one list view is active after each call.
            m_DailyListView.gameObject.SetActive(isDaily);
            m_AchievementListView.gameObject.SetActive(!isDaily);
        }


        protected override void OnPanelOpen(params object[] args)
        {

        }

        protected override void OnOpen()
        {
        }
    }
}
