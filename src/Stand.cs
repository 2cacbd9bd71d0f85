/*
 * Runs one workstation of a production line: its build and upgrade timers, passing work along the
 * line, wear and repair, and the worker placed on it. Persistent values live in the StandData held
 * in data. The read-only properties mirror that data, and ChangeState writes a new state, redraws
 * the appearance and saves the stand through Player. Work moves between neighbouring stands:
 * ContinueWorkOfProductionLine finishes one step on the current subassembly, releases it and puts
 * the next stand into Production. NextSubassembly then refills this stand or asks the previous
 * stand to push its subassembly forward.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using TMPro;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    /// <summary>
    /// Position of the stand in the line; 1 is the first stand, and the value also selects the
    /// neighbours and the save slot.
    /// </summary>
    public int number;
    public string standName;
    public string description;
    public float buildingTimeInSeconds;
    public int buildingPrice;
    public int durabilityMinAddedAfterUpgrade;
    public int clicksToRepair;
    public int accuracyAddedAfterUpgrade;
    public StandAppearance appearance;

    [HideInInspector] public StandData data;
    [HideInInspector] public Subassembly subassembly = null;
    [HideInInspector] public int materialsRequiredToBuildSubassembly;
    [HideInInspector] public Worker worker;
    [HideInInspector] public int durablityMinMaximumValue;
    public static readonly int startDurabilityMin = 15;
    [HideInInspector] public int skipCrystalsMaxPrice;
    [HideInInspector] public PayButton payButton;
    [HideInInspector] public long upgradingPrice;
    
    /// <summary>
    /// Counts repair taps toward clicksToRepair; RepairCompleted resets it to 0 and
    /// RepairClicksRequired reports the remainder.
    /// </summary>
    private int repairClicksDoneByPlayer;

    private bool ThisUpgradeWasPerfect;
    private bool productionTimeWasReduced;
    private CarInformation car;

    private const int SecondsInOneStepOfRoute = 2;

    #region get-set
    /// <summary>
    /// These read straight from data, so data must be assigned before any of them is used.
    /// </summary>
    [HideInInspector] public float upgradingTimeInSeconds { get { return data.upgradingTimeInSeconds; } }
    [HideInInspector] public int unitsProduced { get { return data.unitsProduced; } }
    [HideInInspector] public int productionTapsNeeded { get { return data.productionTapsNeeded; } }
    [HideInInspector] public float buildingTimePassed { get { return data.buildingTimePassed; } }
    [HideInInspector] public int level { get { return data.level; } }
    [HideInInspector] public int durablityMin { get { return data.durablityMin; } }
    [HideInInspector] public int accuracy { get { return data.accuracy; } }
    [HideInInspector] public bool buildingInProgress { get { return data.buildingInProgress; } }
    [HideInInspector] public float finalBuildingTimeInSeconds { get { return data.finalBuildingTimeInSeconds; } }
    [HideInInspector] public float upgradingTimePassed { get { return data.upgradingTimePassed; } }
    [HideInInspector] public float productionTaps { get { return data.productionTaps; } }
    [HideInInspector] public bool upgradingInProgress { get { return data.upgradingInProgress; } }

    public StandState state { get { return data.state; } }
    #endregion

    #region worker

    /// <summary>
    /// The working animation stops only when a worker is present and not training; a training
    /// worker keeps its animation.
    /// </summary>
    private void TryToFinishWorkOfWorker()
    {
        if (worker != null && !worker.trains)
        {
            appearance.workerAnimation.StopWorkingAnimation();
        }
    }

    public void NoWorker()
    {
        worker = null;
        appearance.workerAnimation.HideWorker();
    }

    /// <summary>
    /// worker is set first because SetTimeOfFinishingSingleWork passes it to HumanResources.
    /// </summary>
    public void AssignWorker(Worker _worker)
    {
        worker = _worker;
        appearance.workerAnimation.ShowWorker();
        SetTimeOfFinishingSingleWork();
        TryToStartWorkOfWorker();
    }

    public void SetTimeOfFinishingSingleWork()
    {
        timeOfFinishingSingleWork = Singleton<HumanResources>.Instance.GetTimeOfFinishingSingleWork(worker);
    }

    public void TapByPlayer()
    {
        Tap(false);
        Achievements.Instance.AddAmountToAchievement(1, AchievementType.Tap);
    }

    /// <summary>
    /// The equality check fires completion exactly once, e.g. with clicksToRepair 5 the fifth tap
    /// completes the repair and resets the count to 0.
    /// </summary>
    public void Repair()
    {
        repairClicksDoneByPlayer++;
        if (repairClicksDoneByPlayer == clicksToRepair)
        {
            RepairCompleted();
        }
        Tutorial.Instance.TryToHide(TutorialStep.RepairOfStand);
    }

    public void RepairCompleted()
    {
        data.unitsProduced = 0;
        repairClicksDoneByPlayer = 0;
        appearance.repairButton.SetActive(false);
        // The stand is Ready only if the storehouse holds enough materials; a subassembly still on
        // the stand overrides this with Production.
        data.state = Storehouse.Instance.IsThereEnoughMaterials(number)
            ? StandState.Ready
            : StandState.NoMaterials;
        if (subassembly != null)
        {
            data.state = StandState.Production;
        }
        // Saved directly instead of through ChangeState, so the appearance is not redrawn here.
        Singleton<Player>.Instance.SaveStand(number, data);
        // A stand still producing keeps its subassembly; otherwise it asks for new work.
        if (state != StandState.Production)
        {
            NextSubassembly();
        }
    }

    public void ReduceUpgradeTime()
    {
        // Adds 45% of the total time, clamped to the total, e.g. total 100 and 70 passed gives
        // 115, clamped to 100; building is checked before upgrading.
        float procentOfTimeToReduce = 0.45f;
        if (buildingInProgress)
        {
            data.buildingTimePassed += procentOfTimeToReduce * finalBuildingTimeInSeconds;
            if (data.buildingTimePassed > finalBuildingTimeInSeconds)
            {
                data.buildingTimePassed = finalBuildingTimeInSeconds;
            }
            appearance.UpdateBuildingTimeLeft();
        }
        else if (upgradingInProgress)
        {
            data.upgradingTimePassed += procentOfTimeToReduce * upgradingTimeInSeconds;
            if (data.upgradingTimePassed > upgradingTimeInSeconds)
            {
                data.upgradingTimePassed = upgradingTimeInSeconds;
            }
            appearance.UpdateUpgradingTimeLeft();
        }
    }

    /// <summary>
    /// After the optional delay, offline seconds are added only while building is still running,
    /// and only once, guarded by offlineTimeWasAdded.
    /// </summary>
    public IEnumerator TryToAddOfflineTimeForBuilding(float delay, int seconds)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        if (buildingInProgress && !offlineTimeWasAdded)
        {
            data.buildingTimePassed += seconds;
            offlineTimeWasAdded = true;
        }
    }

    /// <summary>
    /// Drops the current worker, asks HumanResources for one, and plays the learning animation when
    /// the new worker is training.
    /// </summary>
    public void TryToReplaceWorker()
    {
        NoWorker();
        TryToAssignWorker();
        TryToStartWorkOfWorker();
        if (worker != null && worker.trains)
        {
            StartCoroutine(appearance.workerAnimation.StartLearningAnimation());
        }
    }
    #endregion

    #region production
    /// <summary>
    /// Requires a non-null subassembly. With repaired false, the line resumes after (numberOfStands
    /// - number) / 10 seconds, e.g. 5 stands and stand 2 gives 0.3 s; with true, it counts a unit
    /// and continues at once.
    /// </summary>
    private void ProductionWasCompleted(bool repaired)
    {
        appearance.HideProgressbar();
        if (repaired)
        {
            data.unitsProduced++;
        }

        subassembly.data.upgradeLevel = number;
        subassembly.UpdateAppearanceFullUpgrade();

        bool lastSubassemblyInProductionLine = !repaired;

        if (lastSubassemblyInProductionLine)
        {
            StartCoroutine(ResumeProductionLine(
                (Singleton<ProductionController>.Instance.numberOfStands - number) / 10f));
        }
        else
        {
            ContinueWorkOfProductionLine();
        }

        appearance.SetRepairButtonActive();
        // The maintenance person is sent once unitsProduced reaches durablityMin.
        if (StandWillSoonRequireMaintenance())
        {
            MaintenancePerson.Instance.TryToMoveToStand(this);
        }
        TryToFinishWorkOfWorker();
        Singleton<Player>.Instance.SaveSubassemblies(Subassemblies.Instance.data);
        StartCoroutine(ShowProductionTutorial());
    }

    /// <summary>
    /// The top level is maxLevel - 1, e.g. with maxLevel 5, level 4 counts as maximum.
    /// </summary>
    public bool IsAtMaxLevel()
    {
        return level >= maxLevel - 1;
    }

    public bool IsFirstStand()
    {
        return number == 1;
    }

    /// <summary>
    /// Every state except Hidden, Available and Building counts as built.
    /// </summary>
    public bool WasBuilt()
    {
        return state != StandState.Hidden && state != StandState.Available && state != StandState.Building;
    }

    /// <summary>
    /// Only the first stand creates a new subassembly, and only when it holds none. A shortage sets
    /// NoMaterials; otherwise the previous stand is asked to pass its finished subassembly on.
    /// </summary>
    private void NextSubassembly()
    {
        if (IsFirstStand()
            && Storehouse.Instance.FirstMaterialsAreAvailable()
            && subassembly == null)
        {
            StartCoroutine(Subassemblies.Instance.CreateNewSubassembly(0));
        }
        if (!Storehouse.Instance.IsThereEnoughMaterials(number))
        {
            ChangeState(StandState.NoMaterials);
        }
        else
        {
            Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
            if (!IsFirstStand()
                && previousStand != null
                && Singleton<ProductionController>.Instance.SubassemblyCanBeMoved(previousStand))
            {
                previousStand.ContinueWorkOfProductionLine();
            }
        }
    }

    public bool StandWillSoonRequireMaintenance()
    {
        return unitsProduced >= durablityMin;
    }

    /// <summary>
    /// Rounds to the nearest whole number, e.g. 10 units with addedDurability 1.3 gives 13.
    /// </summary>
    public int DurabilityMax(int _unitsProduced)
    {
        return Mathf.RoundToInt(_unitsProduced * addedDurability);
    }


    /// <summary>
    /// The flag and state are set before the coroutines start, since UpdateBuilding loops on the
    /// building time; the price is charged afterwards.
    /// </summary>
    public void StartBuilding()
    {
        data.buildingInProgress = true;
        ChangeState(StandState.Building);

        StartCoroutine(appearance.UpdateBuildingUI());
        StartCoroutine(UpdateBuilding());

        Player.SubtractMoney(buildingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this returns when there is no subassembly, or when
    /// a next stand exists and is busy. A last stand, with no next stand, is never blocked.
    /// </summary>
    public void ContinueWorkOfProductionLine()
    {
        Stand nextStand = Singleton<ProductionController>.Instance.GetNextStand(number);

        if (subassembly == null || nextStand != null
                && nextStand.state != StandState.Ready
                && nextStand.state != StandState.Available
                && nextStand.state != StandState.NoMaterials)
        {
            return;
        }

        int workerAccuracy = (worker == null) ? 0 : worker.characteristics.accuracy;

        // Random.Range with ints returns 0 to 99, so a total of 40 succeeds on 41 of 100 rolls,
        // and 100 or more always succeeds.
        bool thisUpgradeWasPerfect =
            GetAccuracy() + workerAccuracy >= Random.Range(0, 100);

        int lackOfMaterialsOfAllStands =
            Storehouse.Instance.GetPriceForBuyingMaterials(number, materialsRequiredToBuildSubassembly, false);

        bool upgradingHasEnded = subassembly.UpgradeCompleted(
            thisUpgradeWasPerfect,
            lackOfMaterialsOfAllStands
        );

        if (thisUpgradeWasPerfect)
        {
            StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());
        }

        // Until the subassembly reports its upgrade has ended, it stays on this stand.
        if (!upgradingHasEnded)
        {
            return;
        }

        SetMaterialsRequiredToBuildSubassembly();
        // The flag is cleared while the reference is still held; the next line drops it.
        subassembly.data.materialsWereSubtracted = false;

        subassembly = null;
        ChangeState(StandState.Ready);

        // Reaching durabilityMax breaks the stand instead of fetching new work.
        if (unitsProduced >= durabilityMax)
        {
            ChangeState(StandState.Broken);
        }
        else
        {
            NextSubassembly();
        }

        // The next stand starts production unless it is unbuilt or lacks materials.
        if (nextStand != null
            && nextStand.state != StandState.Available
            && nextStand.state != StandState.NoMaterials)
        {
            nextStand.ChangeState(StandState.Production);
        }
    }

    #endregion

    #region Create/Destroy/Initialization/Set

    /// <summary>
    /// Advances one second per wait and saves every tick. The loop condition is checked before each
    /// wait, so Skip or Reduce take effect after the current wait.
    /// </summary>
    private IEnumerator UpdateBuilding()
    {
        while (buildingTimePassed < finalBuildingTimeInSeconds)
        {
            yield return new WaitForSeconds(1);

            data.buildingTimePassed += 1;
            Singleton<Player>.Instance.SaveStand(number, data);

            appearance.UpdateBuildingTimeLeft();
        }
        BuildingCompleted();
    }

    /// <summary>
    /// A newly built stand starts in NoMaterials. Stands 1 and 2 trigger tutorial steps, and a
    /// worker is employed on the stand.
    /// </summary>
    public void BuildingCompleted()
    {
        data.buildingInProgress = false;

        StartCoroutine(appearance.DestroyTimerContainer());
        Destroy(appearance.buildingAndUpgradingAnimationContainer);
        appearance.buildingAndUpgradingAnimationContainer = null;

        ChangeState(StandState.NoMaterials);
        Singleton<ProductionController>.Instance.StandWasBuilt();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RawMaterials);

        if (IsFirstStand())
        {
            Singleton<Tutorial>.Instance.TryToShow(
                TutorialStep.BuildingOfStand1);
        }
        else if (number == 2)
        {
            Singleton<Tutorial>.Instance.TryToShow(
                TutorialStep.TutorialOfPressingFirstTapOfStand3,
                delegate { Singleton<Menu>.Instance.ShowLeftPanel(); }
                );
        }

        Achievements.Instance.AddAmountToAchievement(1, AchievementType.ProductionLine);

        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);

        Singleton<HumanResources>.Instance.EmployWorkerOnStand(number);
    }

    /// <summary>
    /// The time is looked up for level + 1, the level being reached, and the elapsed time is reset
    /// before the coroutines start.
    /// </summary>
    public void StartUpgrading()
    {
        ChangeState(StandState.Upgrading);
        data.upgradingTimePassed = 0f;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.
            Instance.GetStandUpgradeTime(level + 1);
        data.upgradingInProgress = true;

        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());

        Player.SubtractMoney(upgradingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }

    /// <summary>
    /// Restarts the coroutines without resetting elapsed time or charging money, for resuming an
    /// upgrade already paid for.
    /// </summary>
    public void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());
    }

    /// <summary>
    /// The base time is scaled by the bonus multiplier, e.g. 60 s times 0.8 gives 48 s.
    /// </summary>
    public void SetFinalBuildingTimeInSeconds()
    {
        data.finalBuildingTimeInSeconds = buildingTimeInSeconds *
            Singleton<Bonuses>.Instance.GetReduceConstrucionTime();
    }

    public void ChangeState(StandState _state)
    {
        data.state = _state;
        appearance.VisualizeState(true);
        Singleton<Player>.Instance.SaveStand(number, data);
    }

    /// <summary>
    /// Setting elapsed time to the total lets the running coroutine finish on its next check;
    /// crystals are charged in every case.
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (buildingInProgress)
        {
            data.buildingTimePassed = finalBuildingTimeInSeconds;
            appearance.UpdateBuildingTimeLeft();
        }
        else if (upgradingInProgress)
        {
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }
        Player.SubtractCrystals(payButton.price);
    }

    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    /// <summary>
    /// Stand accuracy plus the workstation quality bonus; ContinueWorkOfProductionLine adds the
    /// worker's accuracy on top.
    /// </summary>
    public int GetAccuracy()
    {
        return accuracy + Singleton<Bonuses>.Instance.GetAddedWorkStationQuality();
    }

    public int RepairClicksRequired()
    {
        return clicksToRepair - repairClicksDoneByPlayer;
    }
    #endregion

    #region non static operations

    /// <summary>
    /// A subassembly may leave once the taps reach the number needed.
    /// </summary>
    public bool SubassemblyCanBeMoved()
    {
        return subassembly != null && productionTaps >= productionTapsNeeded;
    }

    #region AnalyticsEvents
    /// <summary>
    /// Stands 1 to 4 map to their own entries; any other number maps to Stand5.
    /// </summary>
    private AnalyticsEvents.Building GetStand()
    {
        if (number == 1)
        {
            return AnalyticsEvents.Building.Stand1;
        }
        else if (number == 2)
        {
            return AnalyticsEvents.Building.Stand2;
        }
        else if (number == 3)
        {
            return AnalyticsEvents.Building.Stand3;
        }
        else if (number == 4)
        {
            return AnalyticsEvents.Building.Stand4;
        }
        else
        {
            return AnalyticsEvents.Building.Stand5;
        }
    }
    #endregion
    #endregion

    #region Business logic

    #region Maintenance
    public bool IsSubassemblyAtStand()
    {
        return subassembly != null;
    }
    #endregion
    #endregion

    /// <summary>
    /// When HumanResources returns null, the current worker is left unchanged.
    /// </summary>
    public void TryToAssignWorker()
    {
        Worker workerToAssign = Singleton<HumanResources>.Instance.GetWorker(this);
        if (workerToAssign != null)
        {
            AssignWorker(workerToAssign);
        }
    }
}
