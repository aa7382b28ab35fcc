/*
 * Starts every ISimulateControl under this object in a single pass.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SimulationMgr : TMonoSingleton<SimulationMgr>
    {
        private ISimulateControl[] m_SimulateControlList;

        public void StartSimulate()
        {
            // The list is gathered on the first call and reused, so controls added later are never
            // started; GetComponentsInChildren without arguments skips inactive objects.
            if (m_SimulateControlList == null)
            {
                m_SimulateControlList = GetComponentsInChildren<ISimulateControl>();
            }
            for (int i = 0; i < m_SimulateControlList.Length; i++)
            {
                m_SimulateControlList[i].StartSimulate();
            }
        }
    }
}
