/*
 * A side menu shows the player's cash and token balances and sends each menu button to another
 * panel or to an event. On init, each button in m_Btns is wired by reflection to a public method
 * named "OnClick" plus the button's GameObject name. In organic mode the cash icon is swapped and
 * the RedeemCash, Lotto and RedeemReward buttons are hidden. Each menu handler plays the click
 * sound, starts the hide animation and opens its target. The panel itself is closed only once the
 * hide animation completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class LeftPanel : AbstractAnimPanel
    {
        [Header("Custom")]
        [SerializeField]
        private Button m_BtnMaskClose;
        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Button[] m_Btns;
        [SerializeField]
        private Text m_TxtCrush;
        [SerializeField]
        private Image m_ImgCash;
        [SerializeField]
        private Text m_TxtCoin;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The sprite depends on the organic flag, and SetNativeSize then resizes the image to
            // whichever sprite was picked.
            m_ImgCash.sprite = FindSprite(TMonoSingleton<GameplayMgr>.S.m_IsOrganic ? "ui-side_cash_s" : "ui_icon_cash");
            m_ImgCash.SetNativeSize();
            m_BtnMaskClose.onClick.AddListener(OnClickClose);
            m_BtnClose.onClick.AddListener(OnClickClose);

            foreach (var item in m_Btns)
            {
                // GetMethod with only a name finds public instance methods, so a button named
                // "Rank" is routed to OnClickRank. A button with no matching public method gets no
                // listener and does nothing, and renaming either side breaks the link without a
                // compile error. Overloading one of these methods would make GetMethod throw an
                // ambiguous-match exception.
                var meathod = this.GetType().GetMethod($"OnClick{item.name}");
                if (meathod != null)
                {
                    // The lambda captures the loop-local method, so each button keeps its own
                    // target. Null is passed as the argument list because every OnClick method
                    // here takes no parameters.
                    item.onClick.AddListener(() => { meathod.Invoke(this, null); });
                }

                // Hiding is decided by name alone, whether or not a handler was found for that
                // button.
                if (TMonoSingleton<GameplayMgr>.S.m_IsOrganic)
                {
                    if (item.name == "RedeemCash" || item.name == "Lotto" || item.name == "RedeemReward")
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Balances are refreshed on every open, not only at init, so they reflect changes made
            // while the panel was closed.
            UpdateUI();
        }

        private void UpdateUI()
        {
            m_TxtCrush.text = PlayerInfoMgr.playerCashs.ToString();
            // Tokens go through their string form into the currency formatter, while cash is shown
            // as its plain ToString.
            m_TxtCoin.text = BigIntHelper.Convert2CurrencyFormat(PlayerInfoMgr.playerTokens.ToString());
        }

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);
            HideSelfWithAnim();
        }

        public void OnClickFreeTokens()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FreeTokensPanel);
        }
        public void OnClickRedeemCash()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RedeemCashPanel);
        }
        public void OnClickRedeemReward()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RedeemRewardPanel);
        }
        public void OnClickRank()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            // Rank is the only entry that checks connectivity. When offline the panel stays open
            // and only a message is shown.
            if (TMonoSingleton<GameplayMgr>.S.CheckisOnline())
            {
                HideSelfWithAnim();
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RankPanel);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("No Internet");
            }

        }
        public void OnClickWheel()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WheelPanel);
        }
        public void OnClickLotto()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            // Lotto raises an event instead of opening a panel, so whatever listens for it decides
            // what appears.
            TSingleton<EventSystem>.S.Send(EventID.OnHandleItemLotteryTicket);
        }
        public void OnClickRaffle()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CatchGoldPopPanel);
        }
        public void OnClickSettings()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);

            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GameSettingPanel);
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing is deferred to here so the hide animation can play out first.
            CloseSelfPanel();
        }
        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            // The back key only starts the hide animation and reports the key as handled, which
            // stops further back-key processing.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
