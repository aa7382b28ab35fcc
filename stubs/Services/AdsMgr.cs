// Stand-in for the ad SDK, which is not rebuilt: it hands out one ad interface per placement.
using System.Collections.Generic;

namespace Ixberex
{
    public class AdsMgr : TSingleton<AdsMgr>
    {
        private Dictionary<string, AdInterface> m_AdInterfaces = new Dictionary<string, AdInterface>();

        /// <summary>
        /// Never null: the interface is made on first request.
        /// </summary>
        public AdInterface GetAdInterface(string placement)
        {
            AdInterface adInterface;
            if (!m_AdInterfaces.TryGetValue(placement, out adInterface))
            {
                adInterface = new AdInterface();
                m_AdInterfaces.Add(placement, adInterface);
            }
            return adInterface;
        }
    }
}
