/*
 * Spawns pooled stones and stars for the current skin and credits gold for each star.
 * StartSimulate publishes this instance through S, loads all pools, reads the current skin list,
 * and reads it again on every OnSkinIndexChange event. AddStone and AddStar choose a pool from the
 * current skin index, parent the object under m_StoneRoot and move it to the given position.
 * AddStar also adds the star price times the starPrice multiplier to the gold count.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class StoneControl : ISimulateControl
    {
        [SerializeField]
        protected Transform m_StoneRoot;

        protected Transform m_LevelUpRoot;

        /// <summary>
        /// Set only in StartSimulate, so S returns null until the simulation has started.
        /// </summary>
        private static StoneControl s_Instance;

        private FloatUpgradeHandler m_StoneProductionHandler;

        private IntUpgradeHandler m_PriceHandler;
        private float m_StonePrecent;

        private GameObjectPool m_SkinState2Pools;
        private GameObjectPool m_SkinState3Pools;
        private List<TDSkin> m_CurrentSkinArray;
        private GameObjectPool m_Star2Pools;
        private GameObjectPool m_Star1Pools;
        private GameObjectPool m_Star3Pools;
        private GameObjectPool m_SkinState4Pools;
        private GameObjectPool[] m_StonePools = new GameObjectPool[3];
        private GameObjectPool[] m_StarPools = new GameObjectPool[5];

        public static StoneControl S
        {
            get { return s_Instance; }
        }

        public override void StartSimulate()
        {
            s_Instance = this;
            m_PriceHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("StarPrice") as IntUpgradeHandler;

            InitStonePool();

            m_CurrentSkinArray = TDSkinTable.GetCurrentSkin(DataClassHandler<GameInfo>.data.GetCurrentSkinIndex());
            TSingleton<EventSystem>.S.Register(EventID.OnSkinIndexChange, UpdateSkinArray);
        }

        private void UpdateSkinArray(int key, params object[] param)
        {
            m_CurrentSkinArray = TDSkinTable.GetCurrentSkin(DataClassHandler<GameInfo>.data.GetCurrentSkinIndex());
        }

        public void AddStone(int state, Vector3 position)
        {
            GameObject stoneObj;

            // Skin 1 takes a random one of the three Stone pools, skins 2 and 5 share State4, skin
            // 3 uses State3, skin 4 uses State2, and any other index falls back to
            // m_StonePools[0], which holds Stone1.
            switch (DataClassHandler<GameInfo>.data.GetCurrentSkinIndex())
            {
                case 1:
                    stoneObj = m_StonePools[RandomHelper.Range(0, m_StonePools.Length)].Allocate();
                    break;
                case 2:
                    stoneObj = m_SkinState4Pools.Allocate();
                    break;
                case 3:
                    stoneObj = m_SkinState3Pools.Allocate();
                    break;
                case 4:
                    stoneObj = m_SkinState2Pools.Allocate();
                    break;
                case 5:
                    stoneObj = m_SkinState4Pools.Allocate();
                    break;
                default:
                    stoneObj = m_StonePools[0].Allocate();
                    break;
            }

            var stone = stoneObj.GetComponent<Stone>();
            // Init and placement happen only when the pooled object carries a Stone component.
            if (stone != null)
            {
                stone.Init(state);
                stone.transform.SetParent(m_StoneRoot);
                stone.transform.position = position;
            }
        }

        public void AddStar(int index, Vector3 position)
        {
            // Star pools are indexed by skin index minus one, so the skin index must be 1 to 5;
            // skin 1 uses the pool loaded from Star0.
            var starObj = m_StarPools[DataClassHandler<GameInfo>.data.GetCurrentSkinIndex() - 1].Allocate();

            var star = starObj.GetComponent<Star>();
            star.Init(index);
            star.transform.SetParent(m_StoneRoot);
            star.transform.position = position;
            // The long cast truncates the product toward zero: a price of 7 with multiplier 1.5
            // adds 10 gold.
            DataClassHandler<GameInfo>.data.AddGoldCount(
                (long)(m_PriceHandler.effectValue * TSingleton<SimulationValueControl>.S.starPrice.value));

        }

        public TDSkin GetCurrentSkinByIndex(int index)
        {
            // Reads the list cached at the last skin change; the index must lie within that list.
            return m_CurrentSkinArray[index];
        }

        protected void InitStonePool()
        {
            ResLoader loader = ResLoader.Allocate("Stone");

            // The loop counts down, but each pool still lands at i - 1: Stone3 goes to slot 2 and
            // Stone1 to slot 0.
            for (int i = 3; i > 0; i--)
            {
                var poolName = string.Format("Stone{0}", i);

                var poolObj = loader.LoadSync(poolName) as GameObject;

                m_StonePools[i - 1] = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool(poolName, poolObj, 10000, 5);

                TMonoSingleton<GameObjectPoolMgr>.S.group.AddPool(m_StonePools[i - 1]);
            }

            for (int i = 5; i > 0; i--)
            {
                // Star names run one below i, so slot 4 holds Star4 and slot 0 holds Star0.
                var poolName = string.Format("Star{0}", i - 1);

                var poolObj = loader.LoadSync(poolName) as GameObject;

                m_StarPools[i - 1] = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool(poolName, poolObj, 10000, 25);

                TMonoSingleton<GameObjectPoolMgr>.S.group.AddPool(m_StarPools[i - 1]);
            }

            // These three state pools serve skins 2 to 5 in AddStone.
            var skinstate2 = loader.LoadSync("State2") as GameObject;
            m_SkinState2Pools = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("SkinState2", skinstate2, 10000, 25);
            TMonoSingleton<GameObjectPoolMgr>.S.group.AddPool(m_SkinState2Pools);

            var skinstate3 = loader.LoadSync("State3") as GameObject;
            m_SkinState3Pools = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("SkinState3", skinstate3, 10000, 25);
            TMonoSingleton<GameObjectPoolMgr>.S.group.AddPool(m_SkinState3Pools);

            var skinstate4 = loader.LoadSync("State4") as GameObject;
            m_SkinState4Pools = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("SkinState4", skinstate4, 10000, 25);
            TMonoSingleton<GameObjectPoolMgr>.S.group.AddPool(m_SkinState4Pools);
        }
    }
}
