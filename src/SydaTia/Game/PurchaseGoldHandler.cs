/*
 * Shop item that trades the table price in diamonds for the table's initValue in gold. It shows
 * the gain as a floating message.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class PurchaseGoldHandler : ShopHandler
    {
        public PurchaseGoldHandler()
        {
        }

        protected override bool OnProcessClickAction()
        {
            // long.Parse throws on non-numeric text before any gold, message or diamond change.
            DataClassHandler<GameInfo>.data.AddGoldCount(long.Parse(data.initValue));
            TSingleton<FloatMessage>.S.ShowMsg("+$" + data.initValue);
            DataClassHandler<GameInfo>.data.AddDiamondCount(-data.initPrice);
            return true;
        }
    }
}
