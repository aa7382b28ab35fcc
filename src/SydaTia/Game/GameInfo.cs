using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Saved state of the mining game: gold, diamonds, the upgrade items of the rows whose belong
    /// key is "Global", the gears, the tasks, the skin and the boosters.
    /// </summary>
    public class GameInfo : IDataClass
    {
        /// <summary>
        /// Belong key of the upgrade_item rows held here (the "Gear" rows belong to each GearInfo).
        /// </summary>
        private const string BELONG_KEY = "Global";
        /// <summary>
        /// Skin groups 1 to 5, as StoneControl and its star pools expect.
        /// </summary>
        private const int SKIN_GROUP_COUNT = 5;
        /// <summary>
        /// Diamonds in one pack.
        /// </summary>
        private const int DIAMOND_PACK_VALUE = 5;

        public long m_GoldCount = 0;
        public int m_DiamondCount = 0;
        public List<int> m_DiamondPack;
        public List<UpgradeInfo> m_UpgradeInfoList;
        /// <summary>
        /// Gear i (1-based m_Index) is at position i - 1.
        /// </summary>
        public List<GearInfo> m_GearInfoList;
        public List<TaskInfo> m_TaskInfoList;
        public int m_CurrentSkinIndex = 1;
        public int m_IncomeMultier = 0;
        public int m_AdCount = 0;
        /// <summary>
        /// Unix seconds of the last pause (of the start, for a new player).
        /// </summary>
        public long m_LeaveTimeTrick = 0;

        private UpgradeInfoHelper m_InfoHelper;
        private TaskInfoHelper m_TaskInfoHelper;

        public static GameInfo data
        {
            get { return DataClassHandler<GameInfo>.data; }
        }

        public GameInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// A new player has been away for no time.
        /// </summary>
        public override void InitWithEmptyData()
        {
            m_LeaveTimeTrick = Helper.GetCurrentTimeSecond();
        }

        /// <summary>
        /// Runs with DataClassHandler&lt;GameInfo&gt;.data already set to this object. The tasks come
        /// first: initialising an upgrade item updates the task linked to it, and a new player's
        /// GearCount item adds its gears here through AddGearInfo.
        /// </summary>
        public override void OnDataLoadFinish()
        {
            if (m_DiamondPack == null)
            {
                m_DiamondPack = new List<int>();
            }
            if (m_UpgradeInfoList == null)
            {
                m_UpgradeInfoList = new List<UpgradeInfo>();
            }
            if (m_GearInfoList == null)
            {
                m_GearInfoList = new List<GearInfo>();
            }
            if (m_TaskInfoList == null)
            {
                m_TaskInfoList = new List<TaskInfo>();
            }

            m_TaskInfoHelper = new TaskInfoHelper(m_TaskInfoList);
            if (m_TaskInfoHelper.InitAsTable())
            {
                SetDataDirty();
            }

            for (int i = 0; i < m_GearInfoList.Count; i++)
            {
                m_GearInfoList[i].Init();
            }

            // The income boosters bought stay in the star price. Set before the items start, so a
            // DoublePrice boost that its handler resumes puts its own value (level + boosters).
            TSingleton<SimulationValueControl>.S.starPrice.SetMultipleValue(1 + m_IncomeMultier);

            m_InfoHelper = new UpgradeInfoHelper(BELONG_KEY, m_UpgradeInfoList);
            if (m_InfoHelper.InitAsTable())
            {
                SetDataDirty();
            }
        }

        public long GetGoldCount()
        {
            return m_GoldCount;
        }

        /// <summary>
        /// A negative count spends gold.
        /// </summary>
        public void AddGoldCount(long count)
        {
            m_GoldCount += count;
            SetDataDirty();
        }

        public int GetDiamondCount()
        {
            return m_DiamondCount;
        }

        /// <summary>
        /// A negative count spends diamonds.
        /// </summary>
        public void AddDiamondCount(int count)
        {
            m_DiamondCount += count;
            SetDataDirty();
        }

        /// <summary>
        /// The diamonds of each pack waiting to be collected.
        /// </summary>
        public List<int> GetDiamondPack()
        {
            return m_DiamondPack;
        }

        public void AddDiamondPack()
        {
            m_DiamondPack.Add(DIAMOND_PACK_VALUE);
            SetDataDirty();
        }

        /// <summary>
        /// Empties the packs; the caller adds their diamonds first.
        /// </summary>
        public void CollectDiamondPack()
        {
            m_DiamondPack.Clear();
            SetDataDirty();
        }

        public UpgradeHandler GetHandlerByKey(string key)
        {
            return m_InfoHelper.GetHandlerByKey(key);
        }

        public UpgradeInfoHelper GetInfoHelper()
        {
            return m_InfoHelper;
        }

        public List<UpgradeInfo> GetUpgradeInfoList()
        {
            return m_UpgradeInfoList;
        }

        public List<GearInfo> GetGearInfoList()
        {
            return m_GearInfoList;
        }

        /// <summary>
        /// Initialises the new gear's own upgrade items, then tells the scene the count changed.
        /// </summary>
        public void AddGearInfo(GearInfo info)
        {
            m_GearInfoList.Add(info);
            info.Init();
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnGearCountUpdate);
        }

        public TaskInfo GetTaskInfo(int id)
        {
            return m_TaskInfoHelper.GetTaskInfo(id);
        }

        /// <summary>
        /// Sum of the levels of the upgrade items held here.
        /// </summary>
        public int GetToatlLevel()
        {
            int total = 0;
            for (int i = 0; i < m_UpgradeInfoList.Count; i++)
            {
                total += m_UpgradeInfoList[i].GetItemLevel();
            }
            return total;
        }

        /// <summary>
        /// The skin group, 1 to 5.
        /// </summary>
        public int GetCurrentSkinIndex()
        {
            return m_CurrentSkinIndex;
        }

        /// <summary>
        /// Moves to the next skin group, from 5 back to 1.
        /// </summary>
        public void SetCurrentSkinIndex()
        {
            m_CurrentSkinIndex = m_CurrentSkinIndex % SKIN_GROUP_COUNT + 1;
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnSkinIndexChange);
        }

        public int GetCurrentIncomeMultier()
        {
            return m_IncomeMultier;
        }

        public void AddIncomeMultier(int value)
        {
            m_IncomeMultier += value;
            SetDataDirty();
        }

        /// <summary>
        /// Counts a watched rewarded ad; task 1 counts them through OnWatchAD.
        /// </summary>
        public void AddAdCount()
        {
            m_AdCount++;
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnWatchAD);
        }

        public long GetLeaveTimeTrick()
        {
            return m_LeaveTimeTrick;
        }

        /// <summary>
        /// HomePanel sets it when the app pauses, after the pause has saved: it is saved at once, or
        /// a kill in the background would leave the previous leave time.
        /// </summary>
        public void SetLeaveTimeTrick(long time)
        {
            m_LeaveTimeTrick = time;
            SetDataDirty();
            DataClassHandler<GameInfo>.Save();
        }
    }
}
