using System;
using DG.Tweening;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 带显示/隐藏动画的面板. Every open plays a short scale-in; HideSelfWithAnim plays the
    /// scale-out and reports it, the panel itself decides whether to close.
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private const float ANIM_DURATION = 0.2f;
        private const float ANIM_MIN_SCALE = 0.8f;

        /// <summary>
        /// Called after OnPanelHideComplete when a hide animation ends.
        /// </summary>
        protected Action m_OnHideCompletedListener;

        private bool m_IsHiding;

        /// <summary>
        /// Called when the show animation ends.
        /// </summary>
        protected virtual void OnPanelShowComplete()
        {
        }

        /// <summary>
        /// Called when the animation started by HideSelfWithAnim ends.
        /// </summary>
        protected virtual void OnPanelHideComplete()
        {
        }

        /// <summary>
        /// Plays the hide animation, then OnPanelHideComplete and m_OnHideCompletedListener. It does
        /// not close the panel. A call while hiding, or on a closed panel, does nothing.
        /// </summary>
        protected void HideSelfWithAnim()
        {
            if (m_IsHiding || m_IsPanelClosed)
            {
                return;
            }
            m_IsHiding = true;
            transform.DOKill();
            transform.DOScale(ANIM_MIN_SCALE, ANIM_DURATION).OnComplete(OnHideAnimComplete);
        }

        internal override void OnShowPanel()
        {
            m_IsHiding = false;
            transform.DOKill();
            transform.localScale = new Vector3(ANIM_MIN_SCALE, ANIM_MIN_SCALE, ANIM_MIN_SCALE);
            transform.DOScale(1f, ANIM_DURATION).OnComplete(OnPanelShowComplete);
        }

        internal override void OnClosePanel()
        {
            transform.DOKill();
        }

        private void OnHideAnimComplete()
        {
            OnPanelHideComplete();
            if (m_OnHideCompletedListener != null)
            {
                m_OnHideCompletedListener();
            }
        }
    }
}
