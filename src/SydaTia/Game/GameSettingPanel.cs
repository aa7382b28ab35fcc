/*
 * Settings panel that lets the player switch background music and sound effects on and off, and
 * shows the app version. OnUIInit wires three buttons: one closes the panel, and the other two
 * flip the matching flag on the AudioMgr singleton and then redraw that row from the flag, so the
 * panel keeps no audio state of its own. The same refresh methods also run once during init, so
 * both rows match the stored flags when the panel is first shown.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace SydaTia.Game
{
	public class GameSettingPanel : AbstractPanel
    {
        [SerializeField] Button m_BtnLeftUp;
        [SerializeField] Button m_BtnMusicLeftUp;
        [SerializeField] Button m_BtnSoundLeftUp;
        [SerializeField] Image m_ImgBGM;
        [SerializeField] Image m_ImgSound;
        [SerializeField] Image m_ImgBgmIcon;
        [SerializeField] Image m_ImgSoundIcon;
        [SerializeField] Text m_TxtVersion;
        [SerializeField] Text m_TxtBgm;
        [SerializeField] Text m_TxtSound;

        /// <summary>
        /// Label color for a row that is switched on; colorGray is used when the row is off.
        /// </summary>
        private Color colorYellow = new Color(1, 0.67f, 0.34f);
        private Color colorGray = new Color(0.59f, 0.59f, 0.59f);

        private string m_strOpenName = "setting_openpng";
        private string m_strCloseName = "setting_close";

        private string m_StrBgClose = "Bgm_close";
        private string m_StrBgOpen = "Bgm_open";
        private string m_StrSoundClose = "Sound_close";
        private string m_StrSoundOpen = "Sound_open";

        protected override void OnUIInit()
        {
            m_BtnLeftUp.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                CloseSelfSettingPanel();
            });

            m_BtnMusicLeftUp.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                // The flag is flipped before SetImgMusic runs, so the redraw reads the new value.
                // For example, true becomes false, the marker image hides and the label turns
                // gray.
                AudioMgr.S.isMusicEnable = !AudioMgr.S.isMusicEnable;
                SetImgMusic();
            });

            m_BtnSoundLeftUp.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                AudioMgr.S.isSoundEnable = !AudioMgr.S.isSoundEnable;
                SetImgSound();
            });

            // Initial draw from the stored flags, before any click.
            SetImgMusic();
            SetImgSound();
            // Shows the application version after a "v " prefix.
            m_TxtVersion.text = "v " + Application.version;
        }

        private void SetImgMusic()
        {
            m_ImgBGM.gameObject.SetActive(AudioMgr.S.isMusicEnable);
            m_TxtBgm.color = AudioMgr.S.isMusicEnable  ?colorYellow : colorGray;
        }

        private void SetImgSound()
        {
            m_ImgSound.gameObject.SetActive(AudioMgr.S.isSoundEnable);
            m_TxtSound.color = AudioMgr.S.isSoundEnable ? colorYellow : colorGray;
        }

        protected override void OnPanelOpen(params object[] args)
        {
           
        }

        private void CloseSelfSettingPanel()
        {
            CloseSelfPanel();
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            // The listeners were added as lambdas, so RemoveAllListeners is how they are dropped.
            m_BtnLeftUp.onClick.RemoveAllListeners();
            m_BtnMusicLeftUp.onClick.RemoveAllListeners();
            m_BtnSoundLeftUp.onClick.RemoveAllListeners();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key closes the panel, and PROCESS_AND_BLOCK reports the key as handled.
            CloseSelfPanel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
