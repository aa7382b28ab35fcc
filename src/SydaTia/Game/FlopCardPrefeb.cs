using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// 翻牌卡片. A click flips it when the panel allows a flip; the reward it shows is added to
    /// the panel's round.
    /// </summary>
    public class FlopCardPrefeb : MonoBehaviour
    {
        /// <summary>
        /// Each half of the flip (closing and opening) takes this long.
        /// </summary>
        private const float HALF_FLIP_TIME = 0.15f;

        [SerializeField]
        private Button m_BtnCard;

        [SerializeField]
        private GameObject m_ObjBack;

        [SerializeField]
        private Image m_ImgFront;

        [SerializeField]
        private Text m_TxtReward;

        private FlopGamePanel m_Panel;
        private ResLoader m_Loader;
        private int m_FlopId;
        private bool m_HasShow;

        // 未翻开的卡片揭晓时变暗
        private Color m_ColorDark = new Color(0.5f, 0.5f, 0.5f, 1.0f);

        public bool HasShow
        {
            get { return m_HasShow; }
        }

        public void Init(FlopGamePanel panel, ResLoader loader)
        {
            m_Panel = panel;
            m_Loader = loader;
            m_BtnCard.onClick.AddListener(OnClickCard);
            Reset();
        }

        public void SetReward(int flopId)
        {
            m_FlopId = flopId;
        }

        public void SetDark(bool isDark)
        {
            m_ImgFront.color = isDark ? m_ColorDark : Color.white;
        }

        /// <summary>
        /// Turns the face up: cash shows the currency symbol, tokens the "*" marker.
        /// </summary>
        public void ShowReward()
        {
            TDFlop data = TDFlopTable.GetData(m_FlopId);
            string symbol = data.type == 0 ? GameplayMgr.S.m_StrDollerSymbol : "*";
            m_TxtReward.text = string.Format("{0} {1}", symbol, data.num);
            m_ObjBack.SetActive(false);
        }

        /// <summary>
        /// Face down, not shown, not dark.
        /// </summary>
        public void Reset()
        {
            transform.DOKill();
            transform.localScale = Vector3.one;
            m_HasShow = false;
            m_ObjBack.SetActive(true);
            SetDark(false);
        }

        /// <summary>
        /// A shown card or a refused flip does nothing. The reward counts when the flip ends.
        /// </summary>
        private void OnClickCard()
        {
            if (m_HasShow || !m_Panel.CheckCanFlop())
            {
                return;
            }

            m_Panel.OnCardFlopStart();
            transform.DOScale(new Vector3(0, 1, 1), HALF_FLIP_TIME).OnComplete(() =>
            {
                ShowReward();
                transform.DOScale(Vector3.one, HALF_FLIP_TIME).OnComplete(() =>
                {
                    m_HasShow = true;
                    m_Panel.GetReward(TDFlopTable.GetData(m_FlopId));
                    m_Panel.OnCardFlopEnd();
                });
            });
        }
    }
}
