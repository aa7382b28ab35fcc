/*
 * Declares a hook that takes delta time and a position delta and returns a replacement delta, with
 * a settable order value.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPositionDeltaChanger
    {
        int PDCOrder { get; set; }

        Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
    }
}
