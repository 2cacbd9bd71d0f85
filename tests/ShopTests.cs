using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    [Collection("Engine")]
    public class ShopTests
    {
        readonly ITestOutputHelper log;
        public ShopTests(ITestOutputHelper log) { this.log = log; }

        [Fact]
        public void Scratch()
        {
            using var s = Session.NewPlayer();
            s.Run("call Testing.AddCars 9", "wait 12");
            log.WriteLine("parking " + Singleton<Parking>.Instance.data.parkingCars.Count + " money " + Singleton<Player>.Instance.money + " " + string.Join(",", Singleton<Parking>.Instance.data.parkingCars.Select(c => c.state)));
        }
    }
}
