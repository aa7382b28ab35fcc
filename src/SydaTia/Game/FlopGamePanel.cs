/*
 * Runs one round of the card-flip game. Nine cards are laid out in a 3x3 grid, each is dealt a
 * random reward id, and the player gets three free flips. Cards call OnCardFlopStart and
 * OnCardFlopEnd around each flip; together these spend a flip and block other flips while it runs.
 * Cards also call GetReward, which adds to the round's cash and token totals. When the flips run
 * out, the panel either offers FlopVideoPopPanel once for an extra flip or reveals the remaining
 * cards and pays the totals after 2 s; both opening and closing reset the round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using RSG;

namespace SydaTia.Game
{
    /// <summary>
    /// 翻牌面板
    /// </summary>
    public class FlopGamePanel : AbstractAnimPanel
    {
        [SerializeField]
        private FlopCardPrefeb m_CardPrefeb;

        [SerializeField]
        private Text m_TxtFree;

        [SerializeField]
        private Button m_BtnRestart;

        private List<FlopCardPrefeb> m_Cards;

        private ResLoader m_Loader;

        private int m_FreeCount;
        /// <summary>
        /// False while a flip is in progress. CheckCanFlop needs it to be true and a free flip to
        /// be left.
        /// </summary>
        private bool m_CanFlop;
        /// <summary>
        /// Set once the extra-flip video offer has been opened, so the offer appears at most once
        /// per round.
        /// </summary>
        private bool m_HasPopAD;
        private bool m_HasShowHack;
        public bool HasShowHack
        {
            get
            {
                return m_HasShowHack;
            }
            set
            {
                m_HasShowHack = value;
            }
        }
        private int m_FlopNum;
        private float m_Cash;
        private int m_Token;
        /// <summary>
        /// Stops OnCardFlopEnd from running ShowAllReward a second time in the same round.
        /// </summary>
        private bool hasshowAll = false;
        #region 生命周期方法
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnRestart.onClick.AddListener(OnClickRestart);

            m_Loader = ResLoader.Allocate();
            m_Cards = new List<FlopCardPrefeb>();
            // The nine cards are created once and reused across rounds. Every card shares this
            // panel and the same resource loader.
            for (int i = 0; i < 9; i++)
            {
                GameObject go = Instantiate(m_CardPrefeb.gameObject, transform, false);
                go.transform.SetParent(transform);
                go.transform.localRotation = Quaternion.identity;
                FlopCardPrefeb card = go.GetComponent<FlopCardPrefeb>();
                card.Init(this, m_Loader);
                m_Cards.Add(card);
            }
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            m_CanFlop = true;
            m_HasPopAD = false;
            m_HasShowHack = false;

            // Each round starts with three free flips.
            m_FreeCount = 3;
            m_FlopNum = 0;
            m_Cash = 0;
            m_Token = 0;
            hasshowAll = false;
            UpdateFreeCount();
            SyncCardPos();
            TMonoSingleton<AudioMgr>.S.PlayBg("bg_flop");

           
            OpenDependPanel(UIID.BottomInfoPanel);

        }
        protected override void OnClose()
        {
            base.OnClose();
            // Closing resets the cards and counters, so the next opening starts a fresh round.
            OnClickRestart();
            TMonoSingleton<AudioMgr>.S.PlayBg("bg_main");
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        #endregion


        public void AddFreeCount(int count = 1)
        {
            m_FreeCount += count;
            UpdateFreeCount();
        }

        private void UpdateFreeCount()
        {
            m_TxtFree.text = m_FreeCount.ToString();
        }
        public bool CheckCanFlop()
        {
            return m_FreeCount > 0 && m_CanFlop;
        }
 

        public void OnCardFlopStart()
        {
            // Spends a free flip and blocks further flips until OnCardFlopEnd.
            m_FlopNum++;
            m_FreeCount--;
            UpdateFreeCount();
            m_CanFlop = false;
        }

        public void OnCardFlopEnd()
        {
            m_CanFlop = true;
            // This runs only after the last free flip. If a rewarded ad is ready and the offer has
            // not been shown, the video pop-up opens after 0.5 s with this panel as its argument.
            // Otherwise, including later ends, the remaining cards are revealed, but only once.
            if (m_FreeCount == 0)
            {
                //弹出看视频获取额外机会
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady && !m_HasPopAD)
                {
                    m_HasPopAD = true;
                    TMonoSingleton<Timer>.S.Post2Really((d) =>
                    {
                        TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FlopVideoPopPanel, this);
                    }, 0.5f);
                }
                else
                {
                    if (!this.hasshowAll)
                    {
                        ShowAllReward();
                    }
                   
                }
            }

        }

        private void SyncCardPos()
        {
            for (int i = 0; i < m_Cards.Count; i++)
            {
                // CalcReward is given a random value between 0 and SumRate and returns the reward
                // id for this card.
                int flopId = TDFlopTable.CalcReward(RandomHelper.Range(0, TDFlopTable.SumRate()));
                m_Cards[i].SetReward(flopId);
                // Column i % 3 - 1 and row i / 3 - 1 both run from -1 to 1. Example: card 5 sits
                // at x = 230, y = -120, and card 0 at x = -230, y = -440.
                m_Cards[i].transform.localPosition = new Vector3((i % 3 - 1) * 230, (i / 3 - 1) * 320 - 120, 0);
            }
        }

        /// <summary>
        /// 展示所有奖励
        /// </summary>
        public void ShowAllReward()
        {
            hasshowAll = true;
            TMonoSingleton<AudioMgr>.S.PlaySound("effect_flop");
            bool isAdd = false;//判断作弊卡片是否加入池子，加入后就直接固定
            foreach (FlopCardPrefeb card in m_Cards)
            {
                if (!card.HasShow)
                {
                    // Only cards that were not flipped are darkened and given a new reward before
                    // being shown.
                    card.SetDark(true);
                    int percent = RandomHelper.Range(0, 100);
                    // Only the first unflipped card whose roll is above 0 gets an entry from
                    // dictHack. Every other unflipped card gets an entry from dictNormal.
                    if (percent > 0 && !isAdd)
                    {
                        isAdd = true;
                        card.SetReward(TDFlopTable.dictHack[RandomHelper.Range(0, TDFlopTable.dictHack.Count)].id);
                    }
                    else
                    {
                        card.SetReward(TDFlopTable.dictNormal[RandomHelper.Range(0, TDFlopTable.dictNormal.Count)].id);
                    }
                    card.ShowReward();
                }
            }

            // The payout waits 2 s so the reveal animation can play. The totals are taken and
            // zeroed now, so a later call cannot pay them twice and a close or restart meanwhile
            // cannot lose them.
            int token = m_Token;
            float cash = m_Cash;
            m_Token = 0;
            m_Cash = 0;
            TMonoSingleton<Timer>.S.Post2Really((d) =>
            {
                PlayerInfoMgr.AddTokens(token);
                PlayerInfoMgr.AddCash(cash);
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, token, cash, null, true);
            }, 2);
        }

        /// <summary>
        /// Returns all counters to the start-of-round values and deals the cards anew, so the
        /// restarted round can be played.
        /// </summary>
        private void OnClickRestart()
        {
            m_FlopNum = 0;
            m_CanFlop = true;
            m_HasPopAD = false;
            m_HasShowHack = false;
            hasshowAll = false;

            m_FreeCount = 3;
            m_Cash = 0;
            m_Token = 0;

            UpdateFreeCount();
            foreach (var card in m_Cards)
            {
                card.Reset();
            }
            // New rewards are dealt only after every card has been reset.
            SyncCardPos();
        }
        public void GetReward(TDFlop data)
        {
            // Type 0 adds the raw number to cash. Any other type is a token reward: it is scaled
            // by the token rate, truncated to int and passed through SyncToken before being added.
            // For example, num 50 at rate 1.5 adds SyncToken(75).
            if (data.type == 0)
            {
                m_Cash += data.num;
                return;
            }
          
            int finalNum = (int)(data.num * PlayerInfoMgr.GetTokenRate());
            finalNum = PlayerInfoMgr.SyncToken(finalNum);
            m_Token += finalNum;
        }
    }
}
