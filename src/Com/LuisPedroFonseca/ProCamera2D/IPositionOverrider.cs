/*
 * Declares a hook that returns a replacement position from delta time and the original position,
 * with a settable order value.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPositionOverrider
    {
        int POOrder { get; set; }

        Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
    }
}
