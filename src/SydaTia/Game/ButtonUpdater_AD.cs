/*
 * Fills an UpgradeButton for a skill handler. It shows the skill button and icon, hides the
 * action, ad-free and value widgets, then sets labels, backgrounds and button sprites from the
 * handler's SkillState. UpdateButtonUI rebuilds the whole look from that state. SetADIcon only
 * flips the skill button between its usable and unusable look, using the same btn_03 and btn_04
 * pairing the states use.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    // SkillHandler
    public class ButtonUpdater_AD : ButtonUpdater
    {
        /// <summary>
        /// The visibility of the five widgets below is reset at the start of each call, before any
        /// state branch runs, so a change of state can't leave an earlier branch's widgets shown.
        /// </summary>
        public override void UpdateButtonUI(UpgradeButton button, UpgradeHandler handler)
        {
            button.skillActionButton.gameObject.SetActive(true);
            button.actionButton.gameObject.SetActive(false);
            button.adFreeButton.gameObject.SetActive(false);
            button.currentValueLabel.gameObject.SetActive(false);
            button.itemIconImage.gameObject.SetActive(true);

            // The handler must be a SkillHandler: for any other type the as cast gives null, and
            // the next line then throws a NullReferenceException.
            SkillHandler skillHandler = handler as SkillHandler;
            int UnitStone = (int)skillHandler.effectValue;

            button.currentValueLabel.text = string.Empty;
            button.valueUnitLabel.text = string.Empty;

            // The sprite is looked up through the holder panel by the icon name in the handler's
            // data, so holderPanel must already be set when this runs.
            button.itemIconImage.sprite = button.holderPanel.FindSprite(handler.data.icon);

            button.count.enabled = false;
            // The states follow one pairing: a Prepared state enables the skill button with the
            // btn_03 sprite, and a NoAd state disables it with btn_04. The ad icon is enabled in
            // all four. A state outside these four leaves labels, backgrounds and sprites as they
            // were.
            switch (skillHandler.skillState)
            {
                case SkillHandler.SkillState.InitTimeAndNoAd:
                    {
                        button.skillTimeLabel.enabled = true;
                        // Skill id 1 shows the ui_time_ex text and "3" joined to the localized
                        // ui_minutes word. Every other id shows ui_effect_ex and "10" joined to
                        // the same word.
                        if (handler.data.id ==1)
                        {
                            // 修改技能看广告时间
                            button.skillTimeLabel.text = TDLanguageTable.Get("ui_time_ex");
                            button.adSwitchState.text = "3" + TDLanguageTable.Get("ui_minutes");
                        }
                        else
                        {
                            button.skillTimeLabel.text = TDLanguageTable.Get("ui_effect_ex");
                            button.adSwitchState.text = "10" + TDLanguageTable.Get("ui_minutes");
                        }
                        button.adIcon.enabled = true;
                        button.skillActionButton.enabled = false;
                        // Both not-yet-active states use index 0 of the panel's background sprite
                        // and colour.
                        button.bg0.sprite = button.holderPanel.GetBgSprite(0);
                        button.bg0.color = button.holderPanel.GetColorByIndex(0);
                        button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_04");
                    }
                    break;
                case SkillHandler.SkillState.InitTimeAndPrepared:
                    {
                        button.skillTimeLabel.enabled = true;
                        button.adSwitchState.text = "Active";
                        if (handler.data.id == 1)
                        {
                            // For skill id 1 the count text reads "X 1" here and "X 2" in both
                            // active states.
                            button.count.text = "X 1";
                            // 修改技能看广告时间
                            button.skillTimeLabel.text = TDLanguageTable.Get("ui_time_ex");
                            button.adSwitchState.text = "3" + TDLanguageTable.Get("ui_minutes");
                        }
                        else
                        {
                            button.skillTimeLabel.text = TDLanguageTable.Get("ui_effect_ex");
                            button.adSwitchState.text = "10" + TDLanguageTable.Get("ui_minutes");
                        }
                        button.adIcon.enabled = true;
                        button.skillActionButton.enabled = true;
                        button.bg0.sprite = button.holderPanel.GetBgSprite(0);
                        button.bg0.color = button.holderPanel.GetColorByIndex(0);
                        button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_03");
                    }
                    break;
                // While the skill runs, the label shows the remaining time in whole seconds.
                // Background index 1 marks the active state.
                case SkillHandler.SkillState.ActivedTimeAndNoAd:
                    {
                        button.skillTimeLabel.enabled = true;
                        button.skillTimeLabel.text = DateFormatHelper.FormatMaxUnitTimeOutTwo(skillHandler.timerLeftSecond);
                        // With no ad ready the switch text shows ui_disabled and the skill button
                        // is disabled. In the Prepared case below it shows ui_upgrade and the
                        // button is enabled.
                        button.adSwitchState.text = TDLanguageTable.Get("ui_disabled");
                        if (handler.data.id == 1)
                        {
                            button.count.text = "X 2";
                        }
                        button.adIcon.enabled = true;
                        button.skillActionButton.enabled = false;
                        button.bg0.sprite = button.holderPanel.GetBgSprite(1);
                        button.bg0.color = button.holderPanel.GetColorByIndex(1);
                        button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_04");
                    }
                    break;
                case SkillHandler.SkillState.ActivedTimeAndPrepared:
                    {
                        button.skillTimeLabel.enabled = true;
                        button.skillTimeLabel.text = DateFormatHelper.FormatMaxUnitTimeOutTwo(skillHandler.timerLeftSecond);
                        button.adIcon.enabled = true;
                        button.skillActionButton.enabled = true;
                        button.adSwitchState.text = TDLanguageTable.Get("ui_upgrade");
                        if (handler.data.id == 1)
                        {
                            button.count.text = "X 2";
                        }
                        button.bg0.sprite = button.holderPanel.GetBgSprite(1);
                        button.bg0.color = button.holderPanel.GetColorByIndex(1);
                        button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_03");
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Changes only the skill button's interactivity and sprite. True gives the enabled btn_03
        /// look and false the disabled btn_04 look, matching the Prepared and NoAd states of
        /// UpdateButtonUI. The ad icon is enabled either way.
        /// </summary>
        public void SetADIcon(UpgradeButton button,bool state)
        {
            if (state)
            {
                button.adIcon.enabled = true;
                button.skillActionButton.enabled = true;
                button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_03");
            }
            else
            {
                button.adIcon.enabled = true;
                button.skillActionButton.enabled = false;
                button.skillActionButtonBg0.sprite = button.holderPanel.FindSprite("btn_04");
            }
        }
    }
}
