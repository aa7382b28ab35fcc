/*
 * Exercises the services the game builds on: the Timer singleton, EventSystem, the tab-separated
 * table reader, saving, BigInteger arithmetic, number and time formatting, random ranges and
 * UIMgr's panels. Tests that need a running game use GameFixture, whose Run advances the simulated
 * clock so timers and panels can be stepped by seconds; the rest call static helpers directly.
 * Several timer and panel tests depend on the order in which callbacks run within one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The framework rules the game rests on: timers, events, tables, saves, numbers, panels.
    /// </summary>
    public class FrameworkTests
    {
        [Fact]
        public void TimerFiresOneIntervalAfterPostingAndCountsItsRepeats()
        {
            using (var game = new GameFixture())
            {
                Timer timer = TMonoSingleton<Timer>.S;
                var once = new List<int>();
                var three = new List<int>();
                var forever = new List<int>();
                // Post2Scale takes the callback, its interval in seconds and a repeat count (one
                // firing when omitted, -1 for no limit); the callback gets the firing number from
                // 1. Post2Really counts unscaled time.
                int onceID = timer.Post2Scale(n => once.Add(n), 1);
                int threeID = timer.Post2Scale(n => three.Add(n), 1, 3);
                int foreverID = timer.Post2Really(n => forever.Add(n), 1, -1);
                // IDs are positive and rise with each post.
                Assert.True(onceID > 0 && threeID > onceID && foreverID > threeID);

                // A timer fires one interval after posting: nothing at 0.9 s, once by 1.1 s.
                game.Run(0.9f);
                Assert.Empty(once);
                game.Run(0.2f);
                Assert.Equal(new[] { 1 }, once);

                // By 6.1 s the three-count timer has stopped at 3 and the unlimited one has fired
                // 6 times, once per elapsed second.
                game.Run(5);
                Assert.Equal(new[] { 1 }, once);
                Assert.Equal(new[] { 1, 2, 3 }, three);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, forever);

                timer.Cancel(foreverID);
                // onceID has already finished, so cancelling it changes nothing.
                timer.Cancel(onceID);
                game.Run(3);
                Assert.Equal(6, forever.Count);

                // 0, -1 and unknown ids touch nothing; a count of 0 never fires.
                var other = new List<int>();
                // Firings at 0.5 s and 1.0 s; the 0-count timer posted next never runs.
                timer.Post2Scale(n => other.Add(n), 0.5f, 2);
                timer.Post2Scale(n => other.Add(-1), 0.5f, 0);
                timer.Cancel(0);
                timer.Cancel(-1);
                timer.Cancel(int.MaxValue);
                game.Run(2);
                Assert.Equal(new[] { 1, 2 }, other);
            }
        }

        [Fact]
        public void TimerCallbacksMayCancelAndPost()
        {
            using (var game = new GameFixture())
            {
                Timer timer = TMonoSingleton<Timer>.S;
                int selfID = 0;
                int victimID = 0;
                int self = 0;
                int victim = 0;
                int posted = 0;
                // Repeats without limit until the callback cancels itself on its second firing,
                // after which self stays 2.
                selfID = timer.Post2Scale(n =>
                {
                    self = n;
                    if (n == 2)
                    {
                        timer.Cancel(selfID);
                    }
                }, 1, -1);
                // Due in the same frame as the killer below: cancelled before its turn, it never fires.
                timer.Post2Scale(n =>
                {
                    // Both this timer and the victim fall due at 0.5 s and this one, posted first,
                    // runs first; the timer it posts is due one second later, near 1.5 s.
                    timer.Cancel(victimID);
                    timer.Post2Scale(m => posted++, 1);
                }, 0.5f);
                victimID = timer.Post2Scale(n => victim++, 0.5f);

                // At 0.6 s the killer has run, but the timer it posted is not yet due.
                game.Run(0.6f);
                Assert.Equal(0, victim);
                Assert.Equal(0, posted);
                // By 1.8 s the posted timer has fired, and with a count of 1 it never fires again.
                game.Run(1.2f);
                Assert.Equal(1, posted);
                game.Run(5);
                Assert.Equal(2, self);
                Assert.Equal(0, victim);
                Assert.Equal(1, posted);
            }
        }

        [Fact]
        public void TimerScaledTimeStopsWithTimeScaleRealTimeGoesOn()
        {
            using (var game = new GameFixture())
            {
                Timer timer = TMonoSingleton<Timer>.S;
                int scaled = 0;
                int really = 0;
                timer.Post2Scale(n => scaled++, 1, -1);
                timer.Post2Really(n => really++, 1, -1);
                // With timeScale 0 scaled time stands still, while real time fires once per
                // second: 3 times in 3.5 s.
                Time.timeScale = 0;
                game.Run(3.5f);
                Assert.Equal(0, scaled);
                Assert.Equal(3, really);
                // At timeScale 2, 1.1 real seconds add 2.2 scaled seconds, two scaled firings;
                // real time reaches 4.6 s, one more real firing.
                Time.timeScale = 2;
                game.Run(1.1f);
                Assert.Equal(2, scaled);
                Assert.Equal(4, really);
            }
        }

        [Fact]
        public void EventsArriveByIntKeyOverASnapshotAndSurviveAThrowingHandler()
        {
            // A standalone EventSystem rather than the singleton, so no game handler is registered
            // on it.
            var events = new EventSystem();
            var got = new List<string>();
            EventSystem.OnEvent second = (key, args) => got.Add("second");
            EventSystem.OnEvent first = (key, args) =>
            {
                got.Add("first " + key + " " + args.Length);
                events.UnRegister(EventID.OnGoldCountUpdate, second);
            };
            EventSystem.OnEvent thrower = (key, args) => { throw new InvalidOperationException("test"); };
            EventSystem.OnEvent last = (key, args) => got.Add("last " + args[0]);

            Assert.True(events.Register(EventID.OnGoldCountUpdate, first));
            // Registering the same delegate twice is refused.
            Assert.False(events.Register(EventID.OnGoldCountUpdate, first));
            events.Register(EventID.OnGoldCountUpdate, thrower);
            events.Register(EventID.OnGoldCountUpdate, second);
            // The int key and the EventID key address the same handler list.
            events.Register((int)EventID.OnGoldCountUpdate, last);

            // The unregistered handler still runs in this send, which ran over a snapshot.
            events.Send(EventID.OnGoldCountUpdate, 7L);
            // first receives the key as an int and one argument; the thrower's exception does not
            // leave Send and does not stop last.
            Assert.Equal(new[] { "first " + (int)EventID.OnGoldCountUpdate + " 1", "second", "last 7" }, got);

            got.Clear();
            events.Send((int)EventID.OnGoldCountUpdate, "x");
            // The next send no longer reaches second, and a string argument passes through the
            // same way.
            Assert.Equal(new[] { "first " + (int)EventID.OnGoldCountUpdate + " 1", "last x" }, got);

            // Engine and SDK keys never reach a handler of a game EventID.
            got.Clear();
            events.Send(EngineEventID.OnApplicationPauseChange, true);
            events.Send(SDKEventID.OnPurchaseSuccess);
            Assert.Empty(got);
            // Every game EventID is numerically below EngineEventID.OnApplicationPauseChange, so
            // the two key ranges do not meet.
            Assert.True(Enum.GetValues(typeof(EventID)).Cast<EventID>().All(e => (int)e < (int)EngineEventID.OnApplicationPauseChange));
        }

        [Fact]
        public void TableRowsSkipUnknownColumnsAndShortRowsEndEarly()
        {
            // A byte-order mark, an unknown column, a header with a trailing space, a short row, a
            // blank line and a row of empty cells.
            string text = "\uFEFFId\tExtra\tColorArray\tGroup \r\n"
                + "1\tignored\tff0000| 00ff00\t7\r\n"
                + "2\tshort\r\n"
                + "\r\n"
                + "3\t\t\t\r\n";
            var reader = new DataStreamReader(Encoding.UTF8.GetBytes(text));
            // The blank line is not counted: three data rows.
            Assert.Equal(3, reader.GetRowCount());
            int[] fieldIndex = reader.GetFieldIndex(TDSkin.GetFieldHeadIndex());
            // Each header maps to its TDSkin field index, or -1 when unknown: Id to 0, ColorArray
            // to 9 and Group to 11, so the BOM and the trailing space do not spoil the match.
            Assert.Equal(new[] { 0, -1, 9, 11 }, fieldIndex);

            var rows = new List<TDSkin>();
            for (int i = 0; i < 3; i++)
            {
                var row = new TDSkin();
                row.ReadRow(reader, fieldIndex);
                // InitColorArray splits colorArray on '|' into colours; the space before 00ff00 is
                // tolerated.
                row.InitColorArray();
                rows.Add(row);
            }
            Assert.Equal(new[] { 1, 2, 3 }, rows.Select(r => r.id));
            Assert.Equal(new[] { 7, 0, 0 }, rows.Select(r => r.group));
            Assert.Equal(new Color(1, 0, 0, 1), rows[0].myColors[0]);
            Assert.Equal(new Color(0, 1, 0, 1), rows[0].myColors[1]);
            // A short row leaves the missing fields at their defaults: null strings, 0 ints and no
            // colour array.
            Assert.Null(rows[1].colorArray);
            Assert.Null(rows[1].myColors);
            // An empty cell reads as an empty string, not null.
            Assert.Equal("", rows[2].colorArray);
            // After the last row MoreFieldOnRow returns -1.
            Assert.Equal(-1, reader.MoreFieldOnRow());

            // The bool columns: "true"/"1" any case, else false.
            var bools = new DataStreamReader(Encoding.UTF8.GetBytes("B\nTRUE\n1\nfalse\n0\n\n"));
            bools.GetFieldIndex(new Dictionary<string, int> { { "B", 0 } });
            var read = new List<bool>();
            while (bools.MoreFieldOnRow() != -1)
            {
                read.Add(bools.ReadBool());
                // One column, so no further field follows each bool.
                Assert.Equal(-1, bools.MoreFieldOnRow());
            }
            Assert.Equal(new[] { true, true, false, false }, read);
        }

        [Fact]
        public void SkinTableLoadsFromItsFileWithColoursAndGroups()
        {
            using (var game = new GameFixture())
            {
                // The skin file has five rows.
                Assert.Equal(5, TDSkinTable.count);
                TDSkin skin = TDSkinTable.GetData(2);
                Assert.Equal(2, skin.group);
                // Three '|'-separated hex colours give three entries in myColors.
                Assert.Equal("fe982b|e55449|dbeee7", skin.colorArray);
                Assert.Equal(3, skin.myColors.Length);
                AssertColor(0xfe, 0x98, 0x2b, skin.myColors[0]);
                AssertColor(0xdb, 0xee, 0xe7, skin.myColors[2]);
                Assert.Equal(3, TDSkinTable.GetCurrentSkin(3)[0].id);
                // An unknown group or id gives null, not an exception.
                Assert.Null(TDSkinTable.GetCurrentSkin(99));
                Assert.Null(TDSkinTable.GetData(99));
            }
        }

        [Fact]
        public void CommonPaletteReadsRrggbbHexWithFullAlpha()
        {
            AssertColor(0xff, 0x80, 0x00, CommonPalette.StringToColor("ff8000"));
            AssertColor(0xc5, 0xff, 0xff, CommonPalette.StringToColor("C5FFFF"));
            // Only the low 24 bits count.
            AssertColor(0x12, 0x34, 0x56, CommonPalette.StringToColor("ff123456"));
            // Empty or null text gives an all-zero colour, alpha included, unlike the alpha of 1
            // on parsed colours.
            Assert.Equal(new Color(0, 0, 0, 0), CommonPalette.StringToColor(""));
            Assert.Equal(new Color(0, 0, 0, 0), CommonPalette.StringToColor(null));
        }

        [Fact]
        public void SavedGameInfoIsReadBackOnTheNextStart()
        {
            using (var game = new GameFixture())
            {
                // Expected values are taken before the changes, so the test does not depend on the
                // starting amounts.
                long gold = game.info.GetGoldCount() + 12345;
                int diamonds = game.info.GetDiamondCount() + 7;
                game.info.AddGoldCount(12345);
                game.info.AddDiamondCount(7);
                int level = game.info.GetHandlerByKey("StarPrice").info.GetItemLevel();
                game.info.GetHandlerByKey("StarPrice").info.AddItemLevel(2);

                // The pause of a quit saves at once.
                game.Restart();
                Assert.Equal(gold, game.info.GetGoldCount());
                Assert.Equal(diamonds, game.info.GetDiamondCount());
                Assert.Equal(level + 2, game.info.GetHandlerByKey("StarPrice").info.GetItemLevel());

                // Without a pause, the once-a-second auto-save keeps the change.
                game.info.AddGoldCount(5);
                // 1.5 s of running passes one auto-save; Start then reads the save again without a
                // quit.
                game.Run(1.5f);
                game.Start();
                Assert.Equal(gold + 5, game.info.GetGoldCount());
            }
        }

        [Fact]
        public void BigIntegerDoesTheFormulaArithmeticAndReadsFloatText()
        {
            BigInteger three = new BigInteger(3);
            // int operands convert implicitly on either side: 4 * 3 + 10 = 22.
            Assert.Equal("22", (4 * three + new BigInteger("10")).ToString());
            // A default BigInteger behaves as zero: 0 + 3 + 3 = 6.
            BigInteger sum = new BigInteger();
            sum += three;
            Assert.Equal("6", (sum + three).ToString());
            Assert.Equal("-12", (three * -4).ToString());
            // Division truncates toward zero: 15 / 2 = 7 and -7 / 2 = -3.
            Assert.Equal("7", ((three * 5) / 2).ToString());
            Assert.Equal("-3", (new BigInteger(-7) / 2).ToString());
            BigInteger big = new BigInteger(1000000000000000000L);
            // 10^18 squared is 10^36, beyond long.
            Assert.Equal("1" + new string('0', 36), (big * big).ToString());
            Assert.Equal("5000000000", ((BigInteger)5000000000L).ToString());

            // Text of a float reads as its integer part: 1e10 gives 10000000000 and 12.5 gives 12.
            Assert.Equal("10000000000", new BigInteger(1e10f.ToString()).ToString());
            Assert.Equal("12", new BigInteger(12.5f.ToString()).ToString());
            Assert.Equal(new BigInteger(-5), new BigInteger("-5"));

            // FormulaCaculator type 3 past the int range: ((9+1)^10 + 1) * 2.
            BigInteger[] args = { new BigInteger(2), new BigInteger(10), new BigInteger(1) };
            Assert.Equal("20000000002", FormulaCaculator.CalcFormulaVal(3, 9, args).ToString());
        }

        [Fact]
        public void NumbersShortenAndGroupAsTheLabelsShowThem()
        {
            Assert.Equal("999", BigIntToShortHelper.BigToShortString(999));
            // From 1000 up the value shows one decimal and a suffix, cut rather than rounded: 1299
            // gives 1.2K and 999999 gives 999.9K.
            Assert.Equal("1.0K", BigIntToShortHelper.BigToShortString(1000));
            Assert.Equal("1.2K", BigIntToShortHelper.BigToShortString(1299));
            Assert.Equal("999.9K", BigIntToShortHelper.BigToShortString(999999));
            Assert.Equal("1.0M", BigIntToShortHelper.BigToShortString(1000000));
            Assert.Equal("5.6M", BigIntToShortHelper.BigToShortString(5678900));
            Assert.Equal("2.0B", ((BigInteger)2000000000L).BigToShortString());
            // 10^15 carries the suffix aa.
            Assert.Equal("1.0aa", (new BigInteger(1000000000000000L)).BigToShortString());
            // The sign is kept in front of the shortened value.
            Assert.Equal("-1.5K", BigIntToShortHelper.BigToShortString(-1500));

            // Commas go every three digits of the integer part, after any minus sign, and the
            // decimal part is left as it is.
            Assert.Equal("0", BigIntHelper.Convert2CurrencyFormat("0"));
            Assert.Equal("100", BigIntHelper.Convert2CurrencyFormat("100", 3));
            Assert.Equal("1,000", BigIntHelper.Convert2CurrencyFormat("1000"));
            Assert.Equal("1,234,567", BigIntHelper.Convert2CurrencyFormat("1234567"));
            Assert.Equal("-100", BigIntHelper.Convert2CurrencyFormat("-100"));
            Assert.Equal("-123,456", BigIntHelper.Convert2CurrencyFormat("-123456"));
            Assert.Equal("1,234.5", BigIntHelper.Convert2CurrencyFormat("1234.5"));
            Assert.Equal("-1,234,567.25", BigIntHelper.Convert2CurrencyFormat("-1234567.25"));
        }

        [Fact]
        public void CountdownsFormatTheirUnits()
        {
            // The two largest units show, the second padded to two digits: 3905 s is 1 h 5 m 5 s,
            // shown as 1h 05m with the seconds dropped.
            Assert.Equal("45s", DateFormatHelper.FormatMaxUnitTimeOutTwo(45));
            Assert.Equal("2m 30s", DateFormatHelper.FormatMaxUnitTimeOutTwo(150));
            Assert.Equal("1h 05m", DateFormatHelper.FormatMaxUnitTimeOutTwo(3905));
            Assert.Equal("0s", DateFormatHelper.FormatMaxUnitTimeOutTwo(0));
            // The day form drops everything below its second unit: the 59 s do not show.
            Assert.Equal("3d 04h", DateFormatHelper.FormatMaxUnitDayOutTwo(3 * 86400 + 4 * 3600 + 59));
            Assert.Equal("23h 59m", DateFormatHelper.FormatMaxUnitDayOutTwo(86399));
            // FormatTime gives mm:ss and adds an hours field from one hour up: 7199 s is 01:59:59.
            Assert.Equal("00:00", DateFormatHelper.FormatTime(0));
            Assert.Equal("02:30", DateFormatHelper.FormatTime(150));
            Assert.Equal("01:59:59", DateFormatHelper.FormatTime(7199));
            Assert.Equal("02:00:00", DateFormatHelper.FormatRemainTime(7200L));
        }

        [Fact]
        public void RandomIntExcludesMaxFloatStaysInside()
        {
            var ints = new HashSet<int>();
            for (int i = 0; i < 300; i++)
            {
                // The int Range excludes its maximum: 2 or 3 from (2, 4), 0 from (0, 1), and 0
                // from the empty (0, 0).
                ints.Add(RandomHelper.Range(2, 4));
                Assert.Equal(0, RandomHelper.Range(0, 0));
                Assert.Equal(0, RandomHelper.Range(0, 1));
                float f = RandomHelper.Range(0.5f, 1f);
                // The float Range stays within 0.5 and 1, both bounds allowed by InRange.
                Assert.InRange(f, 0.5f, 1f);
            }
            // 300 draws are expected to hit both 2 and 3.
            Assert.Equal(new[] { 2, 3 }, ints.OrderBy(i => i));
        }

        [Fact]
        public void PanelsReopenInPlaceAndCloseWithTheirLastDependant()
        {
            using (var game = new GameFixture())
            {
                UIMgr ui = UIMgr.S;

                // An ID with no class opens nothing.
                ui.OpenPanel(UIID.RulePanel, RuleType.Scratch);
                Assert.Null(game.Panel(UIID.RulePanel));

                // Reopening calls OnPanelOpen again on the same instance: LogoPanel's new listener
                // replaces the old and its pending timer starts over.
                AbstractPanel logo = game.Panel(UIID.LogoPanel);
                int fired = 0;
                // The listener passed at open is called when LogoPanel's timer ends.
                ui.OpenPanel(UIID.LogoPanel, (Action)(() => fired += 1));
                game.Run(0.6f);
                ui.OpenPanel(UIID.LogoPanel, (Action)(() => fired += 10));
                game.Run(0.6f);
                // 1.2 s after the first open nothing has fired: the reopen at 0.6 s restarted the
                // delay and dropped the first listener.
                Assert.Equal(0, fired);
                game.Run(0.6f);
                // The replacing listener fires once, adding 10, between 0.6 and 1.2 s after the
                // reopen.
                Assert.Equal(10, fired);
                Assert.Same(logo, game.Panel(UIID.LogoPanel));

                // Two panels depend on BottomInfoPanel; it closes with the last of them.
                ui.OpenPanel(UIID.FreeTokensPanel);
                AbstractPanel bottom = game.Panel(UIID.BottomInfoPanel);
                Assert.NotNull(bottom);
                ui.OpenPanel(UIID.FlopGamePanel);
                // The second dependant shares the existing BottomInfoPanel instead of creating
                // another.
                Assert.Same(bottom, game.Panel(UIID.BottomInfoPanel));
                game.Run(1.5f);

                AbstractPanel freeTokens = game.Panel(UIID.FreeTokensPanel);
                game.Click("FreeTokensPanel/m_BtnBack");
                game.Run(0.5f);
                Assert.Null(game.Panel(UIID.FreeTokensPanel));
                // The held reference compares equal to null once the panel is destroyed, as Unity
                // objects do.
                Assert.True(freeTokens == null);
                Assert.Same(bottom, game.Panel(UIID.BottomInfoPanel));

                AbstractPanel flop = game.Panel(UIID.FlopGamePanel);
                // Closing by ID, then by the panel itself, then by ID again: the repeated closes
                // must not throw or disturb other panels.
                ui.ClosePanelAsUIID(UIID.FlopGamePanel);
                flop.CloseSelfPanel();
                ui.ClosePanelAsUIID(UIID.FlopGamePanel);
                game.Run(0.1f);
                Assert.Null(game.Panel(UIID.FlopGamePanel));
                // With its last dependant gone, BottomInfoPanel closes too, while HomePanel stays
                // open.
                Assert.Null(game.Panel(UIID.BottomInfoPanel));
                Assert.True(bottom == null);
                Assert.NotNull(game.Panel(UIID.HomePanel));
            }
        }

        private static void AssertColor(int r, int g, int b, Color color)
        {
            // Turns 0-255 channel values into Color's 0-1 floats with alpha 1, e.g. 0x80 becomes
            // 128/255.
            Assert.Equal(new Color(r / 255f, g / 255f, b / 255f, 1), color);
        }
    }
}
