/*
 * Renders one task row and keeps it up to date. Init binds a TDTask and its TaskInfo, sets the
 * title, reward text and icon, then draws the button state and progress. While the row is visible,
 * Update compares the TaskInfo's state and progress with cached copies every frame and redraws
 * only what changed. Visibility callbacks turn this polling off and on, and the complete button
 * forwards to TaskInfo.CompleteTask.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TaskItem : IUListItemView
    {
        [SerializeField]
        private Button m_CompleteButton;
        [SerializeField]
        private Image m_ProcessImage;
        [SerializeField]
        private Image m_CompleteButtonImage;
        [SerializeField]
        private Transform m_CheckMarkImage;
        [SerializeField]
        private Image m_PrizeIcon;
        [SerializeField]
        private Text m_TaskTitle;
        [SerializeField]
        private Text m_TaskRewrdCount;
        [SerializeField]
        private Text m_TaskProcessLabel;
        private TDTask m_Task = null;              //当前Item对应的Task对象
        private TaskInfo m_Taskinfo = null;
        /// <summary>
        /// The last drawn task state, compared with TaskInfo.taskState in Update. Init doesn't
        /// reset it, so a reused row draws its previous state until the next Update finds the
        /// difference.
        /// </summary>
        private int currentState = 1;
        /// <summary>
        /// The last drawn progress count, which UpdateProcess shows in the label.
        /// </summary>
        private int currentProcess = 0;
        private AbstractPanel m_ParentPanel = null;
        private bool isActive = false;
        private void Awake()
        {
            m_CompleteButton.onClick.AddListener(OmCompleteButtonClick);
        }

        private void OmCompleteButtonClick()
        {
            // UpdateUI enables the button only in the ACTIVED state.
            m_Taskinfo.CompleteTask();
        }

        public void Init(TDTask task, AbstractPanel panel)
        {
            isActive = true;
            enabled = true;
            m_Task = task;

            m_ParentPanel = panel;

            m_Taskinfo = GameInfo.data.GetTaskInfo(task.id);
            m_TaskTitle.text = TDLanguageTable.GetFormat(m_Task.title, m_Taskinfo.GetTaskGoal());
            // For rewardType "0", UpdateUI replaces this text right afterwards with the shortened
            // coin value.
            m_TaskRewrdCount.text = m_Taskinfo.GetTaskReward().ToString();
            currentProcess = m_Taskinfo.GetProcess();

            // rewardType is a string: "0" selects one icon and one reward format, and every other
            // value selects the other.
            if (m_Task.rewardType == "0")
            {
                m_PrizeIcon.sprite = panel.FindSprite("jinbi");
            }
            else
            {
                m_PrizeIcon.sprite = panel.FindSprite("ui-button-shop1");
            }

            UpdateUI();
            UpdateProcess();
        }

        private void UpdateUI()
        {
            // A state that matches none of the three cases leaves the button and check mark as
            // they were.
            switch (currentState)
            {
                case TaskInfo.UNACTIVED:
                    m_CompleteButton.enabled = false;
                    m_CompleteButton.gameObject.SetActive(true);
                    m_CheckMarkImage.gameObject.SetActive(false);
                    m_CompleteButtonImage.sprite = m_ParentPanel.FindSprite("btn_04");
                    break;
                case TaskInfo.ACTIVED:
                    m_CompleteButton.enabled = true;
                    m_CompleteButton.gameObject.SetActive(true);
                    m_CheckMarkImage.gameObject.SetActive(false);
                    m_CompleteButtonImage.sprite = m_ParentPanel.FindSprite("btn_01");
                    break;
                case TaskInfo.FINISH:
                    m_CompleteButton.enabled = false;
                    m_CompleteButton.gameObject.SetActive(false);
                    m_CheckMarkImage.gameObject.SetActive(true);
                    break;
            }

            if (m_Task.rewardType == "0")
            {
                m_TaskRewrdCount.text = BigIntToShortHelper.BigToShortString(m_Taskinfo.GetCoinsValue());
            }
            else
            {
                m_TaskRewrdCount.text = m_Taskinfo.GetTaskReward().ToString();
            }
        }

        private void UpdateProcess()
        {
            // The bar's fill comes from TaskInfo's 0-to-1 progress, while the label uses the
            // cached count, for example "3/10".
            m_ProcessImage.fillAmount = m_Taskinfo.GetProcess01Float();
            m_TaskProcessLabel.text = string.Format("{0}/{1}", currentProcess, m_Taskinfo.GetTaskGoal());
        }

        /// <summary>
        /// Polling stops, by disabling the component, once the row becomes invisible.
        /// OnBecameVisible and Init set the flag again and re-enable the component.
        /// </summary>
        private void Update()
        {
            if(!isActive)
            {
                enabled = false;
                return;
            }

            if (currentState != m_Taskinfo.taskState)
            {
                currentState = m_Taskinfo.taskState;
                UpdateUI();
            }

            if (currentProcess != m_Taskinfo.GetProcess())
            {
                currentProcess = m_Taskinfo.GetProcess();
                UpdateProcess();
            }
        }

        private void OnBecameInvisible()
        {
            isActive = false;
        }

        private void OnBecameVisible()
        {
            isActive = true;
            enabled = true;
        }
    }
}
