using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    [Collection("Engine")]
    public class RewardsTests
    {
        readonly ITestOutputHelper log;
        public RewardsTests(ITestOutputHelper log) { this.log = log; }

        static void Away(Session s, double hours)
        {
            s.Run("quit");
            var key = "savegame savedAt";
            var at = JsonConvert.DeserializeObject<DateTime>(XORCipher.Decrypt(PlayerPrefs.GetString(key)));
            PlayerPrefs.SetString(key, XORCipher.Encrypt(JsonConvert.SerializeObject(at.AddHours(-hours).ToString())));
            PlayerPrefs.Save();
            Console.WriteLine("moved " + at + " " + XORCipher.Decrypt(PlayerPrefs.GetString(key)));
            s.Restart();
        }

        [Fact]
        public void Scratch()
        {
            using var s = Session.NewPlayer();
            s.Run("call Testing.BuildAllStands", "call HumanResources.ReplaceWorkersAdvertisement", "call Testing.EmployAllWorkers");
            for (int n = 1; n <= 5; n++) s.Run($"click Stand {n}/quickButtons/buttonMedium", "wait 1");
            s.Run("click Parking/upgradeButton", "click Upgrade button", "wait 1", "click Storehouse/upgradeButton", "click Upgrade button", "wait 2");
            log.WriteLine("before " + Player.Instance.money + " clock " + Player.Instance.dateTime + " park " + Parking.Instance.data.level + " " + Parking.Instance.upgradingInProgress + " store " + Storehouse.Instance.level + " " + Storehouse.Instance.upgradingInProgress+ " units " + ProductionController.Instance.stands[0].unitsProduced);
            Away(s, 2);
            log.WriteLine("savedAt " + XORCipher.Decrypt(PlayerPrefs.GetString("savegame savedAt")));
            s.Run("wait 7");
            log.WriteLine("offline " + SaveGame.Instance.GetOfflineTime() + " " + ApiManager.Instance.serverDateTime + " " + DateTime.UtcNow);
            log.WriteLine(s.Screen());
            var oi = Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance;
            var cfg = (Production_line.OfflineIncome.ProductionConfiguration)typeof(Production_line.OfflineIncome.OfflineIncome).GetField("configuration", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(oi);
            log.WriteLine($"workers {cfg.Workers.Count} built {cfg.AreAllStandsBuilt()} car {cfg.ProducedCar.Type} res {string.Join(",", Enumerable.Range(0,5).Select(cfg.Storehouse.GetResourceCount))} can {oi.CanProduceCars()} parked {cfg.Parking.GetNumParkedCars()}");
            var t0 = DateTime.Now;
            s.Run("wait 30");
            log.WriteLine("took " + (DateTime.Now - t0) + " money " + Player.Instance.money);
            log.WriteLine(s.Screen());
            s.Run("click Take");
            log.WriteLine("after " + Player.Instance.money + " clock " + Player.Instance.dateTime + " park " + Parking.Instance.data.level + " " + Parking.Instance.upgradingInProgress + " store " + Storehouse.Instance.level + " " + Storehouse.Instance.upgradingInProgress+ " units " + ProductionController.Instance.stands[0].unitsProduced + " mat " + string.Join(",", Storehouse.Instance.rawMaterials.Select(m => m.Value.quantity)));
            log.WriteLine(s.Screen());
        }
    }
}
