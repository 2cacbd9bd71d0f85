/*
 * Keeps the worker records in the Player's HumanResourcesData and saves them through Player after
 * each change. Candidates are generated per stand and for the maintenance role, and employing one
 * replaces the stand's current worker. Every worker change saves, updates the stand and the
 * maintenance person, and refreshes the worker panels. A loop started in Start ends due trainings,
 * pays wages and adds training slots by whole game days roughly once per second. GetWorkers
 * converts employees for the offline income, and AddPaidWages moves pay dates past the time
 * already paid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Candidates, employed workers, their training and wages. Wages and new training slots fall due by the
/// game clock (Player.dateTime), trainings end by real UTC time.
/// </summary>
public class HumanResources : Singleton<HumanResources>
{
    /// <summary>
    /// Stand name used for the maintenance role's candidates, alongside the real stands.
    /// </summary>
    public const string MaintenancePersonStandName = "Konserwator";

    [HideInInspector] public string selectedStandName;
    /// <summary>
    /// Delay in seconds that paces each pass of the UpdateWorkers loop.
    /// </summary>
    [HideInInspector] public float updateUIFrequency = 1f;
    [HideInInspector] public int maxTrainingCharacteristicsValue = 20;
    [HideInInspector] public long hiringWorkerPriceInCrystals = 15;
    [HideInInspector] public long replaceWorkersPriceInCrystals = 5;
    /// <summary>
    /// Hours of real UTC time until fresh offers are due, counted from NewNotEmployedWorkers.
    /// </summary>
    [HideInInspector] public float hoursUntilNewWorkerOffers = 4f;
    [HideInInspector] public int characteristicAddedByTraining = 2;
    /// <summary>
    /// Base training length; each completed training adds another multiple of it (see
    /// GetTrainingTime).
    /// </summary>
    [HideInInspector] public float trainingTimeInSeconds = 300f;
    [HideInInspector] public float secondsOfSingleWork = 3f;

    private static readonly string[] firstNames = { "Adam", "Piotr", "Jan", "Marek", "Tomasz", "Paweł", "Anna", "Maria", "Katarzyna", "Agnieszka", "Ewa", "Magdalena" };
    private static readonly string[] surnames = { "Nowak", "Wójcik", "Mazur", "Krawczyk", "Kaczmarek", "Zając", "Król", "Wieczorek", "Wróbel", "Dudek", "Pawlak", "Walczak" };
    /// <summary>
    /// GetPerkInformation indexes this array by the integer value of Perks, so its order must
    /// follow that enum.
    /// </summary>
    private static readonly string[] perkNames = { "Szybki", "Dokładny", "Silny", "Lojalny", "Emeryt", "Wybitny" };
    private static readonly Perks[] perksOfCandidates = { Perks.Speed, Perks.Accuracy, Perks.Strength, Perks.Loyalty, Perks.Retiree };
    /// <summary>
    /// Premium candidates can get Outstanding but never Loyalty or Retiree.
    /// </summary>
    private static readonly Perks[] perksOfPremiumCandidates = { Perks.Speed, Perks.Accuracy, Perks.Strength, Perks.Outstanding };

    public static HumanResourcesData data
    {
        // Read through Player on every access, so every change lands in the object that Save
        // passes back to Player.
        get { return Singleton<Player>.Instance.humanResourcesData; }
    }

    private void Start()
    {
        StartCoroutine(AssignWorkersToStands());
        StartCoroutine(UpdateWorkers());
    }

    public void Show()
    {
        Singleton<AllWorkersPanel>.Instance.ShowPanel(true);
    }

    private IEnumerator AssignWorkersToStands()
    {
        // Waits one frame, so the loop runs after the Start methods of the objects enabled in the
        // same frame.
        yield return null;
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands.Where(s => s.WasBuilt()))
        {
            stand.TryToReplaceWorker();
        }
        OnMaintenancePersonChanged();
    }

    private IEnumerator UpdateWorkers()
    {
        while (true)
        {
            // ToList takes a snapshot, so changes made while a training finishes can't break the
            // enumeration of employedWorkers.
            foreach (Worker worker in data.employedWorkers.Where(w => w.trains && GetTrainingTimeLeft(w) <= 0f).ToList())
            {
                FinishTraining(worker);
            }
            // Wages are paid at once and training slots after updateUIFrequency seconds, and that
            // second delay paces the loop.
            yield return PayToWorkers(0f);
            yield return AddAvailableTrainingToWorkers(updateUIFrequency);
        }
    }

    #region candidates
    public void NewNotEmployedWorkers()
    {
        // Every candidate, for every stand, is dropped and then regenerated.
        data.notEmployedWorkers.Clear();
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            GetCandidates(stand.standName);
        }
        GetCandidates(MaintenancePersonStandName);
        // The next offer time uses real UTC time, not the game clock.
        data.timeWhenNewWorkerOffersWillAppear = DateTime.UtcNow.AddHours(hoursUntilNewWorkerOffers);
        Save();
    }

    /// <summary>
    /// Tops the candidates for the stand up to the rows of the recruitment panel; one of them asks for crystals.
    /// </summary>
    private List<Worker> GetCandidates(string standName)
    {
        // One candidate per row of the recruitment panel; with 0 rows nothing is added.
        int count = Singleton<RecruitmentDepartmentPanel>.Instance.workers;
        List<Worker> candidates = data.notEmployedWorkers.Where(w => w.workInformation.standName == standName).ToList();
        while (candidates.Count < count)
        {
            // Only the last slot can hold the crystal candidate, and only if no kept candidate
            // already is one. With 3 rows and none kept, the third is the crystal candidate. Kept
            // candidates beyond the row count stay and are returned too.
            Worker worker = new Worker(standName, candidates.Count == count - 1 && !candidates.Any(w => w.hiredByPayingCrystals));
            candidates.Add(worker);
            data.notEmployedWorkers.Add(worker);
        }
        return candidates;
    }

    public List<Worker> GetWorkersForStand()
    {
        List<Worker> candidates = GetCandidates(selectedStandName);
        Save();
        return candidates;
    }

    public IEnumerator ReplaceWorkers(float secondsUntilRefresh)
    {
        yield return new WaitForSeconds(secondsUntilRefresh);
        // After the wait, offers are renewed only if their UTC time has come.
        if (DateTime.UtcNow >= data.timeWhenNewWorkerOffersWillAppear)
        {
            OnWorkersReplaced();
        }
    }

    public void ReplaceWorkersAdvertisement()
    {
        OnWorkersReplaced();
    }

    public void ReplaceWorkersCrystals()
    {
        // Candidates are renewed only if the crystals could be subtracted.
        if (Player.SubtractCrystals(replaceWorkersPriceInCrystals))
        {
            OnWorkersReplaced();
        }
    }

    private void OnWorkersReplaced()
    {
        NewNotEmployedWorkers();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RecruitmentDepartment);
    }

    public string GetRandomName()
    {
        // With int arguments Range excludes the maximum, so every index in both arrays can be
        // picked.
        return firstNames[UnityEngine.Random.Range(0, firstNames.Length)] + " " + surnames[UnityEngine.Random.Range(0, surnames.Length)];
    }

    public Perks GetPerk(bool hiredByPayingCrystals)
    {
        Perks[] perks = hiredByPayingCrystals ? perksOfPremiumCandidates : perksOfCandidates;
        return perks[UnityEngine.Random.Range(0, perks.Length)];
    }

    public int GetAvailableTraining(bool hiredByPayingCrystals)
    {
        // Crystal candidates get 4 to 6 slots and others 1 to 3, because the int Range excludes
        // its upper bound.
        return hiredByPayingCrystals ? UnityEngine.Random.Range(4, 7) : UnityEngine.Random.Range(1, 4);
    }

    /// <summary>
    /// Weekly base wages, in the range the offline income's AssemblyWorker accepts.
    /// </summary>
    public int GetWages()
    {
        // Gives 100 to 300 inclusive, because the upper bound is excluded.
        return UnityEngine.Random.Range(100, 301);
    }
    #endregion

    #region employed workers
    public void EmployWorker(Worker worker)
    {
        // A crystal candidate is hired only if the crystals could be subtracted; other candidates
        // cost nothing here.
        if (worker.hiredByPayingCrystals && !Player.SubtractCrystals(hiringWorkerPriceInCrystals))
        {
            return;
        }

        string standName = worker.workInformation.standName;
        // One worker per stand: the previous worker for this stand is dropped and does not return
        // to the candidates.
        data.employedWorkers.RemoveAll(w => w.workInformation.standName == standName);
        data.notEmployedWorkers.Remove(worker);
        // Pay and training dates start at the game clock, so neither wages nor slots fall due
        // straight away.
        DateTime now = Singleton<Player>.Instance.dateTime;
        worker.dates.dateOfEmployment = now;
        worker.dates.dateOfReceiptOfSalary = now;
        worker.dates.dateOfReceiptOfAvailableTraining = now;
        data.employedWorkers.Add(worker);
        OnWorkerChanged(worker);
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.EmployWorker);
    }

    /// <summary>
    /// A stand was built: it gets candidates and the worker already employed for it, if any.
    /// </summary>
    public void EmployWorkerOnStand(int standNumber)
    {
        Stand stand = Singleton<ProductionController>.Instance.GetStand(standNumber);
        // With no candidates at all, every stand gets new ones and the offer timer restarts;
        // otherwise only this stand is topped up.
        if (data.notEmployedWorkers.Count == 0) NewNotEmployedWorkers();
        else GetCandidates(stand.standName);
        Save();
        stand.TryToReplaceWorker();
    }

    public void DismissWorker(Worker worker)
    {
        data.employedWorkers.Remove(worker);
        OnWorkerChanged(worker);
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.DismissWorker);
    }

    public Worker GetWorker(Stand stand)
    {
        // Returns null when no worker is employed for the stand.
        return data.employedWorkers.FirstOrDefault(w => w.workInformation.standName == stand.standName);
    }

    public Worker GetMaintenanceWorker()
    {
        return data.employedWorkers.FirstOrDefault(w => w.IsMaintenancePerson());
    }

    private void OnWorkerChanged(Worker worker)
    {
        // Saves first, so the data is stored before the stand and the panels react to the change.
        Save();
        Stand stand = Singleton<ProductionController>.Instance.GetStand(worker.workInformation.standName);
        // GetStand may return null, for example for the maintenance role's name, and unbuilt
        // stands are left alone.
        if (stand != null && stand.WasBuilt())
        {
            stand.TryToReplaceWorker();
        }
        if (worker.IsMaintenancePerson())
        {
            OnMaintenancePersonChanged();
        }
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Training);
    }

    private void OnMaintenancePersonChanged()
    {
        Singleton<MaintenancePerson>.Instance.TryToMoveToStand(Singleton<ProductionController>.Instance.GetStandWhichRequiresRepair());
    }

    /// <summary>
    /// Seconds between the automatic taps of a worker, before the worker's own speed bonus.
    /// </summary>
    public float GetTimeOfFinishingSingleWork(Worker worker)
    {
        // For example, 3 seconds at timeScale 2 gives 1.5 seconds.
        return secondsOfSingleWork / OfflineIncomeManager.timeScale;
    }

    /// <summary>
    /// The workers for the offline income: each employed worker stands at its stand on every shift, as in the game; the offline
    /// income counts its wages once, on its morning shift.
    /// </summary>
    public List<AssemblyWorker> GetWorkers()
    {
        List<AssemblyWorker> workers = new List<AssemblyWorker>();
        foreach (Worker worker in data.employedWorkers)
        {
            int standNumber = Singleton<ProductionController>.Instance.GetStandNumber(worker.workInformation.standName);
            // Training dates are passed only while the worker trains; otherwise both are null.
            DateTime? trainingStart = worker.trains ? worker.trainingInformation.startDate : (DateTime?)null;
            DateTime? trainingEnd = worker.trains ? worker.trainingInformation.endDate : (DateTime?)null;
            // Adds one AssemblyWorker per WorkerShift value for each employee, with accuracy,
            // speed and strength raised to at least 1.
            foreach (WorkerShift shift in Enum.GetValues(typeof(WorkerShift)))
            {
                workers.Add(new AssemblyWorker(shift, Mathf.Max(1, worker.characteristics.accuracy), Mathf.Max(1, worker.characteristics.speed),
                    Mathf.Max(1, worker.characteristics.strength), worker.wages, trainingStart, trainingEnd, worker.IsMaintenancePerson(), standNumber));
            }
        }
        return workers;
    }
    #endregion

    #region wages and training slots
    /// <summary>
    /// Pays a seventh of each worker's weekly wages for every game day since its last pay; money may go below zero.
    /// </summary>
    public IEnumerator PayToWorkers(float delay)
    {
        yield return new WaitForSeconds(delay);
        DateTime now = Singleton<Player>.Instance.dateTime;
        long wages = 0;
        foreach (Worker worker in data.employedWorkers)
        {
            // Only whole game days count: after 2.5 days, 2 days are paid and the pay date moves 2
            // days, leaving the half day for later.
            int days = (int)(now - worker.dates.dateOfReceiptOfSalary).TotalDays;
            if (days > 0)
            {
                // Rounded up per worker: a weekly wage of 210 over 3 days gives 90, and 200 over 1
                // day gives 28.57, so 29.
                wages += Mathf.CeilToInt(worker.Wages() * days / 7f);
                worker.dates.dateOfReceiptOfSalary = worker.dates.dateOfReceiptOfSalary.AddDays(days);
            }
        }
        if (wages > 0)
        {
            // Saves before the money is taken, so the advanced pay dates are stored together with
            // the charge.
            Save();
            Player.SubtractMoney(wages);
            Singleton<Achievements>.Instance.AddAmountToAchievement(wages, AchievementType.Salary);
        }
    }

    /// <summary>
    /// The offline income has paid the wages of the offline time, which the game clock is about to skip.
    /// </summary>
    public void AddPaidWages(ulong wages)
    {
        // Offline seconds times the acceleration give the game time that was skipped. Pay dates
        // move by that amount, so PayToWorkers does not charge it again.
        double gameSecondsOffline = Singleton<OfflineIncomeManager>.Instance.lastSecondsOffline * Singleton<Player>.Instance.acceleration;
        foreach (Worker worker in data.employedWorkers)
        {
            worker.dates.dateOfReceiptOfSalary = worker.dates.dateOfReceiptOfSalary.AddSeconds(gameSecondsOffline);
        }
        Save();
        // Convert.ToInt64 throws OverflowException for values above long.MaxValue.
        Singleton<Achievements>.Instance.AddAmountToAchievement(Convert.ToInt64(wages), AchievementType.Salary);
    }

    /// <summary>
    /// Gives each worker one training slot for every game day since its last one.
    /// </summary>
    public IEnumerator AddAvailableTrainingToWorkers(float delay)
    {
        yield return new WaitForSeconds(delay);
        DateTime now = Singleton<Player>.Instance.dateTime;
        bool added = false;
        foreach (Worker worker in data.employedWorkers)
        {
            // As with wages, only whole game days count and the remainder carries over.
            int days = (int)(now - worker.dates.dateOfReceiptOfAvailableTraining).TotalDays;
            if (days > 0)
            {
                worker.availableTraining += days;
                worker.dates.dateOfReceiptOfAvailableTraining = worker.dates.dateOfReceiptOfAvailableTraining.AddDays(days);
                added = true;
            }
        }
        if (added)
        {
            Save();
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
        }
    }

    public void AddAvailableTrainingForAllWorkers(int amount)
    {
        foreach (Worker worker in data.employedWorkers)
        {
            worker.availableTraining += amount;
        }
        Save();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
    }
    #endregion

    #region training
    public void StartTraining(Worker worker)
    {
        // Does nothing while a training runs, when no slots are left, or when CanTrain refuses.
        if (worker.trains || worker.availableTraining <= 0 || !worker.CanTrain())
        {
            return;
        }

        Characteristics characteristics = worker.characteristics;
        worker.availableTraining--;
        worker.trains = true;
        worker.trainingInformation.startDate = DateTime.UtcNow;
        // The duration grows with each completed training: with a base of 300 it is 300, 600, then
        // 900 seconds.
        worker.trainingInformation.endDate = DateTime.UtcNow.AddSeconds(GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
        // Effects are fixed at the start: wages rise unless the perk is Loyalty, and each
        // characteristic rises only while below its maximum.
        worker.trainingInformation.trainingEffects = new TrainingEffects
        {
            willWagesIncrease = worker.Perk != Perks.Loyalty,
            willAccuracyIncrease = characteristics.accuracy < characteristics.maxAccuracy,
            willSpeedIncrease = characteristics.speed < characteristics.maxSpeed,
            willStrengthIncrease = characteristics.strength < characteristics.maxStrength
        };
        OnWorkerChanged(worker);
    }

    public void SkipTrainingWatchAd(Worker worker)
    {
        if (worker.trains)
        {
            FinishTraining(worker);
        }
    }

    public void SkipTrainingCrystals(Worker worker)
    {
        // The price follows the remaining share of the training, clamped to between 1 and the full
        // price. After 1 completed training the full price is 4, so 450 of 600 seconds left gives
        // 3.
        float trainingTime = (float)(worker.trainingInformation.endDate - worker.trainingInformation.startDate).TotalSeconds;
        int maxPrice = GetSkipTrainingPriceInCrystals(worker.trainingInformation.amountOfTrainingCompleted);
        int price = Mathf.Clamp(Mathf.CeilToInt(GetTrainingTimeLeft(worker) / trainingTime * maxPrice), 1, maxPrice);
        // The price is computed first but charged only if the worker is still training.
        if (worker.trains && Player.SubtractCrystals(price))
        {
            FinishTraining(worker);
        }
    }

    private void FinishTraining(Worker worker)
    {
        TrainingEffects effects = worker.trainingInformation.trainingEffects;
        Characteristics characteristics = worker.characteristics;
        if (effects.willAccuracyIncrease)
        {
            // Adds characteristicAddedByTraining, capped at the maximum: 19 + 2 with a maximum of
            // 20 gives 20.
            worker.characteristics.accuracy = Mathf.Min(characteristics.accuracy + characteristicAddedByTraining, characteristics.maxAccuracy);
        }
        if (effects.willSpeedIncrease)
        {
            worker.characteristics.speed = Mathf.Min(characteristics.speed + characteristicAddedByTraining, characteristics.maxSpeed);
        }
        if (effects.willStrengthIncrease)
        {
            worker.characteristics.strength = Mathf.Min(characteristics.strength + characteristicAddedByTraining, characteristics.maxStrength);
        }
        worker.trains = false;
        // Counting up makes the next training longer and its skip price higher.
        worker.trainingInformation.amountOfTrainingCompleted++;
        OnWorkerChanged(worker);
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.TrainingOfWorker);
        if (worker.IsIdeal())
        {
            Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.IdealWorker);
        }
    }

    public float GetTrainingTime(int amountOfTrainingCompleted)
    {
        return trainingTimeInSeconds * (amountOfTrainingCompleted + 1);
    }

    public float GetTrainingTimeLeft(Worker worker)
    {
        // Returns zero once the end has passed, never a negative value.
        return Mathf.Max(0f, (float)(worker.trainingInformation.endDate - DateTime.UtcNow).TotalSeconds);
    }

    public string GetTrainingText(float timeLeft)
    {
        return LocalizationManager.GetTextTranslation("Szkolenie zakończy się za:") + " " + DisplayedLeftTime.WithoutSquareBrackets(timeLeft);
    }

    public int GetSkipTrainingPriceInCrystals(int amountOfTrainingCompleted)
    {
        // Costs 2, 4 and 6 crystals for the first, second and third training.
        return 2 * (amountOfTrainingCompleted + 1);
    }
    #endregion

    #region texts
    public string GetPerkInformation(Worker worker)
    {
        // The perk's integer value indexes perkNames.
        return LocalizationManager.GetTextTranslation("Cecha:") + " " + LocalizationManager.GetTextTranslation(perkNames[(int)worker.Perk]);
    }

    public string GetTrainingInformation(Worker worker)
    {
        return LocalizationManager.GetTextTranslation("Dostępne szkolenia:") + " " + worker.availableTraining;
    }

    public string GetWagesInformation(Worker worker, bool forCandidate)
    {
        return LocalizationManager.GetTextTranslation(forCandidate ? "Oczekiwane wynagrodzenie:" : "Wynagrodzenie:") + " " +
               DisplayedAmount.GetDisplayedAmount(worker.Wages()) + " " + Sprites.moneySprite + " " + LocalizationManager.GetTextTranslation("tygodniowo");
    }

    public Sprite GetWorkerSprite(Worker worker)
    {
        // The sprites in this folder are indexed by the perk's integer value.
        return Resources.LoadAll<Sprite>("Sprites/Workers")[(int)worker.Perk];
    }
    #endregion

    private void Save()
    {
        // Stores the whole data object through Player.
        Singleton<Player>.Instance.SaveHumanResources(data);
    }
}
