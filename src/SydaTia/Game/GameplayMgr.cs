using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 场景根脚本：加载表和存档，启动各个管理器，打开首屏。
    /// The scene root's script. It starts what nothing else starts and keeps the state the panels
    /// read (free level-up interval, guide flag, currency symbol, the shared loader).
    /// </summary>
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        public string m_StrDollerSymbol = "$";

        /// <summary>
        /// Organic players see no cash features. This build shows them.
        /// </summary>
        public bool m_IsOrganic = false;

        public bool isTimeForFreeLevelUp;

        /// <summary>
        /// Seconds between free level-up offers; FreeLevelUpPanel keeps it within 30 to 120.
        /// </summary>
        public int freeLevelUpTime = 60;

        public bool isFirst;

        public bool isShowLogin;

        private ResLoader m_ResLoader;
        private float m_FreeLevelUpWait;
        private bool m_GiftShown;

        public ResLoader ResLoader
        {
            get
            {
                if (m_ResLoader == null)
                {
                    m_ResLoader = ResLoader.Allocate();
                }
                return m_ResLoader;
            }
        }

        /// <summary>
        /// The tutorial runs until FakeHomePanel's third tap; the flag is kept across starts.
        /// </summary>
        public bool isguide
        {
            get { return PlayerPrefs.GetInt("isguide", 1) == 1; }
            set { PlayerPrefs.SetInt("isguide", value ? 1 : 0); }
        }

        /// <summary>
        /// No network is reached from here.
        /// </summary>
        public bool CheckisOnline()
        {
            return false;
        }

        private void Start()
        {
            isFirst = isguide;
            LoadTables();

            new GameInfoMgr();
            new GameDataMgr();
            Log.i("[GameplayMgr] save data loaded");

            TSingleton<TaskMgr>.S.Init();
            TSingleton<GiftMgr>.S.Init();
            gameObject.AddComponent<ShopModule>().Init();
            var tasks = TDTaskTable.dataList;
            for (int i = 0; i < tasks.Count; i++)
            {
                DataClassHandler<GameInfo>.data.GetTaskInfo(tasks[i].id).SetStartTime();
            }
            TMonoSingleton<BackgroundMgr>.S.Init();
            TMonoSingleton<SimulationMgr>.S.StartSimulate();

            UIMgr.S.SetPanelType(UIID.CatchGoldPanel, typeof(CatchGamePanel));
            UIMgr.S.OpenPanel(UIID.HomePanel);
            if (isguide)
            {
                UIMgr.S.OpenPanel(UIID.FakeHomePanel);
            }
            UIMgr.S.OpenPanel(UIID.LogoPanel);
            UIMgr.S.OpenPanel(UIID.SigninPanel);
        }

        private void LoadTables()
        {
            TDTableMetaData[] tables =
            {
                TDLanguageTable.metaData, TDRemoteConfigTable.metaData, TDPurchaseTable.metaData,
                TDUpgradeItemTable.metaData, TDSkinTable.metaData, TDTaskTable.metaData,
                TDItemScratchTable.metaData, TDScratchTable.metaData, TDItemProbabilityTable.metaData,
                TDFlopTable.metaData, TDItemCommonTable.metaData, TDWinningTableTable.metaData,
                TDNameTable.metaData, TDAsdtTable.metaData,
            };
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i].Load();
            }
            TDSkinTable.InitSkinTable();
        }

        private void Update()
        {
            if (!isTimeForFreeLevelUp)
            {
                m_FreeLevelUpWait += Time.deltaTime;
                if (m_FreeLevelUpWait >= freeLevelUpTime)
                {
                    m_FreeLevelUpWait = 0;
                    isTimeForFreeLevelUp = true;
                }
            }

            // One offer each time a gift becomes ready.
            if (TSingleton<GiftMgr>.S.isGiftReady)
            {
                if (!m_GiftShown)
                {
                    m_GiftShown = true;
                    UIMgr.S.OpenPanel(UIID.GiftPanel);
                }
            }
            else
            {
                m_GiftShown = false;
            }
        }
    }
}
