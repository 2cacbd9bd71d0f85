/*
 * Simulates what a production line earned while the player was away. The simulation runs in fixed
 * game-second steps, either all at once or one step per frame as a coroutine. SetConfiguration
 * must run first: it stores the configuration, the offline duration (by default four game seconds
 * per real second), the sign-out time, the bonus seconds and the task time. Each step first tries
 * to sell a parked car, then repairs stands and may build a car. Worker expenses are subtracted at
 * the end, and the result floors at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using UnityEngine;
using Random = System.Random;

namespace Production_line.OfflineIncome
{
    public sealed class OfflineIncome : Singleton<OfflineIncome>
    {
        /// <summary>
        /// Set by both income methods before the simulation runs; the reported net income is
        /// earnings minus this value.
        /// </summary>
        [HideInInspector]
        public ulong workerExpenses;
        [HideInInspector]
        public int speedUpTimeInSeconds;
        /// <summary>
        /// When true, SetConfiguration multiplies the offline seconds by four through
        /// GetSecondsInGame.
        /// </summary>
        [HideInInspector]
        public bool multiplySeconds = true;
        /// <summary>
        /// Only when true can IsAnyStandBroken report a broken stand, which marks parked cars as
        /// made on a broken stand.
        /// </summary>
        [HideInInspector]
        public bool takeIntoConsiderationNumberOfUnitsProduced;

        public static readonly float lowerPriceMultiplier = 0.2f;

        private ProductionConfiguration configuration;
        /// <summary>
        /// Offline duration in game seconds, as stored by SetConfiguration; both the simulation and
        /// the shift split walk through this many seconds.
        /// </summary>
        private int onlineTimeInSeconds;
        /// <summary>
        /// Seconds of earnings bonus; StartOfProduceAndSellCars turns them into bonusTimeLeft.
        /// </summary>
        private int accountBalance;
        private DateTime lastSignOutTime;
        private const int defaultInterval = 5;
        /// <summary>
        /// Step length in game seconds, recalculated by each income method;
        /// GetShiftsSpanningTimeOffline also reads it, so it must be set before expenses are worked
        /// out.
        /// </summary>
        private int interval = 1;
        /// <summary>
        /// Production progress carried between steps, so leftover seconds from one car count toward
        /// the next.
        /// </summary>
        private float timeUntilNextItemIsProduced;
        /// <summary>
        /// Selling progress, carried over the same way as production progress.
        /// </summary>
        private float timeUntilNthCarIsSold;
        /// <summary>
        /// Gross result of the coroutine run, copied from incomeForOfflineTime3 when the run ends.
        /// </summary>
        private ulong incomeForOfflineTime;

        private ulong incomeForOfflineTime1;
        private const int timeIntervalForState = 500;

        /// <summary>
        /// Running gross earnings of the current simulation, reset by StartOfProduceAndSellCars.
        /// </summary>
        private ulong incomeForOfflineTime3;

        private TimeSpan offlineTimeSpan;
        private TimeSpan bonusTimeLeft;
        private TimeSpan remainingTime;
        private TimeSpan taskTimeLeft;
        private TimeSpan upgradeTimeLeft;
        private DateTime currentDateTime;

        public bool CanProduceCars()
        {
            // Offline production needs staff on some shift that overlapped the offline time,
            // resources for one car, and every stand built.
            return WereWorkersAvailable() && configuration.Storehouse.HasEnoughResourcesForCar(configuration.ProducedCar.Type, false) && configuration.AreAllStandsBuilt();
        }

        private int CalculateWorkerExpenses()
        {
            // The per-shift durations are counted in steps of the current interval, so interval
            // has to be set before this call.
            IDictionary<WorkerShift, TimeSpan> timesSpendInSpecificShifts = GetShiftsSpanningTimeOffline();
            return configuration._workerExpenses(timesSpendInSpecificShifts, onlineTimeInSeconds);
        }

        public static int GetSecondsInGame(int secondsOfflineInRL)
        {
            // One real second counts as four game seconds, so 10 real minutes become 2400 game
            // seconds.
            return secondsOfflineInRL * 4;
        }

        private void ProduceCar(WorkerShift shift)
        {
            // At most one car is finished per step: a 20-second step against a 30-second car time
            // leaves 20 s of progress, and the next step reaches 40 s, makes a car and keeps 10 s.
            timeUntilNextItemIsProduced += interval;
            float timeNeededToProduceCar = this.configuration.GetTimeNeededToProduceCar(shift);
            if (timeUntilNextItemIsProduced >= timeNeededToProduceCar)
            {
                configuration.Storehouse.RemoveResourcesForCar(this.configuration.ProducedCar.Type, false);
                if (this.configuration.Subassemblies.Count > 0)
                {
                    // Each finished car removes the last queued subassembly, if there is one.
                    this.configuration.Subassemblies.Remove(configuration.Subassemblies.Last());
                }
                Car producedCar = this.configuration.ProducedCar;
                producedCar.SetIdealPartsNumber(GetIdealPartsNumber(shift));
                // The car is flagged when a stand is broken and no maintenance worker exists;
                // IsAnyStandBroken is false unless takeIntoConsiderationNumberOfUnitsProduced is
                // set.
                this.configuration.Parking.ParkCar(producedCar, IsAnyStandBroken() && !IsMaintenancePersonPresent());
                timeUntilNextItemIsProduced -= timeNeededToProduceCar;
                foreach (OfflineStand offlineStand in this.configuration.Stands)
                {
                    offlineStand.OnUnitWasProduced();
                }
                // Built cars count toward the task only while task time remains.
                if (taskTimeLeft > TimeSpan.Zero)
                {
                    Singleton<Tasks>.Instance.CarWasBuilt(producedCar.Type);
                }
            }
        }

        private ulong TrySellCar()
        {
            if (configuration.Parking.IsEmpty())
            {
                return 0ul;
            }

            // Selling speed grows with the power-up bonus: a 20-second step with a 0.25 bonus adds
            // 25 seconds of progress.
            timeUntilNthCarIsSold += (float) ((decimal) interval * ((decimal) 1 + configuration.PowerUpManager.GetTotalFasterCarSellingBonus()));

            int timeNeededToWaitForCarToBeSold = configuration.Parking.GetNextCarSellTime();
            if (timeUntilNthCarIsSold >= timeNeededToWaitForCarToBeSold)
            {
                timeUntilNthCarIsSold -= timeNeededToWaitForCarToBeSold;
                
                long amountOfCoinsForTheCar =  configuration.Parking.SellCar();
                // Example: a 1000-coin car with a 10 percent player increase becomes 1100; an
                // earning bonus of 0.5 makes it 1650, and while bonus time remains it is also
                // multiplied by the bonus multiplier.
                amountOfCoinsForTheCar += Convert.ToInt64((amountOfCoinsForTheCar * (Singleton<Player>.Instance.percentOfIncreasePriceOfCars / 100f)));
                decimal totalEarningBonus = configuration.PowerUpManager.GetTotalEarningBonus();
                return (ulong) ((decimal)amountOfCoinsForTheCar * ((decimal) 1 + totalEarningBonus) * (decimal)(this.bonusTimeLeft > TimeSpan.Zero ? Singleton<Bonuses>.Instance.bonusToEarningsMultiplier : 1));
            }
            return 0ul;
        }

        /// <summary>
        /// Simple expense estimate used when shifts are ignored: only morning-shift workers are
        /// paid, for the offline time plus the sped-up time.
        /// </summary>
        private ulong CalculateWorkerExpensesDoNotTakeIntoConsiderationShifts()
        {
            ulong workerExpenses = 0;
            float secondsInDay = 24 * 60 * 60;
            using (List<AssemblyWorker>.Enumerator enumerator = this.configuration.Workers.FindAll(worker => worker.Shift == WorkerShift.Morning).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    AssemblyWorker assemblyWorker = enumerator.Current;
                    // The salary is divided by seven to get a daily amount; a salary of 700 gives
                    // 100 a day, and 43200 seconds, half a day, costs 50.
                    float dailySalary = assemblyWorker.GetSalary() / 7f;
                    workerExpenses += Convert.ToUInt64(dailySalary * ((this.onlineTimeInSeconds + this.speedUpTimeInSeconds) / secondsInDay));
                }
            }
            // Only this path records the wages with HumanResources here.
            Singleton<HumanResources>.Instance.AddPaidWages(workerExpenses);
            return workerExpenses;
        }

        /// <summary>
        /// Counts the stands that produce an ideal part for one car, drawing one random number per
        /// stand.
        /// </summary>
        private int GetIdealPartsNumber(WorkerShift shift)
        {
            decimal totalStandQualityBonus = this.configuration.PowerUpManager.GetTotalStandQualityBonus();
            int idealPartsNumber = 0;
            Random random = new Random();
            foreach (OfflineStand offlineStand in this.configuration.Stands)
            {
                decimal chanceForIdealPart = offlineStand.ChanceForIdealPart;
                AssemblyWorker workerForStand = GetWorkerForStand(offlineStand.Id, shift);
                decimal mechanicPercentageMultiplayer = 0;
                if (workerForStand != null)
                {
                    mechanicPercentageMultiplayer = (decimal)workerForStand.QualityStat;
                }
                // The chance adds the stand's own chance, the worker's quality stat as a
                // percentage and the stand quality bonus; a 0.5 chance with quality 20 and a 0.1
                // bonus gives 0.8.
                chanceForIdealPart += mechanicPercentageMultiplayer / 100;
                chanceForIdealPart += totalStandQualityBonus;
                if (random.NextDouble() <= (float)chanceForIdealPart)
                {
                    idealPartsNumber++;
                }
            }
            return idealPartsNumber;
        }

        private bool IsMaintenancePersonPresent()
        {
            var workers = configuration.Workers;
            return workers.Any(worker => worker.isMaintenancePerson);
        }
        
        /// <summary>
        /// Returns 0 when no subassembly is queued.
        /// </summary>
        public int HowManyTimesMaterialsWereSubtractedForLastSubassembly()
        {
            if (this.configuration.Subassemblies.Count > 0)
            {
                return this.configuration.Subassemblies.Last().howManyTimesMaterialsWereSubtracted;
            }
            return 0;
        }

        private bool WereWorkersAvailable()
        {
            IDictionary<WorkerShift, TimeSpan> shiftsSpanningTimeOffline = GetShiftsSpanningTimeOffline();
            if (configuration.Workers.Count == 0)
            {
                return false;
            }
            // Missing shift keys leave the time at zero, so that shift is treated as not working.
            shiftsSpanningTimeOffline.TryGetValue(WorkerShift.Morning, out TimeSpan morningTime);
            shiftsSpanningTimeOffline.TryGetValue(WorkerShift.Afternoon, out TimeSpan afternoonTime);
            shiftsSpanningTimeOffline.TryGetValue(WorkerShift.Night, out TimeSpan nightTime);
            bool morningShiftAvailable = false;
            bool afternoonShiftAvailable = false;
            bool nightShiftAvailable = false;
            if (morningTime > TimeSpan.Zero)
            {
                morningShiftAvailable = CheckShiftWasAvailableForWork(WorkerShift.Morning);
            }
            if (afternoonTime > TimeSpan.Zero)
            {
                afternoonShiftAvailable = CheckShiftWasAvailableForWork(WorkerShift.Afternoon);
            }
            if (nightTime > TimeSpan.Zero)
            {
                nightShiftAvailable = CheckShiftWasAvailableForWork(WorkerShift.Night);
            }

            return morningShiftAvailable || afternoonShiftAvailable || nightShiftAvailable;
        }

        private bool CheckShiftWasAvailableForWork(WorkerShift shift)
        {
            int normalWorkersNumber = this.configuration.Workers.Count((AssemblyWorker worker) => worker.Shift == shift && !worker.isMaintenancePerson);
            // A shift counts as staffed only with exactly five non-maintenance workers; four or
            // six both fail.
            return normalWorkersNumber == 5;
        }

        /// <summary>
        /// Runs the whole simulation at once and returns the net income; unlike
        /// CalculateIncomeForOfflineTime, it does not notify OfflineIncomeManager.
        /// </summary>
        public ulong IncomeForOfflineTime(bool shouldTakeWorkerExpensesIntoAccount = true)
        {
            // One step per two game hours of offline time, rounded and at least one second: 40
            // game hours give a 20-second step, and short absences use 1-second steps.
            interval = Mathf.Max(1, Convert.ToInt32(new TimeSpan(0, 0, this.onlineTimeInSeconds).TotalHours / 2.0));
            workerExpenses = shouldTakeWorkerExpensesIntoAccount ? Convert.ToUInt64(CalculateWorkerExpenses()) : CalculateWorkerExpensesDoNotTakeIntoConsiderationShifts();
            if (!IsOfflineIncomePossible())
            {
                return 0;
            }
            ulong incomeForOfflineTime = ProduceAndSellCars();
            // The income is unsigned, so the subtraction is guarded to return zero instead of
            // wrapping.
            if (workerExpenses > incomeForOfflineTime)
            {
                return 0;
            }
            return incomeForOfflineTime - workerExpenses;
        }

        private ulong ProduceAndSellCars()
        {
            StartOfProduceAndSellCars();
            while (remainingTime > TimeSpan.Zero)
            {
                // The loop stops early once nothing is left to build or sell, but it keeps running
                // while parked cars wait to be sold even if production has stopped.
                if (!configuration.Storehouse.HasEnoughResourcesForCar(configuration.ProducedCar.Type, false) && configuration.Parking.IsEmpty())
                {
                    break;
                }
                WorkOfProduceAndSellCars();
            }
            return incomeForOfflineTime3;
        }

        private void StartOfProduceAndSellCars()
        {
            incomeForOfflineTime3 = 0;
            // Resets all per-run state, so a run can be repeated after SetConfiguration without
            // stale counters.
            offlineTimeSpan = new TimeSpan(0, 0, onlineTimeInSeconds);
            remainingTime = offlineTimeSpan;
            bonusTimeLeft = new TimeSpan(0, 0, accountBalance);
            upgradeTimeLeft = configuration.GetLongestUpgradeTime();
            // The simulated clock starts at the sign-out time and is moved backward by each step.
            currentDateTime = lastSignOutTime;
        }

        private void WorkOfProduceAndSellCars()
        {
            // The shift that decides car time and part quality is read before the clock steps
            // back, while the training check uses the time after the step.
            WorkerShift shiftCoveringDateTime = GetShiftCoveringDateTime(currentDateTime);
            remainingTime = remainingTime.Subtract(TimeSpan.FromSeconds((double)interval));
            taskTimeLeft = taskTimeLeft.Subtract(TimeSpan.FromSeconds((double)interval));
            bonusTimeLeft = bonusTimeLeft.Subtract(TimeSpan.FromSeconds((double)interval));
            currentDateTime = currentDateTime.Subtract(TimeSpan.FromSeconds((double)interval));
            
            // Selling comes before production, so a car built in this step can be sold no earlier
            // than the next step.
            if (configuration.ShouldSellCars)
            {
                incomeForOfflineTime3 += TrySellCar();
            }
            if (upgradeTimeLeft > TimeSpan.Zero)
            {
                upgradeTimeLeft = upgradeTimeLeft.Subtract(TimeSpan.FromSeconds((double)interval));
            }
            TryToRepairStands();
            // Production waits until the longest upgrade time has passed.
            bool hasEnoughCarBoughtForUpgrade = upgradeTimeLeft <= TimeSpan.Zero;
            bool hasEnoughResourcesForCar = configuration.Storehouse.HasEnoughResourcesForCar(configuration.ProducedCar.Type, false);
            if (hasEnoughCarBoughtForUpgrade && configuration.ShouldProduceCars && hasEnoughResourcesForCar && !configuration.Parking.IsFull() && !IsAnyWorkerInTraining(GetShiftCoveringDateTime(currentDateTime), currentDateTime))
            {
                ProduceCar(shiftCoveringDateTime);
            }
            configuration.PowerUpManager.Tick(TimeSpan.FromSeconds((double)interval));
        }

        private bool IsAnyWorkerInTraining(WorkerShift shift, DateTime currentDateTime)
        {
            return this.configuration.Workers.Any((AssemblyWorker worker) => worker.Shift == shift && worker.Trains(currentDateTime));
        }

        /// <summary>
        /// Estimates seconds of production from current stock, using the slowest shift's car time
        /// for each car. The loop takes the resources out of the storehouse while it counts, so
        /// stock is lower afterward.
        /// </summary>
        public float HowLongOfflineProductionCanWork()
        {
            // Calculate the time of production on given shift.
            float afternoonCarTime = configuration.GetTimeNeededToProduceCar(WorkerShift.Afternoon);
            float morningCarTime = configuration.GetTimeNeededToProduceCar(WorkerShift.Morning);
            float nightCarTime = configuration.GetTimeNeededToProduceCar(WorkerShift.Night);
            // Find max time.
            float maxTimeOfProduceOneCar = new List<float>
            {
                afternoonCarTime,
                morningCarTime,
                nightCarTime
            }.Max();
            int producibleCars = 0;
            bool first = false;
            // The first check passes false and every later one passes true.
            while (configuration.Storehouse.HasEnoughResourcesForCar(configuration.ProducedCar.Type, first))
            {
                configuration.Storehouse.RemoveResourcesForCar(configuration.ProducedCar.Type, first);
                first = true;
                producibleCars++;
            }
            return maxTimeOfProduceOneCar * (float)producibleCars;
        }

        /// <summary>
        /// Coroutine variant: it sets up the same way as IncomeForOfflineTime, but reports the
        /// result to OfflineIncomeManager when the simulation finishes instead of returning it.
        /// </summary>
        public void CalculateIncomeForOfflineTime(bool shouldTakeWorkerExpensesIntoAccount = true)
        {
            interval = Mathf.Max(1, Convert.ToInt32(new TimeSpan(0, 0, onlineTimeInSeconds).TotalHours / 2.0));
            workerExpenses = shouldTakeWorkerExpensesIntoAccount ? Convert.ToUInt64(CalculateWorkerExpenses()) : CalculateWorkerExpensesDoNotTakeIntoConsiderationShifts();
            if (!IsOfflineIncomePossible())
            {
                // With no way to earn, the result is reported at once with zero income, so the
                // expenses are still passed along.
                incomeForOfflineTime = 0;
                OnIncomeForOfflineTimeWasCalculated();
                return;
            }
            StartCoroutine(ProduceAndSellCarsCoroutine());
        }

        private void TryToRepairStands()
        {
            // Every broken stand is repaired in any step where a maintenance worker exists.
            if (IsMaintenancePersonPresent())
            {
                foreach (OfflineStand offlineStand in configuration.Stands)
                {
                    if (offlineStand.IsStandBroken())
                    {
                        offlineStand.RepairStand();
                    }
                }
            }
        }

        private bool IsAnyStandBroken()
        {
            if (!takeIntoConsiderationNumberOfUnitsProduced)
            {
                return false;
            }
            return this.configuration.Stands.Any(offlineStand => offlineStand.IsStandBroken());
        }

        public void SetConfiguration(ProductionConfiguration productionConfiguration, int offlineTimeInSeconds, DateTime? lastTimeSignOutDateTime = null, int secondsInCredit = 0)
        {
            configuration = productionConfiguration;
            onlineTimeInSeconds = multiplySeconds ? GetSecondsInGame(offlineTimeInSeconds) : offlineTimeInSeconds;
            accountBalance = secondsInCredit;
            

            // Without a sign-out time the current time is used, so shifts are counted backward
            // from now.
            lastSignOutTime = lastTimeSignOutDateTime != null ? (DateTime)lastTimeSignOutDateTime : DateTime.Now;
            taskTimeLeft = new TimeSpan(0, 0, Convert.ToInt32(productionConfiguration.TaskTimeLeft));
        }

        private void OnFinishOfCalculatingOfflineIncome()
        {
            incomeForOfflineTime = incomeForOfflineTime3;
            OnIncomeForOfflineTimeWasCalculated();
        }

        private void OnIncomeForOfflineTimeWasCalculated()
        {
            // When expenses exceed earnings, zero income is reported together with the full
            // expenses.
            if (workerExpenses > incomeForOfflineTime)
            {
                Singleton<OfflineIncomeManager>.Instance.OnOfflineIncomeWasCalculated(0ul, workerExpenses);
                return;
            }
            Singleton<OfflineIncomeManager>.Instance.OnOfflineIncomeWasCalculated(incomeForOfflineTime - workerExpenses, workerExpenses);
        }

        private IEnumerator ProduceAndSellCarsCoroutine()
        {
            // The finally block reports the result when the loop ends, breaks or throws, so the
            // manager is always told a value.
            try
            {
                StartOfProduceAndSellCars();
                while (remainingTime > TimeSpan.Zero)
                {
                    if (!configuration.Storehouse.HasEnoughResourcesForCar(configuration.ProducedCar.Type, false) && configuration.Parking.IsEmpty())
                    {
                        break;
                    }
                    WorkOfProduceAndSellCars();
                    // One simulation step per frame spreads long absences over many frames.
                    yield return null;
                }
            }
            finally
            {
                OnFinishOfCalculatingOfflineIncome();
            }
        }

        private static WorkerShift GetShiftCoveringDateTime(DateTime dateTime)
        {
            TimeSpan timeOfDay = dateTime - new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
            double totalSeconds = timeOfDay.TotalSeconds;
            // Seconds since midnight: 06:00 to 14:00 is morning, 14:00 to 22:00 is afternoon, and
            // the rest wraps around as night.
            if (totalSeconds >= 21600.0 && totalSeconds < 50400.0)
            {
                return WorkerShift.Morning;
            }
            else if (totalSeconds >= 50400.0 && totalSeconds < 79200.0)
            {
                return WorkerShift.Afternoon;
            }
            return WorkerShift.Night;
        }

        private AssemblyWorker GetWorkerForStand(int standId, WorkerShift targetShift)
        {
            // Workers store stand numbers one higher than the stand Id; the first match on that
            // number and shift is used, and null means an unstaffed stand.
            if (!this.configuration.Workers.Any((AssemblyWorker worker) => worker.standId == standId + 1 && worker.Shift == targetShift))
            {
                return null;
            }
            return this.configuration.Workers.First((AssemblyWorker worker) => worker.standId == standId + 1 && worker.Shift == targetShift);
        }

        /// <summary>
        /// Splits the offline time into shifts by walking back from the sign-out time in interval
        /// steps. The clock is stepped before it is read, so with 20-second steps the first sample
        /// is 20 seconds before sign-out.
        /// </summary>
        public IDictionary<WorkerShift, TimeSpan> GetShiftsSpanningTimeOffline()
        {
            TimeSpan offlineTime = new TimeSpan(0, 0, onlineTimeInSeconds);
            DateTime lastSignOutTime = this.lastSignOutTime;
            TimeSpan secondsRemaining = offlineTime;
            int morningSeconds = 0;
            int afternoonSeconds = 0;
            int nightSeconds = 0;
            while (secondsRemaining > TimeSpan.Zero)
            {
                // Each step adds the whole interval, so the last step can count up to interval-1
                // seconds past the offline time.
                lastSignOutTime = lastSignOutTime.Subtract(TimeSpan.FromSeconds(interval));
                secondsRemaining = secondsRemaining.Subtract(TimeSpan.FromSeconds(interval));
                WorkerShift shiftCoveringDateTime = GetShiftCoveringDateTime(lastSignOutTime);
                switch (shiftCoveringDateTime)
                {
                    case WorkerShift.Morning:
                        morningSeconds += interval;
                        break;
                    case WorkerShift.Afternoon:
                        afternoonSeconds += interval;
                        break;
                    case WorkerShift.Night:
                        nightSeconds += interval;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Received non-existing shift: " + shiftCoveringDateTime + "!");
                }
            }
            var shiftTimes = new Dictionary<WorkerShift, TimeSpan>
            {
                {
                    WorkerShift.Morning,
                    TimeSpan.FromSeconds((double)morningSeconds)
                },
                {
                    WorkerShift.Afternoon,
                    TimeSpan.FromSeconds((double)afternoonSeconds)
                },
                {
                    WorkerShift.Night,
                    TimeSpan.FromSeconds((double)nightSeconds)
                }
            };
            return shiftTimes;
        }

        public bool IsOfflineIncomePossible()
        {
            bool canProduceCars = CanProduceCars();
            bool isParkingNotEmpty = !configuration.Parking.IsEmpty();
            // Cars already parked are enough for income even when nothing can be built.
            return isParkingNotEmpty || canProduceCars;
        }
    }
}
