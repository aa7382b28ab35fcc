/*
 * Plays the idle mining game through a GameFixture, which gives each test its own temporary data
 * folder, reset singletons and a first frame already run. Tests act by clicking buttons and
 * advancing simulated time, then check UI labels, button states and the save read through
 * game.info. Currency added straight to the save shows on screen only after a short Run, so most
 * tests add gold or diamonds, run a fraction of a second, and only then click. Restart pauses the
 * game, which saves, and starts again in the same folder, so later checks prove a value came back
 * from the save. The private helpers at the end find list cells by their title text, spin the
 * turntable and check its prize, and fake time spent away by shifting the saved leave time.
 */
using System;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The idle mining game's start, upgrades, shop, skills, turntable, tasks, home bonus and offline
    /// earnings: each played from the start by clicks, then the rules it rests on.
    /// </summary>
    public class IdleGameTests
    {
        /// <summary>
        /// Prefix for paths inside the turntable panel. GameFixture.Find splits a path at its first
        /// '/', so the text after "TurntablePanel/" goes to Transform.Find as a nested path; the
        /// trailing slash lets a child name be appended directly.
        /// </summary>
        private const string Wheel = "TurntablePanel/m_Upgradebutton/";

        // Start
        [Fact]
        public void StartOpensFirstScreensReloadsTheSaveAndLogsInAsGuest()
        {
            // adsReady defaults to false, so ADS_READY is unset and no rewarded ad is ready in
            // this test.
            using (var game = new GameFixture())
            {
                // The first frame opens the home, fake home, logo and sign-in panels together.
                Assert.NotNull(game.Panel(UIID.HomePanel));
                Assert.NotNull(game.Panel(UIID.FakeHomePanel));
                Assert.NotNull(game.Panel(UIID.LogoPanel));
                Assert.NotNull(game.Panel(UIID.SigninPanel));

                // Gold added to the save reaches the label only after a redraw, so 0.1 s runs
                // before the label is read.
                game.info.AddGoldCount(100);
                game.Run(0.1f);
                Assert.Equal("100", game.Text("HomePanel/m_GoldLabel"));
                // Level 1 costs 10. After the restart the label shows 100 - 10 = 90, the level is
                // 2 and the next price is 11, all read back from the save.
                Click(game, MiningCell(game, "StarPrice").actionButton);
                game.Restart();
                game.Run(0.1f);
                Assert.Equal("90", game.Text("HomePanel/m_GoldLabel"));
                Assert.Equal(2, Level(game, "StarPrice"));
                Assert.Equal("11", MiningCell(game, "StarPrice").priceLabel.text);

                // The guest sign-in opens the gaming panel within 1.5 s, and its back button
                // returns to the home panel after one frame.
                game.Click("SigninPanel/m_BtnGuest");
                game.Run(1.5f);
                Assert.NotNull(game.Panel(UIID.GamingPanel));
                game.Click("GamingPanel/m_BtnBack");
                Assert.Null(game.Panel(UIID.GamingPanel));
                Assert.NotNull(game.Panel(UIID.HomePanel));
            }
        }

        // Upgrading a home-list item
        [Fact]
        public void UpgradePaysLevelsRedrawsAndOffersFreeLevels()
        {
            // Ads are ready here, which the free-ad offer and the diamond-free level-up both need.
            using (var game = new GameFixture(adsReady: true))
            {
                // 61 s takes the game past its first minute.
                // FreeAdOfferNeedsAReadyAdAndNotTheFirstMinute shows the free-ad offer never
                // appears before then.
                game.Run(61);
                // The cell is fetched once and used throughout; its labels redraw in place after
                // each click.
                UpgradeButton star = MiningCell(game, "StarPrice");
                Assert.Equal("10", star.priceLabel.text);
                Assert.Equal("1 gold/star", star.valueUnitLabel.text);

                // 21 gold pays for exactly two upgrades: 21 - 10 = 11, then 11 - 11 = 0, which
                // leaves level 3 with a price of 13.
                game.info.AddGoldCount(21);
                game.Run(0.1f);
                Click(game, star.actionButton);
                Assert.Equal("11", game.Text("HomePanel/m_GoldLabel"));
                Assert.Equal(2, Level(game, "StarPrice"));
                Assert.Equal("11", star.priceLabel.text);
                Assert.Equal("2 gold/star", star.valueUnitLabel.text);
                Click(game, star.actionButton);
                Assert.Equal("0", game.Text("HomePanel/m_GoldLabel"));
                Assert.Equal("13", star.priceLabel.text);

                // Unaffordable: a click changes nothing; after two upgrades in a row, the free-ad offer.
                Assert.False(star.actionButton.enabled);
                // A disabled Button ignores OnPointerClick, so the level stays 3. The free-ad
                // button replaces the action button because two upgrades came in a row.
                Click(game, star.actionButton);
                Assert.Equal(3, Level(game, "StarPrice"));
                Assert.True(star.adFreeButton.gameObject.activeSelf);
                Assert.False(star.actionButton.gameObject.activeSelf);
                // The ad level raises the star value from 3 to 4 gold per star and spends no gold.
                Click(game, star.adFreeButton);
                Assert.Equal("4 gold/star", star.valueUnitLabel.text);
                Assert.Equal("0", game.Text("HomePanel/m_GoldLabel"));

                // A minute has passed: the next upgrade of an item with id 3 to 12 offers 3 levels.
                UpgradeButton teeth = MiningCell(game, "ToothCount");
                // 30 gold covers the first ToothCount upgrade. That click then opens the free
                // level-up panel offering three levels.
                game.info.AddGoldCount(30);
                game.Run(0.1f);
                Click(game, teeth.actionButton);
                Assert.Equal("Free level up x3!", game.Text("FreeLevelUpPanel/m_TitleLabel"));
                // The ad path is taken, and the 1 s run gives the panel time to close. The level
                // ends at 1 + 1 paid + 3 free = 5.
                game.Click("FreeLevelUpPanel/m_LevelUpButton");
                game.Run(1);
                Assert.Null(game.Panel(UIID.FreeLevelUpPanel));
                Assert.Equal(5, Level(game, "ToothCount"));
                Assert.Equal("8 teeth", teeth.valueUnitLabel.text);
            }
        }

        /// <summary>
        /// Each case lacks one condition. With no ad ready, even 61 s is not enough; with an ad
        /// ready, 30 s is still inside the first minute. Either way, two upgrades in a row leave
        /// the normal action button showing.
        /// </summary>
        [Theory]
        [InlineData(false, 61)]
        [InlineData(true, 30)]
        public void FreeAdOfferNeedsAReadyAdAndNotTheFirstMinute(bool adsReady, float wait)
        {
            using (var game = new GameFixture(adsReady))
            {
                game.Run(wait);
                UpgradeButton star = MiningCell(game, "StarPrice");
                game.info.AddGoldCount(21);
                game.Run(0.1f);
                Click(game, star.actionButton);
                Click(game, star.actionButton);
                Assert.False(star.adFreeButton.gameObject.activeSelf);
                Assert.True(star.actionButton.gameObject.activeSelf);
            }
        }

        [Fact]
        public void UpgradeFormulasAndMaxLevel()
        {
            // No ads are needed. The item levels and max-level checks here use gold or direct
            // handler calls.
            using (var game = new GameFixture())
            {
                // Exponential float effect: 2 * 0.97^level seconds between stones.
                UpgradeButton stones = MiningCell(game, "StoneProduction");
                // Level 1 shows 2 * 0.97 = 1.94 s. After one upgrade, 2 * 0.97^2 = 1.8818 shows as
                // 1.88 s, and the price goes from 20 to 23.
                Assert.Equal("1.94 s", stones.valueUnitLabel.text);
                game.info.AddGoldCount(20);
                game.Run(0.1f);
                Click(game, stones.actionButton);
                Assert.Equal("1.88 s", stones.valueUnitLabel.text);
                Assert.Equal("23", stones.priceLabel.text);

                // At its max level (20) an item shows "Max" and takes no gold.
                UpgradeButton teeth = MiningCell(game, "ToothCount");
                // DoFreeLevelUp(19) takes ToothCount from level 1 to its maximum of 20 without
                // spending gold.
                game.info.GetHandlerByKey("ToothCount").DoFreeLevelUp(19);
                game.info.AddGoldCount(1000000);
                game.Run(0.1f);
                Assert.Equal("Max", teeth.lockModelDesLabel.text);
                Assert.False(teeth.priceLabel.enabled);
                Assert.False(teeth.actionButton.enabled);
                // ProcessClickAction is called on the handler, skipping the disabled button, to
                // show the handler itself refuses to level past 20 or to take gold.
                game.info.GetHandlerByKey("ToothCount").ProcessClickAction();
                Assert.Equal(20, Level(game, "ToothCount"));
                Assert.Equal(1000000, game.info.GetGoldCount());

                // A destroyed cell no longer redraws on a player level-up.
                UnityEngine.Object.Destroy(teeth.gameObject);
                game.Run(0.02f);
                // Clearing the title makes any redraw visible: a redraw would put the localized
                // title back.
                teeth.titleLabel.text = "";
                TSingleton<EventSystem>.S.Send(EventID.OnPlayerLevelUp);
                Assert.Equal("", teeth.titleLabel.text);
            }
        }

        [Fact]
        public void FreeLevelUpPanelTakesTenDiamondsAndItsIntervalFollowsTheChoice()
        {
            using (var game = new GameFixture())
            {
                // The gameplay singleton holds the interval and the flag for the next free
                // level-up offer, which the second half reads and sets.
                GameplayMgr gameplay = TMonoSingleton<GameplayMgr>.S;
                UpgradeHandler teeth = game.info.GetHandlerByKey("ToothCount");
                // The panel is opened directly with the handler and three levels, skipping the
                // upgrade that would normally open it.
                UIMgr.S.OpenPanel(UIID.FreeLevelUpPanel, teeth, 3);

                // No ad, no diamonds: both offers leave the panel open and the item as it is.
                game.Click("FreeLevelUpPanel/m_LevelUpButton");
                game.Click("FreeLevelUpPanel/m_DiamondButton");
                Assert.Equal(1, Level(game, "ToothCount"));
                // Ten diamonds is exactly the price, so the purchase leaves 0 and raises the level
                // from 1 to 4. The 1 s run lets the panel close.
                game.info.AddDiamondCount(10);
                game.Click("FreeLevelUpPanel/m_DiamondButton");
                game.Run(1);
                Assert.Null(game.Panel(UIID.FreeLevelUpPanel));
                Assert.Equal(4, Level(game, "ToothCount"));
                Assert.Equal(0, game.info.GetDiamondCount());

                // Taking an offer shortens the interval by 15 (the next comes at 45 s), closing one
                // lengthens it by 15, to 120 at most.
                game.Run(42);
                Assert.False(gameplay.isTimeForFreeLevelUp);
                game.Run(3);
                Assert.True(gameplay.isTimeForFreeLevelUp);
                // Closing adds 15 to the interval, and 110 + 15 = 125 is capped at 120. Closing
                // also grants no levels, so ToothCount stays at 4.
                gameplay.freeLevelUpTime = 110;
                UIMgr.S.OpenPanel(UIID.FreeLevelUpPanel, teeth, 3);
                game.Click("FreeLevelUpPanel/m_CloseButton");
                Assert.Equal(120, gameplay.freeLevelUpTime);
                Assert.False(gameplay.isTimeForFreeLevelUp);
                Assert.Equal(4, Level(game, "ToothCount"));
            }
        }

        // Shop list
        [Fact]
        public void ShopTakesDiamondsAndLeavesMoneyItemsUnpaid()
        {
            using (var game = new GameFixture())
            {
                // The shop rows are taken by index in the list's order: the income booster, the
                // gold pack, then the diamond pack paid with money.
                Transform content = game.Find("HomePanel/m_ShopListView/Content");
                ShopButton booster = content.GetChild(0).GetComponent<ShopButton>();
                ShopButton pack = content.GetChild(1).GetComponent<ShopButton>();
                ShopButton diamonds = content.GetChild(2).GetComponent<ShopButton>();
                Assert.Equal("Income 100%", booster.titleText.text);
                Assert.Equal("10", booster.priceText.text);
                Assert.Equal("Gold x100.0K", pack.titleText.text);
                Assert.Equal("1.99", diamonds.priceText.text);
                // With no diamonds, the pack's diamond button starts disabled.
                Assert.False(pack.diamondPurchaseButton.enabled);

                // 30 diamonds pays for the pack (30 - 20 = 10) and then the booster (10 - 10 = 0).
                // The booster doubles starPrice to 2 and disables itself because no diamonds
                // remain.
                game.info.AddDiamondCount(30);
                game.Run(0.1f);
                Click(game, pack.diamondPurchaseButton);
                Assert.Equal("10", game.Text("HomePanel/m_DiamondLabel"));
                Assert.Equal("100.0K", game.Text("HomePanel/m_GoldLabel"));
                Click(game, booster.diamondPurchaseButton);
                Assert.Equal("0", game.Text("HomePanel/m_DiamondLabel"));
                Assert.Equal("Income 200%", booster.titleText.text);
                Assert.Equal(2f, TSingleton<SimulationValueControl>.S.starPrice.value);
                Assert.False(booster.diamondPurchaseButton.enabled);

                // The billing stand-in never pays; a success sent here reaches ShopModule, whose
                // row names no service (ServiceKey empty), so nothing changes either.
                Click(game, diamonds.moneyPurchaseButton);
                TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, TDPurchaseTable.GetData("DiamondPack"));
                game.Run(0.1f);
                Assert.Equal("0", game.Text("HomePanel/m_DiamondLabel"));
                Assert.Equal("100.0K", game.Text("HomePanel/m_GoldLabel"));

                // The booster is kept: a new start pays stars with it.
                game.Restart();
                Assert.Equal(2f, TSingleton<SimulationValueControl>.S.starPrice.value);
                // The restart rebuilds the shop list, so the booster row is looked up again rather
                // than reused.
                booster = game.Find("HomePanel/m_ShopListView/Content").GetChild(0).GetComponent<ShopButton>();
                Assert.Equal("Income 200%", booster.titleText.text);

                // A purchase that leaves enough diamonds for another redraws at the new level.
                game.info.AddDiamondCount(20);
                game.Run(0.1f);
                Click(game, booster.diamondPurchaseButton);
                Assert.Equal("Income 300%", booster.titleText.text);
                Assert.Equal("10", game.Text("HomePanel/m_DiamondLabel"));

                // A row naming a ShopModule service runs it: RandomLevelUp raises a random item.
                var reader = new DataStreamReader(System.Text.Encoding.UTF8.GetBytes("ServiceKey\nRandomLevelUp\n"));
                var row = new TDPurchase();
                row.ReadRow(reader, reader.GetFieldIndex(TDPurchase.GetFieldHeadIndex()));
                // GetToatlLevel is read before and after. Only a rise is checked, because which
                // item the service raises is random.
                int levels = game.info.GetToatlLevel();
                for (int i = 0; i < 10; i++)
                {
                    TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, row);
                }
                Assert.True(game.info.GetToatlLevel() > levels);
            }
        }

        // Skills
        [Fact]
        public void SkillsBoostThroughAnAdCountDownAndEnd()
        {
            // Both skills are started by ads, so ads are ready from the start.
            using (var game = new GameFixture(adsReady: true))
            {
                SimulationValueControl values = TSingleton<SimulationValueControl>.S;
                UpgradeButton super = MiningCell(game, "SuperMode");
                UpgradeButton price = MiningCell(game, "DoublePriceMode");
                // Before activation, each skill shows its duration: 3 min for super mode and 10
                // min for double price.
                Assert.Equal("3 min", super.adSwitchState.text);
                Assert.Equal("10 min", price.adSwitchState.text);
                Assert.True(super.skillActionButton.enabled);

                // Super mode sets gearRotateSpeed to 2 and HammerSpeed to 1.5. After the click
                // frame the timer reads 2m 59s and the button is disabled while the skill runs.
                Click(game, super.skillActionButton);
                Assert.Equal(2f, values.gearRotateSpeed.value);
                Assert.Equal(1.5f, values.HammerSpeed.value);
                Assert.Equal("2m 59s", super.skillTimeLabel.text);
                Assert.Equal("Active", super.adSwitchState.text);
                Assert.False(super.skillActionButton.enabled);
                game.Run(1);
                Assert.Equal("2m 58s", super.skillTimeLabel.text);

                // Double price sets starPrice to 2 and starts its own 10-minute timer, independent
                // of super mode.
                Click(game, price.skillActionButton);
                Assert.Equal(2f, values.starPrice.value);
                Assert.Equal("9m 59s", price.skillTimeLabel.text);

                // After 180 s super mode has ended and both speeds are back to 1. The further 425
                // s brings double price past its 600 s (1 + 180 + 425 = 606 s since its click), so
                // starPrice returns to 1. Its level stays 1.
                game.Run(180);
                Assert.Equal(1f, values.gearRotateSpeed.value);
                Assert.Equal(1f, values.HammerSpeed.value);
                Assert.Equal("Extra time", super.skillTimeLabel.text);
                Assert.True(super.skillActionButton.enabled);
                game.Run(425);
                Assert.Equal(1f, values.starPrice.value);
                Assert.Equal("Effect boost", price.skillTimeLabel.text);
                Assert.Equal(1, Level(game, "DoublePriceMode"));
            }
        }

        [Fact]
        public void SkillWaitsForAnAdAndResumesAfterARestart()
        {
            using (var game = new GameFixture())
            {
                UpgradeButton super = MiningCell(game, "SuperMode");
                // Without a ready ad the skill button starts disabled. onClick.Invoke skips that
                // check, and the unchanged speed shows the skill still waits for an ad.
                Assert.False(super.skillActionButton.enabled);
                super.skillActionButton.onClick.Invoke();
                game.Run(0.1f);
                Assert.Equal(1f, TSingleton<SimulationValueControl>.S.gearRotateSpeed.value);
                Assert.Equal("Extra time", super.skillTimeLabel.text);

                // Making the ad ready enables the button at once, before any frame runs.
                TSingleton<AdsMgr>.S.GetAdInterface("Reward0").SetAdReady(true);
                Assert.True(super.skillActionButton.enabled);
                Click(game, super.skillActionButton);
                Assert.Equal(2f, TSingleton<SimulationValueControl>.S.gearRotateSpeed.value);

                // After the restart, super mode is still active and its timer carries on, a few
                // seconds below three minutes. The timer is read from a freshly fetched cell.
                game.Restart();
                Assert.Equal(2f, TSingleton<SimulationValueControl>.S.gearRotateSpeed.value);
                Assert.StartsWith("2m 5", MiningCell(game, "SuperMode").skillTimeLabel.text);
            }
        }

        // Turntable
        [Fact]
        public void TurntableFreeSpinStartsCooldownAndPaysTheDrawnPrize()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // Opening the turntable from home shows the free spin as available.
                game.Click("HomePanel/m_TurntableButton");
                Assert.Equal("free", game.Text(Wheel + "freeTurntableTimeLable"));

                // A free spin starts a two-hour countdown. 01:59:55 is 7195 s, read after the
                // roughly five seconds the click and the spin take. The free button is then
                // disabled and the ad button enabled.
                Spin(game, "freeTurntableButton");
                Assert.Equal("01:59:55", game.Text(Wheel + "freeTurntableTimeLable"));
                Assert.False(game.Get<Button>(Wheel + "freeTurntableButton").enabled);
                Assert.True(game.Get<Button>(Wheel + "AdTurntableButton").enabled);

                // An ad spin does not restart the countdown, which keeps running down to 01:59:50.
                Spin(game, "AdTurntableButton");
                Assert.Equal("01:59:50", game.Text(Wheel + "freeTurntableTimeLable"));

                // A second start while the wheel turns is ignored: one prize (gold counts an ad).
                int ads = game.info.m_AdCount, levels = game.info.GetToatlLevel();
                // Each click runs one frame, so the second click lands while the wheel is still
                // turning.
                game.Click(Wheel + "AdTurntableButton");
                game.Click(Wheel + "AdTurntableButton");
                game.Run(4.5f);
                Assert.Equal(1, game.info.m_AdCount - ads + game.info.GetToatlLevel() - levels);
            }
        }

        [Fact]
        public void TurntableGoldFollowsThePipeTierAndItsCooldownEnds()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // 8 pipes: the prize is 2 x (pipe price / 10) per 100 of the row's reward.
                game.info.GetHandlerByKey("PipeCount").DoFreeLevelUp(7);
                game.Click("HomePanel/m_TurntableButton");
                bool gold = false, skill = false;
                // Spins run until both a gold prize and a skill prize have been seen, up to 60
                // times. The first uses the free spin and the rest use the ad button, since the
                // free spin is then on cooldown. Spin checks each payout.
                for (int i = 0; i < 60 && !(gold && skill); i++)
                {
                    TDItemProbability row = Spin(game, i == 0 ? "freeTurntableButton" : "AdTurntableButton");
                    gold |= row.addGold;
                    skill |= !row.addGold;
                }
                Assert.True(gold && skill);

                // Running the full 7200 s of the cooldown makes the free spin available again.
                FrameDriver.Run(7200, 1f);
                Assert.Equal("free", game.Text(Wheel + "freeTurntableTimeLable"));
                Assert.True(game.Get<Button>(Wheel + "freeTurntableButton").enabled);
            }
        }

        // Tasks
        [Fact]
        public void TasksAdvanceWithUpgradesAndAdsAndPay()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // The daily upgrade task starts at 0 of 10. Turning the achievement toggle on
                // hides the daily list and shows the achievements.
                game.Click("HomePanel/m_TaskButton");
                Assert.Equal("0/10", Child<Text>(Task(game, "m_DailyListView", "Upgrade items 10 times"), "m_TaskProcessLabel").text);
                game.Get<Toggle>("TaskPanel/m_AchievementToggle").isOn = true;
                Assert.False(Shown(game, "TaskPanel/m_DailyListView"));
                Assert.True(Shown(game, "TaskPanel/m_AchievementListView"));
                // The close button's name is spelled as it is in the panel. The 1 s run lets the
                // panel close before home is used again.
                game.Click("TaskPanel/m_CloseButon");
                game.Run(1);

                // 9 upgrades and 3 skills watched through ads (each also an upgrade).
                game.info.AddGoldCount(300);
                game.Run(0.1f);
                for (int i = 0; i < 9; i++)
                {
                    Click(game, MiningCell(game, "StarPrice").actionButton);
                }
                // Each skill wait is 181 s, past the 3-minute run, so the skill has ended and its
                // button is enabled again for the next click.
                for (int i = 0; i < 3; i++)
                {
                    Click(game, MiningCell(game, "SuperMode").skillActionButton);
                    game.Run(181);
                }
                // Gold earned while the skills ran is captured here, so the claim below can be
                // checked exactly.
                long gold = game.info.GetGoldCount();

                game.Click("HomePanel/m_TaskButton");
                game.Run(0.1f);
                TaskItem upgrades = Task(game, "m_DailyListView", "Upgrade");
                // 9 upgrades + 3 skills = 12, and progress may go past the goal of 10. The reward
                // label shows 1.7K for the exact 1726 paid below.
                Assert.Equal("12/10", Child<Text>(upgrades, "m_TaskProcessLabel").text);
                Assert.Equal("3/3", Child<Text>(Task(game, "m_DailyListView", "Watch"), "m_TaskProcessLabel").text);
                Assert.Equal("1.7K", Child<Text>(upgrades, "m_TaskRewrdCount").text);

                // The rows go out of view and back: they still show the claims below.
                Transform rows = game.Find("TaskPanel/m_DailyListView/Content");
                // SendMessage calls OnBecameInvisible and then OnBecameVisible on each row, as
                // scrolling a row out of view and back would, with a frame after each pass.
                foreach (string message in new[] { "OnBecameInvisible", "OnBecameVisible" })
                {
                    for (int i = 0; i < rows.childCount; i++)
                    {
                        rows.GetChild(i).gameObject.SendMessage(message);
                    }
                    game.Run(0.1f);
                }
                Click(game, Child<Button>(upgrades, "m_CompleteButton"));
                // The claim adds exactly 1726 gold. The watch task then pays 5 diamonds, and the
                // upgrade row shows its check mark after a redraw.
                Assert.Equal(gold + 1726, game.info.GetGoldCount());
                game.Run(0.1f);
                Click(game, Child<Button>(Task(game, "m_DailyListView", "Watch"), "m_CompleteButton"));
                Assert.Equal(5, game.info.GetDiamondCount());
                game.Run(0.1f);
                Assert.True(Child<Transform>(Task(game, "m_DailyListView", "Upgrade"), "m_CheckMarkImage").gameObject.activeSelf);

                // The achievement pays, then moves on to its next goal.
                game.Get<Toggle>("TaskPanel/m_AchievementToggle").isOn = true;
                game.Run(0.1f);
                // StarPrice is at level 10, meeting the first achievement goal. Claiming it adds 5
                // diamonds (5 + 5 = 10), and the row then shows its next goal of level 25, with
                // the claim button disabled at 10/25.
                TaskItem star = Task(game, "m_AchievementListView", "Raise Star Price");
                Assert.Equal("10/10", Child<Text>(star, "m_TaskProcessLabel").text);
                Click(game, Child<Button>(star, "m_CompleteButton"));
                game.Run(0.1f);
                Assert.Equal(10, game.info.GetDiamondCount());
                star = Task(game, "m_AchievementListView", "Raise Star Price to level 25");
                Assert.Equal("10/25", Child<Text>(star, "m_TaskProcessLabel").text);
                Assert.False(Child<Button>(star, "m_CompleteButton").enabled);
            }
        }

        [Fact]
        public void DailyTasksResetOnANewDayAndAchievementsKeepTheirProgress()
        {
            using (var game = new GameFixture())
            {
                // Task 0 is the daily upgrade task. Ten points meet its goal, and CompleteTask
                // moves it to FINISH.
                TaskInfo upgrades = game.info.GetTaskInfo(0);
                upgrades.AddProcess(10);
                upgrades.CompleteTask();
                Assert.Equal(TaskInfo.FINISH, upgrades.taskState);
                // Nine free levels take StarPrice to 10, and task 2 is completed. After the
                // restart the Star Price achievement is expected at 10/25, its next goal.
                game.info.GetHandlerByKey("StarPrice").DoFreeLevelUp(9);
                game.info.GetTaskInfo(2).CompleteTask();
                // DayOfYear % 365 + 1 always names a day other than today: day 100 gives 101, 365
                // gives 1 and 366 gives 2. SetDataDirty makes the save written by the restart's
                // pause include this change.
                upgrades.currentDay = DateTime.Now.DayOfYear % 365 + 1;
                upgrades.SetDataDirty();

                // On this start the stored day differs from today, so the daily task comes back at
                // 0/10 without a check mark, while the achievement keeps its progress.
                game.Restart();
                game.Click("HomePanel/m_TaskButton");
                game.Run(0.1f);
                TaskItem row = Task(game, "m_DailyListView", "Upgrade");
                Assert.Equal("0/10", Child<Text>(row, "m_TaskProcessLabel").text);
                Assert.False(Child<Transform>(row, "m_CheckMarkImage").gameObject.activeSelf);
                game.Get<Toggle>("TaskPanel/m_AchievementToggle").isOn = true;
                Assert.Equal("10/25", Child<Text>(Task(game, "m_AchievementListView", "Raise Star Price"), "m_TaskProcessLabel").text);
            }
        }

        // Home bonus
        [Fact]
        public void HomeBonusAppearsWithAnAdAndPaysTwiceItsValue()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // Two free levels put StarPrice at level 3 before the bonus value is read.
                game.info.GetHandlerByKey("StarPrice").DoFreeLevelUp(2);
                // The bonus is still hidden at 44 s and shown by 61 s. Clicking it pays twice the
                // shown value: 2 * 9100 = 18200, shown as 18.2K, and then hides it.
                game.Run(44);
                Assert.False(Shown(game, "HomePanel/m_BonusButton"));
                game.Run(17);
                Assert.True(Shown(game, "HomePanel/m_BonusButton"));
                Assert.Equal("$9,100", game.Text("HomePanel/m_GetCountLabel"));
                game.Click("HomePanel/m_BonusButton");
                Assert.Equal("18.2K", game.Text("HomePanel/m_GoldLabel"));
                Assert.False(Shown(game, "HomePanel/m_BonusButton"));
            }
        }

        [Fact]
        public void HomeBonusWaitsForAnAdAndHidesAfterItsShake()
        {
            using (var game = new GameFixture())
            {
                // With no ad ready, the bonus stays hidden even after 120 s.
                game.Run(120);
                Assert.False(Shown(game, "HomePanel/m_BonusButton"));
                TSingleton<AdsMgr>.S.GetAdInterface("Reward0").SetAdReady(true);
                // Once an ad is ready the bonus appears within 60 s, checked one second at a time,
                // and hides again 20.5 s after it appears.
                for (int i = 0; i < 60 && !Shown(game, "HomePanel/m_BonusButton"); i++)
                {
                    game.Run(1);
                }
                Assert.True(Shown(game, "HomePanel/m_BonusButton"));
                game.Run(20.5f);
                Assert.False(Shown(game, "HomePanel/m_BonusButton"));
            }
        }

        // Offline earnings
        [Fact]
        public void OfflineEarningsPayOnceOrMultipliedThroughAnAd()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // 120 s away is shown by the back panel within 2 s of resuming. The $ is trimmed
                // from the label before parsing, and the range allows 120 to 122.
                GoAway(game, 120);
                game.Run(2);
                long earned = long.Parse(game.Text("BackPanel/m_GetCountLabel").TrimStart('$'));
                Assert.InRange(earned, 120, 122);
                Assert.Equal("Extra money: " + earned, game.Text("BackPanel/m_MoreCountLabel"));
                // This sprite marks the ad option as available; the test without ads expects
                // ui-button-2.
                Assert.Equal("ui-button-1", game.Get<Image>("BackPanel/m_StateImage").sprite.name);
                // The normal claim pays exactly the shown amount into a save that held no gold.
                // The panel is gone within 10 s.
                game.Click("BackPanel/m_NomalGet");
                Assert.Equal(earned, game.info.GetGoldCount());
                game.Run(10);
                Assert.Null(game.Panel(UIID.BackPanel));

                GoAway(game, 300);
                game.Run(2);
                earned = long.Parse(game.Text("BackPanel/m_GetCountLabel").TrimStart('$'));
                long before = game.info.GetGoldCount();
                // The ad claim closes the panel at once and pays two or three times the shown
                // amount; either multiple is accepted.
                game.Click("BackPanel/m_DoubleGet");
                Assert.Null(game.Panel(UIID.BackPanel));
                long paid = game.info.GetGoldCount() - before;
                Assert.True(paid == 2 * earned || paid == 3 * earned, paid + " for " + earned);
            }
        }

        [Fact]
        public void OfflineEarningsNeedAMinuteAwayAndNoGamingPanel()
        {
            using (var game = new GameFixture())
            {
                // 59 s away is too short, and no back panel opens even 10 s after resuming.
                GoAway(game, 59);
                game.Run(10);
                Assert.Null(game.Panel(UIID.BackPanel));

                // With no ad ready the check waits about 5 s; the ad option then pays nothing.
                GoAway(game, 200);
                game.Run(5);
                Assert.Null(game.Panel(UIID.BackPanel));
                game.Run(2);
                Assert.Equal("ui-button-2", game.Get<Image>("BackPanel/m_StateImage").sprite.name);
                // With no ad, the ad claim neither closes the panel nor pays. The normal claim
                // then pays about the 200 s away.
                game.Click("BackPanel/m_DoubleGet");
                Assert.NotNull(game.Panel(UIID.BackPanel));
                Assert.Equal(0, game.info.GetGoldCount());
                game.Click("BackPanel/m_NomalGet");
                Assert.InRange(game.info.GetGoldCount(), 200, 202);

                // Quitting saves the leave time: a start right after pays nothing more.
                game.Restart();
                game.Run(10);
                Assert.Null(game.Panel(UIID.BackPanel));

                // With the gaming panel open after a guest sign-in, 200 s away opens no back
                // panel.
                game.Click("SigninPanel/m_BtnGuest");
                game.Run(1.5f);
                GoAway(game, 200);
                game.Run(10);
                Assert.Null(game.Panel(UIID.BackPanel));
            }
        }

        /// <summary>Pauses, moves the saved leave time back as if that long had passed, and resumes.</summary>
        private static void GoAway(GameFixture game, long seconds)
        {
            // The leave time is shifted after the pause, which is where it is saved, and before
            // the resume, which is where the time away is checked.
            FrameDriver.SendApplicationPause(true);
            game.info.SetLeaveTimeTrick(game.info.GetLeaveTimeTrick() - seconds);
            FrameDriver.SendApplicationPause(false);
        }

        /// <summary>Spins with the button given and checks that the prize paid is the wheel's stop row's.</summary>
        private static TDItemProbability Spin(GameFixture game, string button)
        {
            // Gold, pipe count and pipe price are read before the click, because a gold prize is
            // worked out from the pipe values at the time of the spin.
            Transform wheel = game.Find("TurntablePanel/Turntablelist/Turntable");
            long gold = game.info.GetGoldCount();
            int pipes = ((IntUpgradeHandler)game.info.GetHandlerByKey("PipeCount")).effectValue;
            long pipePrice = game.info.GetHandlerByKey("PipeCount").info.GetPrice();
            game.Click(Wheel + button);
            // The total level is read after the click frame and before the 4.5 s wait in which the
            // wheel stops and pays.
            int levels = game.info.GetToatlLevel();
            game.Run(4.5f);

            // The wheel turns whole rounds and stops at the angle of the row drawn (rows 36 degrees apart).
            int stop = (int)Math.Round(wheel.localEulerAngles.z) % 360;
            TDItemProbability row = TDItemProbabilityTable.GetData(stop / 36 + 1);
            Assert.Equal(stop, row.angle);
            if (row.addGold)
            {
                // Pipe count maps to a divisor: 1 to 3 use the count itself, 4 and 5 use 4, 6 and
                // 7 use 5, and 8 or more use (pipes - 7) * 5 + 5, so 8 gives 10 and 9 gives 15.
                // Both divisions in the expected gold are integer divisions and round down.
                int tier = pipes <= 3 ? pipes : pipes <= 5 ? 4 : pipes <= 7 ? 5 : (pipes - 7) * 5 + 5;
                Assert.Equal(gold + 2 * (pipePrice / tier) * (row.goldReward / 100), game.info.GetGoldCount());
                Assert.Equal(levels, game.info.GetToatlLevel());
            }
            else
            {
                // A skill prize pays no gold and adds exactly one level.
                Assert.Equal(gold, game.info.GetGoldCount());
                Assert.Equal(levels + 1, game.info.GetToatlLevel());
            }
            return row;
        }

        /// <summary>The task row whose title starts with the text given.</summary>
        private static TaskItem Task(GameFixture game, string list, string title)
        {
            // Titles are matched by prefix, so "Upgrade" finds "Upgrade items 10 times". The first
            // match in list order is returned, and an exception is thrown when none matches.
            Transform content = game.Find("TaskPanel/" + list + "/Content");
            for (int i = 0; i < content.childCount; i++)
            {
                if (content.GetChild(i).Find("m_TaskTitle").GetComponent<Text>().text.StartsWith(title))
                {
                    return content.GetChild(i).GetComponent<TaskItem>();
                }
            }
            throw new InvalidOperationException(title + " not in " + list);
        }

        private static T Child<T>(Component cell, string name) where T : Component
        {
            // The name is looked up under the cell's own transform and may be a nested path.
            return cell.transform.Find(name).GetComponent<T>();
        }

        private static bool Shown(GameFixture game, string path)
        {
            // activeSelf reflects only the object's own flag, not whether a parent is hidden.
            return game.Find(path).gameObject.activeSelf;
        }

        private static int Level(GameFixture game, string key)
        {
            // The level is read from the item's handler in the save, not from any label.
            return game.info.GetHandlerByKey(key).info.GetItemLevel();
        }

        /// <summary>The home mining list's cell of an item, found by its title.</summary>
        private static UpgradeButton MiningCell(GameFixture game, string key)
        {
            // Cells are matched on the localized title for the key, "ui_title_" plus the key. A
            // restart rebuilds the list, so a cell must be looked up again after one.
            Transform content = game.Find("HomePanel/m_MiningListView/Content");
            for (int i = 0; i < content.childCount; i++)
            {
                UpgradeButton cell = content.GetChild(i).GetComponent<UpgradeButton>();
                if (cell.titleLabel.text == TDLanguageTable.Get("ui_title_" + key))
                {
                    return cell;
                }
            }
            throw new InvalidOperationException(key + " not in the mining list");
        }

        /// <summary>Clicks a button held by a list cell, then lets one frame run.</summary>
        private static void Click(GameFixture game, Button button)
        {
            // OnPointerClick is called directly with a fresh PointerEventData, without any
            // raycast, so a disabled button still ignores it. The frame that follows lets handlers
            // redraw.
            button.OnPointerClick(new PointerEventData());
            game.Run(0.02f);
        }
    }
}
