/*
 * Works out and applies the income and progress the factory made while the app was closed or
 * paused. Start hides the configured objects and, one frame later, StartInNextFrame reads the
 * offline seconds and either finishes at once or shows the income panel and starts
 * CalculateOfflineIncome. That path, like SpeedUp, ends in CalculateRestOfOfflineIncome, which
 * snapshots the live factory into a ProductionConfiguration through SetFactoryData and hands it to
 * the OfflineIncome singleton. OnOfflineIncomeWasCalculated then adds the result to the stored
 * uncollected income, pushes the offline time into stands, storehouse, parking, workers and
 * power-ups, and trims subassemblies. OnApplicationPause reloads the Game scene after long pauses,
 * passing the pause length through a static field.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Production_line.OfflineIncome;
using Fabric.Crashlytics;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton MonoBehaviour that keeps the offline seconds, the speed-up share of them and the built
/// ProductionConfiguration in instance fields, so its methods depend on being called in the order
/// StartInNextFrame, then SetFactoryData, then OnOfflineIncomeWasCalculated.
/// </summary>
public class OfflineIncomeManager : Singleton<OfflineIncomeManager> {
    /// <summary>
    /// isSpeedUpOn compares this with MinTimeScale; SpeedUp sets it back to 1 when it finishes.
    /// </summary>
    public static int timeScale = 1;

    /// <summary>
    /// Copy of the offline seconds taken in StartInNextFrame, before SpeedUp or the completion
    /// handler change _secondsOffline.
    /// </summary>
    public int lastSecondsOffline { get; private set; }
    public List<GameObject> hiddenGameObjects;

    /// <summary>
    /// Set on every pause and read on resume, so the initial value only matters when a resume
    /// arrives without a prior pause.
    /// </summary>
    private DateTime timeWhenApplicationPaused = DateTime.UtcNow;
    private const float SpeedUpInSeconds = 3.3614018f;
    private const int MinTimeScale = 1;
    private const int MaxTimeScale = 1000;

    /// <summary>
    /// Money earned on screen during SpeedUp; it is taken back from the player and added to the
    /// uncollected offline income instead.
    /// </summary>
    private ulong _externalOfflineIncome;
    private int _secondsOffline;
    private int _bonusToEarningsTime;
    private int _secondsInSpeedUp;
    private long _totalCostOfAllSubassemblies;

    private ProductionConfiguration _productionConfiguration;
    /// <summary>
    /// Becomes true on the first OnOfflineIncomeWasCalculated call and is not reset here, so later
    /// calls on the same instance return at once.
    /// </summary>
    private bool _coroutineStopped;

    private const float PlayGamesLogOfflineTimeLessOrEqualAmount = 743.7f;
    private const float SpeedUpTimeDividerToSpeedUpAmount = 2.5f;
    private const int LoadGameSceneAfterApplicationPauseFromSeconds = 30;

    /// <summary>
    /// Static, so it outlives the Game scene reload started in OnApplicationPause; the new
    /// instance's StartInNextFrame uses it instead of the saved offline time, then zeroes it.
    /// </summary>
    static int backDelayedForSecondsOffline;

    private OfflineIncomeManagerData _offlineIncomeManagerData;
    /// <summary>
    /// Static and created lazily in SetFactoryData, so the same expenses object is reused across
    /// scene reloads.
    /// </summary>
    private static ProductionConfiguration.WorkerExpenses _workerExpenses;

    private void Start() {
        _offlineIncomeManagerData = Singleton<Player>.Instance.offlineIncomeManagerData;

        foreach (GameObject go in hiddenGameObjects)
            ShowHideGameObject.Instance.HideGameObject(go);

        // Deferred by a frame so the other singletons read here have run their own Start first.
        StartCoroutine(StartInNextFrame());
    }

    /// <summary>
    /// Plays up to 743.7 offline seconds at accelerated speed. Below that, the wait shrinks in
    /// proportion and all offline seconds are used up: 300 s gives 2.5 * 300 / 743.7 ≈ 1.01 s of
    /// waiting and leaves _secondsOffline at 0. At or above it, 744 seconds (Convert.ToInt32 rounds
    /// 743.7) are recorded as speed-up time, while _secondsOffline itself is left unchanged.
    /// </summary>
    private IEnumerator SpeedUp() {
        ulong earnedMoney = Singleton<Player>.Instance.earnedMoney;

        float secondsToBeDone = SpeedUpTimeDividerToSpeedUpAmount;

        if (_secondsOffline < PlayGamesLogOfflineTimeLessOrEqualAmount) {
            secondsToBeDone = SpeedUpTimeDividerToSpeedUpAmount * (_secondsOffline / PlayGamesLogOfflineTimeLessOrEqualAmount);
            _secondsInSpeedUp = _secondsOffline;
            _secondsOffline = 0;
        } else {
            _secondsInSpeedUp = Convert.ToInt32(PlayGamesLogOfflineTimeLessOrEqualAmount);
        }

        // Workers still in training are pulled off their stands for a shortened time, so they do
        // not produce during the speed-up.
        foreach (Stand s in Singleton<ProductionController>.Instance.stands) {
            if (s.worker != null) {
                double trainingTimeLeft = TrainingTimeLeft(s.worker, _secondsOffline);
                if (trainingTimeLeft > 0) {
                    StartCoroutine(SimulateWorkerTraining(trainingTimeLeft, s));
                }
            }
        }

        EventManager.TriggerEvent("speedUpOnChanged");

        yield return new WaitForSeconds(secondsToBeDone);

        timeScale = 1;

        // Money the player gained during the wait is removed again and stored, so it reaches the
        // player only through the uncollected-income total.
        _externalOfflineIncome = Singleton<Player>.Instance.earnedMoney - earnedMoney;
        Player.SubtractMoney(_externalOfflineIncome);

        foreach (GameObject go in hiddenGameObjects)
            ShowHideGameObject.Instance.ShowGameObject(go);

        EventManager.TriggerEvent("speedUpOnChanged");

        CalculateRestOfOfflineIncome(_externalOfflineIncome);
    }

    /// <summary>
    /// Snapshots the live factory into offline-model objects and passes them, with _secondsOffline
    /// and the earnings bonus time, to the OfflineIncome singleton; it must run before
    /// CalculateIncomeForOfflineTime.
    /// </summary>
    public void SetFactoryData() {
        List<Assets.Scripts.Production_line.OfflineIncome.AssemblyWorker> workers = Singleton<HumanResources>.Instance.GetWorkers();

        // GetPayment always returns 0, so the offline model charges no worker wages.
        if (_workerExpenses == null) _workerExpenses = new ProductionConfiguration.WorkerExpenses(GetPayment);

        var workerExpenses = _workerExpenses;

        var parking = new Production_line.OfflineIncome.Parking(Singleton<Parking>.Instance.parkingSpotsNumber);

        // Cars are copied until ParkCar throws, and the remaining cars are skipped rather than
        // failing the whole snapshot.
        foreach (CarContainer car in Singleton<Parking>.Instance.GetParkingCars()) {
            try {
                parking.ParkCar(car);
            } catch {
                break;
            }
        }

        var offlineStorehouse = new OfflineStorehouse();

        var rawMaterials =
            Singleton<Storehouse>.Instance.rawMaterials;

        // Reads indices 0 to 4, so the storehouse must hold at least five raw material entries.
        offlineStorehouse.AddResources(
            rawMaterials[0].quantity,
            rawMaterials[1].quantity,
            rawMaterials[2].quantity,
            rawMaterials[3].quantity,
            rawMaterials[4].quantity);

        var stands = new List<OfflineStand>();

        foreach (var stand in Singleton<ProductionController>.Instance.stands) {
            var upgradingTimeLeftInSeconds = Mathf.Max(0f, stand.upgradingTimeInSeconds - stand.upgradingTimePassed);

            // Offline stand ids are zero-based (stand number 3 becomes id 2), and accuracy is
            // turned from a percentage to a fraction, so 85 becomes 0.85.
            stands.Add(new OfflineStand(
                    stand.number - 1,
                    stand.WasBuilt(),
                    TimeSpan.FromSeconds(upgradingTimeLeftInSeconds),
                    (decimal)(stand.accuracy / 100.0f),
                    stand.unitsProduced,
                    stand.durabilityMax));
        }

        List<IPowerUp> powerUps = Singleton<PowerupsController>.Instance.GetPowerUps();

        int addedWorkStationQuality = Singleton<Bonuses>.Instance.GetAddedWorkStationQuality();
        // A workstation quality bonus of 20 becomes a StandQualityPowerUp of 0.2 added to the
        // powerups list.
        if (addedWorkStationQuality > 0){
            powerUps.Add(new StandQualityPowerUp((decimal)(addedWorkStationQuality / 100.0f), 0));
        }

        var powerUpManager = new PowerUpManager(powerUps);

        _totalCostOfAllSubassemblies = 0;

        List<SubassemblyData> subassemblies = new List<SubassemblyData>();

        foreach (var subassembly in Singleton<Subassemblies>.Instance.data.subassemblies) {
            subassemblies.Add(subassembly);
            // Integer halving, so a price of 7 adds 3; OnOfflineIncomeWasCalculated may later
            // deduct this total from the income.
            _totalCostOfAllSubassemblies += subassembly.GetPrice() / 2L;
        }

        // Only the copy is reversed; the live subassembly list keeps its order.
        subassemblies.Reverse();

        _productionConfiguration = new ProductionConfiguration(
            workers,
            workerExpenses,
            parking,
            new Assets.Scripts.Production_line.OfflineIncome.Car(Singleton<Production>.Instance.currentlyManufacturedCar.carType, 0),
            offlineStorehouse,
            stands,
            true,
            true,
            powerUpManager,
            subassemblies,
            Singleton<Tasks>.Instance.GetTaskTimeLeft(true));

        Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance.SetConfiguration(
            _productionConfiguration,
            _secondsOffline,
            null,
            _bonusToEarningsTime);
        Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance.speedUpTimeInSeconds = Convert.ToInt32(PlayGamesLogOfflineTimeLessOrEqualAmount);
        Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance.multiplySeconds = false;
        Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance.takeIntoConsiderationNumberOfUnitsProduced = true;
    }

    /// <summary>
    /// Wage callback for WorkerExpenses; ignores the shift times and offline seconds and charges
    /// nothing.
    /// </summary>
    private static int GetPayment(IDictionary<Assets.Scripts.Production_line.OfflineIncome.WorkerShift, TimeSpan> time, int secondsOffline) {
        return 0;
    }

    /// <summary>
    /// Used when the income panel is shown: waits the full 2.5 s speed-up length, reveals the
    /// hidden objects and starts the real calculation without any speed-up income.
    /// </summary>
    private IEnumerator CalculateOfflineIncome() {
        yield return new WaitForSeconds(SpeedUpTimeDividerToSpeedUpAmount);

        foreach (GameObject go in hiddenGameObjects)
            ShowHideGameObject.Instance.ShowGameObject(go);

        CalculateRestOfOfflineIncome(0);
    }

    /// <summary>
    /// Seconds from the moment the offline period began to the training end; with the end 100 s
    /// ahead and 300 offline seconds this gives 400. A result of zero or less means training ended
    /// before then.
    /// </summary>
    private double TrainingTimeLeft(Worker worker, int secondsOffline) {
        DateTime dateTimeWhenSpeedUpStarted = DateTime.UtcNow.AddSeconds(-secondsOffline);

        return (worker.trainingInformation.endDate - dateTimeWhenSpeedUpStarted).TotalSeconds;
    }

    public bool isSpeedUpOn() {
        return timeScale != MinTimeScale;
    }

    /// <summary>
    /// Takes the worker off the stand and waits at least 2.5 s; a remaining 1000 s gives 1000 /
    /// 297.49493 ≈ 3.36 s. The same worker is then put back and restarted.
    /// </summary>
    private IEnumerator SimulateWorkerTraining(double trainingTimeLeft, Stand stand) {
        Worker worker = stand.worker;

        stand.NoWorker();

        yield return new WaitForSeconds(Mathf.Max((float)trainingTimeLeft / 297.49493f, SpeedUpTimeDividerToSpeedUpAmount));

        stand.worker = worker;
        stand.TryToStartWorkOfWorker();
    }

    /// <summary>
    /// Completion handler that turns the modelled income into stored, displayed income and applies
    /// the offline time to every building and system; guarded to run once per instance.
    /// </summary>
    public void OnOfflineIncomeWasCalculated(ulong earnedOfflineIncome, ulong earnedMoney)
    {
        if (_coroutineStopped)
        {
            return;
        }

        _coroutineStopped = true;

        bool anyStandLacksResources = false;

        try
        {
            // Checked against the offline model's storehouse after the calculation, not the live
            // one; an exception leaves the flag false and is only logged.
            anyStandLacksResources = !Singleton<ProductionController>.Instance.stands.All(StandHasResources);

            // Subassembly cost is deducted only when every stand still has material and the income
            // covers it, so the unsigned value cannot wrap below zero.
            if (!anyStandLacksResources && earnedOfflineIncome >= Convert.ToUInt64(_totalCostOfAllSubassemblies))
            {
                earnedOfflineIncome -= Convert.ToUInt64(_totalCostOfAllSubassemblies);
            }
        }
        catch (Exception exception)
        {
            Crashlytics.RecordCustomException(exception.Message, string.Empty, exception.StackTrace);
        }

        earnedOfflineIncome =
            Convert.ToUInt64(earnedOfflineIncome * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier, false, false));

        // Adds to whatever was left uncollected from earlier sessions; it is cleared only by
        // OnIncomePanelWasClosed.
        ulong notCollectedIncome = earnedOfflineIncome + _externalOfflineIncome + _offlineIncomeManagerData.notCollectedIncome;
        _offlineIncomeManagerData.notCollectedIncome = notCollectedIncome;

        Player.Instance.SaveOfflineIncomeManager(_offlineIncomeManagerData);

        OfflineIncomePanel.Instance.SetIncomeAndWorkerWages(notCollectedIncome, earnedMoney);

        // Puts the speed-up seconds back, since SpeedUp may have zeroed _secondsOffline; the total
        // is the time applied below.
        _secondsOffline += _secondsInSpeedUp;

        #region ADD OFFLINE TIME
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands) {
            // Zero delay applies the full offline time; buildings already finished during the
            // speed-up were handled by AddOfflineTimeInSpeedUpForBuildings.
            StartCoroutine(stand.TryToAddOfflineTimeForBuilding(0, _secondsOffline));
            StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(0, _secondsOffline));
        }

        StartCoroutine(Singleton<Storehouse>.Instance.TryToAddOfflineTimeForUpgrading(0, _secondsOffline));
        StartCoroutine(Singleton<Parking>.Instance.TryToAddOfflineTimeForUpgrading(0, _secondsOffline));
        #endregion // ADD OFFLINE TIME

        UpdateNumberOfUnitsProduced();

        if (anyStandLacksResources)
        {
            // Removes live subassemblies that the offline model no longer holds; i is stepped back
            // after RemoveAt so the next entry is not skipped.
            for (int i = 0; i < Singleton<Subassemblies>.Instance.data.subassemblies.Count; i++)
            {
                try
                {
                    SubassemblyData subassembly = Singleton<Subassemblies>.Instance.data.subassemblies[i];

                    if (!_productionConfiguration.Subassemblies.Contains(subassembly))
                    {
                        Singleton<Subassemblies>.Instance.RemoveSubassembly(subassembly.id);
                        Singleton<Subassemblies>.Instance.data.subassemblies.RemoveAt(i);
                        i--;
                    }
                }
                catch (Exception exception)
                {
                    Crashlytics.RecordCustomException(exception.Message, string.Empty, exception.StackTrace);
                }
            }

            // An empty modelled list clears the live list outright, including entries the loop
            // failed to remove.
            if (_productionConfiguration.Subassemblies.Count == 0)
            {
                Singleton<Subassemblies>.Instance.data.subassemblies.Clear();
            }

            Singleton<Subassemblies>.Instance.Save();

            foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
            {
                StartCoroutine(stand.UpdateState(0f));
            }
        }

        Singleton<PowerupBonuses>.Instance.AddOfflineTime(_secondsOffline);

        // Parking and storehouse take over the state the offline model left in its copies.
        if (_productionConfiguration != null)
            Singleton<Parking>.Instance.OnOfflineIncomeWasCalculated(_productionConfiguration.Parking);
        Singleton<Parking>.Instance.appearance.UpdateNumberOfCarsAndParkingCapacity();
        Singleton<Parking>.Instance.appearance.UpdateParkingIsFullLabel();

        Singleton<CarSeller>.Instance.OnOfflineIncomeWasCalculated();
        if (_productionConfiguration != null)
            Singleton<Storehouse>.Instance.OnOfflineIncomeWasCalculated(_productionConfiguration.Storehouse);

        Singleton<Player>.Instance.AddOflineTime(_secondsOffline);

        StartCoroutine(Singleton<HumanResources>.Instance.AddAvailableTrainingToWorkers(0));
    }

    private bool StandHasResources(Stand stand) {
        // Offline stand ids are zero-based, so stand number n checks resource slot n - 1.
        return _productionConfiguration.Storehouse.GetResourceCount(stand.number - 1) > 0;
    }

    /// <summary>
    /// Clears both uncollected income and its accumulated seconds once the player has seen the
    /// panel, so the next session starts counting from zero.
    /// </summary>
    public void OnIncomePanelWasClosed() {
        _offlineIncomeManagerData.notCollectedIncome = 0;
        _offlineIncomeManagerData.secondOfflineForNotCollectedIncome = 0;

        Player.Instance.SaveOfflineIncomeManager(_offlineIncomeManagerData);
    }

    /// <summary>
    /// Copies unit counts from the offline stands back into the saved data, keyed by one-based
    /// stand number, while the live stand list is indexed by the zero-based id.
    /// </summary>
    private void UpdateNumberOfUnitsProduced() {
        foreach (OfflineStand stand in _productionConfiguration.Stands) {
            if (Singleton<ProductionController>.Instance.data.stands.ContainsKey(stand.Id + 1)) {
                Singleton<ProductionController>.Instance.data.stands[stand.Id + 1].unitsProduced = stand.GetUnitsProduced();

                // Stands that crossed toward their maintenance point while offline get the
                // maintenance person sent to them right away.
                if (Singleton<ProductionController>.Instance.stands[stand.Id].StandWillSoonRequireMaintenance()) {
                    Singleton<MaintenancePerson>.Instance.TryToMoveToStand(Singleton<ProductionController>.Instance.stands[stand.Id]);
                }
            }
        }

        Singleton<Player>.Instance.SaveProductionController(Singleton<ProductionController>.Instance.data);

        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            stand.appearance.SetRepairButtonActive();
        }
    }

    /// <summary>
    /// Yields one frame after the caller shows the loading panel, then loads the Game scene.
    /// </summary>
    private IEnumerator LoadGameSceneInNextFrame() {
        yield return null;

        SceneManager.LoadScene("Game");
    }

    private IEnumerator StartInNextFrame() {
        yield return null;

        // A resume-time value from OnApplicationPause takes priority over the saved offline time;
        // negative saved values become 0.
        _secondsOffline = backDelayedForSecondsOffline > 0
            ? backDelayedForSecondsOffline
            : Math.Max(0, Singleton<SaveGame>.Instance.GetOfflineTime());

        lastSecondsOffline = _secondsOffline;

        _bonusToEarningsTime = Math.Max(0, Singleton<SaveGame>.Instance.GetBonusToEarningsTime());

        backDelayedForSecondsOffline = 0;

        AddOfflineTimeInSpeedUpForBuildings();

        // Presumably lets SaveGame update its saved-at time; it is enabled only after the offline
        // time has been read.
        SaveGame.canSaveSavedAt = true;

        // Seconds already shown but not collected count toward the 30 s threshold, so several
        // short absences can add up to showing the panel: 10 new seconds plus 25 pending gives 35
        // and shows it.
        if (_secondsOffline + _offlineIncomeManagerData.secondOfflineForNotCollectedIncome > LoadGameSceneAfterApplicationPauseFromSeconds)
        {
            Singleton<Sounds>.Instance.PlaySound(SoundName.OfflineIncomeCounting);
            _offlineIncomeManagerData.secondOfflineForNotCollectedIncome += _secondsOffline;
            Singleton<Player>.Instance.SaveOfflineIncomeManager(_offlineIncomeManagerData);

            OfflineIncomePanel.Instance.ShowPanel(_offlineIncomeManagerData.secondOfflineForNotCollectedIncome);

            StartCoroutine(CalculateOfflineIncome());
        }
        else
        {
            foreach (GameObject go in hiddenGameObjects)
                ShowHideGameObject.Instance.ShowGameObject(go);

            EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown");
        }
    }

    /// <summary>
    /// On resume after more than 30 s, with no ad just shown and no offline income panel open, the
    /// Game scene is reloaded so the new instance runs the offline flow; otherwise the pause time
    /// is dropped.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            timeWhenApplicationPaused = DateTime.UtcNow;
        } else {
            backDelayedForSecondsOffline = Convert.ToInt32((DateTime.UtcNow - timeWhenApplicationPaused).TotalSeconds);

            if (backDelayedForSecondsOffline > LoadGameSceneAfterApplicationPauseFromSeconds &&
                !Singleton<Ads>.Instance.WasAdJustShown() &&
                !Singleton<PanelManager>.Instance.IsPanelVisible(Panel.OfflineIncome)) {
                Singleton<Loading>.Instance.ShowSceneLoadingPanel();
                StartCoroutine(LoadGameSceneInNextFrame());
            } else {
                backDelayedForSecondsOffline = 0;
            }
        }
    }

    /// <summary>
    /// For offline times under 743.7 s, finishes within the speed-up the buildings and upgrades
    /// that would have completed offline. Each delay uses the SpeedUp proportion: 200 s left gives
    /// 200 / 743.7 * 2.5 ≈ 0.67 s. The +1 keeps the added seconds above the remaining time after
    /// rounding, so 200.4 becomes 201.
    /// </summary>
    private void AddOfflineTimeInSpeedUpForBuildings()
    {
        if (_secondsOffline < PlayGamesLogOfflineTimeLessOrEqualAmount)
        {
            foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
            {
                float buildingTimeLeft = stand.BuildingTimeLeft();

                if (buildingTimeLeft < _secondsOffline)
                {
                    StartCoroutine(stand.TryToAddOfflineTimeForBuilding(buildingTimeLeft / PlayGamesLogOfflineTimeLessOrEqualAmount * SpeedUpTimeDividerToSpeedUpAmount, Convert.ToInt32(buildingTimeLeft) + 1));
                }

                float upgradingTimeLeft = stand.UpgradingTimeLeft();

                if (upgradingTimeLeft < _secondsOffline)
                {
                    StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(upgradingTimeLeft / PlayGamesLogOfflineTimeLessOrEqualAmount * SpeedUpTimeDividerToSpeedUpAmount, Convert.ToInt32(upgradingTimeLeft) + 1));
                }
            }

            float storehouseUpgradingTimeLeft = Singleton<Storehouse>.Instance.UpgradingTimeLeft();

            if (storehouseUpgradingTimeLeft < _secondsOffline)
            {
                StartCoroutine(Singleton<Storehouse>.Instance.TryToAddOfflineTimeForUpgrading(storehouseUpgradingTimeLeft / PlayGamesLogOfflineTimeLessOrEqualAmount * SpeedUpTimeDividerToSpeedUpAmount, Convert.ToInt32(storehouseUpgradingTimeLeft) + 1));
            }

            float parkingUpgradingTimeLeft = Singleton<Parking>.Instance.UpgradingTimeLeft();

            if (parkingUpgradingTimeLeft < _secondsOffline)
            {
                StartCoroutine(Singleton<Parking>.Instance.TryToAddOfflineTimeForUpgrading(parkingUpgradingTimeLeft / PlayGamesLogOfflineTimeLessOrEqualAmount * SpeedUpTimeDividerToSpeedUpAmount, Convert.ToInt32(parkingUpgradingTimeLeft) + 1));
            }
        }
    }

    /// <summary>
    /// Any failure while building the snapshot or running the model is logged and replaced by a
    /// zero-income completion, so offline time is still applied and the panel still gets values.
    /// </summary>
    private void CalculateRestOfOfflineIncome(ulong incomeEarnedInSpeedUp)
    {
        try
        {
            SetFactoryData();
            Singleton<Production_line.OfflineIncome.OfflineIncome>.Instance.CalculateIncomeForOfflineTime(false);
        }
        catch (Exception exception)
        {
            Crashlytics.RecordCustomException(exception.Message, string.Empty, exception.StackTrace);
            OnOfflineIncomeWasCalculated(0, 0);
        }
    }
}
