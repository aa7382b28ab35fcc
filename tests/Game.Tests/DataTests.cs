/*
 * Checks the game's saved state and its data tables through GameFixture, which builds a running
 * game whose info, data and panels the tests read and drive. Most tests change state through the
 * calls the game itself makes (ProcessClickAction, AddTokens, CompleteTask) and then assert on the
 * numbers that follow, several of them traced from the table rows' formulas.
 * NewPlayerStateAndSaveRoundTrip calls game.Restart and compares what is read back with what was
 * written. EveryTableLoadsAndHoldsTheRowsTheCodeReads loads the tables without a fixture and fails
 * if the loads or the lookups in CheckRows log any warning or error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rules of the game's saved state (GameInfo, GameData, PlayerInfoMgr, TaskInfo, UpgradeInfo)
    /// and of its tables, on the real table files.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Filters the loaded upgrade table; FindAll returns an empty list, not null, when no row
        /// matches, so callers can take Count directly.
        /// </summary>
        private static List<TDUpgradeItem> Rows(Predicate<TDUpgradeItem> match)
        {
            return TDUpgradeItemTable.dataList.FindAll(match);
        }

        /// <summary>
        /// Fails the test with the key in the message when GameInfo has no handler for it, so later
        /// lines can use the result without a null check.
        /// </summary>
        private static UpgradeHandler Handler(GameFixture game, string key)
        {
            UpgradeHandler handler = game.info.GetHandlerByKey(key);
            Assert.True(handler != null, key + " has no handler");
            return handler;
        }

        [Fact]
        public void NewPlayerStateAndSaveRoundTrip()
        {
            using (var game = new GameFixture())
            {
                GameInfo info = game.info;
                // The fixture's info must be the same object the game reaches through the static
                // GameInfo.data.
                Assert.Same(info, GameInfo.data);

                // One level-1 item per row of the home, turntable and shop groups, with the row's handler.
                List<TDUpgradeItem> rows = Rows(r => r.group >= 1 && r.group <= 3);
                // Each row of groups 1 to 3 needs its own UpgradeInfo, so a skipped or doubled row
                // changes this count.
                Assert.Equal(rows.Count, info.GetUpgradeInfoList().Count);
                foreach (TDUpgradeItem row in rows)
                {
                    UpgradeHandler handler = Handler(game, row.key);
                    // The row names its handler class by full type name, so the instance must be
                    // exactly that type, not a base class.
                    Assert.Equal(row.handler, handler.GetType().FullName);
                    Assert.Equal(row.id, handler.data.id);
                    Assert.Equal(1, handler.info.GetItemLevel());
                }
                // With every item at level 1, the total level equals the item count.
                Assert.Equal(rows.Count, info.GetToatlLevel());

                // Two gears, numbered 1 and 2, each with every "Gear" row; the GearCount effect counts them.
                int gearRows = Rows(r => r.belong == "Gear").Count;
                Assert.True(gearRows > 0);
                Assert.Equal(2, info.GetGearInfoList().Count);
                for (int i = 0; i < 2; i++)
                {
                    // Gears are numbered from 1 in list order.
                    Assert.Equal(i + 1, info.GetGearInfoList()[i].GetGearIndex());
                    Assert.Equal(gearRows, info.GetGearInfoList()[i].GetUpgradeInfoList().Count);
                }
                Assert.Equal(2, ((IntUpgradeHandler)Handler(game, "GearCount")).effectValue);

                // A task per row, none claimable yet.
                foreach (TDTask task in TDTaskTable.dataList)
                {
                    // UNACTIVED is the state before a task's goal is reached; in the task test
                    // ACTIVED means claimable and FINISH means claimed.
                    Assert.Equal(TaskInfo.UNACTIVED, info.GetTaskInfo(task.id).taskState);
                }

                // Change every kind of saved value, then quit and start again.
                info.AddGoldCount(10000000000000);
                // Costs StarPrice's level-1 price of 10 (see the price cases further down) and
                // raises it to level 2.
                Handler(game, "StarPrice").ProcessClickAction();
                // Buys a third gear; the gold check below takes this click to cost 500.
                Handler(game, "GearCount").ProcessClickAction();
                info.AddDiamondCount(7);
                // Adds one pack, read back as a single entry after the restart.
                info.AddDiamondPack();
                info.SetCurrentSkinIndex();
                // A gain is taken from a zero balance, so AddTokens must report success.
                Assert.True(PlayerInfoMgr.AddTokens(1500));
                PlayerInfoMgr.AddCash(0.5f);
                PlayerInfoMgr.AddStatement(FromType.Surprise, 0, 1500);
                game.data.m_ItemContentDate.Change50TicketState(ItemTicketState.GetMoreTickets);
                game.data.m_GameCommonDate.SetPlayerTicket100Sum(4);
                game.data.m_RecordDate.AddScratchNum();
                long gold = info.GetGoldCount();
                // 10^13 minus StarPrice's 10 and GearCount's 500; a click that did not charge
                // would leave the extra gold and fail here.
                Assert.Equal(10000000000000 - 10 - 500, gold);

                // Restart quits, which saves, and starts again with new GameInfo and GameData
                // objects read from the save.
                game.Restart();

                GameInfo read = game.info;
                // A new instance shows the values below came from the save and not from the old
                // object.
                Assert.NotSame(info, read);
                Assert.Equal(gold, read.GetGoldCount());
                Assert.Equal(7, read.GetDiamondCount());
                Assert.Single(read.GetDiamondPack());
                Assert.Equal(2, read.GetCurrentSkinIndex());
                Assert.Equal(rows.Count, read.GetUpgradeInfoList().Count);
                Assert.Equal(2, Handler(game, "StarPrice").info.GetItemLevel());
                // Level 2's price, (PriceFactorLevel1 / 100)^1 * 10 truncated, is 11, so the level
                // is read back and the price computed from it.
                Assert.Equal(11, Handler(game, "StarPrice").info.GetPrice());
                // The task whose target id is 2 keeps its progress of 2 across the restart.
                Assert.Equal(2, read.GetTaskInfo(TDTaskTable.GetIDByTaggetID(2)).GetProcess());
                // The bought gear returns as a third entry numbered 3, holding every Gear row like
                // the first two.
                Assert.Equal(3, read.GetGearInfoList().Count);
                Assert.Equal(3, read.GetGearInfoList()[2].GetGearIndex());
                Assert.All(read.GetGearInfoList(), g => Assert.Equal(gearRows, g.GetUpgradeInfoList().Count));
                Assert.Equal(3, ((IntUpgradeHandler)Handler(game, "GearCount")).effectValue);

                GameData data = game.data;
                // Tokens, cash and the statement list live on GameData and survive the restart as
                // well.
                Assert.Equal(1500, data.GetTokens());
                Assert.Equal(0.5f, data.GetCashs());
                Assert.Single(data.m_StatementList);
                Assert.Equal(FromType.Surprise, data.m_StatementList[0].type);
                Assert.Equal(ItemTicketState.GetMoreTickets, data.m_ItemContentDate.m_Ticket50State);
                Assert.Equal(4, data.m_GameCommonDate.m_PlayerTicket100Sum);
                Assert.Equal(1, data.m_RecordDate.m_ScratchToday);
                // The first day of play reads back as a count of 1.
                Assert.Equal(1, data.m_PlayDayCount);
                // The item contents, held as several lists, together hold one entry per scratch
                // row.
                Assert.Equal(TDItemScratchTable.dataList.Count,
                    data.m_ItemContentDate.m_LstItemContent.ConvertAll(l => l.Count).Sum());
            }
        }

        [Fact]
        public void GoldDiamondsAndPacks()
        {
            using (var game = new GameFixture())
            {
                GameInfo info = game.info;
                // Negative amounts subtract: 100 - 30 leaves 70, and 20 - 10 leaves 10 diamonds.
                info.AddGoldCount(100);
                info.AddGoldCount(-30);
                Assert.Equal(70, info.GetGoldCount());
                info.AddDiamondCount(20);
                info.AddDiamondCount(-10);
                Assert.Equal(10, info.GetDiamondCount());

                // Packs hold diamonds until collected; collecting empties them and leaves the count to the caller.
                info.AddDiamondPack();
                info.AddDiamondPack();
                Assert.Equal(2, info.GetDiamondPack().Count);
                // Each pack holds a positive amount.
                Assert.All(info.GetDiamondPack(), p => Assert.True(p > 0));
                info.CollectDiamondPack();
                Assert.Empty(info.GetDiamondPack());
                // Collecting empties the packs without adding them to the count, which stays at
                // 10.
                Assert.Equal(10, info.GetDiamondCount());
            }
        }

        [Fact]
        public void TokenStoreRefusesOverdraftAndAnnouncesGains()
        {
            using (var game = new GameFixture())
            {
                // Records each event's id with its first argument, or null when the event is sent
                // with no arguments.
                var sent = new List<KeyValuePair<EventID, object>>();
                // The foreach variable is fresh per iteration in C# 5 and later, so each lambda
                // records its own id.
                foreach (EventID id in new[] { EventID.OnNoTokens, EventID.OnTokensAdd, EventID.OnCashsAdd })
                {
                    TSingleton<EventSystem>.S.Register(id, (k, a) =>
                        sent.Add(new KeyValuePair<EventID, object>(id, a != null && a.Length > 0 ? a[0] : null)));
                }

                // A payment over the balance changes nothing and only tells of it.
                Assert.False(PlayerInfoMgr.AddTokens(-1));
                Assert.Equal(0, game.data.GetTokens());
                // The refusal sends OnNoTokens alone, with no OnTokensAdd for the refused amount.
                Assert.Equal(EventID.OnNoTokens, Assert.Single(sent).Key);
                sent.Clear();

                // A gain carries the boxed int; paying the whole balance is allowed.
                Assert.True(PlayerInfoMgr.AddTokens(3000));
                Assert.True(PlayerInfoMgr.AddTokens(-1000));
                Assert.False(PlayerInfoMgr.AddTokens(-2001));
                Assert.True(PlayerInfoMgr.AddTokens(-2000));
                Assert.Equal(0, game.data.GetTokens());
                // Each accepted change, gain or payment, sends its signed amount boxed as an int;
                // the refusal's null sits between them in send order.
                Assert.Equal(new object[] { 3000, -1000, null, -2000 }, sent.ConvertAll(e => e.Value).ToArray());
                Assert.Equal(EventID.OnNoTokens, sent[2].Key);
                sent.Clear();

                // sent[0] is the OnTokensAdd for this gain and sent[1] the cash event, whose
                // argument is a float rather than an int.
                PlayerInfoMgr.AddTokens(1234567);
                PlayerInfoMgr.AddCash(0.25f);
                Assert.Equal(EventID.OnCashsAdd, sent[1].Key);
                Assert.IsType<float>(sent[1].Value);
                Assert.Equal(0.25f, game.data.GetCashs());

                // The side menu reads the same store.
                Assert.Equal(game.data.GetTokens(), PlayerInfoMgr.playerTokens);
                Assert.Equal(game.data.GetCashs(), PlayerInfoMgr.playerCashs);
                UIMgr.S.OpenPanel(UIID.LeftPanel);
                // Lets the panel open and fill its labels before they are read.
                game.Run(0.1f);
                // The token label groups thousands with commas; the cash label shows the float as
                // plain text.
                Assert.Equal("1,234,567", game.Text("LeftPanel/m_TxtCoin"));
                Assert.Equal("0.25", game.Text("LeftPanel/m_TxtCrush"));
            }
        }

        [Fact]
        public void TaskProgressClaimAndDailyReset()
        {
            using (var game = new GameFixture())
            {
                GameInfo info = game.info;
                TaskInfo upgrades = info.GetTaskInfo(0);
                TaskInfo ads = info.GetTaskInfo(1);
                // The achievement is found through the StarPrice item's id as its target.
                TaskInfo starTask = info.GetTaskInfo(TDTaskTable.GetIDByTaggetID(Handler(game, "StarPrice").data.id));
                Assert.Equal(TaskInfo.UNACTIVED, upgrades.taskState);

                // An upgrade counts for task 0 and sets the linked task to the item's level; ads count for task 1.
                info.AddGoldCount(100);
                Handler(game, "StarPrice").ProcessClickAction();
                Assert.Equal(1, upgrades.GetProcess());
                Assert.Equal(2, starTask.GetProcess());
                // Reaching the goal turns the task to ACTIVED, its claimable state.
                for (int i = 0; i < ads.GetTaskGoal(); i++)
                {
                    info.AddAdCount();
                }
                Assert.Equal(TaskInfo.ACTIVED, ads.taskState);

                // Claiming a diamond task pays its reward and marks it done for the day, whatever comes after.
                int diamonds = info.GetDiamondCount();
                ads.CompleteTask();
                Assert.Equal(diamonds + ads.GetTaskReward(), info.GetDiamondCount());
                Assert.Equal(TaskInfo.FINISH, ads.taskState);
                // A further ad after claiming neither reopens the task nor changes its state.
                info.AddAdCount();
                Assert.Equal(TaskInfo.FINISH, ads.taskState);

                // A gold task pays gold.
                upgrades.SetProcess(upgrades.GetTaskGoal());
                Assert.Equal(TaskInfo.ACTIVED, upgrades.taskState);
                long gold = info.GetGoldCount();
                diamonds = info.GetDiamondCount();
                upgrades.CompleteTask();
                // A gold task pays GetCoinsValue and adds no diamonds.
                Assert.Equal(gold + upgrades.GetCoinsValue(), info.GetGoldCount());
                Assert.Equal(diamonds, info.GetDiamondCount());

                // An achievement moves on to its next goal and reopens.
                int firstGoal = starTask.GetTaskGoal();
                // StarPrice is at level 2 after the click above, so firstGoal - 2 free levels
                // bring it to level firstGoal and its linked task to that goal.
                Handler(game, "StarPrice").DoFreeLevelUp(firstGoal - 2);
                Assert.Equal(TaskInfo.ACTIVED, starTask.taskState);
                starTask.CompleteTask();
                // Claiming an achievement moves it to a larger goal and back to UNACTIVED instead
                // of FINISH.
                Assert.True(starTask.GetTaskGoal() > firstGoal);
                Assert.Equal(TaskInfo.UNACTIVED, starTask.taskState);

                // A new day resets the daily tasks (and their gold value), not the achievements.
                int today = DateTime.Now.DayOfYear;
                // today % 365 + 1 is always another day: 100 gives 101, 365 gives 1, 366 gives 2.
                upgrades.currentDay = today % 365 + 1;
                starTask.currentDay = today % 365 + 1;
                // SetStartTime compares the stored day with today; for a daily task it clears
                // progress and state and stores today.
                upgrades.SetStartTime();
                starTask.SetStartTime();
                Assert.Equal(0, upgrades.GetProcess());
                Assert.Equal(TaskInfo.UNACTIVED, upgrades.taskState);
                Assert.Equal(today, upgrades.currentDay);
                // The expected gold value is reward * 100 * 1.1^total level, truncated to long; a
                // reward of 5 at total level 10 would give 500 * 2.5937... = 1296.
                long coins = (long)(upgrades.GetTaskReward() * 100 * (float)Math.Pow(1.1f, info.GetToatlLevel()));
                Assert.Equal(coins, upgrades.GetCoinsValue());
                // The achievement keeps its progress across the day change.
                Assert.Equal(firstGoal, starTask.GetProcess());

                // The same day again resets nothing.
                upgrades.SetProcess(4);
                upgrades.SetStartTime();
                Assert.Equal(4, upgrades.GetProcess());

                // The achievement's last step, once claimed, stays claimed.
                Handler(game, "StarPrice").DoFreeLevelUp(100);
                for (int i = 0; i < 3; i++)
                {
                    starTask.CompleteTask();
                }
                Assert.Equal(100, starTask.GetTaskGoal());
                Assert.Equal(TaskInfo.FINISH, starTask.taskState);
            }
        }

        [Fact]
        public void UpgradeEffectAndPriceFormulasOnTheTableRows()
        {
            using (var game = new GameFixture())
            {
                // key, level, effect, price: puchline 0 = factor * level + init, puchline 1 = init * factor^level,
                // price = (PriceFactorLevel1 / 100)^(level - 1) * InitPrice, truncated.
                var cases = new[]
                {
                    Tuple.Create("StarPrice", 1, 1f, 10L),
                    Tuple.Create("StarPrice", 5, 5f, 17L),
                    Tuple.Create("RotateSpeed", 5, 55f, 52L),
                    Tuple.Create("ToothCount", 3, 6f, 39L),
                    Tuple.Create("StoneProduction", 1, 1.94f, 20L),
                    Tuple.Create("StoneProduction", 5, 2 * (float)Math.Pow(0.97, 5), 34L),
                    Tuple.Create("PipeCount", 4, 4f, 76L),
                };
                // Traced from the rules above: StarPrice gives 1 at level 1 and 5 at level 5,
                // which fits factor 1 and init 0 in the linear form; StoneProduction gives 2 *
                // 0.97 = 1.94 at level 1 in the power form; StarPrice's level-5 price truncates to
                // 17.
                foreach (var c in cases)
                {
                    UpgradeHandler handler = Handler(game, c.Item1);
                    // DoFreeLevelUp takes a count of levels to add, so the difference from the
                    // current level lands on the case's level.
                    handler.DoFreeLevelUp(c.Item2 - handler.info.GetItemLevel());
                    // Float and int handlers expose effectValue separately, so the value is
                    // widened to float and compared within 1e-4.
                    float effect = handler is FloatUpgradeHandler
                        ? ((FloatUpgradeHandler)handler).effectValue
                        : ((IntUpgradeHandler)handler).effectValue;
                    Assert.True(Math.Abs(c.Item3 - effect) < 1e-4, c.Item1 + " effect " + effect);
                    Assert.Equal(c.Item4, handler.info.GetPrice());
                }
                // StoneProduction's effect is fractional, hence a FloatUpgradeHandler; StarPrice's
                // is whole.
                Assert.IsType<FloatUpgradeHandler>(Handler(game, "StoneProduction"));
                Assert.IsType<IntUpgradeHandler>(Handler(game, "StarPrice"));

                // A click pays the current level's price; without the gold, or at the max level, nothing happens.
                UpgradeHandler star = Handler(game, "StarPrice");
                // StarPrice is at level 5 from the last StarPrice case, priced 17; with gold at 0
                // so far, 16 is one short and the click changes nothing.
                game.info.AddGoldCount(16);
                star.ProcessClickAction();
                Assert.Equal(5, star.info.GetItemLevel());
                // One more makes 17, the exact price: the level rises to 6 and the gold returns to
                // 0.
                game.info.AddGoldCount(1);
                star.ProcessClickAction();
                Assert.Equal(6, star.info.GetItemLevel());
                Assert.Equal(0, game.info.GetGoldCount());
                // Back to level 1, the price is level 1's again.
                star.info.RefreshLevel();
                Assert.Equal(10L, star.info.GetPrice());
                Assert.Equal("10", star.info.GetDisplayPriceValue(false));
                UpgradeHandler tooth = Handler(game, "ToothCount");
                // Free levels up to maxLevel; a paid click there must neither raise the level nor
                // take gold.
                tooth.DoFreeLevelUp(tooth.data.maxLevel - tooth.info.GetItemLevel());
                game.info.AddGoldCount(1000000);
                tooth.ProcessClickAction();
                Assert.Equal(tooth.data.maxLevel, tooth.info.GetItemLevel());
                Assert.Equal(1000000, game.info.GetGoldCount());

                // Dotted decimals read alike on a comma-decimal locale; a handler class that is
                // not found leaves the item without a handler instead of throwing.
                CultureInfo culture = CultureInfo.CurrentCulture;
                // de-DE uses a comma as decimal separator, so a culture-dependent parse would
                // misread 2.5; the finally restores the culture even when an assertion fails.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    // A tab-separated header and one row whose handler name resolves to no type.
                    TDUpgradeItemTable.Parse(Encoding.UTF8.GetBytes("Id\tHandler\tInitValue\tValueFactor\tPriceFactorLevel1\tInitPrice\n"
                        + "99\tSydaTia.Game.NoHandler\t2.5\t0.97\t100\t5\n"));
                    Assert.Equal(2.5f, TDUpgradeItemTable.GetData(99).initValueFloat);
                    Assert.Equal(0.97f, TDUpgradeItemTable.GetData(99).valueFactorFloat);
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
                // Row 99, which the Parse above put in the table, is what this UpgradeInfo reads.
                UpgradeInfo unknown = new UpgradeInfo { m_ItemID = 99 };
                unknown.Init(false);
                // The unknown handler class leaves GetHandler null instead of throwing.
                Assert.Null(unknown.GetHandler());
                // PriceFactorLevel1 of 100 makes the factor 1, so the price stays at InitPrice, 5.
                Assert.Equal(5L, unknown.GetPrice());
            }

            // FormulaCaculator's five forms, on the examples its comments give.
            Assert.Equal("22", FormulaCaculator.CalcFormulaVal(1, 4, new BigInteger[] { 10, 3 }).ToString());
            Assert.Equal("14", FormulaCaculator.CalcFormulaVal(2, 3, new BigInteger[] { 5, 2, 1 }).ToString());
            // Type 3 fits args[0] * ((x + 1)^args[1] + args[2]): 2 * (3^2 + 1) = 20.
            Assert.Equal("20", FormulaCaculator.CalcFormulaVal(3, 2, new BigInteger[] { 2, 2, 1 }).ToString());
            // Type 4 fits (x + 1)^4: 2^4 = 16, checked below for x = 300 too.
            Assert.Equal("16", FormulaCaculator.CalcFormulaVal(4, 1, new BigInteger[] { 0, 1 }).ToString());
            Assert.Equal("18", FormulaCaculator.CalcFormulaVal(7, 3, new BigInteger[] { 10, 2, 4 }).ToString());
            // Too few arguments for the form gives 0 rather than an exception.
            Assert.Equal("0", FormulaCaculator.CalcFormulaVal(1, 4, new BigInteger[] { 10 }).ToString());
            // Exact past float's 2^24: 11^7 = 19487171 and 301^4 = 8208541201.
            Assert.Equal("19487171", FormulaCaculator.CalcFormulaVal(3, 10, new BigInteger[] { 1, 7, 0 }).ToString());
            Assert.Equal("8208541201", FormulaCaculator.CalcFormulaVal(4, 300, new BigInteger[] { 0, 1 }).ToString());
        }

        [Fact]
        public void EveryTableLoadsAndHoldsTheRowsTheCodeReads()
        {
            // The fourteen tables loaded here, each through its metadata's Load.
            TDTableMetaData[] tables =
            {
                TDLanguageTable.metaData, TDRemoteConfigTable.metaData, TDPurchaseTable.metaData,
                TDUpgradeItemTable.metaData, TDSkinTable.metaData, TDTaskTable.metaData,
                TDItemScratchTable.metaData, TDScratchTable.metaData, TDItemProbabilityTable.metaData,
                TDFlopTable.metaData, TDItemCommonTable.metaData, TDWinningTableTable.metaData,
                TDNameTable.metaData, TDAsdtTable.metaData,
            };
            // Load and lookup messages go to Console; the output is captured so that any [W] or
            // [E] in it fails the test.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                foreach (TDTableMetaData table in tables)
                {
                    table.Load();
                }
                TDSkinTable.InitSkinTable();
                CheckRows();
            }
            finally
            {
                // The finally restores the console even when CheckRows throws, so later tests
                // still write to it.
                Console.SetOut(console);
            }
            Assert.DoesNotContain("[W]", log.ToString());
            Assert.DoesNotContain("[E]", log.ToString());
        }

        /// <summary>
        /// Runs with the log captured: every lookup below warns when its row is missing.
        /// </summary>
        private static void CheckRows()
        {
            // Handler and button-updater classes are looked up by name in the game's assembly;
            // Assembly.GetType returns null for an unknown name and IsAssignableFrom(null) is
            // false, so a bad name fails the assertion.
            System.Reflection.Assembly game = typeof(GameplayMgr).Assembly;
            foreach (string key in new[] { "StarPrice", "PipeCount", "ToothCount", "RotateSpeed", "StoneProduction",
                "GearCount", "SuperMode", "DoublePriceMode", "Turntable" })
            {
                // Exactly one row per key among groups 1 and up, so each key names a single item.
                Assert.Single(Rows(r => r.key == key && r.group >= 1));
            }
            foreach (TDUpgradeItem row in TDUpgradeItemTable.dataList)
            {
                Assert.True(typeof(UpgradeHandler).IsAssignableFrom(game.GetType(row.handler)), row.handler);
                // Get's result is unused: only the warning it logs for a missing key matters,
                // caught in the captured output.
                TDLanguageTable.Get(row.title);
                if (!string.IsNullOrEmpty(row.unitDisplay))
                {
                    TDLanguageTable.Get(row.unitDisplay);
                }
                if (row.group >= 1)
                {
                    Assert.True(typeof(ButtonUpdater).IsAssignableFrom(game.GetType(row.buttonUpdater)), row.buttonUpdater);
                }
                if (row.group == 1)
                {
                    // Group 1 rows also need a tips text under "tips_" plus the key.
                    TDLanguageTable.Get("tips_" + row.key);
                }
                if (row.handler == typeof(ShopHandler).FullName)
                {
                    // Rows handled by ShopHandler must have a purchase row under the same key.
                    Assert.NotNull(TDPurchaseTable.GetData(row.key));
                }
            }
            // The first group 2 row must be handled by TurntableHandler.
            Assert.Equal(typeof(TurntableHandler).FullName, Rows(r => r.group == 2)[0].handler);
            foreach (string key in new[] { "UI_Extra_Money", "Main_Item_NeedReGame", "Common_No_Ad", "ui_time_ex",
                "ui_effect_ex", "ui_minutes", "ui_disabled", "ui_upgrade", "ui_label_freelevel", "Wheel_Free_Count",
                "Wheel_Next_Time", "Raffle_Show_Title_1", "Raffle_Show_Title_2", "Raffle_Show_Des_1", "Raffle_Show_Des_2",
                "Raffle_Show_Des_3", "Raffle_Result_Des_1", "Raffle_Result_Des_2", "Raffle_Tips_Des_3", "Raffle_Spin_1",
                "Raffle_Spin_2x", "Raffle_Spin_3x", "Raffle_Spin_4x", "Raffle_Spin_5x", "Raffle_Spin_10x",
                "Raffle_Spin_Des_1", "Raffle_Spin_Des", "UI_UNIT_STONEPRODUCTION" })
            {
                TDLanguageTable.Get(key);
            }

            // Skin groups 1 to 5; tasks 0 and 1 count upgrades and ads, so no item may feed them.
            for (int group = 1; group <= 5; group++)
            {
                // Each skin group from 1 to 5 must hold at least one skin.
                Assert.NotEmpty(TDSkinTable.GetCurrentSkin(group));
            }
            foreach (TDTask task in TDTaskTable.dataList)
            {
                TDLanguageTable.Get(task.title);
                // questGoal is a '/'-separated list of goals; int.Parse throws on any non-number
                // and each goal must be positive.
                Assert.All(task.questGoal.Split('/'), g => Assert.True(int.Parse(g) > 0));
            }
            Assert.NotNull(TDTaskTable.GetData(0));
            Assert.NotNull(TDTaskTable.GetData(1));
            // Find returns null only when no upgrade row's id is the target of task 0 or task 1.
            Assert.Null(TDUpgradeItemTable.dataList.Find(r => r.id == TDTaskTable.GetData(0).targetId || r.id == TDTaskTable.GetData(1).targetId));

            // The wheel reads ids 1..count and draws from weights summing to 100.
            int sum = 0;
            // Exactly ten wheel rows, read by id from 1, whose probabilities are weights out of
            // 100.
            Assert.Equal(10, TDItemProbabilityTable.count);
            for (int id = 1; id <= TDItemProbabilityTable.count; id++)
            {
                TDItemProbability item = TDItemProbabilityTable.GetData(id);
                sum += item.probability;
                // A row that pays gold must pay a positive multiple of 100: 500 passes, 150 fails.
                Assert.True(!item.addGold || (item.goldReward > 0 && item.goldReward % 100 == 0));
            }
            Assert.Equal(100, sum);

            // Flop: both card lists filled, and every roll lands on a row that can be drawn.
            Assert.NotEmpty(TDFlopTable.dictHack);
            Assert.NotEmpty(TDFlopTable.dictNormal);
            // Each roll from 0 to SumRate() - 1 maps through CalcReward to a row id, and that row
            // must have a positive rate and count and not be a hack card.
            for (int roll = 0; roll < TDFlopTable.SumRate(); roll++)
            {
                TDFlop flop = TDFlopTable.GetData(TDFlopTable.CalcReward(roll));
                Assert.True(flop.rate > 0 && !flop.isHack && flop.num > 0);
            }

            // Every list item is in an area and names a scratch row; each area has items.
            var areas = new HashSet<int>();
            foreach (TDItemScratch item in TDItemScratchTable.dataList)
            {
                // Areas run from 1 to AreaSumMax inclusive; the set-size check after the loop
                // makes sure each is used.
                Assert.InRange(item.area, 1, (int)ItemAreaType.AreaSumMax);
                areas.Add(item.area);
                TDScratch scratch = TDScratchTable.GetData(item.id_Scratch);
                // GetRandomOtherShow must give an image other than the target.
                Assert.NotEqual(scratch.img_Taget, scratch.GetRandomOtherShow());
            }
            Assert.Equal((int)ItemAreaType.AreaSumMax, areas.Count);

            Assert.NotNull(TDItemCommonTable.GetData((int)ItemCommonType.GoldPop));
            // Row 1 gives cash at a count of 0 and none at a count of 100.
            Assert.True(TDAsdtTable.GetData(1).GetCashByCount(0) > 0);
            Assert.Equal(0, TDAsdtTable.GetData(1).GetCashByCount(100));
            Assert.False(string.IsNullOrEmpty(TDWinningTableTable.GetRandomStrWin().win));
            // The last name row must yield a non-empty random name.
            Assert.False(string.IsNullOrEmpty(TDNameTable.GetRandomName(TDNameTable.dataList[TDNameTable.count - 1])));
            // -1 is the fallback; the config table must hold 40 for this key.
            Assert.Equal(40, TDRemoteConfigTable.QueryInt("free_ad_60percent", -1));
        }
    }
}
