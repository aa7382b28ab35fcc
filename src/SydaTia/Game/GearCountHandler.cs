/*
 * Upgrade handler where each level adds a gear to the game data. New players start with two gears.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GearCountHandler : IntUpgradeHandler
    {
        public GearCountHandler()
        {
        }

        public override void InitAsNewPlayer()
        {
            for (int i = 0; i < 2; i++)
            {
                AddNewGear();
            }
        }

        public void AddNewGear()
        {
            // The new gear's number is the current list count plus one, so successive gears get 1,
            // 2, 3 and onward.
            DataClassHandler<GameInfo>.data.AddGearInfo(new GearInfo(DataClassHandler<GameInfo>.data.GetGearInfoList().Count + 1));
        }

        protected override bool OnProcessClickAction()
        {
            // Returning true lets the base click path charge the price and raise the level.
            AddNewGear();
            return true;
        }
    }
}
