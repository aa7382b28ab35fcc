/*
 * Upgrade handler whose effect value is a BigInteger. Recalculating always replaces the value with
 * a new BigInteger of zero.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BigIntUpgradeHandler : UpgradeHandler
    {
        public BigIntUpgradeHandler()
        {
        }

        public BigInteger effectValue
        {
            get
            {
                return m_EffectValue;
            }
        }

        /// <summary>
        /// The base recalculation path lands here, so every level change leaves effectValue at
        /// zero.
        /// </summary>
        protected override void CalculateValue()
        {
            CalculateEffectValue();
        }

        protected void CalculateEffectValue()
        {
            m_EffectValue = new BigInteger(0);
        }

        protected BigInteger m_EffectValue;
    }
}
