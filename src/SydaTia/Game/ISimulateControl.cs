/*
 * Base MonoBehaviour for simulation parts; both hooks are empty virtuals that subclasses override.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class ISimulateControl : MonoBehaviour
    {
        public virtual void StartSimulate()
        {

        }

        public virtual void Guide()
        {

        }
    }
}
