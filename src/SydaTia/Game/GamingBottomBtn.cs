/*
 * Bottom tab button that switches its background, underline image and title color between a
 * selected and an unselected look.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class GamingBottomBtn : MonoBehaviour
	{
        [SerializeField] private Text      m_TxtTitle;
        [SerializeField] private Image     m_ImgBottom;
        [SerializeField] private Image     m_ImgBg;
        [SerializeField] private Button    m_BtnBg;

        /// <summary>
        /// Falls back to the Button on this object when none was assigned in the inspector, and
        /// caches that result for later calls.
        /// </summary>
        public Button Btn
        {
            get
            {
                if (m_BtnBg == null)
                {
                    m_BtnBg = GetComponent<Button>();
                }

                return m_BtnBg;
            }
        }

        private void Awake()
        {
            // Always takes the Image on this object, replacing any inspector value.
            m_ImgBg = GetComponent<Image>();
        }

        public void SetSelect(bool IsSelect)
        {
            // With no Image on this object there is no visual state to change, so the method does
            // nothing.
            if (m_ImgBg == null)
            {
                return;
            }

            // Each hex channel divided by 255 gives a 0–1 float, e.g. 0x8c/255 ≈ 0.55. The first
            // color is used for the selected tab.
            m_ImgBg.color = IsSelect ? new Color(0xff/255f,0x8c/255f,0x35/255f,0xff/255f) : new Color(0x11/255f,0x14/255f,0x24/255f,0xff/255f);          
            m_ImgBottom.gameObject.SetActive(IsSelect);
            m_TxtTitle.color = IsSelect ? Color.white : new Color(0.7f,0.7f,0.7f,1f);

        }
    }
}
