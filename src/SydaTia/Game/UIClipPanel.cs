/*
 * Opens a clip mask around a target. Args must be a Transform, a float radius and a Vector3 offset
 * in that order; they are passed with the target's RectTransform to the child UIClipImage found at
 * init.
 */
using Ixberex;
using UnityEngine;


namespace SydaTia.Game
{
    public class UIClipPanel : AbstractPanel
    {
        private UIClipImage m_ClipImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClipImage = GetComponentInChildren<UIClipImage>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            Transform target = (Transform)args[0];
            // Unboxing needs a boxed float exactly; an int or double here throws
            // InvalidCastException.
            float clipRadius = (float)args[1];
            Vector3 offsetPos = (Vector3)args[2];
            RectTransform rectTargetNode = target.GetComponent<RectTransform>();
            m_ClipImage.ShowClip(rectTargetNode, clipRadius, offsetPos);
        }
    }

}
