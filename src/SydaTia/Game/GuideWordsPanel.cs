/*
 * Guide text bubble. Args need at least four items: args[1] and args[2] are language keys for the
 * title and text, args[3] is a position string split on '|', and an optional args[4] toggles the
 * mask button. Update runs every frame and is also called directly on open. Whenever the target's
 * x or y changes, it tweens the frame to the target over 0.3 seconds. When the hide animation
 * finishes, the panel closes itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class GuideWordsPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button  m_BtnMask;
        [SerializeField]
        private Text    m_TxtTitle;
        [SerializeField]
        private Text    m_TxtWords;

        [SerializeField]
        protected Transform m_TrsWordsFrame;
        [SerializeField]
        protected Vector3   m_TarPos;

        // NaN until the first move, so a first target at the origin still moves the frame.
        protected Vector3 m_OldPos = new Vector3(float.NaN, float.NaN, float.NaN);

        protected override void OnPanelOpen(params object[] args)
        {
            // Fewer than four args leave the text, position and mask unchanged.
            if (args == null || args.Length < 4)
                return;

            m_TxtTitle.text = TDLanguageTable.Get(args[1].ToString());
            m_TxtWords.text = TDLanguageTable.Get(args[2].ToString());

            m_TarPos = Helper.String2Vector2(args[3].ToString(), '|');

            // The mask is shown by default; only an explicit fifth argument can hide it.
            m_BtnMask.gameObject.SetActive(true);
            if (args.Length > 4)
            {
                // bool.Parse accepts "true" or "false" in any letter case and throws on anything
                // else.
                bool isActive = bool.Parse(args[4].ToString());
                m_BtnMask.gameObject.SetActive(isActive);
            }

            // Called directly so the move starts on open rather than on the next frame.
            Update();
        }

        void Update()
        {
            if(m_TarPos.x == m_OldPos.x && m_TarPos.y == m_OldPos.y)
            {
                return;
            }

            // Stops a move that is still running, so the new tween starts from wherever the frame
            // is now.
            m_TrsWordsFrame.transform.DOKill(false);
            m_TrsWordsFrame.transform.DOLocalMove(m_TarPos, 0.3f);

            m_OldPos = m_TarPos;
        }


        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
    }
}
