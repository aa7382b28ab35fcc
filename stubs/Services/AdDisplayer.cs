// Stand-in for the ad SDK's rewarded-video display, which is not rebuilt: Show answers on the next frame,
// as a watched and rewarded ad when the "Reward0" ad is ready and as a failed one otherwise.
using System;

namespace Ixberex
{
    public class AdDisplayer
    {
        private string m_PlacementID;
        private Action<bool, bool, bool, string> m_OnAdShowResultCallback;

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        /// <summary>
        /// Arguments: isShowSuccess, isRewardSuccess, isClickAd, rewardID (the tag given to Show).
        /// </summary>
        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, bool, string> callback)
        {
            m_OnAdShowResultCallback = callback;
            return this;
        }

        /// <summary>
        /// No ad is loaded here, so forcing changes nothing.
        /// </summary>
        public AdDisplayer SetForceShow(bool forceShow)
        {
            return this;
        }

        /// <summary>
        /// The result comes on the next frame, as the SDK's comes after the ad closes, so the caller
        /// finishes its click first (SkillHandler levels the skill up before DoublePriceHandler reads
        /// the level).
        /// </summary>
        public void Show(string tag)
        {
            bool isReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
            Log.i(string.Format("AdDisplayer: show {0} ({1}), {2}", m_PlacementID, tag, isReady ? "rewarded" : "not ready"));
            Action<bool, bool, bool, string> callback = m_OnAdShowResultCallback;
            if (callback != null)
            {
                TMonoSingleton<Timer>.S.Post2Really(count => callback(isReady, isReady, false, tag), 0);
            }
        }
    }
}
