/*
 * Draws the turntable entry of an UpgradeButton from the TurntableHandler's state. It shows the
 * free-spin button, the ad-spin button and the time label. Then, for each of four states, it
 * enables or disables the two buttons, picks a background and writes either "free" or the
 * remaining wait. While the static TurntablePanel.m_IsTurntable flag is set, both buttons end up
 * disabled whatever the state.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ButtonUpdater_Turntable : ButtonUpdater
    {
        public override void UpdateButtonUI(UpgradeButton button, UpgradeHandler handler)
        {
            // The handler must be a TurntableHandler: any other type makes the cast null, and
            // reading turntableState then throws.
            TurntableHandler turntable = handler as TurntableHandler;
            button.freeTurntableButton.gameObject.SetActive(true);
            button.AdTurntableButton.gameObject.SetActive(true);
            button.freeTurntableTimeLable.gameObject.SetActive(true);
            // Cleared first, so a state outside the four cases leaves an empty label rather than
            // text from an earlier call.
            button.freeTurntableTimeLable.text = string.Empty;
            switch (turntable.turntableState)
            {
                // Free states write "free" and Nofree states write the countdown. NoAd states use
                // background 1 and keep the ad button disabled. Prepared states use background 0
                // and enable the ad button.
                case TurntableHandler.TurntableState.FreeAndNoAd:
                    {
                        button.freeTurntableButton.enabled = true;
                        button.AdTurntableButton.enabled = false;
                        button.freeTurntableTimeLable.text = "free";
                        button.bg0.sprite = button.holderPanel.GetBgSprite(1);
                        // This check runs after the state's own settings so that it overrides
                        // them; the same check closes every case.
                        if (TurntablePanel.m_IsTurntable)
                        {
                            button.freeTurntableButton.enabled = false;
                            button.AdTurntableButton.enabled = false;
                        }
                    }
                    break;
                case TurntableHandler.TurntableState.FreeAndPrepared:
                    {
                        button.freeTurntableButton.enabled = true;
                        button.AdTurntableButton.enabled = true;
                        button.bg0.sprite = button.holderPanel.GetBgSprite(0);
                        button.freeTurntableTimeLable.text = "free";
                        if (TurntablePanel.m_IsTurntable)
                        {
                            button.freeTurntableButton.enabled = false;
                            button.AdTurntableButton.enabled = false;
                        }
                    }
                    break;
                case TurntableHandler.TurntableState.NofreeAndNoAd:
                    {
                        button.freeTurntableButton.enabled = false;
                        button.AdTurntableButton.enabled = false;
                        button.bg0.sprite = button.holderPanel.GetBgSprite(1);
                        if (TurntablePanel.m_IsTurntable)
                        {
                            button.freeTurntableButton.enabled = false;
                            button.AdTurntableButton.enabled = false;
                        }
                        // The handler's remaining seconds are formatted by
                        // DateFormatHelper.FormatTime.
                        button.freeTurntableTimeLable.text = DateFormatHelper.FormatTime(turntable.timerLeftSecond);
                    }
                    break;
                case TurntableHandler.TurntableState.NofreeAndPrepared:
                    {
                        button.freeTurntableButton.enabled = false;
                        button.AdTurntableButton.enabled = true;
                        button.bg0.sprite = button.holderPanel.GetBgSprite(0);
                        if (TurntablePanel.m_IsTurntable)
                        {
                            button.freeTurntableButton.enabled = false;
                            button.AdTurntableButton.enabled = false;
                        }
                        button.freeTurntableTimeLable.text = DateFormatHelper.FormatTime(turntable.timerLeftSecond);
                    }
                    break;
                default:
                    break;
            }
        }
    }


}
