// Stand-in for the billing SDK and the store, which are not rebuilt: no price is fetched and
// every purchase stays unpaid, so OnPurchaseSuccess is never sent from here.
namespace Ixberex
{
    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        public void Init()
        {

        }

        /// <summary>
        /// No store to ask, so every localPriceString stays empty.
        /// </summary>
        public void InitPurchaseInfo()
        {

        }

        public void DoPurchase(TDPurchase data)
        {
            Log.i(string.Format("PurchaseMgr: purchase {0} not paid (no store)", data.key));
        }
    }
}
