/*
 * End-to-end tests of the production line: building stands, upgrading stands, storehouse and
 * parking, cutting timers with crystals or an ad, buying and selling raw materials, tapping
 * stands, workers, breakdowns and repairs, and selling parked cars. Small helpers set up the line
 * (Line), buy materials through each stand's quick buttons (Buy), tap stands until their part is
 * done (Tap), hire one worker per stand (Employ) and advance the device in steps until a condition
 * holds (Until). Assertions read both game singletons and the text dump from Screen, whose Polish
 * labels and timer formats are matched verbatim.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class ProductionLineTests
    {
        static Player Player => Singleton<Player>.Instance;
        static Stand Stand(int n) => Singleton<ProductionController>.Instance.stands[n - 1];
        static Parking Parking => Singleton<Parking>.Instance;
        const string StorehouseTimer = "Storehouse/Appearance/timer/Build or upgrade timer(Clone)/";

        // A new player whose first stands were built through their buttons, each building skipped with crystals.
        static Device Line(int stands)
        {
            UnityEngine.Random.InitState(12345); // the same workers and part qualities on every run
            var s = Device.NewPlayer();
            s.Run("call Testing.AddMoney 50000", "call Testing.AddCrystals 100");
            for (int n = 1; n <= stands; n++)
                s.Run($"click Stand {n}/createStandButton", "click Construct button", "wait 1", "click Skip currency button", "wait 2");
            if (stands == 5) s.Run("click OK button");
            return s;
        }

        static void Buy(Device s, int stands, string size = "buttonMedium")
        {
            for (int n = 1; n <= stands; n++) s.Run($"click Stand {n}/quickButtons/{size}", "wait 0.2");
        }

        // Taps each stand until its part is done, waiting for the part to arrive first.
        static void Tap(Device s, int stands)
        {
            for (int n = 1; n <= stands; n++)
            {
                // A stand takes taps only while in Production with a part; the tap loop then runs
                // with no cap until productionTaps reaches productionTapsNeeded.
                Until(s, () => Stand(n).state == StandState.Production && Stand(n).subassembly != null);
                while (Stand(n).productionTaps < Stand(n).productionTapsNeeded) s.Run($"click Stand {n}/workButton");
            }
        }

        static void Employ()
        {
            // For each stand, hires the first unemployed worker assigned to that stand's name who
            // is not a crystal hire; First throws if there is none.
            foreach (var stand in Singleton<ProductionController>.Instance.stands)
                Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers
                    .First(w => w.workInformation.standName == stand.standName && !w.hiredByPayingCrystals));
        }

        static void Until(Device s, Func<bool> done, float step = 1, int seconds = 600)
        {
            // The step is formatted with the invariant culture so the command reads wait 0.05,
            // never wait 0,05; by default at most 600 one-second waits run before the final
            // assertion.
            for (float t = 0; t < seconds && !done(); t += step) s.Run("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.True(done());
        }

        static int Percent(Device s) =>
            int.Parse(System.Text.RegularExpressions.Regex.Match(s.Screen(), @"Parking progressbar/percentText: (\d+)%").Groups[1].Value);

        static ParkingCar ParkedCar(Device s)
        {
            Until(s, () => Parking.parkingCars.Any(c => c.state == ParkingCarState.Parked));
            return Parking.parkingCars.First(c => c.state == ParkingCarState.Parked);
        }

        [Fact]
        public void BuildingTheFiveStandsOneAfterAnotherCompletesTheLine()
        {
            using var s = Device.NewPlayer();
            s.Run("call Testing.AddMoney 50000");
            var times = new[] { 5, 60, 90, 120, 150 };
            for (int n = 1; n <= 5; n++)
            {
                var money = Player.money;
                Assert.Contains("Construction time: Czas budowy " + DisplayedLeftTime.WithSquareBrackets(times[n - 1]),
                    s.Run($"click Stand {n}/createStandButton", "screen"));
                s.Run("click Construct button");
                Assert.Equal(money - (ulong)Stand(n).buildingPrice, Player.money);
                Assert.Contains("Frame/In progress: Trwa budowa:", s.Screen());
                // Stand 2 (60 s) is interrupted by a restart: 20 s before it and 6 s after should
                // leave about 34 s, checked as 33 to 40, with one building animation.
                if (n == 2)
                {
                    s.Run("wait 20");
                    s.Restart();
                    s.Run("wait 6");
                    Assert.Equal(StandState.Building, Stand(n).state);
                    Assert.InRange(Stand(n).BuildingTimeLeft(), 33, 40);
                    Assert.Single(Stand(n).appearance.buildingAndUpgradingContainer.transform.Cast<Transform>()); // one building animation
                }
                // Waiting to one second short of the end keeps the stand Building; two more
                // seconds finish it and it waits for materials.
                s.Run($"wait {Stand(n).BuildingTimeLeft() - 1}");
                Assert.Equal(StandState.Building, Stand(n).state);
                s.Run("wait 2");
                Assert.Equal(StandState.NoMaterials, Stand(n).state);
                if (n < 5) Assert.Contains($"Stand {n + 1}/createStandButton [tap]", s.Screen());
            }
            Assert.Contains("Congratulations(Clone)/Information: Wybudowałeś całą linię produkcyjną!", s.Screen());
            Assert.Equal("{\"era\":1}", SaveGame.GetString("era", null));
            Assert.True(Singleton<ProductionController>.Instance.qualityControl.transform.Find("Graphics").gameObject.activeSelf);
        }

        [Fact]
        public void UpgradingAStandRaisesItsAccuracyDurabilityAndLevel()
        {
            using var s = Line(1);
            var money = Player.money;
            var screen = s.Run("click Stand 1/upgradeButton", "screen");
            // A level-1 stand upgrade takes three minutes and costs 1K, that is 1000.
            Assert.Contains("Upgrade time: Czas modernizacji poziom 1: [03m00s]", screen);
            Assert.Contains("Upgrade button/Pay: Ulepsz 1K", screen);
            s.Run("click Upgrade button");
            Assert.Equal(money - 1000, Player.money);
            Assert.Equal(StandState.Upgrading, Stand(1).state);
            // After 178 of 180 seconds the level is still 0; three more finish it with accuracy 2
            // and minimum durability 17.
            s.Run("wait 178");
            Assert.Equal(0, Stand(1).level);
            s.Run("wait 3");
            Assert.Equal((1, 2, 17, StandState.NoMaterials), (Stand(1).level, Stand(1).accuracy, Stand(1).durablityMin, Stand(1).state));
        }

        [Fact]
        public void TimersAreSkippedWithCrystalsOrCutByAnAd()
        {
            using var s = Device.NewPlayer();
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 1.5");
            // At 1.5 s into the 5-second build, skipping costs 3 crystals: 25 - 3 = 22.
            Assert.Contains("Skip currency button/Skip: Pomiń 3", s.Screen());
            s.Run("click Skip currency button", "wait 1");
            Assert.Equal((StandState.NoMaterials, 22L), (Stand(1).state, Player.crystals));

            // The ad cuts 45% of the 120-second storehouse upgrade: about 1 s passed plus 54 s
            // gives 55 to 56.5 s; skipping the rest then costs 2 crystals, leaving 20.
            s.Run("click Storehouse/upgradeButton", "click Upgrade button", "wait 1", "click " + StorehouseTimer + "Reduce by 45% button");
            Assert.InRange(Singleton<Storehouse>.Instance.upgradingTimePassed, 55f, 56.5f);
            s.Run("wait 1.5");
            Assert.Contains(StorehouseTimer + "Skip currency button/Skip: Pomiń 2", s.Screen());
            s.Run("click " + StorehouseTimer + "Skip currency button", "wait 1");
            Assert.Equal((1, 20L), (Singleton<Storehouse>.Instance.level, Player.crystals));

            // For the parking the cut comes after 10 s, so 10 + 54 = 64 s; 57 s more finish it
            // with no crystals spent, and money is 10000 minus 1000 each for stand, storehouse and
            // parking.
            s.Run("click Parking/upgradeButton", "click Upgrade button", "wait 10", "click Parking/Appearance/timer/Build or upgrade timer(Clone)/Reduce by 45% button");
            Assert.InRange(Parking.upgradingTimePassed, 64f, 65.5f);
            s.Run("wait 57");
            Assert.Equal((1, 20L, 7000UL), (Parking.level, Player.crystals, Player.money));
        }

        [Fact]
        public void TappingAStandProducesAndEarnsOnePercentOfTheCar()
        {
            using var s = Line(1);
            Buy(s, 1);
            Until(s, () => Stand(1).subassembly != null);
            var money = Player.money;
            var min = Singleton<Production>.Instance.currentlyManufacturedCar.MinPrice();
            s.Run("click Stand 1/workButton");
            // One click leaves productionTaps at 2 and pays 1% of the minimum car price raised 5%
            // by the combo: a 20000 minimum gives 20000 * 105 / 10000 = 210.
            Assert.Equal((2f, (ulong)(min * 105 / 10000)), (Stand(1).productionTaps, Player.money - money));
            Assert.Contains("Combo/percentText: 5%", s.Screen());
            var part = Stand(1).subassembly;
            Tap(s, 1);
            Assert.Equal(1, Stand(1).unitsProduced);
            Assert.NotSame(part, Stand(1).subassembly);
            Assert.Equal(1, part.upgradeLevel);
        }

        [Fact]
        public void WorkersCarryPartsThroughTheLineAndQualityControlIntoTheParking()
        {
            using var s = Line(5);
            Employ();
            Buy(s, 5);
            var car = ParkedCar(s);
            Assert.All(Enumerable.Range(1, 5), n => Assert.True(Stand(n).unitsProduced >= 1));
            // The parking holds 1 car of its starting 10 places.
            Assert.Matches($@"qualityResultText: {car.data.idealPoints}/5 \d+%", s.Screen());
            Assert.Contains("numberOfCarsAndParkingCapacity: 1/10", s.Screen());
        }

        [Fact]
        public void AWornOutStandStopsUntilItIsRepairedWithTaps()
        {
            using var s = Line(1);
            // The stand is fed high amounts whenever it runs dry and tapped until it breaks, which
            // is expected after 20 units.
            while (Stand(1).state != StandState.Broken)
            {
                if (Stand(1).state == StandState.NoMaterials) Buy(s, 1, "buttonHigh");
                Tap(s, 1);
            }
            Assert.Equal(20, Stand(1).unitsProduced);
            Assert.Contains("Stand 1/repairButton [tap]", s.Run("wait 15", "screen"));
            Assert.Null(Stand(1).subassembly);
            // One click short of clicksToRepair leaves it Broken; the last click repairs it,
            // clears unitsProduced and lets a new part arrive within 15 s.
            s.Run(Enumerable.Repeat("click Stand 1/repairButton", Stand(1).clicksToRepair - 1).ToArray());
            Assert.Equal(StandState.Broken, Stand(1).state);
            s.Run("click Stand 1/repairButton");
            Assert.Equal(0, Stand(1).unitsProduced);
            Assert.DoesNotContain("repairButton", s.Screen());
            Until(s, () => Stand(1).subassembly != null, 1, 15);
        }

        [Fact]
        public void QuickButtonsBuyMaterialsWhileTheStorehouseHasRoom()
        {
            using var s = Line(5);
            var screen = s.Screen();
            Assert.Contains("Stand 4/quickButtons/buttonHighText: 15", screen);
            var money = Player.money;
            Buy(s, 3, "buttonHigh");
            // 15 units for each of stands 1 to 3 at 20, 10 and 30 per unit cost 15 * 60 = 900.
            Assert.Equal(money - 15 * (20 + 10 + 30UL), Player.money);
            Assert.Equal(StandState.Ready, Stand(3).state);
            screen = s.Screen();
            // With 45 units stored, stand 4's high button is disabled, while Ready stand 3 shows
            // no quick buttons; a medium buy is expected to leave 5 on stand 4.
            Assert.Contains("Stand 4/quickButtons/buttonHigh [disabled]", screen);
            Assert.DoesNotContain("Stand 3/quickButtons", screen);
            s.Run("click Stand 4/quickButtons/buttonMedium", "wait 0.2");
            Assert.Equal(5, Singleton<Storehouse>.Instance.GetMaterialsOnStand(4));
        }

        [Fact]
        public void TheRawMaterialsPanelBuysAndSellsWithinTheStorehouseCapacity()
        {
            using var s = Line(1);
            const string row = "Raw material container 1/Can buy or sell raw material/";
            var screen = s.Run("call Menu.RawMaterialsButton", "click Choose the amount/10", "screen");
            Assert.Contains(row + "Information/Buying price: 200", screen);
            Assert.Contains(row + "Information/Selling price: 70", screen);
            var rows = Singleton<RawMaterials>.Instance.transform.Find("Panel container(Clone)/Scroll rect/Mask/Content");
            // Only stand 1 is built, so the second row shows its cannot-buy state.
            Assert.Equal(2, rows.childCount);
            Assert.True(rows.Find("Raw material container 2/Can't buy or sell raw material").gameObject.activeSelf);
            var money = Player.money;
            s.Run("click " + row + "Buttons/Buy", "wait 0.2", "click " + row + "Buttons/Buy", "wait 0.2");
            // Two buys of 10 give 20 units for 400; selling 10 returns 70, so the net cost is 330.
            Assert.Equal((20, money - 400), (Singleton<Storehouse>.Instance.GetMaterialsOnStand(1), Player.money));
            Assert.Contains("Storehouse capacity: Pojemność magazynu 20/50", s.Screen());
            s.Run("click " + row + "Buttons/Sell");
            Assert.Equal((10, money - 330), (Singleton<Storehouse>.Instance.GetMaterialsOnStand(1), Player.money));
            // An amount of 100 would exceed the capacity of 50, so Buy stays disabled even with
            // 100 more money.
            Assert.Contains(row + "Buttons/Buy [disabled]", s.Run("click Choose the amount/100", "screen"));
            Assert.Contains(row + "Buttons/Buy [disabled]", s.Run("call Player.AddMoney 100", "screen"));
        }

        [Fact]
        public void UpgradingTheStorehouseAddsCapacity()
        {
            using var s = Device.NewPlayer();
            var screen = s.Run("click Storehouse/upgradeButton", "screen");
            Assert.Contains("Added storehouse capacity: +10", screen);
            Assert.Contains("Upgrade time: Czas modernizacji poziom 1: [02m00s]", screen);
            s.Run("click Upgrade button");
            Assert.Equal(9000UL, Player.money);
            s.Run("wait 118");
            Assert.True(Singleton<Storehouse>.Instance.upgradingInProgress);
            s.Run("wait 3");
            // After 121 s of the two-minute upgrade the storehouse is level 1 with 50 + 10 = 60
            // places.
            Assert.Equal((1, 60), (Singleton<Storehouse>.Instance.level, Singleton<Storehouse>.Instance.GetCapacity()));
            Assert.Contains("Storehouse/upgradeButton [tap]", s.Screen());
        }

        [Fact]
        public void UpgradingTheParkingAddsSpots()
        {
            using var s = Device.NewPlayer();
            Assert.Contains("Added parking capacity: +8", s.Run("click Parking/upgradeButton", "screen"));
            s.Run("click Upgrade button");
            Assert.Equal(9000UL, Player.money);
            // During the 120-second upgrade the car counter is hidden; afterwards it reads 0 of 10
            // + 8 = 18.
            Assert.DoesNotContain("numberOfCarsAndParkingCapacity", s.Run("wait 118", "screen"));
            Assert.Contains("numberOfCarsAndParkingCapacity: 0/18", s.Run("wait 3", "screen"));
            Assert.Equal(1, Parking.level);
        }

        [Fact]
        public void ParkedCarsAreSoldByThemselvesAndDriveAway()
        {
            using var s = Line(5);
            Employ();
            Buy(s, 5);
            var car = ParkedCar(s);
            var info = Singleton<Production>.Instance.currentlyManufacturedCar;
            // The price grows linearly from minimum to maximum with ideal points out of 5, and
            // Convert.ToInt64 rounds halves to even: minimum 20000, maximum 30000 and 3 points
            // give 26000.
            var price = Convert.ToInt64(info.MinPrice() + (info.MaxPrice() - info.MinPrice()) * (car.data.idealPoints / 5.0));
            // The parked car must survive a restart and then be sold for exactly that price, added
            // to earnedMoney.
            s.Restart();
            s.Run("wait 6");
            car = Parking.parkingCars.Single(c => c.state == ParkingCarState.Parked);
            var earned = Player.earnedMoney;
            Until(s, () => car.isMovingAway);
            Assert.Equal((ulong)price, Player.earnedMoney - earned);
            // A 0.05 s step catches the first waypoint before the car moves on; afterwards the car
            // object must be destroyed.
            Until(s, () => car.targetWaypoint != null, 0.05f);
            Assert.Equal("waypoint01", car.targetWaypoint.id);
            Until(s, () => car == null);
        }

        [Fact]
        public void ASoldCarWaitingForTheWayOutIsPaidOnce()
        {
            using var s = Device.NewPlayer();
            Singleton<MerchantPanel>.Instance.isVisible = true; // the car seller waits while an offer is open
            s.Run("call Testing.AddCars 3");
            Until(s, () => Parking.parkingCars.Count(c => c.state == ParkingCarState.Parked) >= 2);
            var cars = Parking.parkingCars.Where(c => c.state == ParkingCarState.Parked).Take(2).ToList();
            // a car has just passed every waypoint, so the sold cars must wait
            foreach (Waypoint waypoint in UnityEngine.Object.FindObjectsOfType(typeof(Waypoint))) waypoint.lastDateTimeCarWasHere = DateTime.UtcNow.AddMinutes(1);
            var money = Player.money;
            // Both sold cars must wait to leave yet be paid once, at sale: money rises by exactly
            // the sum of their prices.
            cars.ForEach(Singleton<CarSeller>.Instance.SellCar);
            Assert.True(cars.All(c => c.state == ParkingCarState.WaitingToLeave));
            Assert.Equal(money + (ulong)cars.Sum(c => c.price), Player.money);
        }

        [Fact]
        public void TappingTheParkingBarSellsFasterOnlyWhenNoPanelIsOpen()
        {
            using var s = Line(5);
            Buy(s, 5);
            Tap(s, 5);
            var car = ParkedCar(s);
            // With the raw materials panel open, tapping the parking bar adds at most 1 percent.
            s.Run("call Menu.RawMaterialsButton");
            var percent = Percent(s);
            s.Run("click Parking progressbar", "wait 0.2");
            Assert.InRange(Percent(s) - percent, 0, 1);
            var money = Player.money;
            s.Run("click ButtonClose");
            percent = Percent(s);
            s.Run(Enumerable.Repeat("click Parking progressbar", 10).Append("wait 0.2").ToArray());
            // With no panel open, ten taps add 30 to 31 percent and pay at least 1% of the car's
            // price each, 10 * price / 100 in all.
            Assert.InRange(Percent(s) - percent, 30, 31);
            Assert.True(Player.money >= money + 10 * (ulong)car.price / 100);
        }
    }
}
