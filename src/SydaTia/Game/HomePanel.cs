/*
 * Runs the main game screen. OnUIInit loads upgrade items of group 1 into the mining list and
 * group 3 into the shop list and wires the buttons. OnOpen sets both list sizes, subscribes to
 * game events and starts three timer chains. These chains probe for a ready reward ad to open the
 * offline bonus panel, offer a timed bonus-gold ad, and drop diamond packs until three are held.
 * Update polls GameInfo every frame and rewrites the gold, diamond and pack labels only when a
 * value changes. The OnCollectDiamondSuccess event turns held packs into diamonds through
 * ShowDiamondPackPar.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class HomePanel : UpgradeButtonHolderPanel
    {
        #region 组件定义
        [SerializeField] private IUListView m_ShopListView;

		[SerializeField]
		private IUListView m_MiningListView;

		[SerializeField]
		private Button m_TaskButton;

		[SerializeField] private Text m_GoldLabel;

        [SerializeField] private Text m_DiamondLabel;

        [SerializeField] private RectTransform m_DiamondRect;

        [SerializeField] private Text m_GetCountLabel;

        [SerializeField] private Button m_BonusButton;

		[SerializeField]
		private Button m_SwitchButton;
		[SerializeField]
		private Button m_TurntableButton;

        [SerializeField] private Button m_DebugButton;

        [SerializeField] private Transform m_DoubleSpeedRoot;

        [SerializeField] private Button m_BigBoomButton;

        [SerializeField] private Transform m_BigBoomRoot;

        [SerializeField] private Text m_BigBoomCountLabel;

        [SerializeField] private Image m_RedPoint;

        [SerializeField] private Toggle m_MusicSwitch;

        [SerializeField] private DiamondFly m_DiamondPlay;

        [SerializeField] private Button m_DiamondPackButton;

        [SerializeField] private Text m_DiamondCount;

        [SerializeField] private Image m_DiamondPackTransform;

        [SerializeField] private RectTransform m_InitPos1;

        [SerializeField] private Button m_PriavtePolicyButton;
        #endregion
        #region 逻辑变量定义

        private List<TDUpgradeItem> m_ShopItemList;
        private List<TDUpgradeItem> m_MiningList;

		/// <summary>
		/// A value of -1 never equals a real count, so the first Update always writes the label.
		/// m_DisPlayDiamondCount and packCount start the same way.
		/// </summary>
		private long m_DisplayGoldCount = -1;

        private long m_DisPlayDiamondCount = -1;

        /// <summary>
        /// The gold offered by the bonus ad. DoShowBonus sets it, and OnShowCallBack pays it twice
        /// over.
        /// </summary>
        private long m_BackGetcount;

		private string m_DisplayDestoryCount;

		private int m_DisplayLevel = -1;

        /// <summary>
        /// Id of the offline-bonus probe timer; it is set to -1 after the probe cancels itself.
        /// </summary>
        private int m_TimerID;
        private int m_CancledID;

        private bool m_IsAnim;
        private IntUpgradeHandler m_PriceHandler;
        private IntUpgradeHandler m_PipeCountHandler;
        private int packCount = -1;
        #endregion

        protected override void OnUIInit()
		{
            // OnOpen sizes the two list views from these lists, and the cell renderers index into
            // them.
            m_MiningList = TDUpgradeItemTable.GetUpgradeItemByGroup(1);
            m_ShopItemList = TDUpgradeItemTable.GetUpgradeItemByGroup(3);
            m_MiningListView.SetCellRenderer(OnMiningCellRenderer);
            m_ShopListView.SetCellRenderer(OnShopCellRenderer);
            m_BonusButton.onClick.AddListener(OnClickBonusButton);
			m_SwitchButton.onClick.AddListener(OnClickSwitchButton);
			m_TurntableButton.onClick.AddListener(OnClickTurnTableButton);
			m_BigBoomButton.onClick.AddListener(OnClickBigBoomButton);
			m_TaskButton.onClick.AddListener(()=> {
				TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TaskPanel);
			});
            // The toggle means muted: on turns both music and sound off, and the stored int is 1
            // while on.
            m_MusicSwitch.onValueChanged.AddListener(isselect =>
            {
                TMonoSingleton<AudioMgr>.S.isMusicEnable = !isselect;
                TMonoSingleton<AudioMgr>.S.isSoundEnable = !isselect;
                PlayerPrefs.SetInt("SoundEnable",isselect?1:0);
            });
            // The listener is added first, so if the stored value differs from the toggle's
            // current state, setting isOn runs the listener and applies the value to AudioMgr.
            // With no stored value the toggle starts on.
            m_MusicSwitch.isOn = PlayerPrefs.GetInt("SoundEnable", 1) == 1 ? true : false;
            m_DiamondPackButton.onClick.AddListener(() =>
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.DiamondBoxPanel);
            });

			// The debug button may be absent from the scene. When present, each click adds a fixed
			// large gold amount.
			if (m_DebugButton != null)
            {
                m_DebugButton.onClick.AddListener(() =>
                {
                    DataClassHandler<GameInfo>.data.AddGoldCount(10000000000000);
                });
            }
            // Both lookups use the as cast, so a handler of another type leaves the field null.
            // DoShowBonus reads m_PriceHandler to size the bonus.
            m_PipeCountHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("PipeCount") as IntUpgradeHandler;
            m_PriceHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("StarPrice") as IntUpgradeHandler;

            m_PriavtePolicyButton.onClick.AddListener(() =>
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.PrivacyPanel);
            });


        }

        private void OnClickBigBoomButton()
        {
       
            // Stops any tween on the bomb root and hides the red point before the gaming panel
            // opens.
            m_BigBoomRoot.DOKill();
            m_RedPoint.gameObject.SetActive(false);
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GamingPanel);
        }

		protected override void OnOpen()
		{
            m_MiningListView.SetDataCount(m_MiningList.Count);
            m_ShopListView.SetDataCount(m_ShopItemList.Count);

            RegisterEvent(EventID.OnGearCountUpdate, OnGearCountUpdate);
            RegisterEvent(EngineEventID.OnApplicationPauseChange, OnApplicationPauseEvent);

            RegisterEvent(EventID.OnCollectDiamondSuccess, OnCollectDiamond);

            RegisterEvent(EventID.OnOverADShow, OnAdOverShow);

            // Starts the offline-bonus probe. The bonus offer first fires after a delay from
            // RandomHelper.Range(45, 60) and then reschedules itself.
            DoCheck();
	        TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, RandomHelper.Range(45, 60));

            // Pack drops start here only while fewer than 3 packs are held. Otherwise
            // ShowDiamondPackPar restarts them after a collect.
            if (DataClassHandler<GameInfo>.data.GetDiamondPack().Count < 3)
            {
                TMonoSingleton<Timer>.S.Post2Scale(DoShowDiamondPack, RandomHelper.Range(45, 65));
            }

		}

        /// <summary>
        /// Adds the pack at once, then flies the icon to the pack button. The next pack is only
        /// scheduled when the tween ends. A pack timer that fires with 3 already held adds
        /// nothing and ends: two can be pending after a collect during a flight.
        /// </summary>
        private void DoShowDiamondPack(int v)
        {
            if (DataClassHandler<GameInfo>.data.GetDiamondPack().Count >= 3)
            {
                return;
            }
            // The icon starts at m_InitPos1 and reaches the pack button's anchored position after
            // 1.2 seconds with InOutCubic easing. The pack is added before the flight, so Update
            // refreshes the counter while the icon is still moving.
            m_DiamondPackTransform.rectTransform.position = m_InitPos1.position;
            m_DiamondPackTransform.gameObject.SetActive(true);
            DataClassHandler<GameInfo>.data.AddDiamondPack();
            m_DiamondPackTransform.rectTransform.DOAnchorPos(m_DiamondPackButton.rectTransform().anchoredPosition, 1.2f).SetEase(Ease.InOutCubic).OnComplete(
                () =>
                {
                    m_DiamondPackTransform.gameObject.SetActive(false);
                    if (DataClassHandler<GameInfo>.data.GetDiamondPack().Count < 3)
                    {
                        TMonoSingleton<Timer>.S.Post2Scale(DoShowDiamondPack, RandomHelper.Range(45, 65));
                    }
                });
        }

        private void OnCollectDiamond(int key, params object[] param)
        {
            // The OnCollectDiamondSuccess event, registered in OnOpen, drives collection.
            ShowDiamondPackPar();
        }

        private void OnAdOverShow(int key, params object[] param)
        {
        }

        private void OnShopCellRenderer(Transform root, int index)
        {
            // Each shop row binds to the GameInfo handler found by the item's key. ShopButton does
            // nothing when it is given the handler it already holds.
            root.GetComponent<ShopButton>().SetUpgradeHandler(this, DataClassHandler<GameInfo>.data.GetHandlerByKey(m_ShopItemList[index].key));
        }

        private void OnClickBonusButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            // The offer is hidden as soon as the ad is requested, so it can't be pressed again
            // while the ad runs. Gold is paid only in OnShowCallBack.
            AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnShowCallBack).Show("BonusEarn");
		    m_BonusButton.gameObject.SetActive(false);
		}

        private void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
        {
            // Gold is paid only when both the show and the reward succeed. With m_BackGetcount at
            // 6100 the message reads "+6100 x 2" and 12200 gold is added.
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<FloatMessage>.S.ShowMsg("+" + m_BackGetcount.ToString() + " x " + 2);
                DataClassHandler<GameInfo>.data.AddGoldCount(2 * m_BackGetcount);
                DataClassHandler<GameInfo>.data.AddAdCount();
            }
        }

        private void OnClickSwitchButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            DataClassHandler<GameInfo>.data.SetCurrentSkinIndex();
        }

        private void OnClickTurnTableButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("button", false, null, -1);
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TurntablePanel);
        }

        private void OnMiningCellRenderer(Transform root, int index)
        {
            root.GetComponent<UpgradeButton>().SetUpgradeHandler(this, DataClassHandler<GameInfo>.data.GetHandlerByKey(m_MiningList[index].key));
        }

        private void OnGearCountUpdate(int key, params object[] param)
		{
		}

        private void DoShowBonus(int v)
        {
            // The offer appears only when the Reward0 ad is ready. Either way the method
            // reschedules itself after a delay from RandomHelper.Range(30, 60), so it keeps
            // retrying.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
				// The offer scales with the price handler's effect value. An effect value of 2
				// gives 3000 * 2 + 100 = 6100, shown through Convert2CurrencyFormat after a $
				// sign.
				m_BackGetcount  = 3000 * m_PriceHandler.effectValue;
				m_BackGetcount += 100;
                m_GetCountLabel.text = "$" + BigIntHelper.Convert2CurrencyFormat(m_BackGetcount.ToString(),3);
                m_BonusButton.gameObject.SetActive(true);
                ShowBounsAnim();
            }

            TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, RandomHelper.Range(30, 60));
        }

        private void ShowBounsAnim()
        {
            // A DOTween shake on the z axis for 20 seconds with strength 10, vibrato 40 and
            // randomness 90. When it ends the offer is hidden, so an unclaimed bonus disappears
            // after that time.
            m_BonusButton.transform.DOShakeRotation(20, new Vector3(0, 0, 10), 40, 90).OnComplete(OnAnimComplete);
        }

        private void OnAnimComplete()
        {
            m_BonusButton.gameObject.SetActive(false);
        }

        private void DoCheck()
        {
            // A running probe is cancelled first, so calling this again on resume doesn't leave
            // two probes side by side.
            if (m_TimerID != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
            }
            // Posted at 0.5 scaled seconds with -1 as its third argument. Check4ShowOfflineBouns
            // cancels this timer itself when it takes one of its exits.
            m_TimerID = TMonoSingleton<Timer>.S.Post2Scale(Check4ShowOfflineBouns, 0.5f, -1);
        }

        private void Check4ShowOfflineBouns(int v)
        {
            // Opens the back panel as soon as the reward ad is ready, or without it once the v
            // passed by the timer exceeds 10. Both exits cancel the timer and reset m_TimerID to
            // -1.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;
                BackPanel.TryOpenBackPanel();
            }
            else if (v > 10)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;
                BackPanel.TryOpenBackPanel();
            }
        }

        private void OnApplicationPauseEvent(int key, params object[] param)
        {
            // The pause event carries its bool in param[0]; a null or empty array is ignored.
            if (param == null || param.Length == 0)
            {
                return;
            }

            bool isPause = (bool)param[0];

            if (isPause)
            {
                // Pausing stores the current time in seconds as the leave time. Resuming restarts
                // the probe that opens the back panel.
                DataClassHandler<GameInfo>.data.SetLeaveTimeTrick(Helper.GetCurrentTimeSecond());
            }
            else
            {
                DoCheck();
            }
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            // Looks the handler up by index in GameInfo's upgrade info list, unlike the mining and
            // shop renderers, which look it up by item key.
            root.GetComponent<UpgradeButton>().SetUpgradeHandler(this, DataClassHandler<GameInfo>.data.GetUpgradeInfoList()[index].GetHandler());
        }

        protected void Update()
        {
            long gold = DataClassHandler<GameInfo>.data.GetGoldCount();
            var diamondPackCount = DataClassHandler<GameInfo>.data.GetDiamondPack().Count;
            if (diamondPackCount != packCount)
            {
                packCount = diamondPackCount;
                // At 3 or more packs the counter shows a fixed text instead of a number. Below
                // that the button is disabled at 0 and enabled otherwise; for example, 2 packs
                // show "2" with the button enabled.
                if (packCount >= 3)
                {
                    m_DiamondCount.text = "满";
                }
                else
                {
                    //按键适配
                    if (packCount == 0)
                    {
                        m_DiamondPackButton.enabled = false;
                    }
                    else
                    {
                        m_DiamondPackButton.enabled = true;
                    }
                    m_DiamondCount.text = packCount.ToString();
                }
            }

            if (gold != m_DisplayGoldCount)
            {
                m_DisplayGoldCount = gold;

                // Amounts above 1000 go through BigIntToShortHelper. An amount of 1000 or less
                // prints as plain digits.
                if (m_DisplayGoldCount > 1000)
                {
                    m_GoldLabel.text = BigIntToShortHelper.BigToShortString(m_DisplayGoldCount);
                }
                else
                {
                    m_GoldLabel.text = m_DisplayGoldCount.ToString();
                }

            }

            long diamond = DataClassHandler<GameInfo>.data.GetDiamondCount();
            if (diamond != m_DisPlayDiamondCount)
            {
                m_DisPlayDiamondCount = diamond;
                m_DiamondLabel.text = m_DisPlayDiamondCount.ToString();
            }

        }

        /// <summary>
        /// Adds up all held packs into diamonds, clears them, then restarts pack scheduling if it
        /// had stopped at 3. The flight animation is only cosmetic.
        /// </summary>
        public void ShowDiamondPackPar()
        {
            // The effect is placed at local position (0, -500, -99) and played with m_DiamondRect
            // and 3.3, before any diamonds are added.
            m_DiamondPlay.gameObject.SetActive(true);
            m_DiamondPlay.transform.localPosition = new Vector3(0,-500,-99);
            m_DiamondPlay.Play(m_DiamondRect,3.3f);
            var diamonds = 0;
            // Read before CollectDiamondPack empties the list, because after that the count no
            // longer shows whether the drop chain had stopped.
            var wasFull = DataClassHandler<GameInfo>.data.GetDiamondPack().Count >= 3;
            for (var i = 0; i < DataClassHandler<GameInfo>.data.GetDiamondPack().Count; i++)
            {
                // Sums the held pack values; for example, packs of 5, 10 and 20 add 35 diamonds.
                diamonds = diamonds + DataClassHandler<GameInfo>.data.GetDiamondPack()[i];
            }
            DataClassHandler<GameInfo>.data.AddDiamondCount(diamonds);
            DataClassHandler<GameInfo>.data.CollectDiamondPack();
            if (wasFull)
            {
                TMonoSingleton<Timer>.S.Post2Scale(DoShowDiamondPack, RandomHelper.Range(45, 65));
            }
        }
	}
}
