/*
 * Shop item paid in diamonds. A subclass hook applies the booster first, and then the table price
 * is taken from the diamond count.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class PurchaseBoosterHandler : ShopHandler
    {
        public PurchaseBoosterHandler()
        {
        }

        protected override bool OnProcessClickAction()
        {
            OnPurchseBooster();
            // The diamonds are taken after the hook runs; the hook runs even if the count goes
            // negative.
            DataClassHandler<GameInfo>.data.AddDiamondCount(-data.initPrice);
            return true;
        }
        protected virtual void OnPurchseBooster()
        {
        }
    }
}
