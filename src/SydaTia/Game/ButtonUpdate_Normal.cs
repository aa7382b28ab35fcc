/*
 * Draws a regular upgrade button: it shows the action button and icon, hides the skill button, ad
 * button and current value label, and writes the effect value with its unit. It then shows the
 * price or "Max" and sets whether the button is usable. When the item cannot be bought, the action
 * button may be swapped for a free-by-ad button. That happens after a roll against a
 * progress-based chance from remote config, or once the manager's continuous count reaches 2, and
 * in both cases only for the upgrade the manager is tracking. ReturnProbaility turns level /
 * maxLevel into that chance.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ButtonUpdate_Normal : ButtonUpdater
    {
        public override void UpdateButtonUI(UpgradeButton button, UpgradeHandler handler)
        {
            button.actionButton.gameObject.SetActive(true);
            button.skillActionButton.gameObject.SetActive(false);
            // Hidden on each redraw, so the ad button only comes back if UpdateActionButtonState
            // shows it again after a fresh check.
            button.adFreeButton.gameObject.SetActive(false);
            button.currentValueLabel.gameObject.SetActive(false);
            button.itemIconImage.gameObject.SetActive(true);
            // "{0:g3}" keeps three significant digits, e.g. 12.345 shows "12.3"; float.Parse
            // throws if the display value is not numeric text.
            button.valueUnitLabel.text = string.Format("{0:g3}", float.Parse(handler.GetDisplayEffectValue(true))) + " " + TDLanguageTable.Get(handler.data.unitDisplay);
            button.bg0.sprite = button.holderPanel.GetBgSprite(0);
            button.bg0.color = Color.white;

            button.itemIconImage.sprite = button.holderPanel.FindSprite(handler.data.icon, true);
            button.itemIconImage.SetNativeSize();
            UpdateActionButton(button, handler);
        }      

        protected void UpdateActionButton(UpgradeButton button, UpgradeHandler handler)
        {
            // At max level the price and upgrade image are hidden and the label reads "Max".
            if (handler.isMaxLevel)
            {
                button.priceLabel.enabled = false;
                button.upgradeImage.enabled = false;
                button.lockModelDesLabel.enabled = true;
                button.lockModelDesLabel.text = "Max";
            }
            else
            {
                button.priceLabel.enabled = true;
                button.upgradeImage.enabled = true;
                button.lockModelDesLabel.enabled = false;
                button.priceLabel.text = handler.info.GetDisplayPriceValue(true);
            }
            UpdateActionButtonState(button, handler);
        }

        protected void UpdateActionButtonState(UpgradeButton button, UpgradeHandler handler)
        {
            if (handler.isMaxLevel)
            {
                button.actionButton.enabled = false;
                button.actionButtonBg0.sprite =  button.holderPanel.GetButtonBgSprite(0);
            }
            else if (handler.isActionAble)
            {
                button.actionButton.enabled = true;
                button.actionButtonBg0.sprite = button.holderPanel.GetButtonBgSprite(1);
            }
            else
            {
                button.actionButton.enabled = false;
                button.actionButtonBg0.sprite = button.holderPanel.GetButtonBgSprite(0);
                // Either branch needs this handler's info to be the one the manager tracks. The
                // first branch also needs the roll to fall below the progress chance. The second
                // needs a continuous count of 2 or more and skips Clicker. Beyond 20% progress
                // Clicker gets -1 as its chance.
                if ((RandomHelper.Range(0, 100) < ReturnProbaility(handler)
                    && handler.info == TSingleton<UpgradeHandlerMgr>.S.info)
                    || (handler.info == TSingleton<UpgradeHandlerMgr>.S.info
                    && TSingleton<UpgradeHandlerMgr>.S.continuousCount >= 2
                    && handler.data.id != (int)HandlerClassDefine.Clicker))
                {
                    // During the first play session nothing is swapped in the first 60 seconds
                    // after startup, and the disabled action button stays.
                    if(TMonoSingleton<GameplayMgr>.S.isFirst && Time.realtimeSinceStartup <60)
                    {
                        return;
                    }
                    // The swap needs the "Reward0" ad to be loaded; otherwise the disabled action
                    // button stays visible.
                    if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    {
                        button.adFreeButton.gameObject.SetActive(true);
                        button.actionButton.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 从RemoteConfig表，根据进度读取概率；
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        protected int ReturnProbaility(UpgradeHandler handler)
        {
            // Both operands are cast to float to avoid integer division, e.g. level 5 of 20 gives
            // 0.25, which falls in the second band and reads "free_ad_60percent" with a default of
            // 40. A maxLevel of 0 gives infinity or NaN, which matches no band and lands in the
            // last branch.
            float percent = (float)(handler.info.GetItemLevel()) / (float)(handler.data.maxLevel);
            if(0f<= percent && percent< 0.2f)
            {
                // The lowest band applies to every handler, Clicker included.
                return TDRemoteConfigTable.QueryInt("free_ad_20percent", 10);
            }
            else if(0.2f <= percent && percent < 0.6f)
            {
                if(handler.data.id == (int)HandlerClassDefine.Clicker)
                {
                    return -1;
                }
                return TDRemoteConfigTable.QueryInt("free_ad_60percent", 40);
            }
            else if (0.6f <= percent && percent < 0.7f)
            {
                if (handler.data.id == (int)HandlerClassDefine.Clicker)
                {
                    return -1;
                }
                return TDRemoteConfigTable.QueryInt("free_ad_70percent", 30);
            }
            else if (0.7f <= percent && percent <=0.8f)
            {
                if (handler.data.id == (int)HandlerClassDefine.Clicker)
                {
                    return -1;
                }
                return TDRemoteConfigTable.QueryInt("free_ad_80percent", 40);
            }
            else
            {
                // Reached above 0.8 and for any value that missed the bands above, such as NaN.
                if (handler.data.id == (int)HandlerClassDefine.Clicker)
                {
                    return -1;
                }                
                return TDRemoteConfigTable.QueryInt("free_ad_maxpercent", 0);
            }
        }
    }
}
