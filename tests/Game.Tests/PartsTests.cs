/*
 * Exercises list items, CommonPopPanel, stones and stars, the flop card game and the catch game,
 * each through a fresh GameFixture disposed at the end of its test. Each test opens panels through
 * UIMgr.S, advances game time with game.Run, and checks results through panel lookups, texts found
 * by UI path, and player counters. The helpers Tab, ClickItem and CloseItemPanels share
 * s_ItemPanels. ClickItem reports which of those panels a click left open. CloseItemPanels closes
 * them, together with CommonPopPanel, so that the next click starts with none of them open.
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
    /// Rules of the game's list items, popups and scene objects: item routing, CommonPopPanel's kinds,
    /// stone hits and star gold, the flop card's flips, the catch player's catches.
    /// </summary>
    public class PartsTests
    {
        /// <summary>
        /// Every panel a list item's click may open.
        /// </summary>
        private static readonly UIID[] s_ItemPanels =
        {
            UIID.ScratchPanel, UIID.FlopStartPopPanel, UIID.FreeTokensPanel, UIID.CatchGoldPanel,
            UIID.GetTicketPanel, UIID.BuyTicketPanel, UIID.BetterLuckNextTimesPanel,
        };

        /// <summary>
        /// Clicks the tab button found at the path GamingPanel/&lt;tab&gt;/m_BtnBg and waits. It
        /// then reads every ListItemBase under CenterContentMgr.S, so the result is whatever that
        /// content holds after the switch.
        /// </summary>
        private static ListItemBase[] Tab(GameFixture game, string tab)
        {
            game.Click("GamingPanel/" + tab + "/m_BtnBg");
            // Running half a second before the read gives the tab switch time to act.
            game.Run(0.5f);
            return CenterContentMgr.S.GetComponentsInChildren<ListItemBase>();
        }

        /// <summary>
        /// Clicks the item and returns the item panels then open.
        /// </summary>
        private static UIID[] ClickItem(GameFixture game, ListItemBase item)
        {
            // Invokes the button's pointer click directly, with no raycast. A default
            // PointerEventData has its button field set to Left, so the click counts as a left
            // click.
            item.transform.Find("m_BtnNormal").GetComponent<Button>().OnPointerClick(new PointerEventData());
            game.Run(0.1f);
            // The open panels come back in s_ItemPanels order. Assertions compare them with
            // one-element arrays, and an empty array means the click opened none of these panels.
            return s_ItemPanels.Where(id => game.Panel(id) != null).ToArray();
        }

        private static void CloseItemPanels(GameFixture game)
        {
            // CommonPopPanel is not in s_ItemPanels, so ClickItem never reports it. It is closed
            // here as well so that it does not stay open across clicks.
            foreach (UIID id in s_ItemPanels.Concat(new[] { UIID.CommonPopPanel }).Where(id => game.Panel(id) != null))
            {
                UIMgr.S.ClosePanelAsUIID(id);
            }
            // The short run lets the closes settle before the next click or tab switch.
            game.Run(0.1f);
        }

        [Fact]
        public void ListItemOpensThePanelOfItsStyleAndTicketState()
        {
            using (var game = new GameFixture())
            {
                UIMgr.S.OpenPanel(UIID.GamingPanel);
                game.Run(0.5f);

                // Banners and every-day items open ScratchPanel with themselves: it shows their own prize.
                foreach (string tab in new[] { "Scratch", "Spin" })
                {
                    // Only banner (big or small) and every-day items are clicked. Any other style
                    // on these two tabs is skipped.
                    foreach (ListItemBase item in Tab(game, tab).Where(i => i.ItemShowStyle == ItemShowStyle.ItemBannerBig
                        || i.ItemShowStyle == ItemShowStyle.ItemBannerSmall || i.ItemShowStyle == ItemShowStyle.ItemEveryDay))
                    {
                        Assert.Equal(new[] { UIID.ScratchPanel }, ClickItem(game, item));
                        // An earn_Type of 0 uses the dollar symbol and any other value uses "*".
                        // For example, earn_Type 1 with earn 20 expects the title "^ * 20".
                        string symbol = item.TDItemScratch.earn_Type == 0 ? GameplayMgr.S.m_StrDollerSymbol : "*";
                        Assert.Equal(string.Format("^ {0} {1}", symbol, item.TDItemScratch.earn), game.Text("ScratchPanel/m_TxtTitle"));
                        CloseItemPanels(game);
                    }
                }

                ListItemBase[] games = Tab(game, "Game");
                // Single also asserts that the Game tab holds exactly one item of each of these
                // styles. It throws on none or on several.
                Assert.Equal(new[] { UIID.FlopStartPopPanel }, ClickItem(game, games.Single(i => i.ItemShowStyle == ItemShowStyle.ItemFlopCard)));
                CloseItemPanels(game);
                Assert.Equal(new[] { UIID.FreeTokensPanel }, ClickItem(game, games.Single(i => i.ItemShowStyle == ItemShowStyle.ItemFreeToken)));
                CloseItemPanels(game);
                Assert.Equal(new[] { UIID.CatchGoldPanel }, ClickItem(game, games.Single(i => i.ItemShowStyle == ItemShowStyle.ItemCommon)));
                CloseItemPanels(game);

                // Ticket one follows the 50-ticket state, ticket two the 100-ticket state; CountDown opens nothing.
                ListItemBase[] tickets = Tab(game, "Lotto");
                ListItemBase one = tickets.Single(i => i.ItemShowStyle == ItemShowStyle.ItemTicketOne);
                ListItemBase two = tickets.Single(i => i.ItemShowStyle == ItemShowStyle.ItemTicketTwo);
                ItemContentDate content = game.data.m_ItemContentDate;
                // Maps each ticket state to the panels a click should open. CountDown maps to an
                // empty array, meaning no item panel opens.
                var routes = new Dictionary<ItemTicketState, UIID[]>
                {
                    { ItemTicketState.Normal, new[] { UIID.GetTicketPanel } },
                    { ItemTicketState.GetMoreTickets, new[] { UIID.BuyTicketPanel } },
                    { ItemTicketState.LeftDayRevealNow, new[] { UIID.BetterLuckNextTimesPanel } },
                    { ItemTicketState.CountDown, new UIID[0] },
                };
                foreach (KeyValuePair<ItemTicketState, UIID[]> route in routes)
                {
                    // Before each click, the ticket that is not being clicked is set to CountDown,
                    // so only the clicked ticket's state varies.
                    content.Change50TicketState(route.Key);
                    content.Change100TicketState(ItemTicketState.CountDown);
                    // The items were found once, before the loop, and are clicked again after
                    // every state change. This passes only if the item reads its state when
                    // clicked.
                    Assert.Equal(route.Value, ClickItem(game, one));
                    CloseItemPanels(game);

                    content.Change50TicketState(ItemTicketState.CountDown);
                    content.Change100TicketState(route.Key);
                    Assert.Equal(route.Value, ClickItem(game, two));
                    CloseItemPanels(game);
                }
            }
        }

        [Fact]
        public void CommonPopPanelRewardClosesItsOwnerTipsUnlockScratchingCommonTipCallsBack()
        {
            using (var game = new GameFixture())
            {
                UIMgr.S.OpenPanel(UIID.GamingPanel);
                UIMgr.S.OpenPanel(UIID.FlopGamePanel);
                game.Run(0.5f);

                // Reward: shows tokens and cash; OK closes the popup and the panel that opened it.
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, game.Panel(UIID.FlopGamePanel), PopType.Reward, 120, 0.5f, null, true);
                game.Run(0.1f);
                Assert.Equal("* 120", game.Text("CommonPopPanel/m_TxtTitle"));
                Assert.Equal(GameplayMgr.S.m_StrDollerSymbol + " 0.5", game.Text("CommonPopPanel/m_TxtDesc"));
                game.Click("CommonPopPanel/m_BtnOk");
                // No game.Run comes between the click and these checks, so both closes must take
                // effect within the click itself.
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.Null(game.Panel(UIID.FlopGamePanel));

                // PlayTips: remembers the tips were seen and unlocks scratching; the owner stays.
                int unlocks = 0;
                // The counter stays registered for the rest of the test. The final check, that it
                // still equals 1, shows that CommonTip does not raise OnCanScratch.
                EventSystem.S.Register(EventID.OnCanScratch, (key, args) => unlocks++);
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, game.Panel(UIID.GamingPanel), PopType.PlayTips, null);
                game.Run(0.1f);
                // The default argument 0 makes an absent "atstip" key read as 0, so the check
                // holds on a fresh fixture.
                Assert.Equal(0, PlayerPrefs.GetInt("atstip", 0));
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Equal(1, PlayerPrefs.GetInt("atstip", 0));
                Assert.Equal(1, unlocks);
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.NotNull(game.Panel(UIID.GamingPanel));

                // CommonTip: title and text; OK runs the callback once and closes only the popup.
                int calls = 0;
                // The callback counts its calls, so the assertion after OK shows it ran exactly
                // once.
                UIMgr.S.OpenPanel(UIID.CommonPopPanel, game.Panel(UIID.GamingPanel), PopType.CommonTip, "Title", "Text",
                    new CommonTipPop.CallBack(() => calls++));
                game.Run(0.1f);
                Assert.Equal("Title", game.Text("CommonPopPanel/m_TxtTitle"));
                Assert.Equal("Text", game.Text("CommonPopPanel/m_TxtDesc"));
                game.Click("CommonPopPanel/m_BtnOk");
                Assert.Equal(1, calls);
                Assert.Null(game.Panel(UIID.CommonPopPanel));
                Assert.NotNull(game.Panel(UIID.GamingPanel));
                Assert.Equal(1, unlocks);
            }
        }

        [Fact]
        public void ToothHitsBreakAStoneOnTheThirdAndItsStarPaysTheStarPrice()
        {
            using (var game = new GameFixture())
            {
                // Three seconds of running lets the scene create the stones and stars that the
                // test reads.
                game.Run(3);
                SimulationMgr scene = TMonoSingleton<SimulationMgr>.S;
                Stone stone = scene.GetComponentsInChildren<Stone>().First();
                // The collider added here is the body handed to each Collision2D, so the tooth's
                // handler receives this stone's collider.
                Collider2D body = stone.gameObject.AddComponent<Collider2D>();
                GameObject tooth = new GameObject("Tooth");
                tooth.AddComponent<Tooth>();
                SpriteRenderer sprite = stone.transform.Find("m_SpriteRenderer").GetComponent<SpriteRenderer>();
                Color[] colors = StoneControl.S.GetCurrentSkinByIndex(0).myColors;
                long gold = game.info.GetGoldCount();
                int stars = scene.GetComponentsInChildren<Star>().Length;

                // Hits left n shows the skin's colour n - 1; nothing is paid before the break.
                Assert.Equal(colors[2], sprite.color);
                // SendMessage calls the tooth's collision handler directly, without physics. Each
                // call counts as one hit, so the colours go from index 2 to 1 to 0 as hits left
                // fall from 3 to 1.
                tooth.SendMessage("OnCollisionEnter2D", new Collision2D(body));
                Assert.Equal(colors[1], sprite.color);
                tooth.SendMessage("OnCollisionEnter2D", new Collision2D(body));
                Assert.Equal(colors[0], sprite.color);
                Assert.True(stone.gameObject.activeSelf);
                Assert.Equal(gold, game.info.GetGoldCount());

                // The third hit breaks it into a star paying star-price effect × global star price.
                tooth.SendMessage("OnCollisionEnter2D", new Collision2D(body));
                // The price is the handler's effect value times the global star price, cast to
                // long, which truncates. For example, 1.5 × 3 = 4.5 pays 4.
                long price = (long)(((IntUpgradeHandler)game.info.GetHandlerByKey("StarPrice")).effectValue
                    * TSingleton<SimulationValueControl>.S.starPrice.value);
                // A positive price keeps the gold check below meaningful: it could not pass if
                // nothing were paid.
                Assert.True(price > 0);
                Assert.False(stone.gameObject.activeSelf);
                Assert.Equal(gold + price, game.info.GetGoldCount());
                Assert.Equal(stars + 1, scene.GetComponentsInChildren<Star>().Length);

                // A broken stone takes no more hits; the star goes after a second.
                tooth.SendMessage("OnCollisionEnter2D", new Collision2D(body));
                // Damage applied directly, not only through the tooth, is also checked to pay
                // nothing once the stone is broken.
                stone.ApplyDamage(1);
                Assert.Equal(gold + price, game.info.GetGoldCount());
                // Running 1.1 seconds passes the one-second life of the star, so the star count
                // returns to its earlier value.
                game.Run(1.1f);
                Assert.Equal(stars, scene.GetComponentsInChildren<Star>().Length);
            }
        }

        /// <summary>
        /// Clicks the card's m_BtnCard button directly, the same way ClickItem does.
        /// </summary>
        private static void Flip(FlopCardPrefeb card)
        {
            card.transform.Find("m_BtnCard").GetComponent<Button>().OnPointerClick(new PointerEventData());
        }

        /// <summary>
        /// Returns the card's m_TxtReward text, which is what the card shows once flipped.
        /// </summary>
        private static string Face(FlopCardPrefeb card)
        {
            return card.transform.Find("m_TxtReward").GetComponent<Text>().text;
        }

        [Fact]
        public void FlopCardFlipsOneAtATimeWithinTheFreeFlipsAndPaysWhatItShows()
        {
            using (var game = new GameFixture())
            {
                UIMgr.S.OpenPanel(UIID.FlopGamePanel);
                game.Run(0.5f);
                // Only instantiated copies are taken, which leaves out any template card whose
                // name lacks "(Clone)".
                FlopCardPrefeb[] cards = game.Panel(UIID.FlopGamePanel).GetComponentsInChildren<FlopCardPrefeb>()
                    .Where(c => c.name.EndsWith("(Clone)")).ToArray();
                Assert.Equal(9, cards.Length);
                // flop.txt: 3 = 500 tokens, 5 = 0.5 cash, 1 = 100 tokens.
                cards[0].SetReward(3);
                cards[1].SetReward(5);
                cards[2].SetReward(1);
                // Baselines for the token and cash checks at the end of the test.
                int tokens = PlayerInfoMgr.playerTokens;
                float cash = PlayerInfoMgr.playerCashs;

                // A flip takes a free flip at once, shows the card when it ends, and blocks other cards meanwhile.
                Flip(cards[0]);
                // This second flip comes while the first is still running. The free count dropping
                // by only one shows it was refused.
                Flip(cards[1]);
                Assert.Equal("2", game.Text("FlopGamePanel/m_TxtFree"));
                Assert.False(cards[0].HasShow);
                // Half a second is enough for one flip to end and show its face.
                game.Run(0.5f);
                Assert.True(cards[0].HasShow);
                Assert.False(cards[1].HasShow);
                Assert.Equal("* 500", Face(cards[0]));

                // A shown card does not flip again.
                Flip(cards[0]);
                game.Run(0.5f);
                // Flipping a shown card again leaves the free count unchanged.
                Assert.Equal("2", game.Text("FlopGamePanel/m_TxtFree"));

                Flip(cards[1]);
                game.Run(0.5f);
                Assert.Equal(GameplayMgr.S.m_StrDollerSymbol + " 0.5", Face(cards[1]));
                Flip(cards[2]);
                game.Run(0.5f);
                // Three flips bring the count from 3 down to 0.
                Assert.Equal("0", game.Text("FlopGamePanel/m_TxtFree"));

                // No flip left (no ad ready): the fourth card is refused, the flipped rewards are paid.
                Flip(cards[3]);
                // The 2.5-second run covers the refused fourth flip and the payout. The expected
                // totals are 500 + 100 = 600 tokens and 0.5 cash, and the popup title shows the
                // token total.
                game.Run(2.5f);
                Assert.False(cards[3].HasShow);
                Assert.Equal(tokens + 600, PlayerInfoMgr.playerTokens);
                // Cash is a float, so it is compared to 3 decimal places.
                Assert.Equal(cash + 0.5f, PlayerInfoMgr.playerCashs, 3);
                Assert.Equal("* 600", game.Text("CommonPopPanel/m_TxtTitle"));
            }
        }

        /// <summary>
        /// Delivers the item's 3D collider to the player's trigger handler directly, in place of a
        /// physics contact.
        /// </summary>
        private static void Catch(CatchPlayer player, GameObject item)
        {
            player.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
        }

        [Fact]
        public void CatchPlayerScoresGiftsAndLosesTenToABombOnlyDuringPlay()
        {
            using (var game = new GameFixture())
            {
                UIMgr.S.OpenPanel(UIID.CatchGoldPanel);
                game.Run(0.5f);
                // This typed lookup returns the panel's CatchGamePanel component, which exposes
                // GameIsStart.
                CatchGamePanel panel = game.Panel<CatchGamePanel>(UIID.CatchGoldPanel);
                CatchPlayer player = panel.GetComponentInChildren<CatchPlayer>();
                GameObjectPoolMgr pools = TMonoSingleton<GameObjectPoolMgr>.S;

                // During the countdown nothing is caught.
                GameObject gift = pools.Allocate("GoldItemPool");
                GameObject bomb = pools.Allocate("BombItem");
                Catch(player, gift);
                Catch(player, bomb);
                Assert.False(panel.GameIsStart);
                Assert.Equal("0", game.Text("CatchGoldPanel/m_TxtScore"));
                Assert.True(gift.activeSelf);
                Assert.True(bomb.GetComponent<Collider>().enabled);

                // In play a gift scores one and goes back to its pool.
                game.Run(5);
                Assert.True(panel.GameIsStart);
                // Twelve gifts push the score above ten, so the bomb's cost shows clearly: 12 − 10
                // = 2.
                for (int i = 0; i < 12; i++)
                {
                    gift = pools.Allocate("GoldItemPool");
                    Catch(player, gift);
                    // An inactive gift has gone back to its pool.
                    Assert.False(gift.activeSelf);
                }
                Assert.Equal("12", game.Text("CatchGoldPanel/m_TxtScore"));

                // A bomb costs ten and explodes: no more hits, gone after its blast.
                Catch(player, bomb);
                Assert.Equal("2", game.Text("CatchGoldPanel/m_TxtScore"));
                // The disabled collider is what stops further hits while the blast plays. The bomb
                // object stays active until the half-second run that follows.
                Assert.False(bomb.GetComponent<Collider>().enabled);
                Assert.True(bomb.activeSelf);
                game.Run(0.5f);
                Assert.False(bomb.activeSelf);
            }
        }
    }
}
