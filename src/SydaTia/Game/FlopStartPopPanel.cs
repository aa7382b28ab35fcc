/*
 * Entry pop-up for the card-flip game, offering two ways to start a round: a rewarded video while
 * free chances remain, or paying 2000 tokens. Every frame it redraws the free-chance count out of
 * 3. When a last-use time is stored, it also shows the time left until the next free chance. Both
 * paths end in StartGame, which records the play and opens FlopGamePanel. The video path spends a
 * free chance and records its time only after the ad reports that it was both shown and rewarded.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
namespace SydaTia.Game
{
    /// <summary>
    /// 见证奇迹的时刻 开始掀牌界面
    /// </summary>
    public class FlopStartPopPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnAD;
        [SerializeField]
        private Button m_BtnToken;
        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Text m_TxtCount;
        [SerializeField]
        private Text m_TxtCountDownTime;
        [SerializeField]
        private Text m_TxtCost;
        private int m_Timer;

        /// <summary>
        /// Token price of one round. OnUIInit also shows it in the cost label, formatted as
        /// currency.
        /// </summary>
        int m_SpendTockenSum = 2000;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAD.onClick.AddListener(OnClickAD);
            m_BtnToken.onClick.AddListener(OnClickToken);
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_TxtCost.text = string.Format("{0} TOKENS TO PLAY", BigIntHelper.Convert2CurrencyFormat(m_SpendTockenSum.ToString()));
        }
        protected override void OnOpen()
        {
            base.OnOpen();
        }

        /// <summary>
        /// Runs every frame so the countdown text keeps updating while the panel is open.
        /// </summary>
        void Update()
        {
            UpdateUI();
        }

        void UpdateUI()
        {
            m_TxtCount.text = string.Format(TDLanguageTable.Get("Wheel_Free_Count"),
                DataClassHandler<GameData>.data.m_FreeFlopCardCount, 3);

            // A stored time of "0" means there is no timer, and the label and its parent are then
            // hidden.
            if (DataClassHandler<GameData>.data.lastFlopCardTime != "0")
            {
                if (!m_TxtCountDownTime.gameObject.activeSelf)
                {
                    m_TxtCountDownTime.gameObject.SetActive(true);
                    m_TxtCountDownTime.transform.parent.gameObject.SetActive(true);
                }

                m_TxtCountDownTime.text = string.Format(TDLanguageTable.Get("Wheel_Next_Time"), DateFormatHelper.FormatRemainTime(
                            DataClassHandler<GameData>.data.lastFlopCardTime.GetLeftFromTimestamp()));

            }
            else
            {
                m_TxtCountDownTime.gameObject.SetActive(false);
                m_TxtCountDownTime.transform.parent.gameObject.SetActive(false);
            }

        }
        protected override void OnClose()
        {
            base.OnClose();
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        private void OnClickClose()
        {
            HideSelfWithAnim();
        }
        private void OnClickAD()
        {
            //无免费机会时不可点击，点击者也播一个100%奖励
            if (DataClassHandler<GameData>.data.m_FreeFlopCardCount > 0)
            {
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    // Force-shows a rewarded ad on the ShopReward placement, with the result sent
                    // to OnAdFinishedEvent.
                    AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("ShopReward").Show("FlopStart");
                }
                else
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
                }
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("No Chance");
            }
        }

        private void OnClickToken()
        {
            // The round starts only when AddTokens reports success for the deduction, which is
            // then recorded as a statement entry.
            if (PlayerInfoMgr.AddTokens(-m_SpendTockenSum))
            {
                PlayerInfoMgr.AddStatement(FromType.Surprise, 0, -m_SpendTockenSum);
                StartGame();
            }

        }

        private void StartGame()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Game", "FlopCard");
            // Counts today's flip games and marks the record data dirty.
            DataClassHandler<GameData>.data.m_RecordDate.m_FlopCardToday++;
            DataClassHandler<GameData>.data.m_RecordDate.SetDataDirty();

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FlopGamePanel);
        }
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                StartGame();

                // The free chance is spent only after the ad reports both shown and rewarded.
                // UpdateUI then runs in every case so the labels refresh at once.
                DataClassHandler<GameData>.data.m_FreeFlopCardCount--;
                DataClassHandler<GameData>.data.RecordFreeFlopCardTime();
            }

            UpdateUI();
        }
    }
}
