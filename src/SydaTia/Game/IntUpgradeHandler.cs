using UnityEngine;

namespace SydaTia.Game
{
    public class IntUpgradeHandler : UpgradeHandler
    {
        public IntUpgradeHandler()
        {
        }

        public int effectValue
        {
            get
            {
                return m_EffectValue;
            }
        }

        protected override void CalculateValue()
        {
            // Same formula as the float handler but truncated toward zero: 2.9 becomes 2.
            if (m_Data.puchline == 0)
                m_EffectValue = (int)(m_Data.valueFactorFloat * m_Info.GetItemLevel() + m_Data.initValueFloat);
            else
                m_EffectValue = (int)(m_Data.initValueFloat * Mathf.Pow(m_Data.valueFactorFloat, m_Info.GetItemLevel()));
        }
        protected override void DoUpdateDisplayString()
        {
            m_DisplayEffectValueCurrency = m_DisplayEffectValue = m_EffectValue.ToString();
        }

        protected int m_EffectValue;
    }
}
