/*
 * Offers a bonus of 3000 times the "StarPrice" effect value plus 100; for example, an effect value
 * of 2 gives 6100. The close button leaves without gold. The double button plays an ad and, only
 * on a shown and rewarded result, credits twice the amount. An optional second open argument is a
 * tag that is appended to the ad placement name.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class BonusPanel : AbstractAnimPanel
	{
		#region UI相关
		[SerializeField]
		private Button m_CloseButton;

		[SerializeField]
		private Button m_DoubleGet;

		[SerializeField]
		private Text m_GetCountLabel;
		#endregion

		private long m_BackGetcount;
		private IntUpgradeHandler m_PriceHandler;
		/// <summary>
		/// The tag is replaced only when the panel is opened with exactly two arguments; otherwise
		/// it keeps "nil" or the tag from an earlier opening.
		/// </summary>
		private string m_Tag = "nil";

		protected override void OnUIInit()
		{
			base.OnUIInit();

			// When the hide animation finishes, the panel closes itself.
			m_OnHideCompletedListener = () =>
			{
				CloseSelfPanel();
			};
			m_CloseButton.onClick.AddListener(OnCloseClick);
			m_DoubleGet.onClick.AddListener(OnDoubleGetClick);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			m_PriceHandler = DataClassHandler<GameInfo>.data.GetHandlerByKey("StarPrice") as IntUpgradeHandler;
			// The amount is fixed at open time from the current effect value, so the label and the
			// credited gold always agree.
			m_BackGetcount = 3000 * m_PriceHandler.effectValue;

			m_BackGetcount = m_BackGetcount + 100L;

			if (args.Length == 2)
				m_Tag = (string)args[1];
			m_GetCountLabel.text = "$" + BigIntHelper.Convert2CurrencyFormat(m_BackGetcount.ToString());
		}



		private void OnDoubleGetClick()
		{
			AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnShowCallBack)
							.Show("BonusEarn" + m_Tag);
		}

		private void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
		{
			// Unless the ad was both shown and rewarded, the panel stays open and no gold is
			// added.
			if (isShowSuccess && isRewardSuccess)
			{
				FloatMessage.S.ShowMsg("+" + m_BackGetcount + " x " + 2);
				DataClassHandler<GameInfo>.data.AddGoldCount(2 * m_BackGetcount);
				CloseSelfPanel();
                DataClassHandler<GameInfo>.data.AddAdCount();
			}
		}

		private void OnCloseClick()
		{
			CloseSelfPanel();
		}


        private void ADCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            CloseSelfPanel();
        }

        protected override void OnClose()
		{
		}
	}
}
