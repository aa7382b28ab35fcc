using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    /// <summary>
    /// Adds nothing to the base class, so its effect value is never calculated.
    /// </summary>
    public class OfflineProductiveHandler : UpgradeHandler
    {
        public OfflineProductiveHandler()
        {



        }
    }
}
