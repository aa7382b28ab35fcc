/*
 * Exposes device vibration through Handheld.Vibrate from a manager derived from TSingleton.
 */
using UnityEngine;
using Ixberex;

namespace Ixberex
{
    public class UtilityMgr : TSingleton<UtilityMgr>
    {
        public UtilityMgr()
        {

        }

        public void Vibrate()
        {
            Handheld.Vibrate();
        }
    }
}
