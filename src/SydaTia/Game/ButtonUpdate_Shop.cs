/*
 * Fills a shop button for an item bought with real money: it shows the money button, hides the
 * diamond one, sets the icons and a title built from "x" plus the raw initValue. The store's
 * localized price string is used when present. Otherwise the price is purchase.price scaled by
 * 0.01, e.g. 499 shows "4.99".
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ButtonUpdate_Shop : ButtonUpdater
    {
        public override void UpdateShopButtonUI(ShopButton button, UpgradeHandler handler)
        {
            button.diamondPurchaseButton.gameObject.SetActive(false);
            button.moneyPurchaseButton.gameObject.SetActive(true);
            button.itemIcon.sprite = button.holderPanel.FindSprite(handler.data.icon, true);
            button.itemIcon.SetNativeSize();
            button.shopPriceIcon.sprite = button.holderPanel.FindSprite("ui-button-diamond1", true);
            button.titleText.text = TDLanguageTable.GetFormat(handler.data.title, "x" + handler.data.initValue);
            // The handler must be a ShopHandler, since purchase is read from the cast result
            // without a null check.
            ShopHandler shopHandler = handler as ShopHandler;
            Log.i("ButtonUpdate_Shop" + shopHandler.purchase.localPriceString + shopHandler.data.initPrice);
            if (string.IsNullOrEmpty(shopHandler.purchase.localPriceString))
            {
                button.priceText.text = (shopHandler.purchase.price * 0.01f).ToString();
            }else
            {
                button.priceText.text = shopHandler.purchase.localPriceString;
            }           
        }
    }
}
