using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// One gear of GearControl's array. It shows while the saved gears reach its index, turns at
    /// the RotateSpeed upgrade times the global gear speed, and carries the ToothCount upgrade's
    /// teeth.
    /// </summary>
    public class Gear : MonoBehaviour
    {
        private int m_ArrayIndex;
        private GearInfo m_GearInfo;
        private float m_RotateSpeed;
        private int m_ToothCount;

        /// <summary>
        /// Degrees per second.
        /// </summary>
        public float rotateSpeed
        {
            get { return m_RotateSpeed; }
        }

        public int toothCount
        {
            get { return m_ToothCount; }
        }

        /// <summary>
        /// arrayIndex is 0-based; the saved gears are numbered from 1, so gear i shows the
        /// (i + 1)th saved gear. A gear count upgrade adds a saved gear and shows the next one.
        /// </summary>
        public void SetGearInfo(int arrayIndex)
        {
            m_ArrayIndex = arrayIndex;
            UpdateGearInfo();
            TSingleton<EventSystem>.S.Register(EventID.OnGearCountUpdate, OnGearCountUpdate);

            OnRotateSpeedUpdate();
            OnToothCountUpdate();
        }

        public void OnRotateSpeedUpdate()
        {
            FloatUpgradeHandler handler = DataClassHandler<GameInfo>.data.GetHandlerByKey("RotateSpeed") as FloatUpgradeHandler;
            m_RotateSpeed = handler.effectValue * TSingleton<SimulationValueControl>.S.gearRotateSpeed.value;
        }

        public void OnToothCountUpdate()
        {
            IntUpgradeHandler handler = DataClassHandler<GameInfo>.data.GetHandlerByKey("ToothCount") as IntUpgradeHandler;
            m_ToothCount = handler.effectValue;
        }

        private void OnGearCountUpdate(int key, params object[] param)
        {
            UpdateGearInfo();
        }

        private void UpdateGearInfo()
        {
            var gearInfoList = DataClassHandler<GameInfo>.data.GetGearInfoList();
            m_GearInfo = m_ArrayIndex < gearInfoList.Count ? gearInfoList[m_ArrayIndex] : null;
            gameObject.SetActive(m_GearInfo != null);
        }

        private void Update()
        {
            // Clockwise, e.g. 30 degrees a second.
            transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, 0, -m_RotateSpeed * Time.deltaTime);
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnGearCountUpdate, OnGearCountUpdate);
        }
    }
}
