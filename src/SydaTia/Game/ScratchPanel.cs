/*
 * Runs one play of a two-part scratch card: an upper card whose hidden slots may show the target
 * symbol, and a lower bonus card. OnPanelOpen takes the list row from args[0], loads the card's
 * table row, randomizes the slot symbols, computes the bonus and resets both cards a frame later.
 * Erase-progress callbacks from each card count the play on the first touch and reveal that card
 * once it passes its threshold. ShowRewardPanel pays out only after both cards are revealed. Two
 * PlayerPrefs keys control the flow: "atstip" locks both cards behind a tips popup until
 * OnCanScratch unlocks them, and "ScratchGuide" runs a hand-animation tutorial over the upper card
 * and then the lower one.
 */
using DG.Tweening;
using Ixberex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ScratchPanel : AbstractAnimPanel
    {
        /// <summary>
        /// Upper card: its erase progress drives OnEraseProgress_Up, which reveals it once more
        /// than 0.6 of the area is scratched.
        /// </summary>
        [Header("Custom")]
        [SerializeField]
        private ScratchCardMain m_ScratchCardMain;
        [SerializeField]
        private ScratchCardController m_CardController;
        [SerializeField]
        private ScratchCardEraseProgress m_EraseProgress;
        /// <summary>
        /// Lower bonus card: OnEraseProgress_Down reveals it once more than 0.75 of the area is
        /// scratched.
        /// </summary>
        [SerializeField]
        private ScratchCardMain m_ScratchCardMain2;
        [SerializeField]
        private ScratchCardController m_CardController2;
        [SerializeField]
        private ScratchCardEraseProgress m_EraseProgress2;
        /// <summary>
        /// posIndexs entries index into this array, so it must be long enough for every position
        /// GetRandomArray returns.
        /// </summary>
        [SerializeField]
        private Image[] m_ImgRewards;
        [SerializeField]
        private Image m_ImgTargetScratch;
        [SerializeField]
        private Text m_TxtTitle;
        [SerializeField]
        private Text m_TxtReward;
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private Button m_BtnRule;
        [Header("ChangeImg")]
        [SerializeField]
        private Image m_ImgBgDown;
        [SerializeField]
        private Image m_ImgGuideMain;
        [SerializeField]
        private Image m_ImgGuideBouns;
        [SerializeField]
        private Image m_ImgGuideHand;
        /// <summary>
        /// Set once the upper card passes its reveal threshold. Together with m_DownHasShow it
        /// decides when ShowRewardPanel pays, and both flags are cleared on each open.
        /// </summary>
        private bool m_UpHasShow = false;
        private bool m_DownHasShow = false;
        /// <summary>
        /// Slots that were given the target symbol. RandomRewardImgs chooses them and
        /// HighlightRewardImage pulses them.
        /// </summary>
        private int[] posIndexs;
        /// <summary>
        /// Number of target symbols placed. A value of 3 pays the item's earn, and 2 or 3 each pick
        /// a reveal sound.
        /// </summary>
        private int m_RewardNum = 0;

        private ResLoader m_Loader;
        private TDScratch m_Data;
        private TDItemScratch m_ItemData;
        private ListItemBase m_ListItemBase;
        /// <summary>
        /// Token payout. UpdateUI sets it, a 3-symbol win raises it by the item's earn, and it is
        /// zeroed when a cash bonus is paid instead.
        /// </summary>
        private int earnTokens = 0;
        /// <summary>
        /// 1 means there is no cash bonus today. UpdateUI sets it to 0, and stores m_BounsEarnNum,
        /// when the play-day table gives a positive cash amount.
        /// </summary>
        private int m_BounsEarnType = 1;
        private float m_BounsEarnNum = 0;

        public ScratchPanel() { }

        /// <summary>
        /// Listeners are added here, once per panel instance, instead of on every open. Both
        /// controllers get the UI camera before any card is reset.
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Loader = ResLoader.Allocate("ScratchPanel");

            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnRule.onClick.AddListener(OnClickRule);

            // 添加相关监听
            m_EraseProgress.OnProgress += OnEraseProgress_Up;

            m_EraseProgress2.OnProgress += OnEraseProgress_Down;

            var uiCamera = UIMgr.S.uiRoot.uiCamera;

            m_CardController.Init(uiCamera);
            m_CardController2.Init(uiCamera);
        }

        protected override void OnPanelOpen(params System.Object[] args)
        {
            // Without a list row there is nothing to play, so the panel keeps its previous state.
            if (args == null || args.Length <= 0)
                return;
            
            RegisterEvent<EventID>(EventID.OnCanScratch, OnCanScratch);
            OpenDependPanel(UIID.BottomInfoPanel);
            // Per-play state is cleared here because the same panel instance can be reopened.
            m_BtnBack.interactable = true;
            m_DownHasShow = false;
            m_UpHasShow = false;
            m_RewardNum = 0;
            earnTokens = 0;

            m_ListItemBase = (ListItemBase)args[0];
            m_ItemData = m_ListItemBase.TDItemScratch;

            m_Data = TDScratchTable.GetData(m_ItemData.id_Scratch);

            DataAnalysisMgr.S.CustomEvent("Num_Scr_Start", m_ItemData.id_Scratch.ToString());
            // Example: earn_Type 1 with earn 5 gives the title "^ * 5"; earn_Type 0 puts the
            // dollar symbol where the "*" is.
            string symbol = m_ItemData.earn_Type == 0 ? GameplayMgr.S.m_StrDollerSymbol : "*";
            m_TxtTitle.text = string.Format("^ {0} {1}", symbol, m_ItemData.earn);
            m_ImgTargetScratch.sprite = FindSprite(string.Format("scratch_item_{0}_L", m_Data.img_Taget), false);
            m_ImgTargetScratch.SetNativeSize();

            // Order matters: RandomRewardImgs needs m_Data, and UpdateUI sets the earnTokens value
            // that ShowRewardPanel later adds to.
            RandomRewardImgs();
            UpdateUI();
            StartCoroutine(Reset());

            // While the tips flag is stored as 0, both cards stay locked and the tips popup opens.
            SetCanScratch(PlayerPrefs.GetInt("atstip", 0) == 0 ? false : true);
            // 刮卡玩法弹框提示
            if (PlayerPrefs.GetInt("atstip", 0) == 0)
            {
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.PlayTips, m_ItemData);
            }       
            m_ImgGuideHand.gameObject.SetActive(false);
            m_ImgGuideMain.gameObject.SetActive(false);
            m_ImgGuideBouns.gameObject.SetActive(false);
            // The tutorial runs while ScratchGuide is 0. OnEraseProgress_Down stores 1 once the
            // lower card is revealed.
            if (PlayerPrefs.GetInt("ScratchGuide", 0) == 0)
            {
                // 开始引导
                DataAnalysisMgr.S.CustomEvent("GuideStart", 0.ToString());
                m_ImgGuideMain.gameObject.SetActive(true);
                m_ImgGuideBouns.gameObject.SetActive(true);
                m_ImgGuideHand.gameObject.SetActive(true);

                List<Transform> tranList = m_ImgGuideMain.transform.GetChildTrsList();
                // The guide image's children mark the hand's path. There must be at least one
                // child, because pos[0] is read.
                Vector3[] pos = new Vector3[tranList.Count];
                for (int i = 0; i < tranList.Count; i++)
                {
                    pos[i] = tranList[i].localPosition;
                }
                // The hand's earlier loop stops, so only the new path drives it.
                m_ImgGuideHand.transform.DOKill();
                m_ImgGuideHand.transform.localPosition = pos[0];
                // The hand moves in straight lines through all the points in 2 seconds and loops
                // without end.
                m_ImgGuideHand.transform.DOLocalPath(pos, 2f, PathType.Linear, PathMode.Full3D, 10)
                    .SetLoops(-1);

                // The bonus guide stays dimmed to black until the upper card is revealed.
                m_ImgGuideBouns.color = Color.black;
            }
        }

        /// <summary>
        /// During the tutorial only the upper card is unlocked; the lower card waits for the upper
        /// reveal.
        /// </summary>
        private void OnCanScratch(int key, params object[] args)
        {
            if (PlayerPrefs.GetInt("ScratchGuide", 0) == 0)
            {
                m_ScratchCardMain.CanScratch = true;
                m_ScratchCardMain2.CanScratch = false;
            }
            else
            {
                SetCanScratch(true);
            }
        }

        public void SetCanScratch(bool canScratch)
        {
            m_ScratchCardMain.CanScratch = canScratch;
            m_ScratchCardMain2.CanScratch = canScratch;
        }

        IEnumerator Reset()
        {
            yield return null;
            this.m_CardController.ResetScratchCard();
            this.m_CardController2.ResetScratchCard();
        }

        /// <summary>
        /// Computes the bonus shown on the lower card. Example: bounsEarn 10 with a token rate of
        /// 1.25 gives (int)12.5 = 12 before SyncToken. If today's scratch count has a positive cash
        /// amount in the play-day table, the text shows that cash instead.
        /// </summary>
        private void UpdateUI()
        {
            if (m_Data == null)
                return;
            earnTokens = m_Data.bounsEarn;
            earnTokens = (int)(earnTokens * PlayerInfoMgr.GetTokenRate());
            earnTokens = PlayerInfoMgr.SyncToken(earnTokens);
            m_TxtReward.text = string.Format("* {0}", earnTokens);

            TDAsdt tDAsdt = TDAsdtTable.GetData(GameData.data.m_PlayDayCount);
            // Reset on every call, so an earlier play's cash bonus doesn't carry over when there
            // is no table row.
            m_BounsEarnNum = 0;
            m_BounsEarnType = 1;
            if (tDAsdt != null)
            {
                float bouns = tDAsdt.GetCashByCount(GameData.data.m_RecordDate.m_ScratchToday);
                if (bouns > 0)
                {
                    m_BounsEarnType = 0;
                    m_BounsEarnNum = bouns;
                    m_TxtReward.text = string.Format("{0} {1}", GameplayMgr.S.m_StrDollerSymbol, bouns);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            if (UIMgr.S.FindPanel(UIID.GamingPanel))
            {
                var ui = (GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel);
                ui.OnOpenHandler();
            }

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
        
        /// <summary>
        /// Reacts to the upper card's erased fraction. Any progress above 0.0001 hides the main
        /// guide. The back button's interactable flag, shared with OnEraseProgress_Down, makes the
        /// first scratch of a play count only once, whichever card is touched first.
        /// </summary>
        public void OnEraseProgress_Up(float progress)
        {
            if (progress > 0.0001f)
            {
                if (m_ImgGuideMain.gameObject.activeSelf)
                {
                    m_ImgGuideMain.gameObject.SetActive(false);
                }
                if (m_BtnBack.interactable)
                {
                    GameData.data.m_RecordDate.AddScratchNum();
                    m_BtnBack.interactable = false;
                    m_ListItemBase.HandleEventEnd();
                }
            }
            // The reveal happens once, past 0.6, and only while the card is unlocked.
            if (progress > 0.6 && m_UpHasShow == false && m_ScratchCardMain.CanScratch == true)
            {
                m_UpHasShow = true;
                // play Sound
                if (m_RewardNum == 2)
                {
                    AudioMgr.S.PlaySound("effect_scratch_2");
                }
                else if (m_RewardNum == 3)
                {
                    AudioMgr.S.PlaySound("effect_scratch_3");
                }

                m_ScratchCardMain.ShowAll();
                HighlightRewardImage();
                // Pays only if the lower card is already revealed; otherwise OnEraseProgress_Down
                // calls it again later.
                ShowRewardPanel();
                if (PlayerPrefs.GetInt("ScratchGuide", 0) == 0)
                {
                    // 开始引导
                    DataAnalysisMgr.S.CustomEvent("GuideStart", 1.ToString());
                    // The second tutorial step unlocks the lower card and restores the bonus
                    // guide's colour.
                    m_ScratchCardMain2.CanScratch = true;
                    m_ImgGuideBouns.color = Color.white;

                    // The hand is reparented under the lower background and then follows the
                    // points taken from the bonus guide's children.
                    m_ImgGuideHand.transform.SetParent(m_ImgBgDown.transform);

                    List<Transform> tranList = m_ImgGuideBouns.transform.GetChildTrsList();
                    Vector3[] pos = new Vector3[tranList.Count];
                    for (int i = 0; i < tranList.Count; i++)
                    {
                        pos[i] = tranList[i].localPosition;
                    }
                    // The hand's earlier loop stops, so only the new path drives it.
                    m_ImgGuideHand.transform.DOKill();
                    m_ImgGuideHand.transform.localPosition = pos[0];
                    m_ImgGuideHand.transform.DOLocalPath(pos, 2f, PathType.Linear, PathMode.Full3D, 10)
                        .SetLoops(-1);
                }
            }
        }

        public void OnEraseProgress_Down(float progress)
        {
            if (progress > 0.0001f)
            {
                if (m_ImgGuideBouns.gameObject.activeSelf)
                {
                    m_ImgGuideBouns.gameObject.SetActive(false);
                }
                if (m_BtnBack.interactable)
                {
                    GameData.data.m_RecordDate.AddScratchNum();
                    m_BtnBack.interactable = false;
                    m_ListItemBase.HandleEventEnd();
                }
            }
            // The lower card needs more scratched area than the upper one before it reveals: 0.75
            // against 0.6.
            if (progress > 0.75 && m_DownHasShow == false && m_ScratchCardMain2.CanScratch == true)
            {
                m_DownHasShow = true;
                m_ScratchCardMain2.ShowAll();
                ShowRewardPanel();
                if (PlayerPrefs.GetInt("ScratchGuide", 0) == 0)
                {
                    // Storing 1 skips the tutorial on every later open.
                    PlayerPrefs.SetInt("ScratchGuide", 1);
                    // 结束引导
                    DataAnalysisMgr.S.CustomEvent("GuideEnd", null);
                }
            }
        }

        /// <summary>
        /// Called after each card's reveal, but it pays only on the call where both cards are
        /// revealed. Example: 3 targets, earn_Type 1, earn 20 and earnTokens 12 pay 32 tokens and
        /// no cash. With fewer targets and a cash bonus of 0.5, it pays 0.5 cash and 0 tokens.
        /// Otherwise it pays only the UpdateUI tokens.
        /// </summary>
        private void ShowRewardPanel()
        {
            if(m_DownHasShow && m_UpHasShow)
            {
                float cashValue = 0f;
                if(m_RewardNum == 3)
                {
                    if (m_ItemData.earn_Type == 0)
                    {
                        cashValue = m_ItemData.earn;
                    }
                    else
                    {
                        earnTokens += m_ItemData.earn;
                    }
                }
                else if(m_BounsEarnType == 0)
                {
                    cashValue += m_BounsEarnNum;
                    earnTokens = 0;
                }
                
                AudioMgr.S.PlaySound("effect_addtokens");
                    // The popup is opened with the amounts before they are credited.
                    UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, earnTokens, cashValue);

                if (cashValue > 0)
                    PlayerInfoMgr.AddCash(cashValue);

                // Tokens are added even when the amount is zero. The statement records both
                // amounts under the Scratch source.
                PlayerInfoMgr.AddTokens(earnTokens);
                PlayerInfoMgr.AddStatement(FromType.Scratch, cashValue, earnTokens);

                DataAnalysisMgr.S.CustomEvent("Num_Scr_End", m_ItemData.id_Scratch.ToString());
            }
        }

        /// <summary>
        /// Fills every slot with a random non-target symbol, then overwrites m_RewardNum slots at
        /// random positions (posIndexs) with the target symbol.
        /// </summary>
        private void RandomRewardImgs()
        {
            for (int i = 0; i < m_ImgRewards.Length; i++)
            { 
                m_ImgRewards[i].sprite = FindSprite(string.Format("scratch_item_{0}_D", m_Data.GetRandomOtherShow()), false);
                m_ImgRewards[i].SetNativeSize();
            }
            m_RewardNum = RandomHelper.Range(0, 3);
            posIndexs = UtilTools.GetRandomArray(m_RewardNum, 0, 6);
            for (int j = 0; j < posIndexs.Length; j++)
            {
                m_ImgRewards[posIndexs[j]].sprite = FindSprite(string.Format("scratch_item_{0}_L", m_Data.img_Taget), false);
                m_ImgRewards[posIndexs[j]].SetNativeSize();
            }
        }

        // 点亮指定赢取的图标
        private void HighlightRewardImage()
        {
            // Pulses the posIndexs slots, the ones RandomRewardImgs gave the target symbol.
            for (int i = 0; i < posIndexs.Length; i++)
            {
                // Each slot gets its own sequence, so all of them pulse at once: up to 1.1 scale
                // in 0.2 s and back in 0.2 s.
                DOTween.Sequence()
                    .Append(m_ImgRewards[posIndexs[i]].transform.DOScale(Vector3.one * 1.1f, 0.2f))
                    .Append(m_ImgRewards[posIndexs[i]].transform.DOScale(Vector3.one, 0.2f));
            }
        }

        /// <summary>
        /// Usable only before the first scratch, because the first erase progress disables the
        /// button.
        /// </summary>
        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        private void OnClickRule()
        {
            UIMgr.S.OpenPanel(UIID.RulePanel, RuleType.Scratch);
        }

        /// <summary>
        /// Every back-key press returns PROCESS_AND_BLOCK, and this override closes nothing itself.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
