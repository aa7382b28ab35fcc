/*
 * Float upgrade whose effect value sets the 2D physics gravity.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GravityHandler : FloatUpgradeHandler
    {
        public GravityHandler()
        {
        }

        protected override void CalculateValue()
        {
            base.CalculateValue();
            // The value is negated, so an effect of 9.8 pulls objects down at 9.8.
            Physics2D.gravity = new Vector2(0, -effectValue);
        }
    }
}
