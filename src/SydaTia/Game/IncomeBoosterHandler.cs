/*
 * Booster purchase that raises the income multiplier by the table's initValue. It raises the star
 * price multiple by the same amount.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class IncomeBoosterHandler : PurchaseBoosterHandler
    {
        public IncomeBoosterHandler()
        {
        }

        protected override void OnPurchseBooster()
        {
            // int.Parse throws on text that is not a whole number, and in that case neither total
            // changes.
            DataClassHandler<GameInfo>.data.AddIncomeMultier(int.Parse(data.initValue));
            TSingleton<SimulationValueControl>.S.starPrice.AddMultipleValue(int.Parse(data.initValue));
        }
    }
}
