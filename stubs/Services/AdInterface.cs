// Stand-in for the ad SDK's ad slot, which is not rebuilt: an ad is ready when the environment
// variable ADS_READY is "1" or a test has called SetAdReady(true).
using System;

namespace Ixberex
{
    public class AdInterface
    {
        private bool m_IsSetReady;

        /// <summary>
        /// Raised with the new state when SetAdReady changes isAdReady.
        /// </summary>
        public Action<bool> On_AdStateUpdateEvent;

        public bool isAdReady
        {
            get { return m_IsSetReady || Environment.GetEnvironmentVariable("ADS_READY") == "1"; }
        }

        /// <summary>
        /// Stand-in only: what the SDK's loading would do.
        /// </summary>
        public void SetAdReady(bool ready)
        {
            bool wasReady = isAdReady;
            m_IsSetReady = ready;
            if (isAdReady != wasReady && On_AdStateUpdateEvent != null)
            {
                On_AdStateUpdateEvent(isAdReady);
            }
        }
    }
}
