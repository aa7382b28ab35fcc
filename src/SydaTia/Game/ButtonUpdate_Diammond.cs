/*
 * Fills a shop button for an item priced in diamonds: it shows the diamond purchase button, hides
 * the money one, sets the price icon, title, price and item icon, then enables the button and
 * picks its background by whether the handler can act now.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ButtonUpdate_Diammond : ButtonUpdater
    {
        public override void UpdateShopButtonUI(ShopButton button, UpgradeHandler handler)
        {
            button.diamondPurchaseButton.gameObject.SetActive(true);
            button.moneyPurchaseButton.gameObject.SetActive(false);
            button.shopPriceIcon.sprite = button.holderPanel.FindSprite("ui-button-shop1", true);
            button.shopPriceIcon.gameObject.SetActive(true);
            // The Gold entry shows its level as a percent and prices from info; every other entry
            // shows its initValue as a short count and uses the fixed initPrice.
            if(handler.data.id == (int)HandlerClassDefine.Gold)
            {
                int value = handler.info.GetItemLevel();
                // The level is multiplied by 100 before the percent sign, e.g. level 3 shows
                // "300%".
                button.titleText.text = TDLanguageTable.GetFormat(handler.data.title, value*100 + "%");
                button.priceText.text = handler.info.GetPrice().ToString();
            }else
            {
                // long.Parse throws if initValue is not plain integer text.
                button.titleText.text = TDLanguageTable.GetFormat(handler.data.title, "x" + BigIntToShortHelper.BigToShortString(
                            long.Parse(handler.data.initValue))); 
                button.priceText.text = handler.data.initPrice.ToString();
            }            
            button.itemIcon.sprite = button.holderPanel.FindSprite(handler.data.icon, true);
            button.itemIcon.SetNativeSize();
            UpdateButtonState(button, handler);
        }
        void UpdateButtonState(ShopButton button, UpgradeHandler handler)
        {
            // The handler must be a ShopHandler, because the cast result is used without a null
            // check.
            ShopHandler shopHandler = handler as ShopHandler;
            // Background sprite 1 marks a usable button and sprite 0 an unusable one.
            if (shopHandler.isActionAble)
            {
                button.diamondPurchaseButton.enabled = true;
                button.diamondBtnBg.sprite = button.holderPanel.GetButtonBgSprite(1);
            }
            else
            {
                button.diamondPurchaseButton.enabled = false;
                button.diamondBtnBg.sprite = button.holderPanel.GetButtonBgSprite(0);
            }

        }
    }

}
