/*
 * Shows raffle ticket rewards, in two states, for the list item passed as the first open argument.
 * Opening shows a congratulation with the base count of one ticket. Continue then opens
 * SpinTicketPanel with this panel, and that panel calls back the public HandlePanelPro with a
 * multiplier. The callback switches to the entered state, adds multiplier times base tickets to
 * the saved 50 or 100 pool, and shows both the new count and the total. Continue in that state
 * moves the item's ticket state on, ends its event and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class GetTicketPanel : AbstractAnimPanel
    {

        [SerializeField]
        private Button m_BtnContinue;
     
        [SerializeField]
        private Text  m_TxtTicketNum;

        [SerializeField]
        private Text  m_TxtTicketEnter;

        [SerializeField]
        private Text  m_TxtTitle;

        [SerializeField]
        private Image m_ImgTicketIcon;

        private ItemShowStyle m_CurItemShowStyle;
        private TicketPanelState m_TicketPanelState;
        private ListItemBase m_ListItemBase;
        private int m_TicketNum;

        /// <summary>
        /// Base ticket count, reset to 1 on every open; the tickets entered are this value times
        /// the spin multiplier.
        /// </summary>
        public int m_WinBasicTicketSum = 1;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnContinue.onClick.AddListener(OnClickContinue);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_ListItemBase = (ListItemBase) args[0];
            m_WinBasicTicketSum = 1;
            HandlePanelPro(m_ListItemBase.ItemShowStyle, TicketPanelState.Congratulation);
        }

        public void HandlePanelPro(int bouns)
        {
            // Reads the stored list item, so this overload only works after OnPanelOpen; a
            // multiplier of 4 with base 1 enters 4 tickets.
            HandlePanelPro(m_ListItemBase.ItemShowStyle, TicketPanelState.TicketEntered, bouns * m_WinBasicTicketSum);
        }



        private void HandlePanelPro(ItemShowStyle itemShowStyle, TicketPanelState ticketPanelState, int enterTicket = 0)
        {
            m_CurItemShowStyle = itemShowStyle;
            m_TicketPanelState = ticketPanelState;

            // Ticket-one uses one icon and every other style uses the second, matching the pool
            // chosen below.
            var spriteName = m_CurItemShowStyle == ItemShowStyle.ItemTicketOne ?  "ui_ticket_1" : "ui_ticket_2";

            m_ImgTicketIcon.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite("LottyTicketSpritesData", spriteName);

            switch (m_TicketPanelState)
            {
                case TicketPanelState.Congratulation:
                    SetTitle(TDLanguageTable.Get("Raffle_Show_Title_1"));
                    SetTxtTicketEnter(false);
                    // The congratulation only shows the base count; nothing is saved until the
                    // spin result comes back.
                    SetTicketNum(string.Format(TDLanguageTable.Get("Raffle_Show_Des_1"), m_WinBasicTicketSum));
                    break;

                case TicketPanelState.TicketEntered:
                    SetTitle(TDLanguageTable.Get("Raffle_Show_Title_2"));
                    SetTxtTicketEnter(true);

                    int playerTicketSum = 0;
                    if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
                    {
                        int temSum = DataClassHandler<GameData>.data.m_GameCommonDate.m_PlayerTicket50Sum;
                        // A negative stored total counts as 0, so entering 3 on a stored -1 saves
                        // and shows 3.
                        temSum = temSum < 0 ? 0 : temSum;
                        playerTicketSum = temSum + enterTicket;
                        // The ticket-one style adds to the 50 pool and every other style adds to
                        // the 100 pool. Only here and BuyTicketPanel's purchase save the totals.
                        DataClassHandler<GameData>.data.m_GameCommonDate.SetPlayerTicket50Sum(playerTicketSum);
                        
                    }
                    else
                    {
                        int temSum = DataClassHandler<GameData>.data.m_GameCommonDate.m_PlayerTicket100Sum;
                        temSum = temSum < 0 ? 0 : temSum;
                        playerTicketSum = temSum + enterTicket;
                        DataClassHandler<GameData>.data.m_GameCommonDate.SetPlayerTicket100Sum(playerTicketSum);
                    }

                    SetTicketNum(string.Format(TDLanguageTable.Get("Raffle_Show_Des_2"), enterTicket));
                    // The first text shows only the tickets just entered, and the second shows the
                    // saved total after adding them.
                    SetTicketEnter(string.Format(TDLanguageTable.Get("Raffle_Show_Des_3"), playerTicketSum));
                    break;
                default:
                    break;
            }
        }


        private void SetTxtTicketEnter(bool isActive)
        {
            if (m_TxtTicketEnter.gameObject.activeSelf != isActive)
            {
                m_TxtTicketEnter.gameObject.SetActive(isActive);
            }
        }



        protected override void OnOpen()
        {
            base.OnOpen();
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

        private void OnClickContinue()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            if (m_TicketPanelState == TicketPanelState.Congratulation)
            {
                // Passes this panel as the open argument so SpinTicketPanel can report the
                // multiplier back through HandlePanelPro.
                TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.SpinTicketPanel,null, this);
            }
            else
            {
                // The two styles leave the entered state with different item states: ticket-one
                // moves to GetMoreTickets and ticket-two to CountDown. Any other style only logs a
                // warning, and the panel still hides and ends the event.
                switch (m_ListItemBase.ItemShowStyle)
                {
                    case ItemShowStyle.ItemTicketOne:
                        DataClassHandler<GameData>.data.m_ItemContentDate.Change50TicketState(ItemTicketState.GetMoreTickets);
                        break;
                    case ItemShowStyle.ItemTicketTwo:
                        DataClassHandler<GameData>.data.m_ItemContentDate.Change100TicketState(ItemTicketState.CountDown);
                        break;
                    default:
                        Log.w("m_ListItemBase.ItemShowStyle  = " + m_ListItemBase.ItemShowStyle);
                        break;
                }
                HideSelfWithAnim();
                // The event ends after the hide animation has started; the panel itself closes in
                // OnPanelHideComplete.
                m_ListItemBase.HandleEventEnd();
            }
        }

        private void SetTicketNum(string str)
        {
            m_TxtTicketNum.text = str;
        }

        private void SetTitle(string str)
        {
            m_TxtTitle.text = str;
        }

        private void SetTicketEnter(string str)
        {
            m_TxtTicketEnter.text = str;
        }
        protected override void BeforDestroy()
        {
            m_BtnContinue.onClick.RemoveAllListeners();
        }
    }
}
