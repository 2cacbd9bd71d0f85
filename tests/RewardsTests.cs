/*
 * Exercises offline income, the daily login, tasks with their mailbox messages, and achievements
 * by driving a running game through a Device. The Device takes text commands such as click, call
 * and wait, and returns a screen dump whose labelled lines the asserts search. Away stands for a
 * player's absence: it quits the game, shifts saved dates back through Back, then restarts and
 * waits, so the game's own catch-up logic runs before the asserts read singletons such as Player,
 * Tasks and Achievements. Factory gives offline tests a new player with a built, staffed and
 * stocked line. The "Engine" collection keeps these tests from running in parallel with each
 * other.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Offline income, daily login, tasks with the mailbox, achievements. Time away is made by moving the saved dates
    // into the past while the game is closed, as they would be after a player's absence.
    [Collection("Engine")]
    public class RewardsTests
    {
        /// <summary>
        /// Evaluated on every access rather than cached, so reads after a Restart go through
        /// Singleton again.
        /// </summary>
        static Player Player => Singleton<Player>.Instance;

        // Moves the dates saved under these keys back by that many hours.
        static void Back(double hours, params string[] keys)
        {
            foreach (var key in keys)
            {
                // Saved values live in PlayerPrefs under the key with this prefix.
                var pref = "savegame " + key;
                // Stored values are XOR-encrypted JSON, so they are decrypted before any date can
                // be read.
                var value = XORCipher.Decrypt(PlayerPrefs.GetString(pref));
                string moved;
                // savedAt holds a bare serialized DateTime and is shifted directly; the other keys
                // hold whole objects.
                if (key == "savedAt") moved = JsonConvert.DeserializeObject<DateTime>(value).AddHours(-hours).ToString();
                else
                {
                    // These values are a JSON string whose content is itself JSON, so they are
                    // unwrapped once and then parsed.
                    var json = (JContainer)JToken.Parse(JsonConvert.DeserializeObject<string>(value));
                    // Only dates after year 1 are moved, since DateTime.MinValue marks an unset
                    // date and MinValue.AddHours(-2) would throw ArgumentOutOfRangeException.
                    foreach (var date in json.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.Date && ((DateTime)v.Value).Year > 1))
                        date.Value = ((DateTime)date.Value).AddHours(-hours);
                    moved = json.ToString(Formatting.None);
                }
                // Wrapping the result back into a JSON string and encrypting it restores the shape
                // that was read above.
                PlayerPrefs.SetString(pref, XORCipher.Encrypt(JsonConvert.SerializeObject(moved)));
            }
            // Flushes to storage so that the restarted game loads the shifted dates.
            PlayerPrefs.Save();
        }

        // The player quits, is away for that many hours and starts the game again.
        static void Away(Device s, double hours, params string[] keys)
        {
            // Quitting first makes this edit the last write before the restart reads the save.
            s.Run("quit");
            // savedAt is moved on every call; with no other keys, as in the offline-income tests,
            // it alone makes up the absence.
            Back(hours, keys.Append("savedAt").ToArray());
            s.Restart();
            // Gives the restarted game time to load and open its start-up panels.
            s.Run("wait 10");
        }

        // A whole line and a worker at each stand (debug panel), 5 of each raw material bought with the quick buttons.
        static Device Factory()
        {
            var s = Device.NewPlayer();
            s.Run("call Testing.BuildAllStands", "call HumanResources.ReplaceWorkersAdvertisement", "call Testing.EmployAllWorkers");
            // Stand object names run from 1 to 5, and the short wait lets each purchase land
            // before the next click.
            for (int n = 1; n <= 5; n++) s.Run($"click Stand {n}/quickButtons/buttonMedium", "wait 0.2");
            return s;
        }

        /// <summary>
        /// Income earned while away that the offline panel holds until Take, Take x2 or Close
        /// settles it.
        /// </summary>
        static ulong NotCollected => Player.offlineIncomeManagerData.notCollectedIncome;

        [Fact]
        public void OfflineIncomeIsTakenAfterTimeAwayWhileTheFactoryMovedOn()
        {
            using var s = Factory();
            // A parking upgrade is started before leaving, so the level check below shows that it
            // finished while the player was away.
            s.Run("click Parking/upgradeButton", "click Upgrade button", "wait 1");
            var clock = Player.dateTime;
            // The wage sum is divided by 7 to get a day and scaled by 8/24 for eight game hours,
            // so wages summing to 2100 give 300 a day and 100 for the absence.
            var wages = HumanResources.data.employedWorkers.Sum(w => w.Wages()) / 7.0 * 8 / 24; // 2 hours away are 8 game hours
            Away(s, 2);
            s.Run("wait 60");
            var screen = s.Screen();
            // Each single digit of the paid wages sits in its own Amount N text, and the screen
            // lists them opposite to reading order, so digits 5 then 3 read as 35.
            var paid = int.Parse(string.Concat(Regex.Matches(screen, @"Employee remuneration container/Amount container/Amount \d/Text: (\d)").Select(m => m.Groups[1].Value).Reverse()));
            // The wide range allows for how the offline simulation rounds time and wages.
            Assert.InRange(paid, wages * 0.9, wages * 1.2);
            // The panel shows the real two hours away: Hour 1 and Hour 2 make 02, and Minute 2 is
            // the last minute digit.
            Assert.Contains("Time container/Hour 1/Text: 0", screen);
            Assert.Contains("Time container/Hour 2/Text: 2", screen);
            Assert.Contains("Time container/Minute 2/Text: 0", screen);
            Assert.Contains("Buttons container/Take [tap]", screen);
            var income = NotCollected;
            var money = Player.money;
            Assert.True(income > 0);
            s.Run("click Take", "wait 1");
            Assert.Equal(money + income, Player.money);
            Assert.Equal(0ul, NotCollected);
            Assert.DoesNotContain("OfflineIncomePanel", s.Screen());
            // The game clock is checked against the eight game hours that two real hours make.
            Assert.True(Player.dateTime >= clock.AddHours(8));
            Assert.Equal(1, Singleton<Parking>.Instance.data.level);
            // stands[1] is the second stand, which must have made cars offline.
            Assert.True(Singleton<ProductionController>.Instance.data.stands[1].unitsProduced >= 4);
            // Every raw material below 2 shows that the line used up the five of each bought by
            // Factory.
            Assert.All(Singleton<Storehouse>.Instance.rawMaterials.Values, m => Assert.True(m.quantity < 2));
        }

        // A stand upgrade that ends while the player is away holds the line only until it ends, then cars are made again.
        [Fact]
        public void OfflineProductionGoesOnOnceAStandUpgradeEnds()
        {
            using var s = Factory();
            // The upgrades and the added money let Stand 1's next upgrade be paid.
            s.Run("call Testing.UpgradeStands", "call Testing.UpgradeStands", "click Add money 10000");
            s.Run("click Stand 1/upgradeButton", "click Upgrade button", "wait 1");
            Assert.Equal(StandState.Upgrading, Singleton<ProductionController>.Instance.stands[0].state);
            Away(s, 2);
            s.Run("wait 60");
            // Used-up materials show that production resumed once the upgrade ended, instead of
            // stopping for the whole absence.
            Assert.All(Singleton<Storehouse>.Instance.rawMaterials.Values, m => Assert.True(m.quantity < 2));
        }

        [Theory]
        [InlineData("Take x2", 2)]
        [InlineData("Close", 0)]
        public void OfflineIncomeIsDoubledByAnAdOrForfeitedOnClose(string button, int times)
        {
            using var s = Factory();
            Away(s, 2);
            s.Run("wait 60");
            var income = NotCollected;
            var money = Player.money;
            s.Run("click " + button, "wait 1");
            // Take x2 pays the income twice, while Close, with times 0, leaves money unchanged.
            Assert.Equal(money + income * (ulong)times, Player.money);
            Assert.DoesNotContain("OfflineIncomePanel", s.Screen());
            // A restart with no time away must not show the panel again, so either choice clears
            // the pending income.
            Away(s, 0);
            Assert.DoesNotContain("OfflineIncomePanel", s.Run("wait 5", "screen"));
        }

        // Ten hours away: the offline simulation steps 5 s at a time. Income not taken stays for the next start, with its time.
        [Fact]
        public void OfflineIncomeNotTakenWaitsForTheNextStart()
        {
            using var s = Factory();
            Away(s, 10);
            s.Run("wait 60");
            var income = NotCollected;
            Assert.True(income > 0);
            // The income is left untaken and the game starts again at once.
            Away(s, 0);
            var screen = s.Run("wait 5", "screen");
            // Hour 1 = 1 and Hour 2 = 0 read as 10 hours, the first absence kept with the income
            // rather than the zero of this restart.
            Assert.Contains("Time container/Hour 1/Text: 1", screen);
            Assert.Contains("Time container/Hour 2/Text: 0", screen);
            var money = Player.money;
            s.Run("click Take", "wait 1");
            Assert.Equal(money + income, Player.money);
        }

        [Fact]
        public void DailyRewardIsCollectedEachDayAndAMissedDayRestartsTheTable()
        {
            using var s = Device.NewPlayer();
            // A brand new player gets no daily panel on the first start.
            Assert.DoesNotContain("DailyLoginPanel/", s.Screen());
            var collected = new System.Collections.Generic.List<long>();
            foreach (var hours in new[] { 24, 24, 48 })
            {
                // Only dailyLogin and savedAt are moved: one day, one more day, then a two-day gap
                // that misses a day.
                Away(s, hours, "dailyLogin");
                s.Run("click Close", "wait 2");
                Assert.Contains("DailyLoginPanel/Panel container(Clone)/Collect [tap]", s.Screen());
                var money = Player.money;
                s.Run("click Collect", "wait 4");
                // Money is unsigned, so the difference is cast to long for the list.
                collected.Add((long)(Player.money - money));
                Assert.DoesNotContain("DailyLoginPanel/", s.Screen());
            }
            var rewards = Singleton<DailyLogin>.Instance.rewards;
            var day = rewards[0].Money();
            // Day one pays a day's amount and day two twice that; after the missed day the table
            // restarts and pays the first amount again.
            Assert.Equal(new[] { day, 2 * day, day }, collected);
            // After the restart only the first of the six rewards is marked Collected.
            Assert.Equal(new[] { RewardState.Collected }.Concat(Enumerable.Repeat(RewardState.NotCollectedYet, 5)), rewards.Select(r => r.state));
            // All three logins count toward the daily-login achievement, including the one after
            // the missed day.
            Assert.Equal(3, Singleton<Achievements>.Instance.data.achievements.First(a => a.type == AchievementType.DailyLogin).amount);
        }

        [Fact]
        public void TaskFailsWhenItsTimeRunsOutWhileAwayAndNewOnesCostCrystalsToSkipTheWait()
        {
            using var s = Device.NewPlayer();
            s.Run("call Menu.TasksButton", "wait 1");
            // A new player is offered exactly three tasks.
            Assert.Equal(3, s.Screen().Split('\n').Count(l => l.EndsWith("Task container(Clone)/Accept [tap]")));
            s.Run("click Accept", "wait 1");
            var task = Singleton<Tasks>.Instance.selectedTask;
            Assert.Contains("Task selected(Clone)/Progress/Text: 0/" + task.numberOfCarsToBuild, s.Screen());
            // task.time / 3600 turns seconds into hours, and one hour more makes the absence
            // outlast the task's time.
            Away(s, task.time / 3600 + 1, "tasks");
            s.Run("click Close", "wait 1");
            Assert.Equal(TasksState.WaitingForNewTask, Singleton<Tasks>.Instance.state);
            s.Run("call Menu.MailboxButton", "wait 1");
            Assert.Contains("Message container(Clone)/Text: Niestety, zadanie nie zostało wykonane", s.Screen());
            s.Run("click PanelBackgroundLarge(Clone)/ButtonClose", "call Menu.TasksButton", "wait 1", "click Skip", "wait 1");
            // A new player starts with 25 crystals, so skipping the wait for new tasks costs 5.
            Assert.Equal(20, Player.crystals);
            var offers = Singleton<Tasks>.Instance.tasksToSelectFrom.Select(t => t.priceMoney).ToList();
            Assert.Equal(3, offers.Count);
            Assert.Contains("Select task(Clone)/Change tasks [tap]", s.Screen());
            s.Run("click Change tasks", "wait 1");
            // Offers are compared by their prices, so after Change tasks the drawn set must
            // differ.
            Assert.NotEqual(offers, Singleton<Tasks>.Instance.tasksToSelectFrom.Select(t => t.priceMoney));
        }

        [Fact]
        public void TaskIsFulfilledWithCarsFromTheLineAndTheMailboxTellsTheReward()
        {
            using var s = Device.NewPlayer();
            s.Run("call Menu.TasksButton", "wait 1", "click Accept", "wait 1");
            var task = Singleton<Tasks>.Instance.selectedTask;
            var money = Player.money;
            // Cars come to the parking from the debug panel as from the line; the parking sells them meanwhile.
            for (int i = 0; i < 30 && Singleton<Tasks>.Instance.selectedTask != null; i++) s.Run("call Testing.AddCars 10", "wait 120");
            Assert.Equal(TasksState.WaitingForNewTask, Singleton<Tasks>.Instance.state);
            // At least, because the parking's own car sales add money on top of the task's reward.
            Assert.True(Player.money >= money + (ulong)task.priceMoney);
            s.Run("call Menu.MailboxButton", "wait 1");
            Assert.Contains("Message container(Clone)/Text: Zadanie wykonane. Otrzymałeś", s.Screen());
            // A completed task counts once toward the task achievement.
            Assert.Equal(1, Singleton<Achievements>.Instance.data.achievements.First(a => a.type == AchievementType.Task).amount);
        }

        [Fact]
        public void AchievementFromPlayIsCollectedInCrystals()
        {
            using var s = Device.NewPlayer();
            // Stand 1 is built and the 8 s wait lets its construction finish before the panel
            // opens.
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 8", "call Menu.AchievementsButton", "wait 1");
            var screen = s.Screen();
            Assert.Contains("Achievement container(Clone)/Target: Zbuduj stanowisko 1 razy", screen);
            Assert.Equal(1, screen.Split('\n').Count(l => l.EndsWith("Achievement container(Clone)/Collect [tap]")));
            var achievements = Singleton<Achievements>.Instance.data.achievements;
            var built = achievements.First(a => a.type == AchievementType.ProductionLine);
            // The host taps the newest of same-named objects, so the row's own button is tapped here.
            built.container.transform.Find("Collect").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            s.Run("wait 1");
            // Money for the reward: 25 starting crystals plus 5 make 30.
            Assert.Equal(30, Player.crystals);
            // Collecting raises the level to 1 and resets the count, so the next target becomes 5
            // builds.
            Assert.Equal((1, 0L), (built.level, built.amount));
            Assert.Contains("Achievement container(Clone)/Target: Zbuduj stanowisko 5 razy", s.Screen());
            // Collecting an achievement itself counts toward the achievement-type entry.
            Assert.Equal(1, achievements.First(a => a.type == AchievementType.Achievement).amount);
            // The restart checks that the new level was saved.
            s.Restart();
            s.Run("wait 5");
            Assert.Equal(1, Singleton<Achievements>.Instance.data.achievements.First(a => a.type == AchievementType.ProductionLine).level);
        }
    }
}
