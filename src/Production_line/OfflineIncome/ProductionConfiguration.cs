/*
 * Holds the inputs an offline-income calculation needs (workers, parking, storehouse, stands,
 * power-ups, subassemblies and the car being built) and derives production timing and wage costs
 * from them. The constructor fills every omitted dependency with a default, so a configuration
 * built from a worker list alone is usable. Static factories build empty or ready-to-produce
 * setups from the same constructor, and setters swap parts afterwards. The timing and expense
 * calculations read the current Workers, Stands, Subassemblies and PowerUpManager at call time, so
 * later setter calls change their results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;

namespace Production_line.OfflineIncome
{
    public sealed class ProductionConfiguration
    {
        /// <summary>
        /// Computes wage cost as an int from the end time of each shift's last work and the number
        /// of seconds the workers worked.
        /// </summary>
        public delegate int WorkerExpenses(
            IDictionary<WorkerShift, TimeSpan> lastShiftEnds,
            int numberOfSecondsAgoWorkersWorked
        );

        /// <summary>
        /// Defaults to DefaultWorkerExpenses bound to this instance, so it reads whatever Workers
        /// holds when it is invoked.
        /// </summary>
        public WorkerExpenses _workerExpenses;
        /// <summary>
        /// Readonly, so it is fixed by the constructor; no setter exists for it.
        /// </summary>
        public readonly bool ShouldProduceCars;
        public bool ShouldSellCars;
        public double TaskTimeLeft;

        public List<AssemblyWorker> Workers { get; set; }

        public Parking Parking { get; private set; }

        public Car ProducedCar { get; private set; }

        public OfflineStorehouse Storehouse { get; private set; }

        public PowerUpManager PowerUpManager { get; private set; }

        public List<SubassemblyData> Subassemblies { get; set; }

        public IEnumerable<OfflineStand> Stands { get; private set; }

        public static ProductionConfiguration GetEmptyConfiguration(bool shouldProduceCars = false)
        {
            var assemblyWorkers = new List<AssemblyWorker>();
            var storehouse = new OfflineStorehouse();

            return new ProductionConfiguration(
                assemblyWorkers,
                null,
                null,
                null, 
                storehouse,
                null,
                shouldProduceCars
            );
        }

        public static ProductionConfiguration GetConfigurationCapableOfProducingCars(CarType carType, int carsToProduceInASingleStand = 1)
        {
            var workers = GenerateCheapestWorkersForAllShifts();

            var storehouse = new OfflineStorehouse();
            var parking = new Parking(carsToProduceInASingleStand);

            for (var i = 0; i < carsToProduceInASingleStand; i++)
                storehouse.AddResourcesForCar(carType);

            var car = new Car(carType);

            return new ProductionConfiguration(
                workers,
                null,
                parking,
                car,
                storehouse
            );
        }

        public ProductionConfiguration(
            List<AssemblyWorker> assemblyWorkers,
            WorkerExpenses workerExpenses = null,
            Parking parking = null,
            Car car = null,
            OfflineStorehouse storehouse = null,
            IEnumerable<OfflineStand> stands = null,
            bool shouldProduceCars = true,
            bool shouldSellCars = true,
            PowerUpManager powerUpManager = null,
            List<SubassemblyData> subassemblies = null,
            double taskTimeLeft = 0d
        )
        {
            // Each null argument is replaced here, so Parking, ProducedCar, Storehouse, Stands,
            // PowerUpManager and Subassemblies are non-null after construction. Workers keeps
            // whatever is passed, null included.
            Workers = assemblyWorkers;
            _workerExpenses = workerExpenses ?? DefaultWorkerExpenses;
            Parking = parking ?? new Parking(10);
            ProducedCar = car ?? GetDefaultCar();
            Storehouse = storehouse ?? new OfflineStorehouse();
            Stands = stands ?? GetFullProductionLine();
            ShouldProduceCars = shouldProduceCars;
            ShouldSellCars = shouldSellCars;
            PowerUpManager = powerUpManager ?? PowerUpManager.GetEmptyManager();
            Subassemblies = subassemblies ?? new List<SubassemblyData>();
            TaskTimeLeft = taskTimeLeft;
        }
        public void SetStorehouse(OfflineStorehouse storehouse)
        {
            Storehouse = storehouse;
        }

        public void SetParking(Parking parking)
        {
            Parking = parking;
        }

        public void SetProducedCar(Car car)
        {
            ProducedCar = car;
        }

        public void SetStands(IEnumerable<OfflineStand> stands)
        {
            Stands = stands;
        }

        public void SetPowerUpManager(PowerUpManager powerUpManager)
        {
            PowerUpManager = powerUpManager;
        }

        public void SetWorkers(List<AssemblyWorker> assemblyWorkers)
        {
            Workers = assemblyWorkers;
        }

        public void SetWorkerExpensesFunction(WorkerExpenses workerExpenses)
        {
            _workerExpenses = workerExpenses;
        }

        public void SetShouldSellCars(bool shouldSellCars)
        {
            ShouldSellCars = shouldSellCars;
        }

        public static IEnumerable<OfflineStand> GetFullProductionLine()
        {
            var fullProductionLine = GenerateAllBuiltStands();
            return fullProductionLine;
        }

        public static IEnumerable<OfflineStand> GenerateAllBuiltStands()
        {
            var stands = new List<OfflineStand>();

            for (var i = 0; i < 5; i++)
                stands.Add(new OfflineStand(i, true, TimeSpan.Zero, 0m, 0, 0));

            return stands;
        }

        public bool AreAllStandsBuilt()
        {
            // All returns true for an empty stand list.
            return Stands.All(stand => stand.IsBuilt());
        }

        public float GetTimeNeededToProduceCar(WorkerShift currentShift)
        {
            var powerUpImpact =
                1 - PowerUpManager.GetTotalFasterCarProductionBonus();

            var firstOrDefault = Subassemblies.Where(x => x.upgradeLevel < 5).FirstOrDefault();
            var defaultSecondsToProducePerStand =
                ProducedCar.SecondsToProducePerStand * (firstOrDefault == null ? 5 : 5 - firstOrDefault.upgradeLevel);
            #region AffectedWorkers
            var multiply1 = GetWorkersPerTapSecondsImprovement(
                        currentShift
            );
            var defaultWorkerAmount = 3;
            var firstPart = defaultSecondsToProducePerStand/3;
            var total1 = ((decimal)defaultWorkerAmount - multiply1) * firstPart;

            #endregion

            var total = total1;
            var time = total * powerUpImpact;
            return (float)time;
        }

        private int DefaultWorkerExpenses(
            IDictionary<WorkerShift, TimeSpan> lastShiftEnds,
            int numberOfSecondsAgoWorkersWorked
        )
        {
            lastShiftEnds.TryGetValue(WorkerShift.Morning, out var morningLastWorked);
            lastShiftEnds.TryGetValue(WorkerShift.Afternoon, out var afternoonLastWorked);
            lastShiftEnds.TryGetValue(WorkerShift.Night, out var nightLastWorked);

            
            var morningWorkers = GetAssemblyWorkersForShift(WorkerShift.Morning);
            var afternoonWorkers = GetAssemblyWorkersForShift(WorkerShift.Afternoon);
            var nightWorkers = GetAssemblyWorkersForShift(WorkerShift.Night);
            

            var morningWorkersSalarySum = morningWorkers.Aggregate(0, (a, b) => a + b.GetSalary());
            var afternoonWorkerSalarySum = afternoonWorkers.Aggregate(0, (a, b) => a + b.GetSalary());
            var nightWorkerSalarySum = nightWorkers.Aggregate(0, (a, b) => a + b.GetSalary());

            // Divides by 604800, the number of seconds in a week, so a full week of work charges
            // each salary once.
            var oneSecondOfSalary = numberOfSecondsAgoWorkersWorked / 60d / 60 / 24 / 7; //7 days of pay
            
            var result = 0d;
            
            result += morningWorkersSalarySum * oneSecondOfSalary;
            result += afternoonWorkerSalarySum * oneSecondOfSalary;
            result += nightWorkerSalarySum * oneSecondOfSalary;
            
            return (int) result;
        }

        private IEnumerable<AssemblyWorker> GetAssemblyWorkersForShift(WorkerShift shift)
        {
            var assemblyWorkers = Workers.Where(worker => worker.Shift == shift).ToList();
            return assemblyWorkers;
        }

        public bool IsAnyStandUpgrading()
        {
            return Stands.Any(stand => stand.IsUpgrading());
        }

        public static List<AssemblyWorker> GenerateCheapestWorkersForAllShifts()
        {
            var cheapestWorkers = new List<AssemblyWorker>();
            var morningCheapestWorkers = GenerateCheapestWorkersForSingleShift(WorkerShift.Morning);
            var afternoonCheapestWorkers = GenerateCheapestWorkersForSingleShift(WorkerShift.Afternoon);
            var nightCheapestWorkers = GenerateCheapestWorkersForSingleShift(WorkerShift.Night);

            cheapestWorkers.AddRange(morningCheapestWorkers);
            cheapestWorkers.AddRange(afternoonCheapestWorkers);
            cheapestWorkers.AddRange(nightCheapestWorkers);

            return cheapestWorkers;
        }

        public static List<AssemblyWorker> GenerateCheapestWorkersForSingleShift(WorkerShift shift)
        {
            var cheapestWorkers = new List<AssemblyWorker>();
            
            for (var i = 0; i < 5; i++)
                cheapestWorkers.Add(new AssemblyWorker(shift, 1, 1, 1, 100));

            return cheapestWorkers;
        }

        public TimeSpan GetLongestUpgradeTime()
        {
            var longest = TimeSpan.Zero;
            foreach (var stand in Stands)
                if (stand.UpgradeTimeRemaining > longest)
                {
                    longest = stand.UpgradeTimeRemaining;
                }
            return longest;
        }

        private static Car GetDefaultCar()
        {
            return new Car(CarType.Compact);
        }

        public decimal GetWorkersPerTapSecondsImprovement(WorkerShift currentShift)
        {
            if (Workers.Count == 0) return 0;
            
            var morningShiftWorkersImprovementSum =
                Workers.Where(worker => worker.Shift == currentShift).Sum(worker => worker.SpeedStat);

            var shiftWorkersCount = Workers.Count(worker => worker.Shift == currentShift);
            if (shiftWorkersCount == 0) return 0;

            var averageImprovement = (double) morningShiftWorkersImprovementSum / shiftWorkersCount;
            var asRate = averageImprovement / 10;
            
            return Convert.ToDecimal(asRate);
        }
    }
}
