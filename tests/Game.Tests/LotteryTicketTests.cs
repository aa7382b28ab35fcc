using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LotteryTicketTests
    {
        [Fact]
        public void TicketItemSpinsAndEntersTickets()
        {
            using (var game = new GameFixture())
            {
                OpenLotto(game);
                ClickItem("ItemTicketOne");
                Assert.Equal("Congratulations!", game.Text("GetTicketPanel/m_TxtTitle"));
                Assert.Equal("You won 1 ticket!", game.Text("GetTicketPanel/m_TxtTicketNum"));

                game.Click("GetTicketPanel/m_BtnContinue");
                Assert.NotNull(game.Panel(UIID.SpinTicketPanel));
                game.Click("SpinTicketPanel/m_BtnSpin");
                game.Run(7f);
                System.Console.WriteLine("spin open? " + (game.Panel(UIID.SpinTicketPanel) != null));
                System.Console.WriteLine(game.Text("GetTicketPanel/m_TxtTitle") + "|" + game.Text("GetTicketPanel/m_TxtTicketNum") + "|" + game.Text("GetTicketPanel/m_TxtTicketEnter"));
                System.Console.WriteLine("sum " + game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                game.Click("GetTicketPanel/m_BtnContinue");
                game.Run(0.5f);
                System.Console.WriteLine("get open? " + (game.Panel(UIID.GetTicketPanel) != null) + " " + game.data.m_ItemContentDate.m_Ticket50State);
                ClickItem("ItemTicketOne");
                System.Console.WriteLine("buy open? " + (game.Panel(UIID.BuyTicketPanel) != null));
            }
        }

        [Fact]
        public void Explore()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                game.Click("SigninPanel/m_BtnGuest");
                game.Run(1.5f);
                var sw = System.Diagnostics.Stopwatch.StartNew();
                FrameDriver.Run(3600, 1f);
                System.Console.WriteLine("DBG 3600 frames " + sw.ElapsedMilliseconds + " ms; label " + CenterContentMgr.S.transform.Find("m_RectTrsContent/ItemAdShowCD/m_TxtCountDown").GetComponent<Text>().text);
            }
        }

        static void Dump(Transform t, string ind)
        {
            var txt = t.GetComponent<Text>();
            System.Console.WriteLine(ind + t.name + (t.gameObject.activeSelf ? "" : " (off)") + " [" + (t.GetComponent<ListItemBase>() != null ? t.GetComponent<ListItemBase>().GetType().Name : "") + (t.GetComponent<Button>() != null ? " Button" : "") + (txt != null ? " '" + txt.text + "'" : "") + "]");
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), ind + "  ");
        }

        /// <summary>
        /// Guest login, then the Lotto tab, as the player reaches the ticket items.
        /// </summary>
        private static void OpenLotto(GameFixture game)
        {
            game.Click("SigninPanel/m_BtnGuest");
            game.Run(1.5f);
            game.Click("GamingPanel/Lotto/m_BtnBg");
            game.Run(0.5f);
        }

        /// <summary>
        /// Clicks a centre-list item's button (the list lives under CenterContentMgr, not the panel).
        /// </summary>
        private static void ClickItem(string item, string button = "m_BtnNormal")
        {
            Transform found = CenterContentMgr.S.transform.Find("m_RectTrsContent/" + item + (button == null ? "" : "/" + button));
            Assert.True(found != null, item + " not in the list");
            System.Console.WriteLine("DBG " + found.name + " btn " + (found.GetComponent<Button>() != null) + " asset " + (Resources.Load<GameObject>("ItemAdBig").GetComponent<Button>() != null));
            found.GetComponent<Button>().OnPointerClick(new PointerEventData());
            FrameDriver.Step(0.02f);
        }
    }
}
