/*
 * Plays the scratch-card lottery end to end through a GameFixture: it clicks UI paths, advances
 * simulated time with Run, and checks panels, texts and the saved data. The tests cover login, the
 * centre lists, scratching, the card flip and the catch game. Each test owns one fixture inside a
 * using block, and most start with Login, which waits 4.5 s so GamingPanel's list and bottom bar
 * exist. The helpers reach the centre list through the CenterContentMgr singleton rather than the
 * panel. They press buttons by calling OnPointerClick directly and then step FrameDriver by 0.02
 * s, so the asserted timings count from these steps. Scratch, DragAndRelease and Sum turn gestures
 * and card faces into numbers the tests can compare.
 */
using System.Collections.Generic;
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
    /// The scratch-card lottery's guest login, GamingPanel's lists, the scratch card, the card flip
    /// and the catch game.
    /// </summary>
    public class LotteryGameTests
    {
        // ---- Login ----

        [Fact]
        public void GuestLoginLeadsFromTheLogoToGamingPanel()
        {
            using (var game = new GameFixture())
            {
                // The guest button shows WaittingPanel at once; 1.3 s later GamingPanel must
                // already sort above the home screens but still below the waiting panel.
                game.Click("SigninPanel/m_BtnGuest");
                Assert.NotNull(game.Panel(UIID.WaittingPanel));
                game.Run(1.3f);
                AssertGamingPanelInFront(game);
                // After another 0.7 s, 2 s in all, the logo, sign-in and waiting panels are closed
                // and only GamingPanel remains.
                game.Run(0.7f);
                Assert.NotNull(game.Panel(UIID.GamingPanel));
                Assert.Null(game.Panel(UIID.LogoPanel));
                Assert.Null(game.Panel(UIID.SigninPanel));
                Assert.Null(game.Panel(UIID.WaittingPanel));
                // A fresh game's balance bar reads zero tokens once it has had 3 s to fill.
                game.Run(3);
                Assert.Equal("0", game.Text("BottomInfoPanel/m_TxtTokens"));

                // The Facebook login's result leads there the same way.
                game.Restart();
                // After Restart the same route is reached with no click, by sending the Facebook
                // login event with a true result.
                TSingleton<EventSystem>.S.Send(SDKEventID.OnFBLoginEvent, true);
                game.Run(1.3f);
                AssertGamingPanelInFront(game);
            }
        }

        // ---- GamingPanel's lists ----

        [Fact]
        public void BottomTabsBuildEachAreaListAndTheListSnapsToTheCentreItem()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                // The default Scratch tab's list, in child order.
                Assert.Equal(new[] { "ItemBannerBig", "ItemBannerBig", "ItemEveryDay", "ItemAdBig", "ItemAdShowCD" }, ItemNames());

                // The Lotto tab swaps in the two ticket items and moves the underline image from
                // Scratch to Lotto.
                game.Click("GamingPanel/Lotto/m_BtnBg");
                game.Run(0.5f);
                Assert.Equal(new[] { "ItemTicketOne", "ItemTicketTwo" }, ItemNames());
                Assert.True(game.Find("GamingPanel/Lotto/m_ImgBottom").gameObject.activeSelf);
                Assert.False(game.Find("GamingPanel/Scratch/m_ImgBottom").gameObject.activeSelf);

                game.Click("GamingPanel/Game/m_BtnBg");
                game.Run(0.5f);
                Assert.Equal(new[] { "ItemFlopCard", "ItemCommon", "ItemFreeToken" }, ItemNames());

                // Dragged so that the middle item is nearest the centre, then let go.
                Assert.Equal(0.5f, DragAndRelease(new[] { -500f, 100f, 700f }, 0), 3);
            }
        }

        /// <summary>
        /// With items at -100, 500 and 1100 the first item is nearest the centre mark, so the list
        /// snaps to 0. With -1100, -500 and 100 the last item is nearest, so it snaps to 1.
        /// </summary>
        [Fact]
        public void SnapClampsAtTheEndsAndWaitsForAFastDragToSlow()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                game.Click("GamingPanel/Game/m_BtnBg");
                game.Run(0.5f);
                Assert.Equal(0f, DragAndRelease(new[] { -100f, 500f, 1100f }, 0), 3);
                Assert.Equal(1f, DragAndRelease(new[] { -1100f, -500f, 100f }, 0), 3);

                // Released at speed: no snap until the list, still coasting, has slowed under 500.
                ScrollRect scroll = Scroll();
                // Released at 800 the list does not snap and stays at 1, from the previous call.
                // Setting velocity 100 at position 0.9 puts it under 500, so within 0.35 s it
                // snaps to the middle item (0.5) of the -500, 100, 700 layout.
                Assert.Equal(1f, DragAndRelease(new[] { -500f, 100f, 700f }, 800), 3);
                scroll.velocity = new Vector2(100, 0);
                scroll.horizontalNormalizedPosition = 0.9f;
                game.Run(0.35f);
                Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
            }
        }

        [Fact]
        public void ListsFollowTheSavedItemContentAfterARestart()
        {
            using (var game = new GameFixture())
            {
                // Reverses the Game tab's saved item content. SetDataDirty lets the change carry
                // over Restart, which the reversed order below confirms.
                game.data.m_ItemContentDate.GetListItemContent(ItemAreaType.SmallGameArea).Reverse();
                game.data.SetDataDirty();
                game.Restart();
                Login(game);
                game.Click("GamingPanel/Game/m_BtnBg");
                game.Run(0.5f);
                Assert.Equal(new[] { "ItemFreeToken", "ItemCommon", "ItemFlopCard" }, ItemNames());
            }
        }

        // ---- Scratch a card ----

        [Fact]
        public void ScratchingABannerCardRevealsBothCardsAndPaysTheBonus()
        {
            using (var game = new GameFixture())
            {
                // The first banner item opens its card with the tips popup over it. The title and
                // reward texts are the card's prize and bonus.
                Login(game);
                ClickItem(0);
                Assert.Equal("^ * 5000", game.Text("ScratchPanel/m_TxtTitle"));
                Assert.Equal("$ 0.5", game.Text("ScratchPanel/m_TxtReward"));
                // Confirming the tips is what unlocks the cards.
                game.Click("CommonPopPanel/m_BtnOk");

                // 0.65 of the main card is past its reveal threshold, so it reports 1 and no popup
                // appears between the two cards.
                Assert.Equal(1f, Scratch(game, "ScratchPanel/m_ScratchCardMain", 0.65f));
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.Equal(1f, Scratch(game, "ScratchPanel/m_ScratchCardMain2", 0.8f));

                // The result popup shows "* 0" tokens with the 0.5 cash in its description. The
                // bar shows the gain at once and rolls the total in over 0.5 s.
                Assert.Equal("* 0", game.Text("CommonPopPanel/m_TxtTitle"));
                Assert.Equal("$ 0.5", game.Text("CommonPopPanel/m_TxtDesc"));
                Assert.Equal("+ 0.5", game.Text("BottomInfoPanel/m_TxtAddCashs"));
                game.Run(0.5f);
                Assert.Equal("0.5", game.Text("BottomInfoPanel/m_TxtCashs"));
                // The payout is booked as the newest statement, typed Scratch.
                StatementInfo statement = game.data.m_StatementList.Last();
                Assert.Equal(FromType.Scratch, statement.type);
                Assert.Equal(0.5, statement.cash, 3);

                // Confirming the result closes both the popup and the card.
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Null(game.Panel(UIID.ScratchPanel));
                Assert.Null(game.Panel(UIID.CommonPopPanel));
            }
        }

        [Fact]
        public void CardsUnlockAfterTheTipsAndInTheGuideOrderAndRevealPastTheirThresholds()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                ClickItem(0);
                // While the tips popup is up, scratching is refused and reports 0.
                Assert.Equal(0f, Scratch(game, "ScratchPanel/m_ScratchCardMain", 1f));
                game.Click("CommonPopPanel/m_BtnOk");
                // The guide: the bonus card first is refused until the main card is revealed.
                Assert.Equal(0f, Scratch(game, "ScratchPanel/m_ScratchCardMain2", 1f));
                // Scratch always restarts from cell 0, so each call covers the larger fraction.
                // Here 0.55 gives 220 cells, which stays under the main card's threshold, and 0.61
                // gives 244 cells, which reveals it. The bonus card likewise stays at 0.7 and
                // reveals at 0.76.
                Assert.Equal(0.55f, Scratch(game, "ScratchPanel/m_ScratchCardMain", 0.55f), 3);
                Assert.Equal(1f, Scratch(game, "ScratchPanel/m_ScratchCardMain", 0.61f));
                Assert.Equal(0.7f, Scratch(game, "ScratchPanel/m_ScratchCardMain2", 0.7f), 3);
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.Equal(1f, Scratch(game, "ScratchPanel/m_ScratchCardMain2", 0.76f));
                game.Click("CommonPopPanel/m_BtnOk");

                // Tips seen and guide done: no popup, both cards open at once.
                ClickItem(1);
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.Equal(0.1f, Scratch(game, "ScratchPanel/m_ScratchCardMain2", 0.1f), 3);
            }
        }

        [Fact]
        public void TargetSymbolsLandOnTheDrawnSlotsAndPulseThere()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                ClickItem(0);
                game.Click("CommonPopPanel/m_BtnOk");
                List<int> targets = null;
                // Reopens the first card, up to 30 times, until at least one target (a reward
                // sprite whose name ends in "_L") lies in slot 2 or later. This shows the targets
                // are drawn rather than fixed to the first slots.
                for (int i = 0; i < 30 && (targets == null || targets.All(slot => slot < 2)); i++)
                {
                    if (targets != null)
                    {
                        // Back closes the card; the 1 s wait comes before the same item is opened
                        // again.
                        game.Click("ScratchPanel/m_BtnBack");
                        game.Run(1);
                        ClickItem(0);
                    }
                    targets = Enumerable.Range(0, 6).Where(slot => game.Get<Image>("ScratchPanel/m_ImgRewards" + slot).sprite.name.EndsWith("_L")).ToList();
                }
                // Not only the first slots: the drawn positions.
                Assert.Contains(targets, slot => slot >= 2);

                // Once the main card is revealed, a pulsing target is scaled above 1, and exactly
                // the target slots must pulse.
                Scratch(game, "ScratchPanel/m_ScratchCardMain", 0.65f);
                game.Run(0.1f);
                List<int> pulsed = Enumerable.Range(0, 6).Where(slot => game.Find("ScratchPanel/m_ImgRewards" + slot).localScale.x > 1.001f).ToList();
                Assert.Equal(targets, pulsed);
            }
        }

        [Fact]
        public void AfterTheDaysCashBonusesTheBonusIsTokensAndACardCountsOnce()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                // A fifth scratch today switches the bonus from cash to 50 tokens.
                game.data.m_RecordDate.m_ScratchToday = 4;
                ClickItem(0);
                Assert.Equal("* 50", game.Text("ScratchPanel/m_TxtReward"));
                game.Click("CommonPopPanel/m_BtnOk");
                Scratch(game, "ScratchPanel/m_ScratchCardMain", 0.65f);
                // Between the two cards Back is disabled, so the card can't be left half-finished.
                Assert.False(game.Get<Button>("ScratchPanel/m_BtnBack").interactable);
                Scratch(game, "ScratchPanel/m_ScratchCardMain2", 0.8f);
                // The counter moves from 4 to 5, one count for the card even though two parts were
                // scratched.
                Assert.Equal(5, game.data.m_RecordDate.m_ScratchToday);
                Assert.Equal(50, game.data.m_Tokens);
                Assert.Equal(0f, game.data.m_Cashs);
                Assert.Equal("* 50", game.Text("CommonPopPanel/m_TxtTitle"));
            }
        }

        // ---- Card flip ----

        [Fact]
        public void FlopGameForTokensFlipsThreeAndOneMoreAfterTheVideoThenPays()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                Login(game);
                // 2500 tokens covers the 2000 cost and leaves 500, which the later payout is added
                // to.
                game.data.m_Tokens = 2500;
                OpenFlopStart(game);
                Assert.Equal("2,000 TOKENS TO PLAY", game.Text("FlopStartPopPanel/m_TxtCost"));
                game.Click("FlopStartPopPanel/m_BtnToken");
                Assert.Equal(500, game.data.m_Tokens);
                // The stake is booked as a negative token statement.
                Assert.Equal(-2000, game.data.m_StatementList.Last().token);
                Assert.Equal("3", game.Text("FlopGamePanel/m_TxtFree"));

                List<FlopCardPrefeb> cards = Cards(game);
                for (int i = 0; i < 3; i++)
                {
                    Flip(game, cards[i]);
                }
                Assert.Equal("0", game.Text("FlopGamePanel/m_TxtFree"));
                // 0.6 s after the third flip the video popup appears; watching the ad adds one
                // flip.
                game.Run(0.6f);
                game.Click("FlopVideoPopPanel/m_BtnAD");
                Assert.Equal("1", game.Text("FlopGamePanel/m_TxtFree"));
                Flip(game, cards[3]);

                // The rest are revealed, darkened; the payout is the four flipped cards.
                Assert.All(cards, c => Assert.False(c.transform.Find("m_ObjBack").gameObject.activeSelf));
                // Only the five unflipped cards, skipped past the first four, are expected to be
                // tinted away from white.
                Assert.All(cards.Skip(4), c => Assert.NotEqual(Color.white, c.transform.Find("m_ImgFront").GetComponent<Image>().color));
                int tokens;
                float cash;
                Sum(cards.Take(4), out tokens, out cash);
                // After 2.1 s the four flipped faces are paid on top of the 500 left.
                game.Run(2.1f);
                Assert.Equal(500 + tokens, game.data.m_Tokens);
                Assert.Equal(cash, game.data.m_Cashs, 3);
                Assert.Equal("* " + tokens, game.Text("CommonPopPanel/m_TxtTitle"));
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Null(game.Panel(UIID.FlopGamePanel));
            }
        }

        [Fact]
        public void FlopStartRefusesWithoutTokensOrAChanceAndAFreeChanceComesBackAfterAnHour()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                // 1500 is short of the 2000 cost: the game doesn't open, nothing is charged, and
                // the token outline is blinking 0.25 s later.
                game.data.m_Tokens = 1500;
                OpenFlopStart(game);
                game.Click("FlopStartPopPanel/m_BtnToken");
                Assert.Null(game.Panel(UIID.FlopGamePanel));
                Assert.Equal(1500, game.data.m_Tokens);
                game.Run(0.25f);
                Assert.True(game.Get<Outline>("BottomInfoPanel/m_OutlineTokens").enabled);

                // With no ad ready the free button does nothing, and all three free chances
                // remain.
                game.Click("FlopStartPopPanel/m_BtnAD");
                Assert.Null(game.Panel(UIID.FlopGamePanel));
                Assert.Equal("Free chances: 3/3", game.Text("FlopStartPopPanel/m_TxtCount"));

                // Once Reward0 reports ready, the free button opens the game, uses a chance and
                // shows the refill countdown without charging tokens.
                TSingleton<AdsMgr>.S.GetAdInterface("Reward0").SetAdReady(true);
                game.Click("FlopStartPopPanel/m_BtnAD");
                Assert.NotNull(game.Panel(UIID.FlopGamePanel));
                Assert.Equal("Free chances: 2/3", game.Text("FlopStartPopPanel/m_TxtCount"));
                Assert.True(game.Find("FlopStartPopPanel/CountDown").gameObject.activeSelf);
                Assert.Equal(1500, game.data.m_Tokens);

                // With no chance left, a further click leaves today's flip count at 0.
                game.data.m_FreeFlopCardCount = 0;
                game.data.m_RecordDate.m_FlopCardToday = 0;
                game.Click("FlopStartPopPanel/m_BtnAD");
                Assert.Equal(0, game.data.m_RecordDate.m_FlopCardToday);

                // A saved refill time one second in the past gives a chance back on Restart. The
                // saved time then moves about an hour ahead (3597 to 3600 s, allowing for time
                // spent in Restart).
                game.data.lastFlopCardTime = (Helper.GetCurrentTimeSecond() - 1).ToString();
                game.Restart();
                Assert.Equal(1, game.data.m_FreeFlopCardCount);
                Assert.InRange(long.Parse(game.data.lastFlopCardTime) - Helper.GetCurrentTimeSecond(), 3597, 3600);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithoutTheExtraFlipTheRoundEndsAfterThreeAndFurtherFlipsDoNothing(bool adReady)
        {
            // The round ends after three flips both when no ad is ready and when the ad is
            // declined with Continue.
            using (var game = new GameFixture(adReady))
            {
                Login(game);
                // Exactly the 2000 cost, so after the round the token balance equals the three
                // cards' token faces alone.
                game.data.m_Tokens = 2000;
                OpenFlopStart(game);
                game.Click("FlopStartPopPanel/m_BtnToken");
                List<FlopCardPrefeb> cards = Cards(game);
                for (int i = 0; i < 3; i++)
                {
                    Flip(game, cards[i]);
                }
                if (adReady)
                {
                    game.Run(0.6f);
                    game.Click("FlopVideoPopPanel/m_BtnContinue");
                }
                // A fourth flip after the round is over stays face down.
                Flip(game, cards[3]);
                Assert.False(cards[3].HasShow);
                Assert.Equal("0", game.Text("FlopGamePanel/m_TxtFree"));
                int tokens;
                float cash;
                Sum(cards.Take(3), out tokens, out cash);
                game.Run(2.1f);
                Assert.Equal(tokens, game.data.m_Tokens);
                Assert.Equal(cash, game.data.m_Cashs, 3);
            }
        }

        /// <summary>
        /// A restart deals a new round that can be played (the reveal's hack prizes are gone);
        /// the ended round still pays what was flipped.
        /// </summary>
        [Fact]
        public void RestartDealsAPlayableRoundAndTheEndedRoundStillPays()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                game.data.m_Tokens = 2000;
                OpenFlopStart(game);
                game.Click("FlopStartPopPanel/m_BtnToken");
                List<FlopCardPrefeb> cards = Cards(game);
                for (int i = 0; i < 3; i++)
                {
                    Flip(game, cards[i]);
                }
                int tokens;
                float cash;
                Sum(cards.Take(3), out tokens, out cash);
                // Reads a card's face text, such as "* 100" or "$ 0.5".
                System.Func<FlopCardPrefeb, string> face = c => c.transform.Find("m_TxtReward").GetComponent<Text>().text;
                // The faces a round is dealt from. Any other face visible after the end-of-round
                // reveal marks a card to try in the new round; cards[3] stands in if none shows
                // one.
                string[] dealt = { "* 100", "* 200", "* 500", "$ 0.1", "$ 0.5" };
                FlopCardPrefeb hack = cards.FirstOrDefault(c => !dealt.Contains(face(c))) ?? cards[3];

                // Restart gives three flips again without charging.
                game.Click("FlopGamePanel/m_BtnRestart");
                Assert.Equal("3", game.Text("FlopGamePanel/m_TxtFree"));
                // In the new round that card must turn up one of the dealt faces.
                Flip(game, hack);
                Assert.True(hack.HasShow);
                Assert.Contains(face(hack), dealt);
                // The earlier round still pays its three flipped cards, while the single flip of
                // the new round adds nothing yet.
                game.Run(2.1f);
                Assert.Equal(tokens, game.data.m_Tokens);
                Assert.Equal(cash, game.data.m_Cashs, 3);
            }
        }

        // ---- Catch game ----

        [Fact]
        public void CatchGameCountsDownDropsGiftsAndBombsAndPaysTheScoreInTokens()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                OpenCatch(game);
                // The panel opens on a 3-count and a 30 s clock.
                Assert.Equal("3", game.Text("CatchGoldPanel/m_TxtCountdown"));
                Assert.Equal("30", game.Text("CatchGoldPanel/m_TxtTime"));
                game.Run(5);
                Assert.False(game.Find("CatchGoldPanel/m_TxtCountdown").gameObject.activeSelf);
                // 10.5 s in, the clock reads 25 and at least 20 gifts plus some bomb are falling.
                game.Run(5.5f);
                Assert.Equal("25", game.Text("CatchGoldPanel/m_TxtTime"));
                Assert.True(Falling(game, false).Count >= 20);
                Assert.NotEmpty(Falling(game, true));

                foreach (Collider gift in Falling(game, false).Take(5))
                {
                    Catch(game, gift);
                }
                Assert.Equal("5", game.Text("CatchGoldPanel/m_TxtScore"));
                // When the clock runs out, five catches pay 100 tokens, 20 per gift, and are
                // booked as a token statement.
                game.Run(25);
                Assert.Equal("0", game.Text("CatchGoldPanel/m_TxtTime"));
                Assert.Equal(100, game.data.m_Tokens);
                Assert.Equal(100, game.data.m_StatementList.Last().token);
                // 2 s later the result popup adds 0.3 cash and counts one catch game today.
                game.Run(2);
                Assert.Equal("* 100", game.Text("CommonPopPanel/m_TxtTitle"));
                Assert.Equal("$ 0.3", game.Text("CommonPopPanel/m_TxtDesc"));
                Assert.Equal(0.3f, game.data.m_Cashs);
                Assert.Equal(1, game.data.m_RecordDate.m_CatchToday);
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Null(game.Panel(UIID.CatchGoldPanel));
            }
        }

        [Fact]
        public void CatchesCountOnlyInPlayAndABombCostsTenDownToZero()
        {
            using (var game = new GameFixture())
            {
                Login(game);
                OpenCatch(game);
                // A collider caught during the countdown, not even under the gift parent, scores
                // nothing.
                Collider stray = new GameObject("gift").AddComponent<BoxCollider>();
                Catch(game, stray);
                Assert.Equal("0", game.Text("CatchGoldPanel/m_TxtScore"));

                game.Run(10.5f);
                foreach (Collider gift in Falling(game, false).Take(3))
                {
                    Catch(game, gift);
                }
                // Three gifts then a bomb: 3 - 10 stops at 0, and the caught bomb's collider is
                // disabled.
                Collider bomb = Falling(game, true)[0];
                Catch(game, bomb);
                Assert.Equal("0", game.Text("CatchGoldPanel/m_TxtScore"));
                Assert.False(bomb.enabled);
                foreach (Collider gift in Falling(game, false).Take(12))
                {
                    Catch(game, gift);
                }
                Assert.Equal("12", game.Text("CatchGoldPanel/m_TxtScore"));

                // After 26 s more the game is over, so a late catch leaves the score at 12 and the
                // pay is 12 × 20 = 240 tokens.
                game.Run(26);
                Catch(game, Falling(game, false)[0]);
                Assert.Equal("12", game.Text("CatchGoldPanel/m_TxtScore"));
                Assert.Equal(240, game.data.m_Tokens);
            }
        }

        // ---- helpers ----

        /// <summary>
        /// GamingPanel sorts over the home screen and the tutorial, under the waiting panel.
        /// </summary>
        private static void AssertGamingPanelInFront(GameFixture game)
        {
            // Compares the Canvas sortingOrder of each panel, so all four panels must be open when
            // this runs.
            int gaming = game.Panel(UIID.GamingPanel).GetComponent<Canvas>().sortingOrder;
            Assert.True(gaming > game.Panel(UIID.HomePanel).GetComponent<Canvas>().sortingOrder);
            Assert.True(gaming > game.Panel(UIID.FakeHomePanel).GetComponent<Canvas>().sortingOrder);
            Assert.True(gaming < game.Panel(UIID.WaittingPanel).GetComponent<Canvas>().sortingOrder);
        }

        /// <summary>
        /// Guest login, then the wait until GamingPanel has its list and bottom bar.
        /// </summary>
        private static void Login(GameFixture game)
        {
            // The 4.5 s wait covers the move to GamingPanel and the building of its default list.
            game.Click("SigninPanel/m_BtnGuest");
            game.Run(4.5f);
        }

        private static Transform Content()
        {
            return CenterContentMgr.S.transform.Find("m_RectTrsContent");
        }

        private static List<string> ItemNames()
        {
            Transform content = Content();
            // Child names in hierarchy order, which is the order the list shows.
            return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).name).ToList();
        }

        private static void Press(Transform button)
        {
            // Calls the button's click handler directly, then steps one 0.02 s frame so the
            // handlers' results are visible.
            button.GetComponent<Button>().OnPointerClick(new PointerEventData());
            FrameDriver.Step(0.02f);
        }

        private static void ClickItem(int index)
        {
            Press(Content().GetChild(index).Find("m_BtnNormal"));
        }

        private static ScrollRect Scroll()
        {
            // The list's ScrollRect, whose normalized position 0 to 1 spans first to last item.
            return CenterContentMgr.S.transform.Find("m_ScrollRectCtrl/m_ScrollRect").GetComponent<ScrollRect>();
        }

        /// <summary>
        /// Leaves the 600-wide items at these x positions (the centre mark is at 0), releases the drag at this speed
        /// and returns where the list has scrolled 0.35 s later.
        /// </summary>
        private static float DragAndRelease(float[] itemX, float velocity)
        {
            Transform content = Content();
            for (int i = 0; i < itemX.Length; i++)
            {
                // Each item is resized to 600 × 400 and placed by its x so the snap target depends
                // only on the given layout.
                RectTransform item = (RectTransform)content.GetChild(i);
                item.sizeDelta = new Vector2(600, 400);
                item.localPosition = new Vector3(itemX[i], 0, 0);
            }
            ScrollRectCtrl ctrl = CenterContentMgr.S.transform.Find("m_ScrollRectCtrl").GetComponent<ScrollRectCtrl>();
            // The velocity is set before the drag events so OnEndDrag sees it as the release
            // speed.
            Scroll().velocity = new Vector2(velocity, 0);
            ctrl.OnBeginDrag(new PointerEventData());
            ctrl.OnEndDrag(new PointerEventData());
            FrameDriver.Run(0.35f);
            return Scroll().horizontalNormalizedPosition;
        }

        /// <summary>
        /// Scratches the card cell by cell (20 x 20 cells) up to this fraction; returns the erased fraction the card
        /// reports last (1 once it reveals itself, 0 when it took no scratch).
        /// </summary>
        private static float Scratch(GameFixture game, string card, float fraction)
        {
            float progress = 0;
            // Hooks OnProgress and keeps the highest value reported, so a reveal's 1 wins over
            // earlier partial values.
            ScratchCardController controller = game.Get<ScratchCardController>(card);
            System.Action<float> listener = p => progress = Mathf.Max(progress, p);
            controller.GetComponent<ScratchCardEraseProgress>().OnProgress += listener;
            // The cell count is fraction × 400 rounded; for example 0.65 gives 260 cells, thirteen
            // full rows of 20 from the first row.
            for (int i = 0; i < (int)(fraction * 400 + 0.5f); i++)
            {
                // Cell i is scratched at its centre in the card's 0 to 1 space; for example cell
                // 21 is at (0.075, 0.075).
                controller.ScratchAt(new Vector2((i % 20 + 0.5f) / 20, (i / 20 + 0.5f) / 20), 0.01f);
            }
            // The listener is removed before the final frame, so progress reported during that
            // frame is not counted.
            controller.GetComponent<ScratchCardEraseProgress>().OnProgress -= listener;
            FrameDriver.Step(0.02f);
            return progress;
        }

        private static void OpenFlopStart(GameFixture game)
        {
            game.Click("GamingPanel/Game/m_BtnBg");
            game.Run(0.5f);
            ClickItem(0);
        }

        /// <summary>
        /// The nine card clones (the template m_CardPrefeb stays out of play).
        /// </summary>
        private static List<FlopCardPrefeb> Cards(GameFixture game)
        {
            // Template and clones share the component, so only names ending in "(Clone)" are kept.
            return game.Find("FlopGamePanel").GetComponentsInChildren<FlopCardPrefeb>().Where(c => c.name.EndsWith("(Clone)")).ToList();
        }

        private static void Flip(GameFixture game, FlopCardPrefeb card)
        {
            Press(card.transform.Find("m_BtnCard"));
            // 0.35 s gives the flip time to finish before the next action.
            game.Run(0.35f);
        }

        /// <summary>
        /// Adds up the cards' faces: "* n" tokens, "$ n" cash.
        /// </summary>
        private static void Sum(IEnumerable<FlopCardPrefeb> cards, out int tokens, out float cash)
        {
            tokens = 0;
            cash = 0;
            foreach (FlopCardPrefeb card in cards)
            {
                // Splits "* 100" into the sign and the number; any sign other than "*" is read as
                // cash.
                string[] face = card.transform.Find("m_TxtReward").GetComponent<Text>().text.Split(' ');
                if (face[0] == "*")
                {
                    tokens += int.Parse(face[1]);
                }
                else
                {
                    // Invariant culture keeps "0.5" parsing the same under any system locale.
                    cash += float.Parse(face[1], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        private static void OpenCatch(GameFixture game)
        {
            game.Click("GamingPanel/Game/m_BtnBg");
            game.Run(0.5f);
            // The second Game tab item is the catch game.
            ClickItem(1);
        }

        /// <summary>
        /// The gifts (or bombs) the creators have dropped and nobody has caught.
        /// </summary>
        private static List<Collider> Falling(GameFixture game, bool bombs)
        {
            Transform parent = game.Find("CatchGoldPanel/m_RectTrsGiftParent");
            // Hidden children, which are caught or pooled items, are skipped, and BombItem tells
            // bombs from gifts.
            return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i))
                .Where(t => t.gameObject.activeSelf && (t.GetComponent<BombItem>() != null) == bombs)
                .Select(t => t.GetComponent<Collider>()).ToList();
        }

        /// <summary>
        /// The falling object touches the catcher (Unity's trigger message).
        /// </summary>
        private static void Catch(GameFixture game, Collider falling)
        {
            // SendMessage calls OnTriggerEnter on the player's components, as a real collision
            // would.
            game.Find("CatchGoldPanel/m_Player").gameObject.SendMessage("OnTriggerEnter", falling);
        }
    }
}
