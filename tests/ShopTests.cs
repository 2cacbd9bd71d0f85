/*
 * Covers the shop side of the game: bonuses, quick upgrades with their eras and piggy bank,
 * crystal purchases, redeem code, merchant, powerups and the new-game offer. Store purchases made
 * by tapping are refused in this host, so the paid outcomes are produced by invoking an
 * IAPButton's onPurchaseComplete with a Product that the test builds. Tests that need saved state
 * write Player data or PlayerPrefs, then Restart so the game loads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    [Collection("Engine")]
    public class ShopTests
    {
        static Player Player => Singleton<Player>.Instance;

        [Fact]
        public void BonusesDoubleEarningsForAnAdOrCrystalsAndPayAnHourOfIncome()
        {
            using var s = Device.NewPlayer();
            s.Run("call Menu.BonusesButton", "wait 1", "click Content/0/Buy", "click Content/17/Buy", "wait 1");
            var screen = s.Screen();
            // The timer reads 2h or 1h59m depending on when the screen is taken.
            Assert.Matches("Content/0/State/Text: (2h|1h59m)", screen);
            Assert.Contains("Content/17/Buy [disabled]", screen);
            Assert.Matches("bonusToEarningsContainer/Text: (3h|2h59m)", screen);
            // Bonus 17 is paid in crystals: 25 at the start minus 10 leaves 15.
            Assert.Equal(15, Player.crystals);
            Assert.True(Singleton<Bonuses>.Instance.BonusToEarningsIsOn());

            s.Run("call Testing.AddCrystals 15", "wait 1");
            Assert.Contains("Content/20/Description: Natychmiastowe otrzymanie 48K", s.Screen());
            // Adding 15 makes 30, which this offer uses up entirely; 48000 on top of the 10000
            // starting money gives 58000.
            s.Run("click Content/20/Buy", "wait 1");
            Assert.Equal(0, Player.crystals);
            Assert.Equal(58000ul, Player.money);
        }

        [Fact]
        public void QuickUpgradeLevelCostsMoneyAndFillsThePiggyBank()
        {
            using var s = Device.NewPlayer();
            s.Run("call QuickUpgradesPanel.ShowPanel true", "wait 1", "click Upgrade 1/buy", "wait 2");
            Assert.Equal(1, Singleton<QuickUpgrades>.Instance.GetUpgradeData(0).level);
            // The first level costs 500 from the starting 10000.
            Assert.Equal(9500ul, Player.money);
            var screen = s.Screen();
            Assert.Contains("Upgrade 1/buyText: UPGRADE 600", screen);
            Assert.Contains("piggybankText: 1 ", screen);
            // After one level bought, 60 more are needed, so era 2 opens at 61 levels in all.
            Assert.Contains("era: Kup jeszcze 60 ulepszeń", screen);
        }

        // Saved levels as a player who bought that many would have them.
        static void SaveUpgradeLevels(Device s, int total)
        {
            var data = Player.quickUpgradesData;
            foreach (var upgrade in data.upgrades)
                total -= upgrade.level = Math.Min(upgrade.maxLevel, total);
            Player.SaveQuickUpgrades(data);
            // The restart makes the game load the levels saved just before.
            s.Restart();
            s.Run("wait 5", "call QuickUpgradesPanel.ShowPanel true", "wait 1");
        }

        /// <summary>
        /// Counts the screen lines that contain part.
        /// </summary>
        static int Count(string text, string part) => text.Split('\n').Count(line => line.Contains(part));

        [Fact]
        public void ErasOpenAtTheirLevelTotalsAndTheSixthOnlyAfterFiveHundred()
        {
            using var s = Device.NewPlayer();
            SaveUpgradeLevels(s, 60);
            // 60 saved levels plus this one reach 61, which opens era 2 with 80 more to go.
            s.Run("click Upgrade 5/buy", "wait 1");
            var screen = s.Screen();
            Assert.Contains("era: Era 2", screen);
            Assert.Contains("era: Kup jeszcze 80 ulepszeń", screen);
            // Each open era shows five upgrades, so era 2 has 10 buy buttons.
            Assert.Equal(10, Count(screen, "/buy ["));

            // 401 levels is era 5; the next era needs 100 more, so it opens only after 500.
            SaveUpgradeLevels(s, 401);
            screen = s.Screen();
            Assert.Equal(5, Singleton<QuickUpgrades>.Instance.GetEra());
            Assert.Contains("era: Era 5", screen);
            Assert.Contains("era: Kup jeszcze 100 ulepszeń", screen);
            Assert.Equal(25, Count(screen, "/buy ["));
        }

        [Fact]
        public void PiggyBankPurchaseIsRefusedUnpaidAndPaysOutWhenPaid()
        {
            using var s = Device.NewPlayer();
            s.Run("call QuickUpgradesPanel.ShowPanel true", "wait 1", "click Upgrade 1/buy", "click Upgrade 2/buy", "wait 2",
                "click piggybank", "wait 1");
            // Two upgrade levels have put 2 crystals in the piggy bank.
            Assert.Contains("PiggyBankPanel/Panel container(Clone)/amountOfCrystals: 2 ", s.Screen());
            s.Run("click PiggyBankPanel/Panel container(Clone)/buy", "wait 1");
            // The unpaid purchase changes nothing, and the bank still holds 2.
            Assert.Equal(25, Player.crystals);
            Assert.Equal(2, Singleton<QuickUpgrades>.Instance.GetCrystalsReward(false));

            // Completes the purchase as the store would, with a Product built here.
            Object.FindObjectOfType<PiggyBankPanelUI>().buy.onPurchaseComplete.Invoke(new Product("piggybank"));
            s.Run("wait 1");
            // The 2 crystals are paid out and the bank is emptied.
            Assert.Equal(27, Player.crystals);
            Assert.Equal(0, Singleton<QuickUpgrades>.Instance.GetCrystalsReward(false));
            Assert.Contains("piggybankText: 0 ", s.Screen());
        }

        [Fact]
        public void CrystalPurchaseIsRefusedUnpaidAndFreeCrystalsComeEveryTwoHours()
        {
            using var s = Device.NewPlayer();
            s.Run("click Buy button image", "wait 1");
            Assert.Contains("Offers container/2/Amount of crystals: 1 000", s.Screen());
            s.Run("click Offers container/2/Buy", "wait 1");
            Assert.Contains("Error message: Nie udało się zakupić kryształów", s.Screen());
            Assert.Equal(25, Player.crystals);

            // The first free claim gives 25, and the second tap is refused during the two-hour
            // wait.
            s.Run("click freeCrystals", "wait 1", "click freeCrystals", "wait 1");
            Assert.Equal(50, Player.crystals);
            Assert.Matches("freeCrystalsText: (2h0m|1h59m)", s.Screen());

            // Setting the next free time an hour in the past makes the claim available again after
            // a restart.
            Player.buyingCrystalsData.canReceiveFreeCrystals = DateTime.UtcNow.AddHours(-1);
            Player.SaveBuyingCrystals(Player.buyingCrystalsData);
            s.Restart();
            s.Run("wait 5");
            Assert.Contains("freeCrystalsText: FREE", s.Screen());
            s.Run("click Buy button image", "wait 1", "click Panel container(Clone)/buy", "wait 1");
            Assert.Equal(75, Player.crystals);

            s.Run("click Buy button image", "wait 1");
            // Completing the 1000-crystal product adds exactly 1000 to the 75.
            Object.FindObjectsOfType(typeof(IAPButton)).Cast<IAPButton>().First(b => b.productId == "1000krysztal").onPurchaseComplete.Invoke(new Product("1000krysztal"));
            Assert.Equal(1075, Player.crystals);
        }

        [Fact]
        public void RedeemCodeButtonIsHiddenAsTheCodeCannotBeCollected()
        {
            using var s = Device.NewPlayer();
            var screen = s.Run("click Buy button image", "wait 1", "screen");
            Assert.Contains("Offers container/0/Buy", screen);
            Assert.DoesNotContain("Redeem code", screen);
            Assert.False(Singleton<RedeemCode>.Instance.CanRewardBeCollected());
        }

        [Fact]
        public void MerchantComesForEightParkedCarsAndBuysSomeOfThem()
        {
            using var s = Device.NewPlayer();
            // Seven cars are parked and a day passes, which is not enough for the merchant.
            s.Run("call Testing.AddCars 7", "wait 8", "call Testing.AddDay", "wait 61");
            Assert.DoesNotContain("Merchant button", s.Screen());

            // Three more cars make 10, over the eight the merchant comes for.
            s.Run("call Testing.AddCars 3", "wait 61");
            var offer = s.Run("click Merchant button", "wait 1", "screen");
            // Reads the number of cars offered for from the offer text.
            var sold = int.Parse(System.Text.RegularExpressions.Regex.Match(offer, @"Offer: .* od ciebie (\d+)").Groups[1].Value);
            Assert.InRange(sold, 1, 5);
            var money = Player.money;
            s.Run("click Yes");
            var bought = Singleton<Parking>.Instance.parkingCars.Where(c => c.soldToMerchant).ToList();
            Assert.Equal(sold, bought.Count);
            // The payment equals the price of exactly the cars marked as sold to the merchant.
            Assert.Equal(money + (ulong)Singleton<Parking>.Instance.GetPriceOfCars(bought), Player.money);
            Assert.DoesNotContain("Merchant button", s.Screen());
        }

        [Fact]
        public void PowerupsAppearAndPayOrBoostWhenTapped()
        {
            using var s = Device.NewPlayer();
            var seen = new HashSet<string>();
            // Waits up to 1200 seconds, stopping once all six kinds have been tapped.
            for (int t = 0; t < 1200 && seen.Count < 6; t++)
            {
                s.Run("wait 1");
                var live = Object.FindObjectsOfType(typeof(PowerupClickable)).Cast<PowerupClickable>().ToList();
                if (live.Count == 0) continue;
                var powerup = live[0].transform.parent;
                // The "many" group is named by its parent, and the others by the clickable's name
                // without "(Clone)".
                var kind = powerup.name.StartsWith("many") ? "many planes" : live[0].name.Replace("(Clone)", "");
                var (money, crystals) = (Player.money, Player.crystals);
                s.Run("call PowerupClickable.Click", "wait 2");
                // Kinds ending in "lane" cover both Plane and Fast plane.
                if (kind.EndsWith("lane") || kind == "many planes") Assert.True(Player.money > money, kind);
                if (kind == "Gnome") Assert.Equal(crystals + 5, Player.crystals);
                if (kind == "Kite") Assert.True(PowerupBonuses.kiteBonusIsActive);
                // The instant-sell roe sells cars instead of setting a bonus, so it is left out of
                // this check.
                if (kind == "Roe" && powerup.GetComponent<RoePowerup>().roePowerupType != RoePowerupType.InstantSellCars) Assert.True(PowerupBonuses.roeBonusIsActive);
                seen.Add(kind);
            }
            // The ordinal sort puts upper-case names before "many planes".
            Assert.Equal(new[] { "Fast plane", "Gnome", "Kite", "Plane", "Roe", "many planes" }, seen.OrderBy(k => k, StringComparer.Ordinal));
            s.Run("wait 61");
            // Both bonuses have ended after 61 seconds.
            Assert.False(PowerupBonuses.kiteBonusIsActive || PowerupBonuses.roeBonusIsActive);
        }

        [Fact]
        public void NewGameOfferShowsDaysLaterAndGivesCrystalsOnce()
        {
            using var s = Device.NewPlayer();
            // On the first day no offer appears, even after two minutes.
            s.Run("wait 121");
            Assert.DoesNotContain("Offer 1", s.Screen());
            s.Run("quit");
            foreach (var id in new[] { "Offer 1", "Offer 2" })
                PlayerPrefs.SetString(id + "showDateTime", DateTime.Now.AddDays(-1).ToBinary().ToString());
            PlayerPrefs.Save();
            s.Restart();
            s.Run("wait 125");
            Assert.Contains("Offer 1 [tap]", s.Screen());
            s.Run("click Offer 1");
            // The offer adds 50 crystals to the 25 a new player has.
            Assert.Equal(75, Player.crystals);
            Assert.Contains("https://backend.example/Offer-1", Application.OpenedURLs);
            Assert.DoesNotContain("Offer 1", s.Screen());
            // The claimed flag keeps the crystals from being given a second time.
            Assert.Equal(1, PlayerPrefs.GetInt("Offer 1claimed"));
        }
    }
}
