using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The tutorial cut-out of UIClipPanel: a circle of the given radius around the target, moved
    /// by the offset. Only cosmetic.
    /// </summary>
    public class UIClipImage : MonoBehaviour
    {
        private RectTransform m_Target;
        private float m_Radius;
        private Vector3 m_Offset;

        public void ShowClip(RectTransform target, float radius, Vector3 offset)
        {
            m_Target = target;
            m_Radius = radius;
            m_Offset = offset;
        }
    }
}
