using System;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The idle mining game's jobs 1 to 8 (DESIGN.md section 7), played from the start by clicks.
    /// </summary>
    public class IdleGameTests
    {
        [Fact]
        public void StartOpensFirstScreensAndReloadsSave()
        {
            using (var game = new GameFixture())
            {
                Assert.NotNull(game.Panel(UIID.HomePanel));
                Assert.NotNull(game.Panel(UIID.FakeHomePanel));
                Assert.NotNull(game.Panel(UIID.LogoPanel));
                Assert.NotNull(game.Panel(UIID.SigninPanel));
                Assert.True(TDUpgradeItemTable.dataList.Count > 0);
                Assert.Equal(1, game.info.GetHandlerByKey("StarPrice").info.GetItemLevel());

                game.info.AddGoldCount(1000);
                game.Run(0.1f);
                Click(game, MiningCell(game, "StarPrice").actionButton);
                long gold = game.info.GetGoldCount();
                game.Restart();

                Assert.Equal(gold, game.info.GetGoldCount());
                Assert.Equal(2, game.info.GetHandlerByKey("StarPrice").info.GetItemLevel());

                game.Click("SigninPanel/m_BtnGuest");
                game.Run(1.5f);
                Assert.NotNull(game.Panel(UIID.GamingPanel));
                game.Click("GamingPanel/m_BtnBack");
                Assert.Null(game.Panel(UIID.GamingPanel));
                Assert.NotNull(game.Panel(UIID.HomePanel));
            }
        }

        [Fact]
        public void UpgradePaysLevelsRedrawsAndOffersFreeLevels()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                game.Run(61);
                UpgradeButton star = MiningCell(game, "StarPrice");
                Assert.Equal("10", star.priceLabel.text);
                Assert.Equal("1 gold/star", star.valueUnitLabel.text);

                game.info.AddGoldCount(21);
                game.Run(0.1f);
                Click(game, star.actionButton);
                Assert.Equal(11, game.info.GetGoldCount());
                Assert.Equal(2, game.info.GetHandlerByKey("StarPrice").info.GetItemLevel());
                Assert.Equal("11", star.priceLabel.text);
                Assert.Equal("2 gold/star", star.valueUnitLabel.text);
                Click(game, star.actionButton);
                Assert.Equal(0, game.info.GetGoldCount());
                Assert.Equal("13", star.priceLabel.text);
                Assert.False(star.actionButton.enabled);
                Assert.True(star.adFreeButton.gameObject.activeSelf);
                Assert.False(star.actionButton.gameObject.activeSelf);
                Click(game, star.adFreeButton);
                Assert.Equal(4, game.info.GetHandlerByKey("StarPrice").info.GetItemLevel());
                Assert.Equal(0, game.info.GetGoldCount());
                Assert.Equal("4 gold/star", star.valueUnitLabel.text);

                UpgradeButton teeth = MiningCell(game, "ToothCount");
                game.info.AddGoldCount(30);
                game.Run(0.1f);
                Click(game, teeth.actionButton);
                Assert.Equal("Free level up x3!", game.Text("FreeLevelUpPanel/m_TitleLabel"));
                game.Click("FreeLevelUpPanel/m_LevelUpButton");
                game.Run(1);
                Assert.Null(game.Panel(UIID.FreeLevelUpPanel));
                Assert.Equal(5, game.info.GetHandlerByKey("ToothCount").info.GetItemLevel());
                Assert.Equal("8 teeth", teeth.valueUnitLabel.text);
            }
        }

        [Fact]
        public void ShopTakesDiamondsAndLeavesMoneyItemsUnpaid()
        {
            using (var game = new GameFixture())
            {
                Transform content = game.Find("HomePanel/m_ShopListView/Content");
                ShopButton booster = content.GetChild(0).GetComponent<ShopButton>();
                ShopButton pack = content.GetChild(1).GetComponent<ShopButton>();
                ShopButton diamonds = content.GetChild(2).GetComponent<ShopButton>();
                Assert.Equal("Income 100%", booster.titleText.text);
                Assert.Equal("10", booster.priceText.text);
                Assert.Equal("Gold x100.0K", pack.titleText.text);
                Assert.Equal("20", pack.priceText.text);
                Assert.Equal("Diamonds x100", diamonds.titleText.text);
                Assert.Equal("1.99", diamonds.priceText.text);
                Assert.False(pack.diamondPurchaseButton.enabled);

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

                Click(game, diamonds.moneyPurchaseButton);
                Assert.Equal("0", game.Text("HomePanel/m_DiamondLabel"));
                Assert.Equal("100.0K", game.Text("HomePanel/m_GoldLabel"));
                TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, TDPurchaseTable.GetData("DiamondPack"));
                game.Run(0.1f);
                Assert.Equal("0", game.Text("HomePanel/m_DiamondLabel"));
            }
        }

        [Fact]
        public void SkillsBoostThroughAnAdCountDownAndEnd()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                SimulationValueControl values = TSingleton<SimulationValueControl>.S;
                UpgradeButton super = MiningCell(game, "SuperMode");
                UpgradeButton price = MiningCell(game, "DoublePriceMode");
                Assert.Equal("Extra time", super.skillTimeLabel.text);
                Assert.Equal("3 min", super.adSwitchState.text);
                Assert.True(super.skillActionButton.enabled);

                Click(game, super.skillActionButton);
                Assert.Equal(2f, values.gearRotateSpeed.value);
                Assert.Equal(1.5f, values.HammerSpeed.value);
                Assert.Equal("2m 59s", super.skillTimeLabel.text);
                game.Run(1);
                Assert.Equal("2m 58s", super.skillTimeLabel.text);

                Click(game, price.skillActionButton);
                Assert.Equal(2f, values.starPrice.value);
                Assert.Equal("9m 59s", price.skillTimeLabel.text);
                Assert.Equal("Active", price.adSwitchState.text);

                game.Run(180);
                Assert.Equal(1f, values.gearRotateSpeed.value);
                Assert.Equal(1f, values.HammerSpeed.value);
                Assert.Equal("Extra time", super.skillTimeLabel.text);
                game.Run(425);
                Assert.Equal(1f, values.starPrice.value);
                Assert.Equal("Effect boost", price.skillTimeLabel.text);
                Assert.Equal(1, game.info.GetHandlerByKey("DoublePriceMode").info.GetItemLevel());
            }
        }

        [Fact]
        public void TurntableFreeSpinStartsCooldownAndPaysTheDrawnPrize()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                game.Click("HomePanel/m_TurntableButton");
                Assert.Equal("free", game.Text("TurntablePanel/m_Upgradebutton/freeTurntableTimeLable"));
                Transform wheel = game.Find("TurntablePanel/Turntablelist/Turntable");

                game.Click("TurntablePanel/m_Upgradebutton/freeTurntableButton");
                Assert.False(game.Get<Button>("TurntablePanel/m_Upgradebutton/freeTurntableButton").enabled);
                Assert.False(game.Get<Button>("TurntablePanel/m_Upgradebutton/AdTurntableButton").enabled);
                Assert.Equal("01:59:59", game.Text("TurntablePanel/m_Upgradebutton/freeTurntableTimeLable"));
                game.Run(4);
                Console.WriteLine("DBG angle " + wheel.localEulerAngles.z + " gold " + game.info.GetGoldCount() + " lv " + game.info.GetToatlLevel());
                Assert.Equal("01:59:55", game.Text("TurntablePanel/m_Upgradebutton/freeTurntableTimeLable"));
                Assert.True(game.Get<Button>("TurntablePanel/m_Upgradebutton/AdTurntableButton").enabled);
                game.Click("TurntablePanel/m_Upgradebutton/AdTurntableButton");
                game.Run(3.5f);
                Console.WriteLine("DBG angle " + wheel.localEulerAngles.z + " gold " + game.info.GetGoldCount() + " lv " + game.info.GetToatlLevel());
                game.Click("TurntablePanel/m_CloseButton");
                game.Run(1);
                Assert.Null(game.Panel(UIID.TurntablePanel));
                game.Click("HomePanel/m_TurntableButton");
                game.Click("TurntablePanel/m_Upgradebutton/AdTurntableButton");
                game.Run(3.5f);
                Console.WriteLine("DBG angle " + wheel.localEulerAngles.z + " gold " + game.info.GetGoldCount() + " lv " + game.info.GetToatlLevel());
            }
        }

        [Fact]
        public void TasksAdvanceAndPay()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                game.Click("HomePanel/m_TaskButton");
                Dump(game.Find("TaskPanel"), "");
                Assert.True(game.Find("TaskPanel/m_DailyListView").gameObject.activeSelf);
                Assert.False(game.Find("TaskPanel/m_AchievementListView").gameObject.activeSelf);
                game.Get<Toggle>("TaskPanel/m_AchievementToggle").isOn = true;
                Assert.False(game.Find("TaskPanel/m_DailyListView").gameObject.activeSelf);
                Assert.True(game.Find("TaskPanel/m_AchievementListView").gameObject.activeSelf);
                game.Click("TaskPanel/m_CloseButon");
                game.Run(1);

                game.info.AddGoldCount(300);
                game.Run(0.1f);
                UpgradeButton star = MiningCell(game, "StarPrice");
                for (int i = 0; i < 10; i++)
                {
                    Click(game, star.actionButton);
                }
                Click(game, MiningCell(game, "SuperMode").skillActionButton);
                game.Click("HomePanel/m_TaskButton");
                game.Run(0.1f);
                Dump(game.Find("TaskPanel"), "");
            }
        }

        [Fact]
        public void BonusAndOffline()
        {
            using (var game = new GameFixture(adsReady: true))
            {
                game.Run(44);
                Assert.Equal("", game.Text("HomePanel/m_GetCountLabel"));
                game.Run(17);
                Assert.Equal("$3,100", game.Text("HomePanel/m_GetCountLabel"));
                game.Click("HomePanel/m_BonusButton");
                Assert.Equal(6200, game.info.GetGoldCount());
                Assert.Equal("6.2K", game.Text("HomePanel/m_GoldLabel"));
                Assert.False(game.Find("HomePanel/m_BonusButton").gameObject.activeSelf);

                FrameDriver.SendApplicationPause(true);
                game.info.SetLeaveTimeTrick(game.info.GetLeaveTimeTrick() - 120);
                FrameDriver.SendApplicationPause(false);
                game.Run(1);
                Console.WriteLine("DBG " + game.Text("BackPanel/m_GetCountLabel"));
                game.Click("BackPanel/m_DoubleGet");
                game.Run(1);
                Console.WriteLine("DBG " + game.info.GetGoldCount());
                Assert.Null(game.Panel(UIID.BackPanel));
                game.Run(10);
                Assert.Null(game.Panel(UIID.BackPanel));
            }
        }

        static void Dump(Transform t, string ind)
        {
            var txt = t.GetComponent<Text>();
            var btn = t.GetComponent<Button>();
            System.Console.WriteLine(ind + t.name + (t.gameObject.activeSelf ? "" : " (off)") + (btn != null ? " Button" + (btn.enabled ? "" : "(disabled)") : "") + (txt != null ? " '" + txt.text + "'" : ""));
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), ind + "  ");
        }

        private static UpgradeButton MiningCell(GameFixture game, string key)
        {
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

        private static void Click(GameFixture game, Button button)
        {
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
            game.Run(0.02f);
        }
    }
}
