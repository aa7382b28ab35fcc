/*
 * One shared set of simulation multipliers, each starting at 1; GearControl listens to
 * gearRotateSpeed, and StoneControl scales star income by starPrice.
 */
using Ixberex;

namespace  SydaTia.Game
{
    public class SimulationValueControl : TSingleton<SimulationValueControl>
    {
        public MultipleValueWrap gearRotateSpeed = new MultipleValueWrap(1f);

        public MultipleValueWrap gravity = new MultipleValueWrap(1f);

        public MultipleValueWrap stoneProduction = new MultipleValueWrap(1f);

        public MultipleValueWrap starPrice = new MultipleValueWrap(1f);

        public MultipleValueWrap transportSpeed = new MultipleValueWrap(1f);

        public MultipleValueWrap HammerSpeed = new MultipleValueWrap(1f);
    }
}
