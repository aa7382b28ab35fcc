/*
 * Exercises the raffle tickets, free tokens, side menu, balance bar, ad item and winners ticker
 * through a GameFixture, checking panel texts, saved data and console output. Ticket states, pools
 * and balances are seeded on game.data before Login so the lists are built from them. Login here
 * waits only 1.5 s, enough for GamingPanel's Scratch list. Spin drives the round trip from
 * GetTicketPanel to the wheel and back and returns the landed multiplier. ClickItem finds list
 * items by name under CenterContentMgr. Logged captures what FloatMessage and UIMgr write to the
 * console.
 */
using System;
using System.IO;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scratch-card lottery's raffle tickets, free tokens, side menu and balance bar, the ad item
    /// and the winners ticker.
    /// </summary>
    public class LotteryTicketTests
    {
        /// <summary>
        /// The multipliers the wheel may land on; Spin and the ticket tests check the entered count
        /// against them.
        /// </summary>
        private static readonly int[] s_Multipliers = { 2, 3, 4, 5, 10 };

        // ---- Raffle tickets ----

        [Fact]
        public void TicketItemSpinsTheMultiplierAndEntersTickets()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                game.Click("GamingPanel/Lotto/m_BtnBg");
                // A ticket in the Normal state starts at the Congratulations view with one ticket
                // won.
                ClickItem("ItemTicketOne");
                Assert.Equal("Congratulations!", game.Text("GetTicketPanel/m_TxtTitle"));
                Assert.Equal("You won 1 ticket!", game.Text("GetTicketPanel/m_TxtTicketNum"));

                game.Click("GetTicketPanel/m_BtnContinue");
                Assert.Equal("1x", game.Text("SpinTicketPanel/m_TxtRewardNum"));
                // At 4 s the wheel has landed, but the pool is still 0; the entry happens when the
                // wheel closes 2 s later.
                game.Click("SpinTicketPanel/m_BtnSpin");
                // The ticker has landed; the wheel shows it 2 s before handing it back.
                game.Run(4f);
                string landed = game.Text("SpinTicketPanel/m_TxtRewardNum");
                Assert.Equal(0, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                game.Run(2f);
                Assert.Null(game.Panel(UIID.SpinTicketPanel));
                int multiplier = game.data.m_GameCommonDate.m_PlayerTicket50Sum;
                Assert.Contains(multiplier, s_Multipliers);
                // The landed text, the pool and GetTicketPanel's entered texts must all agree on
                // the same multiplier.
                Assert.Equal(multiplier + "x", landed);
                Assert.Equal("Tickets Entered", game.Text("GetTicketPanel/m_TxtTitle"));
                Assert.Equal(multiplier + " tickets entered", game.Text("GetTicketPanel/m_TxtTicketNum"));
                Assert.Equal("You have " + multiplier + " tickets in this draw", game.Text("GetTicketPanel/m_TxtTicketEnter"));

                game.Click("GetTicketPanel/m_BtnContinue");
                game.Run(0.5f);
                Assert.Null(game.Panel(UIID.GetTicketPanel));
                // After entering, the same item leads to buying more tickets.
                ClickItem("ItemTicketOne");
                Assert.NotNull(game.Panel(UIID.BuyTicketPanel));

                // The pool and the GetMoreTickets state both survive Restart.
                game.Restart();
                Assert.Equal(multiplier, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                Assert.Equal(ItemTicketState.GetMoreTickets, game.data.m_ItemContentDate.m_Ticket50State);
            }
        }

        /// <summary>
        /// Ticket one follows the 50-ticket state, ticket two the 100-ticket state.
        /// </summary>
        [Theory]
        [InlineData("ItemTicketOne", ItemTicketState.Normal, ItemTicketState.CountDown, UIID.GetTicketPanel)]
        [InlineData("ItemTicketOne", ItemTicketState.GetMoreTickets, ItemTicketState.Normal, UIID.BuyTicketPanel)]
        [InlineData("ItemTicketOne", ItemTicketState.LeftDayRevealNow, ItemTicketState.Normal, UIID.BetterLuckNextTimesPanel)]
        [InlineData("ItemTicketOne", ItemTicketState.CountDown, ItemTicketState.Normal, null)]
        [InlineData("ItemTicketTwo", ItemTicketState.CountDown, ItemTicketState.GetMoreTickets, UIID.BuyTicketPanel)]
        [InlineData("ItemTicketTwo", ItemTicketState.Normal, ItemTicketState.CountDown, null)]
        public void TicketItemOpensThePanelOfItsState(string item, ItemTicketState state50, ItemTicketState state100, UIID? expected)
        {
            using (var game = new GameFixture())
            {
                // States are set before Login so the Lotto list is built in them.
                game.data.m_ItemContentDate.Change50TicketState(state50);
                game.data.m_ItemContentDate.Change100TicketState(state100);
                Login(game);
                game.Click("GamingPanel/Lotto/m_BtnBg");
                ClickItem(item);
                UIID[] ticketPanels = { UIID.GetTicketPanel, UIID.BuyTicketPanel, UIID.BetterLuckNextTimesPanel };
                // Lists which of the three ticket panels are open. A null expectation means none
                // of them may open, as for the countdown rows.
                Assert.Equal(expected == null ? new UIID[0] : new[] { expected.Value }, ticketPanels.Where(id => game.Panel(id) != null).ToArray());
            }
        }

        /// <summary>
        /// Ticket two enters into the 100 pool (a negative saved total counts as 0) and then counts down.
        /// </summary>
        [Fact]
        public void TicketTwoEntersTheHundredPoolAndCountsDown()
        {
            using (var game = new GameFixture())
            {
                // A saved pool of -3 counts as 0, so the 100 pool ends at exactly the multiplier;
                // a landing of 3 gives 3, not 0.
                game.data.m_GameCommonDate.SetPlayerTicket100Sum(-3);
                Login(game);
                game.Click("GamingPanel/Lotto/m_BtnBg");
                ClickItem("ItemTicketTwo");
                int multiplier = Spin(game);
                Assert.Equal(multiplier, game.data.m_GameCommonDate.m_PlayerTicket100Sum);
                Assert.Equal(0, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                Assert.Equal("You have " + multiplier + " tickets in this draw", game.Text("GetTicketPanel/m_TxtTicketEnter"));
                game.Click("GetTicketPanel/m_BtnContinue");
                // Entering switches only ticket two to CountDown; ticket one keeps Normal.
                Assert.Equal(ItemTicketState.CountDown, game.data.m_ItemContentDate.m_Ticket100State);
                Assert.Equal(ItemTicketState.Normal, game.data.m_ItemContentDate.m_Ticket50State);
            }
        }

        /// <summary>
        /// Continue plays the ticket again, adding to the tickets held; close resets only its own ticket's state.
        /// </summary>
        [Fact]
        public void BetterLuckContinueAddsTicketsAndCloseResetsItsState()
        {
            using (var game = new GameFixture())
            {
                game.data.m_GameCommonDate.SetPlayerTicket50Sum(4);
                game.data.m_ItemContentDate.Change50TicketState(ItemTicketState.LeftDayRevealNow);
                game.data.m_ItemContentDate.Change100TicketState(ItemTicketState.LeftDayRevealNow);
                Login(game);
                game.Click("GamingPanel/Lotto/m_BtnBg");

                ClickItem("ItemTicketOne");
                // Continue plays ticket one again, so 4 held plus the new multiplier.
                Assert.Equal("Better luck next time! The $50 prize went to another player.", game.Text("BetterLuckNextTimesPanel/m_TxtDesc"));
                Assert.Contains(" won $50 on ", game.Text("BetterLuckNextTimesPanel/m_TxtCongraDesc"));
                game.Click("BetterLuckNextTimesPanel/m_BtnContinue");
                game.Run(0.5f);
                Assert.Null(game.Panel(UIID.BetterLuckNextTimesPanel));
                int multiplier = Spin(game);
                Assert.Equal(4 + multiplier, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                game.Click("GetTicketPanel/m_BtnContinue");
                game.Run(0.5f);

                ClickItem("ItemTicketTwo");
                Assert.Equal("Better luck next time! The $100 prize went to another player.", game.Text("BetterLuckNextTimesPanel/m_TxtDesc"));
                // Close on ticket two sets only the 100 state back to Normal. Ticket one stays
                // GetMoreTickets, where its own entry left it.
                game.Click("BetterLuckNextTimesPanel/m_BtnClose");
                game.Run(0.5f);
                Assert.Null(game.Panel(UIID.BetterLuckNextTimesPanel));
                Assert.Equal(ItemTicketState.Normal, game.data.m_ItemContentDate.m_Ticket100State);
                Assert.Equal(ItemTicketState.GetMoreTickets, game.data.m_ItemContentDate.m_Ticket50State);
            }
        }

        /// <summary>
        /// Ticket two costs 5000 tokens, ticket one 1000; the count stays within 1 and what the tokens pay
        /// for; with too few tokens the buy button refuses.
        /// </summary>
        [Fact]
        public void BuyTicketsStaysWithinTheBalance()
        {
            using (var game = new GameFixture())
            {
                game.data.m_Tokens = 5500;
                game.data.m_ItemContentDate.Change50TicketState(ItemTicketState.GetMoreTickets);
                game.data.m_ItemContentDate.Change100TicketState(ItemTicketState.GetMoreTickets);
                Login(game);
                game.Click("GamingPanel/Lotto/m_BtnBg");

                ClickItem("ItemTicketTwo");
                Assert.Equal("Trade tokens for tickets to win $1,000! More tickets, more chances at $1,000.", game.Text("BuyTicketPanel/m_TxtDesc"));
                // 5500 tokens buy one 5000 ticket.
                game.Click("BuyTicketPanel/m_BtnAddTicket");
                Assert.Equal("1 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));
                Assert.Equal("5,000", game.Text("BuyTicketPanel/m_TxtTokenCost"));
                game.Click("BuyTicketPanel/m_BtnClose");
                game.Run(0.5f);

                ClickItem("ItemTicketOne");
                // Decreasing stops at 1. Five adds reach 5, because 5 × 1000 fits in 5500 and 6
                // would not.
                game.Click("BuyTicketPanel/m_BtnDeceaseTicket");
                Assert.Equal("1 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));
                for (int i = 0; i < 5; i++)
                {
                    game.Click("BuyTicketPanel/m_BtnAddTicket");
                }
                Assert.Equal("5 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));
                game.Click("BuyTicketPanel/m_BtnDeceaseTicket");
                Assert.Equal("4,000", game.Text("BuyTicketPanel/m_TxtTokenCost"));

                // Buying 4 costs 4000, leaving 1500. The bar shows the change at once and the
                // total after 0.5 s, and the count resets to 1 because one more is affordable.
                game.Click("BuyTicketPanel/m_BtnBuyTicket");
                Assert.Equal(1500, game.data.m_Tokens);
                Assert.Equal(4, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                Assert.Equal("-4,000", game.Text("BottomInfoPanel/m_TxtAddTokens"));
                game.Run(0.5f);
                Assert.Equal("1,500", game.Text("BottomInfoPanel/m_TxtTokens"));
                Assert.Equal("1 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));

                // After the second buy 500 is left, under one ticket, so the count drops to 0;
                // further buy and add clicks change nothing.
                game.Click("BuyTicketPanel/m_BtnBuyTicket");
                Assert.Equal(500, game.data.m_Tokens);
                Assert.Equal(5, game.data.m_GameCommonDate.m_PlayerTicket50Sum);
                Assert.Equal("0 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));
                game.Click("BuyTicketPanel/m_BtnBuyTicket");
                game.Click("BuyTicketPanel/m_BtnAddTicket");
                Assert.Equal(500, game.data.m_Tokens);
                Assert.Equal("0 TICEKT", game.Text("BuyTicketPanel/m_TxtTicketNum"));
            }
        }

        // ---- Free tokens ----

        [Fact]
        public void FreeTokensVideoGivesThousandTokens()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                Login(game);
                game.Click("GamingPanel/Game/m_BtnBg");
                ClickItem("ItemFreeToken");
                // The 1 s wait lets the waiting panel close before the video button works.
                game.Run(1f);
                game.Click("FreeTokensPanel/Video");
                game.Run(0.1f);
                Assert.Equal(1000, game.data.m_Tokens);
                Assert.Equal("+ 1,000", game.Text("BottomInfoPanel/m_TxtAddTokens"));
                game.Run(0.5f);
                Assert.Equal("1,000", game.Text("BottomInfoPanel/m_TxtTokens"));
            }
        }

        /// <summary>
        /// Nothing while the buttons wait behind the waiting panel, nothing without an ad.
        /// </summary>
        [Fact]
        public void FreeTokensNeedTheShownButtonAndAReadyAd()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                Login(game);
                game.Click("GamingPanel/Game/m_BtnBg");
                ClickItem("ItemFreeToken");
                Assert.NotNull(game.Panel(UIID.WaittingPanel));
                // A click while WaittingPanel is still open grants nothing.
                game.Click("FreeTokensPanel/Video");
                game.Run(0.1f);
                Assert.Equal(0, game.data.m_Tokens);

                game.Run(1f);
                Assert.Null(game.Panel(UIID.WaittingPanel));
                // Clearing ADS_READY leaves no ad to show, so the click only logs the no-video
                // message.
                Environment.SetEnvironmentVariable("ADS_READY", null);
                string log = Logged(() => game.Click("FreeTokensPanel/Video"));
                game.Run(0.1f);
                Assert.Contains("FloatMessage: No video available, please try again later.", log);
                Assert.Equal(0, game.data.m_Tokens);
            }
        }

        // ---- Side menu and balance bar ----

        /// <summary>
        /// Nothing in the code opens LeftPanel, so the test opens it through UIMgr.
        /// </summary>
        [Fact]
        public void SideMenuShowsBalancesAndOpensFreeTokens()
        {
            using (var game = new GameFixture())
            {
                game.data.m_Tokens = 12345;
                game.data.m_Cashs = 2.5f;
                Login(game);
                game.Run(3f);
                Assert.Equal("12,345", game.Text("BottomInfoPanel/m_TxtTokens"));
                Assert.Equal("2.5", game.Text("BottomInfoPanel/m_TxtCashs"));

                UIMgr.S.OpenPanel(UIID.LeftPanel);
                // The side menu reads the same balances as the bar.
                Assert.Equal("12,345", game.Text("LeftPanel/m_TxtCoin"));
                Assert.Equal("2.5", game.Text("LeftPanel/m_TxtCrush"));
                // FreeTokens closes the menu and opens FreeTokensPanel.
                game.Click("LeftPanel/FreeTokens");
                game.Run(0.5f);
                Assert.Null(game.Panel(UIID.LeftPanel));
                Assert.NotNull(game.Panel(UIID.FreeTokensPanel));
            }
        }

        /// <summary>
        /// Each entry runs its own OnClick&lt;name&gt;: a panel, the "no panel class" log for panels this
        /// program lacks, "No Internet" for Rank (the menu stays), the lottery event for Lotto.
        /// </summary>
        [Theory]
        [InlineData("RedeemCash", null, "RedeemCashPanel has no panel class", false)]
        [InlineData("RedeemReward", null, "RedeemRewardPanel has no panel class", false)]
        [InlineData("Rank", null, "FloatMessage: No Internet", true)]
        [InlineData("Wheel", null, "WheelPanel has no panel class", false)]
        [InlineData("Lotto", null, null, false)]
        [InlineData("Raffle", null, "CatchGoldPopPanel has no panel class", false)]
        [InlineData("Settings", UIID.GameSettingPanel, null, false)]
        public void SideMenuEntriesRunTheirHandlers(string entry, UIID? opened, string logged, bool menuStays)
        {
            using (var game = new GameFixture())
            {
                Login(game);
                UIMgr.S.OpenPanel(UIID.LeftPanel);
                bool lottery = false;
                // Records whether the Lotto entry sends the lottery-ticket event; only that entry
                // may.
                EventSystem.S.Register(EventID.OnHandleItemLotteryTicket, (key, args) => lottery = true);
                string log = Logged(() => game.Click("LeftPanel/" + entry));
                game.Run(0.5f);
                // Only Rank, whose handler reports No Internet, leaves the menu open.
                Assert.Equal(menuStays, game.Panel(UIID.LeftPanel) != null);
                if (opened != null)
                {
                    Assert.NotNull(game.Panel(opened.Value));
                }
                if (logged != null)
                {
                    Assert.Contains(logged, log);
                }
                Assert.Equal(entry == "Lotto", lottery);
            }
        }

        /// <summary>
        /// A refused payment blinks the token outline ten times over two seconds, ending off.
        /// </summary>
        [Fact]
        public void BalanceBarBlinksWhenTokensAreShort()
        {
            using (var game = new GameFixture())
            {
                game.data.m_Tokens = 1500;
                Login(game);
                game.Run(3f);
                game.Click("GamingPanel/Game/m_BtnBg");
                ClickItem("ItemFlopCard");
                Outline outline = game.Get<Outline>("BottomInfoPanel/m_OutlineTokens");
                Assert.False(outline.enabled);
                // The refused payment leaves tokens and panels as they were.
                game.Click("FlopStartPopPanel/m_BtnToken");
                Assert.Equal(1500, game.data.m_Tokens);
                Assert.Null(game.Panel(UIID.FlopGamePanel));
                // Checked while on at 0.25 s, off at 0.45 s, and still off at 2.15 s once blinking
                // has stopped.
                game.Run(0.25f);
                Assert.True(outline.enabled);
                game.Run(0.2f);
                Assert.False(outline.enabled);
                game.Run(1.7f);
                Assert.False(outline.enabled);
                Assert.Equal("1,500", game.Text("BottomInfoPanel/m_TxtTokens"));
            }
        }

        /// <summary>
        /// After a gain, each gain text goes back to its own place (taken when the bar opens).
        /// </summary>
        [Fact]
        public void GainTextsReturnToTheirOwnPlaces()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                game.Run(3f);
                // The gain texts are moved to new, swapped-looking spots before the bar is
                // reopened, so it records these as their home places.
                game.Find("BottomInfoPanel/m_TxtAddTokens").localPosition = new Vector3(-100, 40, 0);
                game.Find("BottomInfoPanel/m_TxtAddCashs").localPosition = new Vector3(100, 40, 0);
                UIMgr.S.OpenPanel(UIID.BottomInfoPanel);
                PlayerInfoMgr.AddCash(0.5f);
                PlayerInfoMgr.AddTokens(10);
                game.Run(0.5f);
                // Each gain text must come back to its own spot; putting either back at the
                // other's place would fail.
                Assert.Equal(new Vector3(100, 40, 0), game.Find("BottomInfoPanel/m_TxtAddCashs").localPosition);
                Assert.Equal(new Vector3(-100, 40, 0), game.Find("BottomInfoPanel/m_TxtAddTokens").localPosition);
            }
        }

        // ---- Ad item ----

        [Fact]
        public void AdItemGrantsAnExtraScratch()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                Login(game);
                // A null button clicks the item's root button rather than m_BtnNormal.
                ClickItem("ItemAdBig", null);
                game.Run(0.1f);
                Assert.Equal("Congratulation!", game.Text("CommonPopPanel/m_TxtTitle"));
                Assert.Equal("You've got one more chance to scratch!", game.Text("CommonPopPanel/m_TxtDesc"));
                Assert.Null(game.Panel(UIID.ScratchPanel));

                // OK opens the extra scratch, whose own tips popup follows.
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Equal("^ $ 50", game.Text("ScratchPanel/m_TxtTitle"));
                // The first scratch's tips popup, which unlocks the card.
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                // The cooldown is still 0 after the card opens; it is set only once the card is
                // scratched.
                Assert.Equal(0, game.data.m_ItemContentDate.m_AdCdOverTime);
                // One scratch at the centre starts the cooldown, which must end at the next local
                // midnight, within 2 s.
                game.Get<ScratchCardController>("ScratchPanel/m_ScratchCardMain").ScratchAt(new Vector2(0.5f, 0.5f), 0.1f);
                game.Run(0.1f);
                long midnight = new DateTimeOffset(DateTime.Now.Date.AddDays(1)).ToUnixTimeSeconds();
                Assert.InRange(game.data.m_ItemContentDate.m_AdCdOverTime, midnight - 2, midnight + 2);
            }
        }

        /// <summary>
        /// No ad: only the message. The grant event opens the scratch of its own item only.
        /// </summary>
        [Fact]
        public void AdItemNeedsAnAdAndItsOwnId()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                string log = Logged(() => ClickItem("ItemAdBig", null));
                game.Run(0.1f);
                Assert.Contains("FloatMessage: No video available, please try again later.", log);
                Assert.Null(game.Panel(UIID.CommonPopPanel));

                // A grant event with a payload of 1 opens nothing, while 4 opens the scratch
                // panel.
                EventSystem.S.Send(EventID.OnHandleItemAdBigEvent, 1);
                Assert.Null(game.Panel(UIID.ScratchPanel));
                EventSystem.S.Send(EventID.OnHandleItemAdBigEvent, 4);
                Assert.NotNull(game.Panel(UIID.ScratchPanel));
            }
        }

        /// <summary>
        /// The cooldown item counts the seconds to the midnight refresh down, then shows the replay text.
        /// </summary>
        [Fact]
        public void AdCooldownCountsDownToMidnight()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                Text label = CenterContentMgr.S.transform.Find("m_RectTrsContent/ItemAdShowCD/m_TxtCountDown").GetComponent<Text>();
                game.Run(1f);
                // The countdown shows hours and minutes, minutes and seconds, or seconds alone.
                Assert.Matches(@"^(\d+h \d\dm|\d+m \d\ds|\d+s)$", label.text);
                string before = label.text;
                // An hour of simulated time must change the label.
                FrameDriver.Run(3600f, 1f);
                Assert.NotEqual(before, label.text);

                // A tab change takes the item back from the pool; only its new countdown runs.
                game.Click("GamingPanel/Lotto/m_BtnBg");
                game.Run(0.5f);
                game.Click("GamingPanel/Scratch/m_BtnBg");
                game.Run(0.5f);
                // The item is looked up again because the tab change may hand back a different
                // pooled instance.
                label = CenterContentMgr.S.transform.Find("m_RectTrsContent/ItemAdShowCD/m_TxtCountDown").GetComponent<Text>();
                // Run to 10 s before the refresh the label still counts; 12 s more passes midnight
                // and it switches to the replay text at font size 36.
                FrameDriver.Run(UtilTools.GetItemRefreshSurplusSecond() - 10, 1f);
                Assert.NotEqual("New cards are ready!", label.text);
                FrameDriver.Run(12, 1f);
                Assert.Equal("New cards are ready!", label.text);
                Assert.Equal(36, label.fontSize);
            }
        }

        // ---- Winners ticker ----

        [Fact]
        public void WinnersTickerShowsTableRowsInTurn()
        {
            using (var game = new GameFixture())
            {
                // Skips the header row and takes the third tab-separated column of each row, the
                // text a ticker row shows.
                string[] wins = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "Table", "winning_table.txt"))
                    .Skip(1).Select(line => line.Split('\t')[2]).ToArray();
                Login(game);
                Transform ticker = game.Find("GamingPanel/m_TrsWinTableParent");
                // GamingPanel opened 0.3 s before Login returned: 2.8 s open.
                game.Run(2.5f);
                // No row by 2.8 s after GamingPanel opened, one row 2 s later, showing a table
                // entry.
                Assert.Equal(0, ticker.childCount);
                game.Run(2f);
                Assert.Equal(1, ticker.childCount);
                Assert.Contains(RowText(ticker.GetChild(0)), wins);

                // Each row starts the next as it leaves and goes back to the pool: two rows take turns.
                var rows = new System.Collections.Generic.HashSet<Transform>();
                // Samples every 0.5 s for 30 s. At most two rows are ever shown, and the set of
                // distinct Transforms must come to exactly two.
                for (int i = 0; i < 60; i++)
                {
                    game.Run(0.5f);
                    Assert.InRange(ticker.childCount, 1, 2);
                    for (int c = 0; c < ticker.childCount; c++)
                    {
                        rows.Add(ticker.GetChild(c));
                        // A row between uses may show empty text.
                        Assert.True(RowText(ticker.GetChild(c)) == "" || wins.Contains(RowText(ticker.GetChild(c))));
                    }
                }
                Assert.Equal(2, rows.Count);
            }
        }

        private static string RowText(Transform row)
        {
            return row.Find("m_TxtShowWinInfo").GetComponent<Text>().text;
        }

        // ---- helpers ----

        /// <summary>
        /// The guest login from the start, to GamingPanel (its Scratch list built).
        /// </summary>
        private static void Login(GameFixture game)
        {
            // 1.5 s covers the waiting panel and the building of the Scratch list.
            game.Click("SigninPanel/m_BtnGuest");
            game.Run(1.5f);
        }

        /// <summary>
        /// The multiplier wheel from GetTicketPanel's Congratulation state; returns the multiplier shown after.
        /// </summary>
        private static int Spin(GameFixture game)
        {
            // 6 s is 4 s for the wheel to land plus 2 s showing it before GetTicketPanel returns.
            game.Click("GetTicketPanel/m_BtnContinue");
            game.Click("SpinTicketPanel/m_BtnSpin");
            game.Run(6f);
            string entered = game.Text("GetTicketPanel/m_TxtTicketNum");
            // The first word of "n tickets entered" is the count entered.
            int multiplier = int.Parse(entered.Split(' ')[0]);
            Assert.Contains(multiplier, s_Multipliers);
            return multiplier;
        }

        /// <summary>
        /// Clicks a centre-list item (the list lives under CenterContentMgr, not the panel): its m_BtnNormal, or
        /// its root button when button is null.
        /// </summary>
        private static void ClickItem(string item, string button = "m_BtnNormal")
        {
            Transform found = CenterContentMgr.S.transform.Find("m_RectTrsContent/" + item + (button == null ? "" : "/" + button));
            // Fails with the item's name when it is missing or inactive, so a wrong tab shows up
            // clearly.
            Assert.True(found != null && found.gameObject.activeInHierarchy, item + " not in the list");
            found.GetComponent<Button>().OnPointerClick(new PointerEventData());
            FrameDriver.Step(0.02f);
        }

        /// <summary>
        /// What the action writes to the log (FloatMessage and UIMgr write there).
        /// </summary>
        private static string Logged(Action action)
        {
            // Swaps Console.Out for a StringWriter and restores it in finally, even if the action
            // throws.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Echoes the captured text to the real console so the test output still shows it.
            console.Write(log.ToString());
            return log.ToString();
        }
    }
}
