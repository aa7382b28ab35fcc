/*
 * Singleton that sets the gift-ready flag from timer callbacks. Init arms the first gift with
 * delay 120, and GiftUsed clears the flag and rearms it with delay 210.
 */
using GlobalGame;
using Ixberex;
using UnityEngine;
using LitJson;
namespace SydaTia.Game
{
	public class GiftMgr : TSingleton<GiftMgr>
	{
		#region Single Interface

		private bool m_IsGiftReady;

		public bool isGiftReady => m_IsGiftReady;

		public override void OnSingletonInit()
		{
			Log.i("[gift mgr] ==> init success");
		}

		#endregion Single Interface

		public void Init()
		{
            TMonoSingleton<Timer>.S.Post2Scale(RunForPreparedGift, 120);
        }

		public void GiftUsed()
		{
			m_IsGiftReady = false;
			TMonoSingleton<Timer>.S.Post2Scale(RunForPreparedGift, 210);
        }
		public void AddIncomeMultier(int min)
        {
			TSingleton<SimulationValueControl>.S.starPrice.AddMultipleValue(2);
			// The delay is min*60, so 5 gives 300. Each call pairs its own +2 with its own -2, so
			// overlapping calls stack.
			TMonoSingleton<Timer>.S.Post2Scale(TurnOffMultier, min*60);
		}

		private void RunForPreparedGift(int v)
		{
            m_IsGiftReady = true;
		}

        private void TurnOffMultier(int v)
        {
			TSingleton<SimulationValueControl>.S.starPrice.AddMultipleValue(-2);
        }
    }
}
