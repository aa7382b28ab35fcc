/*
 * Lets the player trade tokens for raffle tickets of the style of the list item given as the first
 * open argument: 1000 tokens per ticket for the ticket-one style, 5000 for any other. The count
 * starts at 1 when the balance covers one ticket and at 0 otherwise. The plus and minus buttons
 * change the count, and each change refreshes the cost text and which buttons respond. Buying
 * deducts the tokens, adds the tickets to the matching saved pool and resets the count.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using UnityEngine.Events;


namespace SydaTia.Game
{
    public class BuyTicketPanel : AbstractAnimPanel
    {

        [SerializeField]
        private Button m_BtnAddTicket;
        [SerializeField]
        private Button m_BtnDeceaseTicket;
        [SerializeField]
        private Button m_BtnBuyTicket;
        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Image m_ImgticketLogo;
        [SerializeField]
        private Image m_ImgAddTicket;
        [SerializeField]
        private Image m_ImgDeceaseTicket;
        [SerializeField]
        private Text m_TxtTicketNum;
        [SerializeField]
        private Text m_TxtTokenCost;

        [SerializeField]
        private Text m_TxtDesc;

        private ItemShowStyle m_CurItemShowStyle;
        private ListItemBase m_CurListItemBase;

        // 购买彩票的数量
        private int m_BuyTicketNum;
        // 一张彩票兑换token的数量[1000&&5000]
        private int m_BuyTicketRatio = 1000;

        // 按键不可用颜色
        private Color m_ColorGray = new Color(0.6f, 0.6f, 0.6f, 1.0f);
        // 按键可用颜色
        private Color m_ColorNature = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnAddTicket.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // SetAddDecreaseBtnEnable disables this button whenever one more ticket would cost
                // more than the current balance.
                ++m_BuyTicketNum;
                SetTicketNumShow(m_BuyTicketNum);
            });

            m_BtnDeceaseTicket.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // Minus is disabled whenever the count is 1 or less.
                --m_BuyTicketNum;
                SetTicketNumShow(m_BuyTicketNum);
            });

            m_BtnBuyTicket.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // 执行兑换服务
                PlayerInfoMgr.AddTokens(-m_BuyTicketRatio* m_BuyTicketNum);
                // The tickets go to the pool of the item's style, as GetTicketPanel enters them.
                GameCommonDate commonDate = DataClassHandler<GameData>.data.m_GameCommonDate;
                if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
                {
                    // A negative stored total counts as 0 before the purchase is added, so buying
                    // 3 tickets on a stored -2 saves 3.
                    commonDate.SetPlayerTicket50Sum(System.Math.Max(0, commonDate.m_PlayerTicket50Sum) + m_BuyTicketNum);
                }
                else
                {
                    commonDate.SetPlayerTicket100Sum(System.Math.Max(0, commonDate.m_PlayerTicket100Sum) + m_BuyTicketNum);
                }
                // Resets the count to 1 or 0 against the balance read after the deduction, which
                // also refreshes the buttons and the cost.
                OnInitTicketNum();
            });

            m_BtnClose.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                ImediateHideSelfWithAnim();
            });
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // BottomInfoPanel is opened as a dependent panel alongside this one.
            OpenDependPanel<UIID>(UIID.BottomInfoPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_CurListItemBase = (ListItemBase) args[0];
            HandlePanelShow(m_CurListItemBase.ItemShowStyle);
        }

        private void HandlePanelShow(ItemShowStyle itemShowStyle)
        {
            m_CurItemShowStyle  = itemShowStyle;
            // The count is zeroed first; OnInitTicketNum below sets its real starting value once
            // the ratio for this style is known.
            m_BuyTicketNum      = 0;

            int tempAmounts = 0;
            if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
            {
                m_BuyTicketRatio = 1000;                
                m_ImgticketLogo.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("RedeemSpritesData", "ui_ticket_6");
                tempAmounts = 50;
            }
            else
            {
                m_BuyTicketRatio = 5000;
                m_ImgticketLogo.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("RedeemSpritesData", "ui_ticket_7");
                tempAmounts = 1000;
            }
            m_ImgticketLogo.SetNativeSize();

            // The description shows 50 for the ticket-one style and 1000 otherwise, a figure set
            // separately from m_BuyTicketRatio.
            string targetStr = string.Format("{0}{1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, BigIntHelper.Convert2CurrencyFormat(tempAmounts.ToString(), 3));
            m_TxtDesc.text = string.Format(TDLanguageTable.Get("Raffle_Tips_Des_3"), targetStr, targetStr);

            OnInitTicketNum();
        }

        private void OnInitTicketNum()
        {
            // Starts at 1 only if the balance covers one ticket at the current ratio. With 4999
            // tokens and a ratio of 5000 it starts at 0, and the buy button stays
            // non-interactable.
            m_BuyTicketNum = DataClassHandler<GameData>.data.GetTokens() >= m_BuyTicketRatio ? 1 : 0;
            
            //打点
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Raf_Buy", m_BuyTicketNum.ToString());

            SetTicketNumShow(m_BuyTicketNum);
        }

        protected override void OnClose()
        {
            base.OnClose();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void ImediateHideSelfWithAnim()
        {
            HideSelfWithAnim();
        }

        private void SetAddDecreaseBtnEnable(int curTicketSum)
        {
            // The minus button is greyed and disabled at a count of 0 or 1.
            bool isDisabled = curTicketSum <= 1;
            m_ImgDeceaseTicket.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("RedeemSpritesData", isDisabled ? "ui-redeem-bg": "ui-redeem-bottun");
            m_ImgDeceaseTicket.color = isDisabled ? m_ColorGray : m_ColorNature;
            m_BtnDeceaseTicket.enabled = !isDisabled;

            // Plus is disabled when one more ticket would exceed the balance: with 12000 tokens
            // and a ratio of 5000, a count of 2 gives 3 × 5000 = 15000 > 12000.
            isDisabled = (curTicketSum + 1) * m_BuyTicketRatio > DataClassHandler<GameData>.data.GetTokens();
            m_ImgAddTicket.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("RedeemSpritesData", isDisabled ? "ui-redeem-bg" : "ui-redeem-bottun");
            m_ImgAddTicket.color = isDisabled ? m_ColorGray : m_ColorNature;
            m_BtnAddTicket.enabled = !isDisabled;

            // 兑换按钮
            m_BtnBuyTicket.interactable = curTicketSum == 0 ?  false : true;
        }

        private void SetTokenCostShow(int sum)
        {
            m_TxtTokenCost.text = BigIntHelper.Convert2CurrencyFormat(sum.ToString(), 3);
		}
        private void SetTicketNumShow(int sum)
        {
            SetAddDecreaseBtnEnable(sum);
            // The cost shown is the ratio times the count, so 3 tickets of the 5000 style show a
            // cost of 15000 before currency formatting.
            SetTokenCostShow(m_BuyTicketRatio * sum);
            m_TxtTicketNum.text = string.Format("{0}{1}", sum, " TICEKT");
        }
    }
}
