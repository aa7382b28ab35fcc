/*
 * Upgrade handler with a float effect, computed either linearly or geometrically from the item
 * level, depending on the table's puchline value.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class FloatUpgradeHandler : UpgradeHandler
    {
        public FloatUpgradeHandler()
        {
        }

        public float effectValue
        {
            get
            {
                return m_EffectValue;
            }
        }

        protected override void CalculateValue()
        {
            Debug.Log(m_Info.GetItemLevel().ToString());
            // Worked example with factor 0.5, init 2 and level 4: puchline 0 gives 0.5 * 4 + 2 =
            // 4, and any other puchline gives 2 * 0.5^4 = 0.125.
            if (m_Data.puchline == 0)
                m_EffectValue = m_Data.valueFactorFloat * m_Info.GetItemLevel() + m_Data.initValueFloat;
            else
                m_EffectValue = m_Data.initValueFloat * Mathf.Pow(m_Data.valueFactorFloat, m_Info.GetItemLevel());
        }

        /// <summary>
        /// Recalculates before formatting, so the strings show the new value and not the previous
        /// one.
        /// </summary>
        public void UpdateDisplayStringAndCalculateValue()
        {
            CalculateValue();
            DoUpdateDisplayString();
        }
        protected override void DoUpdateDisplayString()
        {
            m_DisplayEffectValueCurrency = m_DisplayEffectValue = m_EffectValue.ToString();
        }
        protected float m_EffectValue;
    }
}
