/*
 * When the simulation starts, links the gears to three value sources: the ToothCount and
 * RotateSpeed upgrade handlers and the shared gearRotateSpeed multiplier. Each gear in the
 * inspector-set array first gets its array index through SetGearInfo. Later update events go out
 * to every gear: both kinds of speed change call the gear's OnRotateSpeedUpdate, and tooth-count
 * changes call OnToothCountUpdate.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GearControl : ISimulateControl
    {
        [SerializeField] private Transform m_Bottom;
        [SerializeField] private Transform m_Top;
        [SerializeField] private Transform m_CutEdge;
        [SerializeField] private Gear[] m_GearArray;

        protected float m_Degree;

        private GameObject m_GearPrefab;

        private bool m_CrazyMode;

        private bool m_IsStart;
        private float m_Size;

        public override void Guide()
        {
        }

        public override void StartSimulate()
        {
            // Each call subscribes again with +=, so calling StartSimulate twice makes every
            // handler run twice per update.
            UpgradeHandler toothCountHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("ToothCount");
            toothCountHandler.On_ValueUpdateEvent += OnGearCountUpdate;

            UpgradeHandler rotateSpeedHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("RotateSpeed");
            rotateSpeedHandler.On_ValueUpdateEvent += OnGearSpeedUpdate;

            TSingleton<SimulationValueControl>.S.gearRotateSpeed.On_ValueUpdateEvent += OnRotateSpeedUpdate;

            InitGear();
        }

        private void OnRotateSpeedUpdate()
        {
            for (int i = 0; i < m_GearArray.Length; i++)
            {
                m_GearArray[i].OnRotateSpeedUpdate();
            }
        }

        private void InitGear()
        {
            for (int i = 0; i < m_GearArray.Length; i++)
            {
                var gear = m_GearArray[i];

                // A gear's index is its position in m_GearArray, so the third entry gets 2.
                gear.SetGearInfo(i);
            }
        }

        /// <summary>
        /// Speed changes from the upgrade take the same per-gear path as multiplier changes in
        /// OnRotateSpeedUpdate.
        /// </summary>
        protected void OnGearSpeedUpdate()
        {
            for (int i = 0; i < m_GearArray.Length; i++)
            {
                var gear = m_GearArray[i];
                gear.OnRotateSpeedUpdate();
            }
        }

        protected void OnGearCountUpdate()
        {
            for (int i = 0; i < m_GearArray.Length; i++)
            {
                var gear = m_GearArray[i];
                gear.OnToothCountUpdate();
            }
        }
    }
}
