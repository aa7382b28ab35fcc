/*
 * Pays out gold earned while the player was away. TryOpenBackPanel measures the seconds since the
 * stored leave time and opens the panel with that figure. OnPanelOpen multiplies the seconds by
 * the "StarPrice" handler's effect value, counts the amount up on the label with a timer, and
 * shows the extra-money text only when the reward ad is ready. The normal button credits the base
 * amount. The double button plays an ad and, on a rewarded result, credits the amount times a
 * random multiplier. OnClose cancels the count-up timer.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class BackPanel : AbstractPanel
	{
		#region UI相关
		[SerializeField]
		private Button m_NomalGet;

		[SerializeField]
		private Button m_DoubleGet;

		[SerializeField]
		private Text m_GetCountLabel;

		[SerializeField]
		private Toggle m_IsAdReady;

		[SerializeField]
		private Image m_StateImage;

		[SerializeField]
		private Text m_MoreCountLabel;

		[SerializeField]
		private Text m_ButtonCountLabel;
		#endregion

		/// <summary>
		/// Gold for this opening, set once in OnPanelOpen and used unchanged by the count-up label,
		/// the extra-money text and both claim paths.
		/// </summary>
		private long m_BackGetcount;
		private IntUpgradeHandler m_PriceHandler;
		/// <summary>
		/// Id of the count-up timer, kept so that OnClose can cancel it and RunLabel stops writing
		/// to the label once the panel is closed.
		/// </summary>
		private int m_CancledID;

		protected override void OnUIInit()
		{
			m_NomalGet.onClick.AddListener(OnNormalGetClick);
			m_DoubleGet.onClick.AddListener(OnDoubleGetClick);
		}

		protected override void OnOpen()
		{
		}

		protected override void OnClose()
		{
			if (m_CancledID != -1)
			{
				TMonoSingleton<Timer>.S.Cancel(m_CancledID);
			}
		}

		protected override void OnPanelOpen(params object[] args)
		{
			// With no elapsed time there is nothing to pay, so the panel closes itself at once.
			if (args == null || args.Length == 0)
			{
				CloseSelfPanel();
				return;
			}
			// The unboxing cast needs a boxed long, which TryOpenBackPanel supplies because its
			// offlineTime is declared long.
			long time = (long)args[0];
			// The handler must be an IntUpgradeHandler, because CalculateEarnGold reads its
			// effectValue.
			m_PriceHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("StarPrice") as IntUpgradeHandler;

			// For example, an effect value of 5 and 120 seconds away give 5 × 120 = 600 gold.
			m_BackGetcount = CalculateEarnGold(time);
			UpdateUI();

			ShowGoldLabelAnim();
		}

		private void ShowGoldLabelAnim()
		{
			m_CancledID = TMonoSingleton<Timer>.S.Post2Scale(RunLabel, 0.0125f, 40);
		}

		private void RunLabel(int v)
		{
			// Step v shows 0.025 * v of the total, so step 40 shows all of it; e.g. 8000 at v = 20
			// shows 4000. The long cast drops the fraction.
			m_GetCountLabel.text = "$" + BigIntHelper.Convert2CurrencyFormat( ((long)(m_BackGetcount * (0.025f * v))).ToString());
		}

		private void UpdateUI()
		{
			// Only the ready branch rewrites the extra-money text; when no ad is ready, only the
			// button sprite changes.
			if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
			{

				m_StateImage.sprite = FindSprite("ui-button-1", true);
				m_MoreCountLabel.text = TDLanguageTable.Get("UI_Extra_Money") + BigIntToShortHelper.BigToShortString(m_BackGetcount);
			}
			else
			{
				m_StateImage.sprite = FindSprite("ui-button-2", true);

			}
		}

		public static void TryOpenBackPanel()
		{
			long offlineTime = Helper.GetCurrentTimeSecond() - DataClassHandler<GameInfo>.data.GetLeaveTimeTrick();
			// An absence of 60 seconds or less gives nothing; 61 seconds opens the panel.
			if (offlineTime <= 60)
			{
				return;
			}

			// The panel is not opened while the gaming panel exists.
			if (UIMgr.S.FindPanel(UIID.GamingPanel) != null)
			{
				return;
			}

			UIMgr.S.OpenPanel(UIID.BackPanel, offlineTime);
		}

		private void OnDoubleGetClick()
		{
			AudioMgr.S.PlaySound("button");
			// Readiness is checked again at click time; if no ad is ready, a message shows and no
			// gold is given.
			if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
			{
				FloatMessage.S.ShowMsg("Sorry, AD Is Not Ready!");
				return;
			}
			// Punch effect: the button shrinks to 0.88 over 0.1 s and the yoyo loop brings it
			// back.
			m_DoubleGet.transform.DOScale(0.88f, 0.1f).SetLoops(2, LoopType.Yoyo);
			AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnShowCallBack)
							 .Show("OfflineEarn");
		}

		private long CalculateEarnGold(long time)
		{
			return m_PriceHandler.effectValue * time;
		}

		private void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
		{
			// Gold is added only when the ad was both shown and rewarded; any other result leaves
			// the panel open with nothing credited.
			if (isShowSuccess && isRewardSuccess)
			{
				// The multiplier is drawn once, so the shown amount and the credited amount match;
				// for example, 600 × 3 shows "+1800".
				int randomDouble = RandomHelper.Range(2, 4);
				FloatMessage.S.ShowMsg("+" + (m_BackGetcount * randomDouble));
				DataClassHandler<GameInfo>.data.AddGoldCount(m_BackGetcount * randomDouble);
				CloseSelfPanel();
				DataClassHandler<GameInfo>.data.AddAdCount();
			}
		}

		private void OnNormalGetClick()
		{
			AudioMgr.S.PlaySound("button");

			m_NomalGet.transform.DOScale(0.88f, 0.1f).SetLoops(2, LoopType.Yoyo);
			// Credits the base amount exactly once, then closes the panel.
			DataClassHandler<GameInfo>.data.AddGoldCount(m_BackGetcount);
			FloatMessage.S.ShowMsg("+" + m_BackGetcount);
			CloseSelfPanel();

		}



		private void OnBackShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			CloseSelfPanel();
		}
	}
}
