/*
 * Shows the player's cash and token totals and animates their changes in response to events.
 * OnCashsAdd and OnTokensAdd show a floating "+N" label that fades out and moves to y 0; when the
 * move ends, the label is hidden, put back at the position captured in OnOpen, and the total is
 * read again from GameData. OnNoTokens blinks the token outline. The cash and token buttons open
 * redeem panels unless the organic flag is set.
 */
using DG.Tweening;
using Ixberex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BottomInfoPanel : AbstractPanel
    {
        #region UI相关
        [SerializeField]
        private Button m_BtnCash;

        [SerializeField]
        private Button m_BtnToken;

        [SerializeField]
        private Text m_TxtCashs;

        [SerializeField]
        private Text m_TxtTokens;

        [SerializeField]
        private Text m_TxtAddTokens;

        [SerializeField]
        private Text m_TxtAddCashs;

        [SerializeField]
        private Outline m_OutlineTokens;

        [SerializeField]
        private Image m_ImgCash;
        #endregion

        /// <summary>
        /// Start positions of the floating labels, captured in OnOpen and restored after each
        /// animation so the next one starts from the same place.
        /// </summary>
        private Vector3 m_PosTxtToken;
        private Vector3 m_PosTxtCash;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The organic flag chooses the cash icon, and SetNativeSize resizes the image to fit
            // the chosen sprite.
            m_ImgCash.sprite = FindSprite(TMonoSingleton<GameplayMgr>.S.m_IsOrganic ? "ui-side_cash_s" : "ui_icon_cash", false);
            m_ImgCash.SetNativeSize();

            m_BtnCash.onClick.AddListener(OnClickCash);
            m_BtnToken.onClick.AddListener(OnClickToken);

            RegisterEvent<EventID>(EventID.OnCashsAdd, OnCashsAdd);
            RegisterEvent<EventID>(EventID.OnTokensAdd, OnTokensAdd);

            RegisterEvent<EventID>(EventID.OnNoTokens, OnNoTokens);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_TxtAddCashs.gameObject.SetActive(false);
            m_TxtAddTokens.gameObject.SetActive(false);
            // Positions are captured before any add animation can move the labels; a capture taken
            // mid-animation would be restored as the wrong start.
            m_PosTxtToken = m_TxtAddTokens.transform.localPosition;
            m_PosTxtCash = m_TxtAddCashs.transform.localPosition;

            UpdateUI();

            // The outline starts off, which ShowRedOutline relies on to finish in the same state.
            m_OutlineTokens.enabled = false;
        }

        private IEnumerator ShowRedOutline()
        {
            // Ten toggles 0.2 s apart blink the outline for 2 s; an even count means a single run
            // ends off again.
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.2f);
                m_OutlineTokens.enabled = !m_OutlineTokens.enabled;
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void UpdateUI()
        {
            m_TxtCashs.text = DataClassHandler<GameData>.data.GetCashs().ToString();
            m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(DataClassHandler<GameData>.data.GetTokens().ToString());
        }

        private void OnNoTokens(int key, params object[] args)
        {
            StartCoroutine(ShowRedOutline());
        }

        private void OnCashsAdd(int key, params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }
            // The event argument must be a boxed float; a boxed value of any other type fails the
            // unboxing cast.
            float cashs = (float)args[0];
            m_TxtAddCashs.text = string.Format("+ {0}", BigIntHelper.Convert2CurrencyFormat(cashs.ToString()));
            m_TxtAddCashs.gameObject.SetActive(true);
            m_TxtAddCashs.color = Color.white;
            // The fade lasts 0.4 s, but the move finishes at 0.3 s, so the completion hides the
            // label before it has fully faded.
            m_TxtAddCashs.DOFade(0, 0.4f);
            m_TxtAddCashs.transform.DOLocalMoveY(0, 0.3f).OnComplete(() =>
            {
                m_TxtAddCashs.gameObject.SetActive(false);
                m_TxtAddCashs.transform.localPosition = m_PosTxtCash;
                // The total is read again only after the move, so the displayed total catches up
                // 0.3 s after the event.
                m_TxtCashs.text = DataClassHandler<GameData>.data.GetCashs().ToString();
            });
        }

        private void OnTokensAdd(int key, params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }
            // The argument must be a boxed int here, unlike the float used for cash.
            int tokens = (int)args[0];
            // Positive changes get a "+ " prefix; zero or negative changes are shown without it.
            if (tokens > 0)
            {
                m_TxtAddTokens.text = string.Format("+ {0}", BigIntHelper.Convert2CurrencyFormat(tokens.ToString()));
            }
            else
            {
                m_TxtAddTokens.text = string.Format("{0}", BigIntHelper.Convert2CurrencyFormat(tokens.ToString()));
            }

            m_TxtAddTokens.gameObject.SetActive(true);
            m_TxtAddTokens.color = Color.white;
            m_TxtAddTokens.DOFade(0, 0.4f);
            m_TxtAddTokens.transform.DOLocalMoveY(0, 0.3f).OnComplete(() =>
            {
                m_TxtAddTokens.gameObject.SetActive(false);
                m_TxtAddTokens.transform.localPosition = m_PosTxtToken;
                m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(DataClassHandler<GameData>.data.GetTokens().ToString());
            });
        }

        private void OnClickCash()
        {
            if (TMonoSingleton<GameplayMgr>.S.m_IsOrganic) return;
            UIMgr.S.OpenPanel(UIID.RedeemCashPanel);
        }

        private void OnClickToken()
        {
            // A token click is ignored while the redeem reward panel exists and its Canvas is
            // enabled, so it is not opened twice; the cash button has no such check.
            if (UIMgr.S.FindPanel(UIID.RedeemRewardPanel) && UIMgr.S.FindPanel(UIID.RedeemRewardPanel).GetComponent<Canvas>().enabled)
            {
                return;
            }
            if (TMonoSingleton<GameplayMgr>.S.m_IsOrganic) return;
            UIMgr.S.OpenPanel(UIID.RedeemRewardPanel);
        }

    }
}
