/*
 * Three-minute skill that speeds up production while it runs. It adds 1 to the gear rotation
 * multiple and 0.5 to the hammer multiple, and turns on the pipe delay.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SuperModeHandler : SkillHandler
    {
        public SuperModeHandler()
        {
        }

        protected override void OnSkillActive()
        {
            // Additive steps let other sources stack. The finish hook subtracts the same amounts,
            // so both hooks must stay symmetric or the multiples drift.
            TSingleton<SimulationValueControl>.S.gearRotateSpeed.AddMultipleValue(1f);
            TSingleton<SimulationValueControl>.S.HammerSpeed.AddMultipleValue(0.5f);
            PipeControl.SetDelay(true);
            // Listeners are told after every value has changed, so they read the new speeds.
            TSingleton<EventSystem>.S.Send(EventID.OnOverProductionSpeedChange);
        }

        protected override void OnSkillFinish()
        {
            TSingleton<SimulationValueControl>.S.gearRotateSpeed.AddMultipleValue(-1f);
            TSingleton<SimulationValueControl>.S.HammerSpeed.AddMultipleValue(-0.5f);
            PipeControl.SetDelay(false);
            TSingleton<EventSystem>.S.Send(EventID.OnOverProductionSpeedChange);
        }

        public override int lastMinute
        {
            get
            {
                return 3;
            }
        }
    }
}
