/*
 * A full-screen mask fades from clear to opaque when the panel opens, over a duration taken from
 * the first open argument, or 1 second if none is given. CloseSelf fades the mask back out and
 * then hides and closes the panel.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LoadingPanel : AbstractAnimPanel
    {
        [SerializeField]
        Image m_ImgMask;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Stops a fade still running, for example from an unfinished CloseSelf, so two tweens
            // don't fight over the alpha.
            m_ImgMask.DOKill();
            m_ImgMask.color = Color.clear;
            float time = 1;
            if (args != null && args.Length > 0)
            {
                // The argument is parsed from its string form, so a float, an int or a numeric
                // string all work. For example, 0.5 gives a half-second fade-in.
                time = float.Parse(args[0].ToString());
            }
            m_ImgMask.DOFade(1, time);
        }

        public void CloseSelf(float duration)
        {
            m_ImgMask.DOKill();
            // Hiding starts only after the fade-out completes, and the close follows in
            // OnPanelHideComplete.
            m_ImgMask.DOFade(0, duration).OnComplete(() =>
            {
                HideSelfWithAnim();
            });
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
