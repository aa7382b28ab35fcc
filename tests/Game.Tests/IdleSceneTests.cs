/*
 * Integration tests that drive the idle mining game through a GameFixture by advancing simulated
 * seconds with Run, pressing controls with Click or Tap, and calling Restart to reload saved
 * state. Each test then checks UI label text, singleton values and the fixture's player info. The
 * private helpers reach scene objects under the SimulationMgr singleton, press list buttons, fake
 * the collision of a tooth with a stone and capture console output so that log lines can be
 * asserted. Every test builds its own fixture in a using block, so it is disposed when the test
 * ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The idle mining game's diamond packs, the gift offer, skins, sound, the
    /// mining scene, the tutorial and the panels nothing opens.
    /// </summary>
    public class IdleSceneTests
    {
        /// <summary>
        /// Resolves a path under the SimulationMgr singleton's transform and fails the test with
        /// that path in the message, rather than handing a null to the caller.
        /// </summary>
        private static Transform Scene(string path)
        {
            Transform found = TMonoSingleton<SimulationMgr>.S.transform.Find(path);
            Assert.True(found != null, path + " not found");
            return found;
        }

        private static Transform Stock
        {
            // The stock root is looked up again on every read instead of being cached, so each use
            // sees whatever object sits under the singleton at that moment, including after a
            // Restart.
            get { return Scene("PipeControl/m_StockRoot"); }
        }

        private static void Tap(Transform button)
        {
            // Sends a synthetic pointer click straight to the Button, then advances one 0.02 s
            // frame through FrameDriver before the caller checks any state.
            button.GetComponent<Button>().OnPointerClick(new PointerEventData());
            FrameDriver.Step(0.02f);
        }

        /// <summary>
        /// Taps the action button of the home list card of this upgrade item.
        /// </summary>
        private static void Upgrade(GameFixture game, string key)
        {
            // The child order of the home mining list is taken to match the order of group 1 in
            // the upgrade table. FindIndex gives -1 when no item has the key.
            int index = TDUpgradeItemTable.GetUpgradeItemByGroup(1).FindIndex(d => d.key == key);
            Tap(game.Find("HomePanel/m_MiningListView/Content").GetChild(index).Find("actionButton"));
        }

        /// <summary>
        /// One tooth hit on the stone, as the physics engine reports it.
        /// </summary>
        private static void Hit(Transform stone)
        {
            // Reuses the stone's own collider if it has one, so the Collision2D refers to the
            // stone being hit.
            Collider2D collider = stone.GetComponent<Collider2D>() ?? stone.gameObject.AddComponent<Collider2D>();
            // A fresh object carrying a Tooth is created for every hit, and the physics callback
            // is invoked by message, just as a real contact would invoke it.
            new GameObject("Tooth").AddComponent<Tooth>().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(collider));
        }

        private static Color StoneColor(Transform stone)
        {
            return stone.Find("m_SpriteRenderer").GetComponent<SpriteRenderer>().color;
        }

        private static string CaptureLog(Action action)
        {
            // The previous writer is kept so that it can be put back.
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so an assertion that throws inside the action does not
                // leave Console.Out redirected for later tests.
                Console.SetOut(old);
            }
            return log.ToString();
        }

        // Diamond packs
        [Fact]
        public void DiamondPackArrivesAndIsCollectedIntoDiamonds()
        {
            using (var game = new GameFixture())
            {
                // After 66 s exactly one pack is waiting, which the count label shows as "1".
                game.Run(66);
                Assert.Equal("1", game.Text("HomePanel/m_DiamondCount"));

                game.Click("HomePanel/m_DiamondPackButton");
                // One pack opens as "x1 +5". Collecting it adds 5 diamonds and sets the waiting
                // count back to 0.
                Assert.Equal("x1 +5", game.Text("DiamondBoxPanel/m_TxtDiamondCount"));
                game.Click("DiamondBoxPanel/m_BtnCollect");

                Assert.Null(game.Panel(UIID.DiamondBoxPanel));
                Assert.Equal("5", game.Text("HomePanel/m_DiamondLabel"));
                Assert.Equal("0", game.Text("HomePanel/m_DiamondCount"));

                // One pack timer still runs: packs stop at 3.
                game.Run(400);
                Assert.Equal(3, game.info.GetDiamondPack().Count);
            }
        }

        [Fact]
        public void DiamondPacksWaitTheirTimeStopAtThreeAndNeedOneToOpen()
        {
            using (var game = new GameFixture())
            {
                // At 1 s no pack exists yet, so the button opens nothing. At 44 s in total, the
                // pack list is still empty.
                game.Run(1);
                game.Click("HomePanel/m_DiamondPackButton");
                Assert.Null(game.Panel(UIID.DiamondBoxPanel));
                game.Run(43);
                Assert.Empty(game.info.GetDiamondPack());

                game.Run(400);
                Assert.Equal(3, game.info.GetDiamondPack().Count);
                // With three packs waiting, the count label shows a fixed text instead of a
                // number.
                Assert.Equal("满", game.Text("HomePanel/m_DiamondCount"));

                game.Click("HomePanel/m_DiamondPackButton");
                game.Click("DiamondBoxPanel/m_BtnClose");
                Assert.Null(game.Panel(UIID.DiamondBoxPanel));
                // Closing the box with X leaves the packs in place and adds no diamonds.
                Assert.Equal(0, game.info.GetDiamondCount());

                game.Click("HomePanel/m_DiamondPackButton");
                game.Click("DiamondBoxPanel/m_BtnCollect");
                // Collecting three packs pays 3 × 5 = 15 diamonds.
                Assert.Equal(15, game.info.GetDiamondCount());
                game.Run(66);
                Assert.Single(game.info.GetDiamondPack());

                // Collected while the third pack still flies in: packs still stop at 3.
                while (game.info.GetDiamondPack().Count < 3)
                {
                    // Steps in 0.1 s so that collection happens right when the third pack lands,
                    // not after a long run.
                    game.Run(0.1f);
                }
                game.Click("HomePanel/m_DiamondPackButton");
                game.Click("DiamondBoxPanel/m_BtnCollect");
                game.Run(400);
                Assert.Equal(3, game.info.GetDiamondPack().Count);
            }
        }

        // Gift offer
        [Fact]
        public void GiftOfferCountsDownAndItsAdDoublesIncomeForHalfAnHour()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                // The first offer has not appeared at 119 s. By 121 s it is open with a 10 s
                // countdown, and 3 s later the label reads 10 − 3 = 7.
                game.Run(119);
                Assert.Null(game.Panel(UIID.GiftPanel));
                game.Run(2);
                Assert.Equal("10", game.Text("GiftPanel/m_Timelabel"));
                game.Run(3);
                Assert.Equal("7", game.Text("GiftPanel/m_Timelabel"));

                game.Click("GiftPanel/m_UseButton");
                Assert.Null(game.Panel(UIID.GiftPanel));
                // The ad boost raises the star price value from 1 to 3.
                Assert.Equal(3f, TSingleton<SimulationValueControl>.S.starPrice.value);

                // The next offer comes 210 s after the close; X closes it.
                game.Run(209);
                Assert.Null(game.Panel(UIID.GiftPanel));
                game.Run(2);
                game.Click("GiftPanel/m_CloseButton");
                Assert.Null(game.Panel(UIID.GiftPanel));
                // The boost started at about 124 s. Runs of 209 + 2 + 1600 = 1811 s pass the 1800
                // s of half an hour, so the price is back to 1.
                game.Run(30 * 60 - 200);
                Assert.Equal(1f, TSingleton<SimulationValueControl>.S.starPrice.value);
            }
        }

        [Fact]
        public void GiftOfferWithoutAdGivesNothingAndDiamondsBuyTheBoost()
        {
            using (var game = new GameFixture())
            {
                game.Run(121);
                game.Click("GiftPanel/m_UseButton");
                // Without a ready ad, the use button leaves the panel open and the price
                // unchanged.
                Assert.NotNull(game.Panel(UIID.GiftPanel));
                Assert.Equal(1f, TSingleton<SimulationValueControl>.S.starPrice.value);

                string log = CaptureLog(() => game.Click("GiftPanel/m_DiamondUseButton"));
                // With 0 diamonds, the diamond button only writes this log line.
                Assert.Contains("钻石数量不足", log);
                game.info.AddDiamondCount(12);
                game.Click("GiftPanel/m_DiamondUseButton");
                // 12 − 2 shows that the boost costs 10 diamonds.
                Assert.Equal(2, game.info.GetDiamondCount());
                Assert.Null(game.Panel(UIID.GiftPanel));
                Assert.Equal(3f, TSingleton<SimulationValueControl>.S.starPrice.value);

                // An offer left to time out is used too: the next comes 210 s later.
                game.Run(211);
                game.Run(10);
                Assert.Null(game.Panel(UIID.GiftPanel));
                game.Run(208);
                Assert.Null(game.Panel(UIID.GiftPanel));
                game.Run(2);
                // 208 s and then 2 s more: the following offer opens only once 210 s have passed
                // since the timeout.
                Assert.NotNull(game.Panel(UIID.GiftPanel));
            }
        }

        // Skins
        [Fact]
        public void SwitchButtonAndThemeSwitchChangeTheStoneColours()
        {
            using (var game = new GameFixture())
            {
                game.Click("HomePanel/m_SwitchButton");
                // One press moves the skin from 1 to 2.
                Assert.Equal(2, game.info.GetCurrentSkinIndex());
                game.Run(3);
                // The last child of the stock is the newest stone, so it was made after the switch
                // and carries skin 2's colour.
                Transform stone = Stock.GetChild(Stock.childCount - 1);
                Assert.Equal(CommonPalette.StringToColor("dbeee7"), StoneColor(stone));

                // The ThemeSwitch is driven by its mouse-up message and advances the skin once
                // more, to 3. Skin slot 0 then belongs to group 3.
                new GameObject("ThemeSwitch").AddComponent<ThemeSwitch>().gameObject.SendMessage("OnMouseUp");
                Assert.Equal(3, game.info.GetCurrentSkinIndex());
                Assert.Equal(3, StoneControl.S.GetCurrentSkinByIndex(0).group);
                game.Run(2);
                stone = Stock.GetChild(Stock.childCount - 1);
                Assert.Equal(CommonPalette.StringToColor("fe982b"), StoneColor(stone));
            }
        }

        [Fact]
        public void SkinCyclesFromFiveBackToOneAndIsKept()
        {
            using (var game = new GameFixture())
            {
                // Four presses go from skin 1 to skin 5, the fifth wraps to 1 and the sixth leaves
                // 2.
                for (int i = 0; i < 4; i++)
                {
                    game.Click("HomePanel/m_SwitchButton");
                }
                Assert.Equal(5, game.info.GetCurrentSkinIndex());
                game.Click("HomePanel/m_SwitchButton");
                Assert.Equal(1, game.info.GetCurrentSkinIndex());
                game.Click("HomePanel/m_SwitchButton");

                // After Restart the index and the group in slot 0 are still 2, so the skin choice
                // is saved.
                game.Restart();
                Assert.Equal(2, game.info.GetCurrentSkinIndex());
                Assert.Equal(2, StoneControl.S.GetCurrentSkinByIndex(0).group);

                // Skin 1's three stone pools each hold their own stone.
                for (int i = 1; i <= 3; i++)
                {
                    // Each pool name yields a clone named after that same prefab.
                    Assert.Equal("Stone" + i + "(Clone)", TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Stone" + i).name);
                }
            }
        }

        // Sound
        [Fact]
        public void HomeToggleAndSettingsSwitchTurnMusicAndSoundOnAndOff()
        {
            using (var game = new GameFixture())
            {
                AudioMgr audio = TMonoSingleton<AudioMgr>.S;
                // At start the home toggle is on while music is disabled, so on here means muted.
                Assert.True(game.Get<Toggle>("HomePanel/m_MusicSwitch").isOn);
                Assert.False(audio.isMusicEnable);

                // One click on the home toggle enables both music and sound.
                game.Get<Toggle>("HomePanel/m_MusicSwitch").OnPointerClick(new PointerEventData());
                Assert.True(audio.isMusicEnable);
                Assert.True(audio.isSoundEnable);
                Assert.Equal(0, PlayerPrefs.GetInt("SoundEnable", 1));

                UIMgr.S.OpenPanel(UIID.LeftPanel);
                game.Click("LeftPanel/Settings");
                // The settings panel shows the music image while music plays. Each button turns
                // its channel off and hides that channel's image.
                Assert.True(game.Find("GameSettingPanel/m_ImgBGM").gameObject.activeSelf);
                game.Click("GameSettingPanel/m_BtnMusicLeftUp");
                Assert.False(audio.isMusicEnable);
                Assert.False(game.Find("GameSettingPanel/m_ImgBGM").gameObject.activeSelf);
                game.Click("GameSettingPanel/m_BtnSoundLeftUp");
                Assert.False(audio.isSoundEnable);
                Assert.False(game.Find("GameSettingPanel/m_ImgSound").gameObject.activeSelf);
                // This button closes the settings panel.
                game.Click("GameSettingPanel/m_BtnLeftUp");
                Assert.Null(game.Panel(UIID.GameSettingPanel));
            }
        }

        [Fact]
        public void HomeMuteIsKeptAcrossStarts()
        {
            using (var game = new GameFixture())
            {
                // Setting isOn directly, without a click, is enough to have the state saved for
                // the next start.
                game.Get<Toggle>("HomePanel/m_MusicSwitch").isOn = false;
                game.Restart();
                Assert.False(game.Get<Toggle>("HomePanel/m_MusicSwitch").isOn);
                Assert.True(TMonoSingleton<AudioMgr>.S.isMusicEnable);

                game.Get<Toggle>("HomePanel/m_MusicSwitch").isOn = true;
                game.Restart();
                // A saved on state makes the next start come up with music and sound both off.
                Assert.False(TMonoSingleton<AudioMgr>.S.isMusicEnable);
                Assert.False(TMonoSingleton<AudioMgr>.S.isSoundEnable);
            }
        }

        // The mining scene
        [Fact]
        public void PipesFillTheStockGearsFollowUpgradesAndBrokenStonesPayGold()
        {
            using (var game = new GameFixture())
            {
                Transform bg = TMonoSingleton<BackgroundMgr>.S.transform;
                // The stock starts with one stone, has 3 at 4 s and reaches the cap of 10 at 44 s.
                Assert.Equal(1, Stock.childCount);
                game.Run(4);
                Assert.Equal(3, Stock.childCount);
                // At 4 s renderer 0 already shows bg-3. After the changes at 10, 20, 30 and 40 s,
                // renderer 0 shows bg-1 and renderer 1 shows bg-3.
                Assert.Equal("bg-3", bg.Find("m_SpriteRendererArray0").GetComponent<SpriteRenderer>().sprite.name);
                game.Run(40);
                Assert.Equal(10, Stock.childCount);
                // Changes at 10, 20, 30 and 40 s, the two renderers taking turns.
                Assert.Equal("bg-1", bg.Find("m_SpriteRendererArray0").GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal("bg-3", bg.Find("m_SpriteRendererArray1").GetComponent<SpriteRenderer>().sprite.name);

                Transform stone = Stock.GetChild(0);
                Hit(stone);
                Hit(stone);
                // Two hits pay nothing.
                Assert.Equal(0, game.info.GetGoldCount());
                Hit(stone);
                Assert.Equal(9, Stock.childCount);
                // The third hit removes the stone, taking the stock from 10 to 9, and pays 1 gold.
                Assert.Equal(1, game.info.GetGoldCount());
                // The gold label only shows the new amount after a frame has run.
                game.Run(0.1f);
                Assert.Equal("1", game.Text("HomePanel/m_GoldLabel"));

                Gear gear = Scene("GearControl/m_GearArray0").GetComponent<Gear>();
                // Gear 0 starts at speed 35 with 4 teeth, and the third gear is inactive.
                Assert.Equal(35f, gear.rotateSpeed);
                Assert.Equal(4, gear.toothCount);
                Assert.False(Scene("GearControl/m_GearArray2").gameObject.activeSelf);
                game.info.AddGoldCount(10000);
                // A short step after each gold grant, before the list buttons are tapped.
                game.Run(0.1f);
                Upgrade(game, "RotateSpeed");
                Upgrade(game, "ToothCount");
                Upgrade(game, "GearCount");
                // One upgrade of each kind gives speed 35 → 40, teeth 4 → 5, and activates a third
                // gear, which adds a third entry to the gear list.
                Assert.Equal(40f, gear.rotateSpeed);
                Assert.Equal(5, gear.toothCount);
                Assert.True(Scene("GearControl/m_GearArray2").gameObject.activeSelf);
                Assert.Equal(3, game.info.GetGearInfoList().Count);
                // Background scale after three gears, compared to 3 decimal places.
                Assert.Equal(1.95f, bg.Find("m_SpriteRendererArray0").localScale.x, 3);
            }
        }

        [Fact]
        public void ProductionPausesAtTenStonesAPipeAndResumesAtFive()
        {
            using (var game = new GameFixture())
            {
                game.Run(30);
                // With one pipe, production stops at 10 stones.
                Assert.Equal(10, Stock.childCount);
                for (int i = 0; i < 4; i++)
                {
                    Transform stone = Stock.GetChild(0);
                    Hit(stone);
                    Hit(stone);
                    Hit(stone);
                }
                game.Run(5);
                // Breaking 4 stones leaves 6, and 5 more seconds add none, because 6 is above the
                // resume point.
                Assert.Equal(6, Stock.childCount);
                Transform last = Stock.GetChild(0);
                Hit(last);
                Hit(last);
                Hit(last);
                game.Run(2);
                // A fifth break leaves 5. Within 2 s production resumes and brings the stock to 6.
                Assert.Equal(6, Stock.childCount);

                game.info.AddGoldCount(1000);
                game.Run(0.1f);
                Upgrade(game, "PipeCount");
                game.Run(30);
                // With a second pipe the cap becomes 20, 10 per pipe.
                Assert.Equal(20, Stock.childCount);
            }
        }

        [Fact]
        public void StoneShowsItsHitsLeftAndItsStarPaysPriceTimesMultiplierTruncated()
        {
            using (var game = new GameFixture())
            {
                game.Run(2.5f);
                List<Color> colors = new List<Color>(TDSkinTable.GetCurrentSkin(1)[0].myColors);
                Transform stone = Stock.GetChild(0);
                // A fresh stone has 3 hits left and shows colours[2]. Each hit moves it down one
                // entry.
                Assert.Equal(colors[2], StoneColor(stone));
                Hit(stone);
                Assert.Equal(colors[1], StoneColor(stone));
                Hit(stone);
                Assert.Equal(colors[0], StoneColor(stone));

                // Adds 0.5 to the star price multiplier, which gives ×1.5.
                TSingleton<SimulationValueControl>.S.starPrice.AddMultipleValue(0.5f);
                Hit(stone);
                // Price 1 × 1.5 = 1.5, which is truncated to 1 gold.
                Assert.Equal(1, game.info.GetGoldCount());
                Hit(stone);
                // A hit on a stone that is already broken pays nothing more.
                Assert.Equal(1, game.info.GetGoldCount());

                game.info.AddGoldCount(9);
                game.Run(0.1f);
                Upgrade(game, "StarPrice");
                // 1 + 9 = 10 gold, and the StarPrice upgrade uses all of it.
                Assert.Equal(0, game.info.GetGoldCount());
                Transform next = Stock.GetChild(0);
                Hit(next);
                Hit(next);
                Hit(next);
                // The next stone pays 3 = 2 × 1.5, so the upgraded price is 2.
                Assert.Equal(3, game.info.GetGoldCount());
            }
        }

        // Tutorial
        [Fact]
        public void TutorialTakesThreeTapsAndIsNotShownAgain()
        {
            using (var game = new GameFixture())
            {
                // The tutorial runs on a fake home panel that starts with 1000 gold. The first tap
                // takes it to 850, and the labels then show the next price and a 4.4 s unit time.
                Assert.Equal("1000", game.Text("FakeHomePanel/m_GoldCount"));
                game.Click("FakeHomePanel/m_ActionButton");
                Assert.Equal("850", game.Text("FakeHomePanel/m_GoldCount"));
                Assert.Equal("250", game.Text("FakeHomePanel/m_PriceLabel"));
                Assert.Equal("4.4s", game.Text("FakeHomePanel/m_UnitLabel"));
                game.Click("FakeHomePanel/m_ActionButton");
                Assert.Equal("750", game.Text("FakeHomePanel/m_GoldCount"));
                Assert.Equal("3.8s", game.Text("FakeHomePanel/m_UnitLabel"));
                // The third tap closes the fake panel and clears isguide. After Restart the real
                // home panel opens, with no tutorial.
                game.Click("FakeHomePanel/m_ActionButton");

                Assert.Null(game.Panel(UIID.FakeHomePanel));
                Assert.False(TMonoSingleton<GameplayMgr>.S.isguide);
                game.Restart();
                Assert.NotNull(game.Panel(UIID.HomePanel));
                Assert.Null(game.Panel(UIID.FakeHomePanel));
            }
        }

        // Panels nothing opens, opened through UIMgr with the arguments their code reads
        [Fact]
        public void BonusPanelPaysDoubleThroughAnAdAndNothingOnClose()
        {
            using (var game = new GameFixture())
            {
                // Opened with "Home" as an argument, the panel offers $3,100.
                UIMgr.S.OpenPanel(UIID.BonusPanel, null, "Home");
                Assert.Equal("$3,100", game.Text("BonusPanel/m_GetCountLabel"));
                game.Click("BonusPanel/m_DoubleGet");
                // Without a ready ad, the double button neither closes the panel nor pays
                // anything.
                Assert.NotNull(game.Panel(UIID.BonusPanel));
                Assert.Equal(0, game.info.GetGoldCount());

                // Makes the reward slot report an ad as ready.
                TSingleton<AdsMgr>.S.GetAdInterface("Reward0").SetAdReady(true);
                string log = CaptureLog(() => game.Click("BonusPanel/m_DoubleGet"));
                Assert.Contains("BonusEarnHome", log);
                Assert.Null(game.Panel(UIID.BonusPanel));
                // The ad path pays 2 × 3100 = 6200 and counts one ad watched.
                Assert.Equal(6200, game.info.GetGoldCount());
                Assert.Equal(1, game.info.m_AdCount);

                // Reopened without arguments, X closes the panel and pays nothing.
                UIMgr.S.OpenPanel(UIID.BonusPanel);
                game.Click("BonusPanel/m_CloseButton");
                Assert.Null(game.Panel(UIID.BonusPanel));
                Assert.Equal(6200, game.info.GetGoldCount());
            }
        }

        [Fact]
        public void GearUpgradePanelListsAGearsItemsAndUpgradesThem()
        {
            using (var game = new GameFixture())
            {
                GearInfo gear = game.info.GetGearInfoList()[1];
                UIMgr.S.OpenPanel(UIID.GearUpgradePanel, gear);
                // The gear at list index 1 is shown as "No. 2". Its item rows 0 to 5 run from Body
                // to Spring.
                Assert.Equal("No. 2", game.Text("GearUpgradePanel/m_NameLabel"));
                Assert.Equal("Body", game.Text("GearUpgradePanel/m_ItemList0/m_NameLabel"));
                Assert.Equal("Spring", game.Text("GearUpgradePanel/m_ItemList5/m_NameLabel"));
                Assert.Equal("1 Lv", game.Text("GearUpgradePanel/m_ItemList0/m_ShowValueLabel"));

                game.info.AddGoldCount(1000);
                game.Run(0.1f);
                game.Click("GearUpgradePanel/m_ItemList0/m_ActionButton");
                // The first item costs 100 (1000 → 900) and rises to level 2. Its next price is
                // 115.
                Assert.Equal(900, game.info.GetGoldCount());
                Assert.Equal(2, gear.GetUpgradeInfoList()[0].GetItemLevel());
                Assert.Equal("2 Lv", game.Text("GearUpgradePanel/m_ItemList0/m_ShowValueLabel"));
                Assert.Equal("115", game.Text("GearUpgradePanel/m_ItemList0/m_PriceLabel"));

                // The cancel event alone closes the panel.
                TSingleton<EventSystem>.S.Send(EventID.OnCancleGearUpgrade);
                Assert.Null(game.Panel(UIID.GearUpgradePanel));
            }
        }

        [Fact]
        public void GuidePanelsShowTheirWordsHandAndClip()
        {
            using (var game = new GameFixture())
            {
                // The arguments are the title key, the words key, the frame position as "x|y", and
                // false, which hides the mask button.
                UIMgr.S.OpenPanel(UIID.GuideWordsPanel, null, "ui_title_SuperMode", "ui_title_StarPrice", "120|-40", false);
                Assert.Equal("Super Mode", game.Text("GuideWordsPanel/m_TxtTitle"));
                Assert.Equal("Star Price", game.Text("GuideWordsPanel/m_TxtWords"));
                Assert.False(game.Find("GuideWordsPanel/m_BtnMask").gameObject.activeSelf);
                game.Run(0.4f);
                // After 0.4 s the frame has moved to the parsed position (120, −40).
                Assert.Equal(new Vector3(120, -40, 0), game.Find("GuideWordsPanel/m_TrsWordsFrame").localPosition);

                Transform target = game.Find("HomePanel/m_TaskButton");
                target.position = new Vector3(100, 200, 0);
                UIMgr.S.OpenPanel(UIID.GuideSpineHandPanel, target, new Vector3(0, 10, 0), new Vector3(0, 20, 0));
                Transform hand = game.Find("GuideSpineHandPanel/m_Hand");
                // The hand starts at the target plus the first offset, 200 + 10 = 210, and after
                // 0.5 s reaches the second offset, 200 + 20 = 220, checked to 0 decimals.
                Assert.Equal(new Vector3(100, 210, 0), hand.position);
                game.Run(0.5f);
                Assert.Equal(220f, hand.position.y, 0);

                // The clip panel is given a target, 50f and a zero vector, and only its opening is
                // checked.
                UIMgr.S.OpenPanel(UIID.UIClipPanel, target, 50f, Vector3.zero);
                Assert.NotNull(game.Panel(UIID.UIClipPanel));
            }
        }

        [Fact]
        public void LoadingPanelFadesInForItsTimeAndClosesAfterFadingOut()
        {
            using (var game = new GameFixture())
            {
                // The 2 s argument is the fade-in time. Alpha goes from 0 to a middle value at 1 s
                // and is full at 2.1 s.
                UIMgr.S.OpenPanel(UIID.LoadingPanel, 2f);
                Image mask = game.Get<Image>("LoadingPanel/m_ImgMask");
                Assert.Equal(0f, mask.color.a);
                game.Run(1);
                Assert.InRange(mask.color.a, 0.1f, 0.9f);
                game.Run(1.1f);
                Assert.Equal(1f, mask.color.a);

                // CloseSelf fades out over 0.5 s, so alpha is 0 at 0.6 s, and the panel is gone by
                // 0.9 s.
                game.Panel<LoadingPanel>(UIID.LoadingPanel).CloseSelf(0.5f);
                game.Run(0.6f);
                Assert.Equal(0f, mask.color.a);
                game.Run(0.3f);
                Assert.Null(game.Panel(UIID.LoadingPanel));
            }
        }
    }
}
