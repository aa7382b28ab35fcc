/*
 * Ten-minute skill that raises the star price multiple to the item level plus the stored income
 * multiplier while it runs, then lowers it again.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class DoublePriceHandler : SkillHandler
    {
        private bool m_IsReqLevel = false;

        public DoublePriceHandler()
        {
        }

        protected override void OnSkillActive()
        {
            // Worked example: at item level 2 with an income multiplier of 3, the multiple becomes
            // 5.
            TSingleton<SimulationValueControl>.S.starPrice.SetMultipleValue(m_Info.GetItemLevel() + DataClassHandler<GameInfo>.data.GetCurrentIncomeMultier());
        }

        protected override void OnSkillFinish()
        {
            // At the end the multiple drops back to 1 plus the multiplier, so 4 in the same
            // example.
            TSingleton<SimulationValueControl>.S.starPrice.SetMultipleValue(1 + DataClassHandler<GameInfo>.data.GetCurrentIncomeMultier());
            m_Info.RefreshLevel();
            FireValueUpdateEvent();
        }

        public override int lastMinute
        {
            get
            {
                return 10;
            }
        }
    }
}
