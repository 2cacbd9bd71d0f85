/*
 * Drives worker and production scenarios on a Device: hiring at Spawalnia on stand 1, premium
 * candidates, training and its skips, the maintenance person, replacing candidates, dismissal,
 * wages over offline time, the perks panel and car development. Recruiting and Hired build the
 * shared start, and Candidates gives the current offers as ids so sets can be compared across a
 * replacement. Some tests set a stored end date to now so a training or development finishes
 * without waiting.
 */
using System;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class WorkersTests
    {
        static Player P => Singleton<Player>.Instance;
        static HumanResourcesData Hr => HumanResources.data;
        /// <summary>
        /// Looked up on each access, so a Restart never leaves it pointing at an old stand.
        /// </summary>
        static Stand Stand1 => Singleton<ProductionController>.Instance.GetStand(1);

        // A new player with stand 1 built and its recruitment panel open.
        static Device Recruiting()
        {
            var s = Device.NewPlayer();
            // Builds stand 1, waits for it, then opens Spawalnia's candidate list.
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 6", "call Menu.HumanResourcesButton", "click Spawalnia/Employ", "wait 1");
            return s;
        }

        static Device Hired()
        {
            var s = Recruiting();
            s.Run("click Workers/0/Employ");
            return s;
        }

        static int[] Candidates() => Hr.notEmployedWorkers.Where(w => w.workInformation.standName == "Spawalnia").Select(w => w.id).ToArray();

        [Fact]
        public void HiredWorkerTapsAtItsStandEveryThreeSecondsAlsoAfterARestart()
        {
            using var s = Hired();
            var worker = Assert.Single(Hr.employedWorkers);
            Assert.Equal("Spawalnia", worker.workInformation.standName);
            Assert.Same(worker, Stand1.worker);
            Assert.Contains("Spawalnia/Employed/Worker name: " + worker.name, s.Screen());
            s.Run("click Stand 1/quickButtons/buttonHigh", "wait 10");
            s.Restart();
            s.Run("wait 6");
            // Each finished unit counts as 20 taps, so taps that went into a finished unit still
            // count.
            Func<float> work = () => Stand1.unitsProduced * 20 + Stand1.productionTaps;
            var before = work();
            s.Run("wait 15");
            // One tap every three seconds over 15 seconds is 5; the range allows for timing at the
            // edges.
            Assert.InRange(work() - before, 4, 6);
        }

        [Fact]
        public void PremiumCandidateCostsCrystalsAndIsNotHiredWithoutThem()
        {
            using var s = Recruiting();
            Assert.Contains("Workers/3/Employ/Text: Zatrudnij 15", s.Screen());
            // One short of the 15 crystals: the hire is refused and the list is reopened.
            Player.SetCrystals(14);
            s.Run("click Workers/3/Employ", "click Spawalnia/Employ", "wait 1");
            Assert.Empty(Hr.employedWorkers);
            Player.SetCrystals(25);
            s.Run("click Workers/3/Employ");
            Assert.True(Assert.Single(Hr.employedWorkers).hiredByPayingCrystals);
            // 25 - 15 = 10 crystals left, and the worker is marked as hired for crystals.
            Assert.Equal(10, P.crystals);
        }

        [Fact]
        public void HiredWorkerAndItsTrainingOutlastARestart()
        {
            using var s = Hired();
            var id = Hr.employedWorkers[0].id;
            s.Run("click Spawalnia/Employed/Train", "click Training not in progress/Train", "wait 1");
            s.Restart();
            s.Run("wait 5");
            var w = Assert.Single(Hr.employedWorkers);
            Assert.Equal(id, w.id);
            Assert.Same(w, Stand1.worker);
            Assert.True(w.trains);
            // Moving the end date to now lets the game finish the training on its next check,
            // counted once.
            w.trainingInformation.endDate = DateTime.UtcNow;
            s.Run("wait 2");
            Assert.Equal(1, w.trainingInformation.amountOfTrainingCompleted);
        }

        [Fact]
        public void MaintenancePersonRepairsAStandThatNeedsIt()
        {
            using var s = Device.NewPlayer();
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 6");
            // At durablityMin units the stand needs repair.
            Stand1.data.unitsProduced = Stand1.durablityMin;
            s.Run("call Menu.HumanResourcesButton", "click Konserwator/Employ", "wait 1", "click Workers/0/Employ", "wait 3");
            // Three seconds after hiring nothing is repaired yet; five seconds later units
            // produced are back to 0.
            Assert.Equal(Stand1.durablityMin, Stand1.unitsProduced);
            s.Run("wait 5");
            Assert.Equal(0, Stand1.unitsProduced);
        }

        [Fact]
        public void CandidatesAreReplacedForCrystalsForAnAdAndWhenTheirTimeIsUp()
        {
            using var s = Recruiting();
            var first = Candidates();
            s.Run("click Replace workers currency", "wait 1");
            var second = Candidates();
            // Replacing for crystals cost 5: 25 - 5 = 20.
            Assert.Equal(20, P.crystals);
            Assert.Empty(first.Intersect(second));
            Assert.Contains("Workers/0/Information/Worker name: " + Hr.notEmployedWorkers.First(w => w.id == second[0]).name, s.Screen());
            s.Run("click Replace workers advertisement", "wait 1");
            var third = Candidates();
            // The ad replacement costs no crystals.
            Assert.Equal(20, P.crystals);
            Assert.Empty(second.Intersect(third));

            s.Run("click PanelBackgroundWhite(Clone)/ButtonClose", "click Spawalnia/Employ", "wait 1");
            // Reopened before their time is up, the same offers stay.
            Assert.Equal(third, Candidates());
            Hr.timeWhenNewWorkerOffersWillAppear = DateTime.UtcNow;
            s.Run("click PanelBackgroundWhite(Clone)/ButtonClose", "click Spawalnia/Employ", "wait 1");
            Assert.Empty(third.Intersect(Candidates()));
            // New offers came, and the next change was set more than 3.9 hours ahead.
            Assert.True(Hr.timeWhenNewWorkerOffersWillAppear > DateTime.UtcNow.AddHours(3.9));
        }

        [Fact]
        public void TrainingRaisesCharacteristicsAndWagesAndTheWorkerRestsMeanwhile()
        {
            UnityEngine.Random.InitState(12345); // the first candidate has no loyalty perk, which keeps wages as they are
            using var s = Hired();
            var w = Hr.employedWorkers[0];
            int wages = w.Wages(), slots = w.availableTraining;
            // Twelve seconds of work give taps to compare; starting training uses one slot.
            s.Run("click Stand 1/quickButtons/buttonHigh", "wait 12", "click Spawalnia/Employed/Train", "click Training not in progress/Train", "wait 1");
            Assert.True(w.trains);
            Assert.Equal(slots - 1, w.availableTraining);
            var taps = Stand1.productionTaps;
            Assert.True(taps > 0);
            s.Run("wait 10");
            // No taps in 10 seconds: the stand does not work while its worker trains.
            Assert.Equal(taps, Stand1.productionTaps);

            w.trainingInformation.endDate = DateTime.UtcNow;
            s.Run("wait 3");
            Assert.False(w.trains);
            // One finished training leaves accuracy and speed at 2 and wages higher, and the stand
            // works again.
            Assert.Equal((2, 2), (w.characteristics.accuracy, w.characteristics.speed));
            Assert.True(w.Wages() > wages);
            Assert.True(Stand1.productionTaps > taps);
        }

        [Fact]
        public void TrainingIsSkippedForCrystalsOrAnAd()
        {
            using var s = Hired();
            var w = Hr.employedWorkers[0];
            // Two slots so both skip paths can be tried.
            w.availableTraining = 2;
            s.Run("click Spawalnia/Employed/Train", "click Training not in progress/Train", "wait 1");
            Assert.Contains("Training in progress/Currency/Text: 2 ", s.Screen());
            s.Run("click Training in progress/Currency", "wait 1");
            Assert.False(w.trains);
            // The crystal skip cost 2, as the button showed: 25 - 2 = 23.
            Assert.Equal(23, P.crystals);
            s.Run("click Training not in progress/Train", "wait 1", "click Training in progress/Watch ad", "wait 1");
            Assert.False(w.trains);
            Assert.Equal(23, P.crystals);
            // The ad skip is free; two completed trainings leave accuracy 4 and no slot, so Train
            // is disabled.
            Assert.Equal(2, w.trainingInformation.amountOfTrainingCompleted);
            Assert.Equal(4, w.characteristics.accuracy);
            Assert.Equal(0, w.availableTraining);
            Assert.Contains("Training not in progress/Train [disabled]", s.Screen());
        }

        [Fact]
        public void DismissalCostsThreeWagesOrAnAd()
        {
            using var s = Hired();
            s.Run("click Stand 1/quickButtons/buttonHigh", "wait 12");
            var money = P.money;
            var wages = Hr.employedWorkers[0].Wages();
            s.Run("click Spawalnia/Employed/Dismiss", "click Pay/Button", "wait 1");
            Assert.Empty(Hr.employedWorkers);
            Assert.Null(Stand1.worker);
            // Paying takes three wages: at 100 a wage, 300.
            Assert.Equal(money - (ulong)(3 * wages), P.money);
            var taps = Stand1.productionTaps;
            s.Run("wait 6");
            // With no worker the stand adds no taps.
            Assert.Equal(taps, Stand1.productionTaps);

            s.Run("click Spawalnia/Employ", "click Workers/0/Employ", "click Spawalnia/Employed/Dismiss", "click Advertisement/Button", "wait 1");
            Assert.Empty(Hr.employedWorkers);
            // Hiring again and dismissing for an ad leave the money where the first dismissal put
            // it.
            Assert.Equal(money - (ulong)(3 * wages), P.money);
        }

        [Fact]
        public void WagesArePaidAndTrainingSlotsGrowEachGameDayEvenIntoDebt()
        {
            using var s = Hired();
            var w = Hr.employedWorkers[0];
            var slots = w.availableTraining;
            Player.SetMoney(10UL);
            // 43200 seconds is 12 hours offline, here two game days: two more training slots and
            // two days of wages.
            s.Run("call Player.AddOflineTime 43200", "wait 2");
            Assert.Equal(slots + 2, w.availableTraining);
            Assert.True(P.hasNegativeAmountOfMoney);
            // A seventh of Wages() is paid per day, rounded up, and money holds the size of the
            // debt while the flag marks it negative: at 70 a wage, two days cost 20, so 20 - 10 =
            // 10.
            Assert.Equal((ulong)(Math.Ceiling(w.Wages() * 2 / 7f) - 10), P.money);
        }

        [Fact]
        public void PerksPanelExplainsEachPerk()
        {
            using var s = Device.NewPlayer();
            var screen = s.Run("call Menu.HumanResourcesButton", "click Explanation of perks", "screen");
            // Row 4 lists a perk followed by three stat lines, each ending in a newline.
            Assert.Contains("Mask/Content/4/Information: - Cecha: Emeryt\n- Dokładność 10\n- Szybkość 10\n- Siła 0\n", screen);
        }

        [Fact]
        public void NewCarIsDevelopedChosenForProductionAndUpgraded()
        {
            using var s = Device.NewPlayer();
            var production = Singleton<Production>.Instance;
            var sedan = production.cars[1];
            var screen = s.Run("call Menu.ProductionButton", "screen");
            Assert.Contains("Sedan/Develop [disabled]", screen);
            // With starting money Sedan cannot be developed, and Minivan shows only its prestige
            // requirement.
            Assert.Contains("Minivan/Status: Wymagany prestiż: 1", screen);
            Assert.DoesNotContain("Minivan/Develop", screen);
            Player.SetMoney(2000000UL);
            s.Run("click Sedan/Develop", "wait 1");
            Assert.Equal(CarStatus.DevelopmentInProgress, sedan.carStatus);
            // Development cost 300 000 of the 2 000 000 set.
            Assert.Equal(1700000UL, P.money);

            P.productionData.endOfDevelopment[1] = DateTime.UtcNow;
            // Saved with the end moved to now, so after the restart the sedan counts as developed.
            P.SaveProduction(P.productionData);
            s.Restart();
            s.Run("wait 5", "call Menu.ProductionButton", "click Sedan/Produce");
            production = Singleton<Production>.Instance;
            sedan = production.cars[1];
            Assert.Same(sedan, production.currentlyManufacturedCar);
            foreach (var stand in Singleton<ProductionController>.Instance.stands)
                Assert.Equal(sedan.features[CarParams.FirstResource + stand.number - 1], stand.materialsRequiredToBuildSubassembly);

            long max = sedan.MaxPrice(), min = sedan.MinPrice();
            s.Run("click Sedan/Upgrade", "click Project development/Upgrade", "click Construction time/Upgrade");
            for (int i = 0; i < 5; i++) s.Run("click Car value/Upgrade");
            Assert.Equal((5, 1, 1), (sedan.carValueLevel, sedan.projectDevelopmentLevel, sedan.carConstructionTimeLevel));
            // The seven upgrades cost 720 000 together: 1 700 000 - 720 000 = 980 000.
            Assert.Equal(1700000UL - 120000 - 600000, P.money);
            // Car value level 5 raises the maximum price by 25% and the minimum by 5%, with
            // integer division: a maximum of 1000 becomes 1250.
            Assert.Equal((max * 125 / 100, min * 105 / 100), (sedan.MaxPrice(), sedan.MinPrice()));
            Assert.DoesNotContain("Car value/Upgrade", s.Screen());

            // an hour of income is counted from the most expensive car developed: the sedan
            var hours = (long)(Singleton<Bonuses>.Instance.bonuses[20].feature * 3600f / sedan.GetCarConstructionTime());
            // The bonus shows the minimum price times the cars built in feature × 3600 seconds:
            // feature 1 and 600 seconds a car give 6.
            Assert.Contains("Content/20/Description: Natychmiastowe otrzymanie " + DisplayedAmount.GetDisplayedAmount(sedan.MinPrice() * hours),
                s.Run("call Menu.BonusesButton", "wait 1", "screen"));
        }
    }
}
