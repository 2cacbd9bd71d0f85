/*
 * Holds the player's currencies and the saved game sections in one singleton, and reads and writes
 * them through SaveGame under fixed string keys. Each currency setter stores the value, raises an
 * EventManager event, saves it locally, refreshes the TopBar and sends the value to ApiManager.
 * The Add and Subtract wrappers add the payment animation and achievement progress on top of those
 * setters. Load runs when "saveGameLoadingCompleted" fires and rebuilds each section from its
 * JSON. A coroutine advances an in-game clock faster than real time, and registration, bankruptcy
 * and prestige each remove a chosen set of keys so that a later Load rebuilds those sections from
 * defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fabric.Crashlytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Most static helpers below act on Singleton&lt;Player&gt;.Instance, so that instance must exist
/// before they are called.
/// </summary>
public class Player : Singleton<Player>
{
    /// <summary>
    /// Protected, so code outside the class hierarchy cannot call new Player().
    /// </summary>
    protected Player() {}

    [HideInInspector]
    public string nick;

    [HideInInspector]
    public string countryCode;

    [HideInInspector]
    public string company;

    [HideInInspector]
    public BonusesData bonusesData;

    [HideInInspector]
    public MailboxData mailboxData;

    [HideInInspector]
    public DailyLoginData dailyLoginData;

    [HideInInspector]
    public TasksData tasksData;

    [HideInInspector]
    public ProductionControllerData productionControllerData;

    [HideInInspector]
    public StorehouseData storehouseData;

    [HideInInspector]
    public EraData eraData;

    [HideInInspector]
    public HumanResourcesData humanResourcesData;

    [HideInInspector]
    public ProductionData productionData;

    [HideInInspector]
    public ParkingData parkingData;

    [HideInInspector]
    public CarSellerData carSellerData;

    [HideInInspector]
    public SubassembliesData subassembliesData;

    [HideInInspector]
    public MerchantData merchantData;

    /// <summary>
    /// The in-game clock, which UpdateDateTime and AddOflineTime advance at acceleration times real
    /// speed; it is saved as JSON under "dateTime".
    /// </summary>
    [HideInInspector]
    public DateTime dateTime ;


    /// <summary>
    /// Game seconds per real second; Start derives the tick interval from it, so changing it
    /// changes both the tick length and the step size.
    /// </summary>
    [HideInInspector]
    public float acceleration = 4 ;


    /// <summary>
    /// Reference point for the Days achievement; UpdateDateTime reports the whole days between this
    /// value and dateTime.
    /// </summary>
    [HideInInspector]
    public DateTime startOrCollectedOfDaysAchievementDateTime;


    [HideInInspector]
    public TutorialData tutorialData;


    [HideInInspector]
    public BankruptcyData bankruptcyData;


    [HideInInspector]
    public AchievementsData achievementsData;


    [HideInInspector]
    public SettingsData settingsData;


    [HideInInspector]
    public DetectionOfCheatingData detectionOfCheatingData;


    [HideInInspector]
    public ReportProblemData reportProblemData;


    [HideInInspector]
    public RedeemCodeData redeemCodeData;

    [HideInInspector]
    public OfflineIncomeManagerData offlineIncomeManagerData;


    [HideInInspector]
    public NotificationsData notificationsData;


    [HideInInspector]
    public QuickUpgradesData quickUpgradesData;


    [HideInInspector]
    public BuyingCrystalsData buyingCrystalsData;

    /// <summary>
    /// Holds the size of the balance; when _hasNegativeAmountOfMoney is true it is the size of the
    /// debt, so 300 with the flag set means minus 300.
    /// </summary>
    [SerializeField] private ulong _money;
    [SerializeField] private ulong _earnedMoney;
    [SerializeField] private ulong _earnedMoneyCurrentPrestige;
    [SerializeField] private long _crystals;
    [SerializeField] private long _fans;
    [SerializeField] private int _prestige;
    [SerializeField] private float _percentOfIncreasePriceOfCars;
    [SerializeField] private bool _hasNegativeAmountOfMoney;

    /// <summary>
    /// Guards UpdateDateTime so that Load and OnRegistered, which both start it, never run two
    /// clock loops at once.
    /// </summary>
    private bool updateDateTimeStarted;

    /// <summary>
    /// Shift applied to DateTime.UtcNow by DateTimeUtcNow; it is static, so every caller shares it,
    /// and this class does not save it.
    /// </summary>
    public static double serverTimeOffsetInSeconds;

    /// <summary>
    /// True only during the SetMoney(0) call inside OnPrestigeAdded, so listeners of
    /// "moneyAmountChanged" can tell a prestige reset apart from other changes.
    /// </summary>
    [HideInInspector]
    public bool moneyWillBeReset;

    /// <summary>
    /// Real seconds between clock ticks, set in Start to 60 / acceleration.
    /// </summary>
    private float updateDateTimeInterval;

    /// <summary>
    /// Balance given on bankruptcy, and also the starting money on registration.
    /// </summary>
    private static readonly ulong MoneyAfterBankruptcy = 10000;



    public ulong money
    {
        get { return _money; }
    }

    public ulong earnedMoney
    {
        get { return _earnedMoney; }
    }

    public ulong earnedMoneyCurrentPrestige
    {
        get { return _earnedMoneyCurrentPrestige; }
    }

    public long crystals
    {
        get { return _crystals; }
    }

    public long fans
    {
        get { return _fans; }
    }

    public int prestige
    {
        get { return _prestige; }
    }

    public float percentOfIncreasePriceOfCars
    {
        get { return _percentOfIncreasePriceOfCars; }
    }

    public bool hasNegativeAmountOfMoney
    {
        get { return _hasNegativeAmountOfMoney; }
    }


    /// <summary>
    /// Example: with serverTimeOffsetInSeconds at 30, the result is 30 seconds ahead of the
    /// device's UTC clock.
    /// </summary>
    public static DateTime DateTimeUtcNow()
    {
        return DateTime.UtcNow.AddSeconds(serverTimeOffsetInSeconds);
    }


    // money
    public static void AddMoney(ulong amount, float animationDelay = 0)
    {
        // Lifetime and per-prestige earnings grow by the full amount, even when part of it only
        // pays off debt.
        SetEarnedMoney(Singleton<Player>.Instance._earnedMoney + amount);
        SetEarnedMoneyCurrentPrestige(Singleton<Player>.Instance._earnedMoneyCurrentPrestige + amount);

        if (!Singleton<Player>.Instance.hasNegativeAmountOfMoney) {
            SetMoney(Singleton<Player>.Instance._money + amount);
        }
        else {
            // In debt, income reduces the debt. Debt 300 with income 500 gives temp -200, so the
            // flag clears and SetMoney(long) stores Abs(-200) = 200 as a positive balance. Debt
            // 300 with income 100 gives temp 200, which remains as debt.
            var temp = Convert.ToInt64(Singleton<Player>.Instance._money) - Convert.ToInt64(amount);
            if (temp <= 0) {
                // The flag is cleared before SetMoney because SetMoney saves the flag next to the
                // balance; temp 0 also clears the debt and leaves a balance of 0.
                Singleton<Player>.Instance._hasNegativeAmountOfMoney = false;
                SetMoney(temp);
            }
            else {
                SetMoney(Singleton<Player>.Instance._money - amount);
            }
        }

        // The animation and the Money achievement count the income itself, not the net change of
        // the balance.
        Singleton<PaymentAnimation>.Instance.Show(Convert.ToInt64(amount), Sprites.moneySprite, false, animationDelay);
        Singleton<Achievements>.Instance.AddAmountToAchievement(Convert.ToInt64(amount),AchievementType.Money);
    }

    public static void AddMoney(int amount)
    {
        // Convert.ToUInt64 throws OverflowException for a negative value, so only non-negative
        // amounts are accepted here; this overload has no animation delay.
        AddMoney(Convert.ToUInt64(amount));
    }

    public static void AddMoney(long amount, float animationDelay = 0)
    {
        // The same non-negative rule applies, because Convert.ToUInt64 throws OverflowException
        // for a negative long.
        AddMoney(Convert.ToUInt64(amount), animationDelay);
    }

    public static IEnumerator AddMoney(float delay, long amount)
    {
        // Coroutine form, which must be run with StartCoroutine; it credits the money once the
        // delay in seconds has passed.
        yield return new WaitForSeconds(delay);

        AddMoney(amount);
    }


    public static void SubtractMoney(ulong amount)
    {
        // Read before the flag may change below, because the sign of the arithmetic depends on
        // whether the player was already in debt.
        var hadNegativeAmountOfMoney = Singleton<Player>.Instance._hasNegativeAmountOfMoney;
        // HasEnoughMoney is false whenever the player is in debt, so any spend made while in debt
        // takes this branch.
        if (!HasEnoughMoney(amount)) {
            Singleton<Player>.Instance._hasNegativeAmountOfMoney = true;

            // Already in debt, the debt grows: debt 200 minus 50 gives 250. Not yet in debt, the
            // balance goes below zero and SetMoney(long) stores its absolute value: 100 minus 300
            // gives -200, stored as 200 with the flag set.
            SetMoney(Convert.ToInt64(Singleton<Player>.Instance._money) + Convert.ToInt64(amount) * (hadNegativeAmountOfMoney ? 1 : -1));
        }
        else {
            SetMoney(Singleton<Player>.Instance._money - amount);
        }

        Singleton<PaymentAnimation>.Instance.Show(Convert.ToInt64(amount), Sprites.moneySprite, true, 0);
    }

    public static void SubtractMoney(int amount)
    {
        SubtractMoney(Convert.ToUInt64(amount));
    }

    public static void SubtractMoney(long amount)
    {
        SubtractMoney(Convert.ToUInt64(amount));
    }


    public static void SetMoney(ulong amount, bool updateTopBar = true)
    {
        // Central money setter; it saves the debt flag with the balance, so callers must set the
        // flag first. Passing updateTopBar false skips only the TopBar refresh.
        Singleton<Player>.Instance._money = amount;

        EventManager.TriggerEvent("moneyAmountChanged");
        SaveGame.SaveUlong("money", Singleton<Player>.Instance._money, false);
        SaveGame.SaveBool("hasNegativeAmountOfMoney", Singleton<Player>.Instance.hasNegativeAmountOfMoney, false);

        if (updateTopBar) {
            Singleton<TopBar>.Instance.UpdateMoney();
        }

        Singleton<ApiManager>.Instance.SavePlayersMoney();
    }

    public static void SetMoney(long amount, bool updateTopBar = true)
    {
        // The sign is dropped here; the debt side is carried only by _hasNegativeAmountOfMoney,
        // which callers set before they call this.
        SetMoney(Convert.ToUInt64(System.Math.Abs(amount)), updateTopBar);
        
    }
    
    public static bool HasEnoughMoney(ulong amount)
    {
        // Any debt counts as not enough, even for an amount of 0.
        return !Singleton<Player>.Instance._hasNegativeAmountOfMoney && HasEnough(Singleton<Player>.Instance.money, amount);
    }


    // earned money
    public static void SetEarnedMoney(ulong amount)
    {
        // The lifetime total is saved locally and sent to the server, while the per-prestige total
        // below is only saved locally.
        Singleton<Player>.Instance._earnedMoney = amount;

        SaveGame.SaveUlong("earnedMoney", Singleton<Player>.Instance._earnedMoney, false);

        // Save Earned Money To Server
        Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();
    }

    // earned money current prestige
    public static void SetEarnedMoneyCurrentPrestige(ulong amount)
    {
        Singleton<Player>.Instance._earnedMoneyCurrentPrestige = amount;

        SaveGame.SaveUlong("earnedMoneyCurrentPrestige", Singleton<Player>.Instance._earnedMoneyCurrentPrestige, false);
    }


    // crystals
    public static void AddCrystals(long amount, AnalyticsEvents.SourceOfCrystalEarnings source)
    {
        // Goes through SetCrystals so that the event, local save, top bar and server update all
        // happen, then shows the gain and counts it toward the Crystals achievement.
        SetCrystals(Singleton<Player>.Instance._crystals + amount);
        Singleton<PaymentAnimation>.Instance.Show(amount, Sprites.crystalsSprite, false, 0);
        Singleton<Achievements>.Instance.AddAmountToAchievement(amount, AchievementType.Crystals);
    }

    public static void SetCrystals(long amount, bool updateTopBar = true)
    {
        Singleton<Player>.Instance._crystals = amount;

        EventManager.TriggerEvent("crystalsAmountChanged");
        SaveGame.SaveLong("crystals", Singleton<Player>.Instance._crystals, false);

        if (updateTopBar) {
            Singleton<TopBar>.Instance.UpdateCrystals();
        }

        Singleton<ApiManager>.Instance.SavePlayersCrystals();
    }


    public static bool SubtractCrystals(long amount)
    {
        // Returns false and changes nothing when crystals are short, so callers must check the
        // result before granting anything.
        if (!HasEnoughCrystals(amount)) {
            return false;
        }

        SetCrystals(Singleton<Player>.Instance._crystals - amount);
        Singleton<PaymentAnimation>.Instance.Show(amount, Sprites.crystalsSprite, true, 0);

        return true;
    }

    public static IEnumerator SubtractCrystalsInNextFrame(long amount)
    {

        // Delays the subtraction by one frame. The result of SubtractCrystals is discarded, so the
        // caller gets no sign of a shortfall.
        yield return null;

        SubtractCrystals(amount);
    }


    public static bool SubtractCrystals(ulong amount)
    {
        // Convert.ToInt64 throws OverflowException for amounts above long.MaxValue.
        return SubtractCrystals(Convert.ToInt64(amount));
    }

    public static bool HasEnoughCrystals(long amount)
    {
        return HasEnough(Singleton<Player>.Instance._crystals, amount);
    }



    // fans
    public static void SetFans(long amount)
    {
        Singleton<Player>.Instance._fans = amount;

        // Unlike money and crystals, the event carries the new count and the top bar is always
        // refreshed.
        EventManager.TriggerEvent("fansAmountChanged", Singleton<Player>.Instance._fans);
        SaveGame.SaveLong("fans", Singleton<Player>.Instance._fans, false);

        Singleton<TopBar>.Instance.UpdateFans();

        Singleton<ApiManager>.Instance.SavePlayersFans();
    }

    public static bool HasEnoughFans(long amount)
    {
        return HasEnough(Singleton<Player>.Instance._fans, amount);
    }



    // prestige
    public static void AddPrestige()
    {
        // Both this and SetPrestige go through OnPrestigeWasChanged, which adds 1 to the Prestige
        // achievement on every call, even when SetPrestige keeps the same value.
        Singleton<Player>.Instance._prestige += 1;

        OnPrestigeWasChanged();
    }

    public static void SetPrestige(int value)
    {
        Singleton<Player>.Instance._prestige = value;

        OnPrestigeWasChanged();
    }

    private static void OnPrestigeWasChanged()
    {
        SaveGame.SaveInt("prestige", Singleton<Player>.Instance._prestige, false);

        Singleton<TopBar>.Instance.UpdatePrestige();

        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Prestige);
        Singleton<ApiManager>.Instance.SavePlayersPrestige();
    }

    public int GetPrestige()
    {
        return _prestige;
    }



    // percent of increase price of cars
    private void AddPercentOfIncreasePriceOfCars(float percent)
    {
        // Adds to the running total across prestiges and is saved only locally; OnPrestigeAdded is
        // the caller here.
        _percentOfIncreasePriceOfCars += percent;
        SaveGame.SaveFloat("percentOfIncreasePriceOfCars", _percentOfIncreasePriceOfCars, false);
    }


    // bonuses
    public void SaveBonuses(BonusesData data)
    {
        // Each Save method serializes its section with Json.NET under the key that Load reads
        // back. "NOTIFICATIONS" is uppercase on both sides. These save only locally and do not
        // replace the matching Player field with the argument.
        SaveGame.SaveString("bonuses", JsonConvert.SerializeObject(data), false);
    }


    // mailbox
    public void SaveMailbox(MailboxData data)
    {
        SaveGame.SaveString("mailbox", JsonConvert.SerializeObject(data), false);
    }


    // daily login
    public void SaveDailyLogin(DailyLoginData data)
    {
        SaveGame.SaveString("dailyLogin", JsonConvert.SerializeObject(data), false);
    }


    // tasks
    public void SaveTasks(TasksData data)
    {
        SaveGame.SaveString("tasks", JsonConvert.SerializeObject(data), false);
    }


    // production controller
    public void SaveProductionController(ProductionControllerData data)
    {
        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(data), false);
    }


    // storehouse
    public void SaveStorehouse(StorehouseData data)
    {
        SaveGame.SaveString("storehouse", JsonConvert.SerializeObject(data), false);
    }

    // era
    public void SaveEra(EraData data)
    {
        SaveGame.SaveString("era", JsonConvert.SerializeObject(data), false);
    }


    // human resources
    public void SaveHumanResources(HumanResourcesData data)
    {
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(data), false);
    }

    public static void SaveHumanResources()
    {
        // Serializes HumanResources.data directly under the same key as the instance overload, for
        // callers that have no Player reference.
        SaveGame.SaveString("humanResources", JsonConvert.SerializeObject(HumanResources.data), false);
    }


    // production
    public void SaveProduction(ProductionData data)
    {
        SaveGame.SaveString("production", JsonConvert.SerializeObject(data), false);
    }


    // parking
    public void SaveParking(ParkingData data)
    {
        SaveGame.SaveString("parking", JsonConvert.SerializeObject(data), false);
    }


    // carSeller
    public void SaveCarSeller(CarSellerData data)
    {
        SaveGame.SaveString("carSeller", JsonConvert.SerializeObject(data), false);
    }


    // subassemblies
    public void SaveSubassemblies(SubassembliesData data)
    {
        SaveGame.SaveString("subassemblies", JsonConvert.SerializeObject(data), false);
    }


    // merchant 
    public void SaveMerchant(MerchantData data)
    {
        SaveGame.SaveString("merchant", JsonConvert.SerializeObject(data), false);
    }


    // dateTime
    public void SaveDateTime(DateTime value)
    {
        // Saves the value passed in without assigning it to dateTime.
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(value), false);
    }


    void SaveDateTime()
    {
        SaveGame.SaveString("dateTime", JsonConvert.SerializeObject(dateTime), false);
    }


    public void AddOflineTime(long seconds)
    {
        // Offline seconds are scaled like live time: with acceleration 4, 600 offline seconds add
        // 2400 game seconds.
        dateTime = dateTime.AddSeconds(seconds * acceleration);

        SaveDateTime();
    }


    // startOrCollectedOfDaysAchievementDateTime
    public void SaveStartOrCollectedOfDaysAchievementDateTime()
    {
        SaveGame.SaveString("startOrCollectedOfDaysAchievementDateTime", JsonConvert.SerializeObject(startOrCollectedOfDaysAchievementDateTime), false);
    }



    // tutorial
    public void SaveTutorial(TutorialData data)
    {
        SaveGame.SaveString("tutorial", JsonConvert.SerializeObject(data), false);
    }


    // bankruptcy
    public void SaveBankruptcy(BankruptcyData data)
    {
        SaveGame.SaveString("bankruptcy", JsonConvert.SerializeObject(data), false);
    }


    // achievements
    public void SaveAchievements(AchievementsData data)
    {
        SaveGame.SaveString("achievements", JsonConvert.SerializeObject(data), false);
    }


    // settings
    public void SaveSettings(SettingsData data)
    {
        SaveGame.SaveString("settings", JsonConvert.SerializeObject(data), false);
    }


    // detection of cheating
    public void SaveDetectionOfCheating(DetectionOfCheatingData data)
    {
        SaveGame.SaveString("detectionOfCheating", JsonConvert.SerializeObject(data), false);
    }


    // reportProblem
    public void SaveReportProblem(ReportProblemData data)
    {
        SaveGame.SaveString("reportProblem", JsonConvert.SerializeObject(data), false);
    }


    // redeem code
    public void SaveRedeemCode(RedeemCodeData data)
    {
        SaveGame.SaveString("redeemCode", JsonConvert.SerializeObject(data), false);
    }


    // offline income manager
    public void SaveOfflineIncomeManager(OfflineIncomeManagerData data)
    {
        SaveGame.SaveString("offlineIncomeManager", JsonConvert.SerializeObject(data), false);
    }


    // Notifications
    public void SaveNotifications(NotificationsData data)
    {
        SaveGame.SaveString("NOTIFICATIONS", JsonConvert.SerializeObject(data), false);
    }


    // Quick upgrades
    public void SaveQuickUpgrades(QuickUpgradesData data)
    {
        SaveGame.SaveString("quickUpgrades", JsonConvert.SerializeObject(data), false);
    }


    // Buying crystals
    public void SaveBuyingCrystals(BuyingCrystalsData data)
    {
        SaveGame.SaveString("buyingCrystals", JsonConvert.SerializeObject(data), false);
    }


    // ------------------------------------------------------------------------


    public StandData GetStandData(int standIndex)
    {
        // A stand with no entry gets a new StandData in ProductionController's default state. That
        // object is not stored, so changes to it last only if SaveStand is called.
        if (productionControllerData.stands.ContainsKey(standIndex)) {
            return productionControllerData.stands[standIndex];
        }
        else {
            return new StandData() {state = Singleton<ProductionController>.Instance.GetDefaultStandState(standIndex)};
        }
    }

    public void SaveStand(int standIndex, StandData standData)
    {
        // Writes into ProductionController.Instance.data, not productionControllerData, and then
        // saves that whole object under "productionController"; a new stand is added to it.
        if (Singleton<ProductionController>.Instance.data.stands.ContainsKey(standIndex)) {
            Singleton<ProductionController>.Instance.data.stands[standIndex] = standData;
        }
        else {
            Singleton<ProductionController>.Instance.data.stands.Add(standIndex, standData);
        }

        SaveGame.SaveString("productionController", JsonConvert.SerializeObject(Singleton<ProductionController>.Instance.data), false);
    }

    public int GetRawMaterialQuantity(int rawMaterialId)
    {
        // Materials with no entry count as 0.
        if (storehouseData.rawMaterials.ContainsKey(rawMaterialId)) {
            return storehouseData.rawMaterials[rawMaterialId];
        }
        else {
            return 0;
        }
    }

    public int GetBonusLevel(Bonus bonus)
    {
        // Bonuses are keyed by title, so two Bonus objects with the same title share one level.
        if (bonusesData.bonusesWithLevels.ContainsKey(bonus.title)) {
            return bonusesData.bonusesWithLevels[bonus.title];
        }
        else {
            return 0;
        }
    }

    public DateTime GetBonusEndDate(Bonus bonus)
    {
        // With no entry the result is default(DateTime), which is DateTime.MinValue and earlier
        // than any real end date.
        if (bonusesData.bonusesWithEndDate.Keys.Contains(bonus.title)) {
            return bonusesData.bonusesWithEndDate[bonus.title];
        }
        else {
            return new DateTime();
        }
    }


    // ------------------------------------------------------------------------


    private void OnEnable()
    {
        // Load runs only on this event, so these fields stay unset until the saved data has
        // finished loading.
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("saveGameLoadingCompleted", Load);
        EventManager.RemoveListener<string, string>("registered", OnRegistered);
    }

    private void Start()
    {
        // With acceleration 4 the tick is 15 real seconds, and each tick adds 4 × 15 = 60 game
        // seconds.
        updateDateTimeInterval = 60f / acceleration;
    }

    
    public void Load()
    {
        // These stay null when no value was ever saved under the key.
        nick = SaveGame.GetString("nick", null);
        countryCode = SaveGame.GetString("countryCode", null);
        company = SaveGame.GetString("company", null);

        _money = SaveGame.GetUlong("money", 0);
        _hasNegativeAmountOfMoney = SaveGame.GetBool("hasNegativeAmountOfMoney", false);
        _earnedMoney = SaveGame.GetUlong("earnedMoney", 0);
        _earnedMoneyCurrentPrestige = SaveGame.GetUlong("earnedMoneyCurrentPrestige", 0);
        _crystals = SaveGame.GetLong("crystals", 0);
        _fans = SaveGame.GetLong("fans", 0);
        _prestige = SaveGame.GetInt("prestige", 0);
        _percentOfIncreasePriceOfCars = SaveGame.GetFloat("percentOfIncreasePriceOfCars", 0);

        var bonusesJSON = SaveGame.GetString("bonuses", null);
        // The sections below share one pattern: a missing key gives a new default instance instead
        // of null.
        bonusesData = bonusesJSON != null ? JsonConvert.DeserializeObject<BonusesData>(bonusesJSON) : new BonusesData();

        var mailboxJSON = SaveGame.GetString("mailbox", null);
        mailboxData = mailboxJSON != null ? JsonConvert.DeserializeObject<MailboxData>(mailboxJSON) : new MailboxData();

        var dailyLoginJSON = SaveGame.GetString("dailyLogin", null);
        // The exception is daily login: a missing key leaves dailyLoginData as it was, which may
        // be null.
        if (dailyLoginJSON != null) {
            dailyLoginData = JsonConvert.DeserializeObject<DailyLoginData>(dailyLoginJSON);
        }

        var tasksJSON = SaveGame.GetString("tasks", null);
        tasksData = tasksJSON != null ? JsonConvert.DeserializeObject<TasksData>(tasksJSON) : new TasksData();

        var productionControllerJSON = SaveGame.GetString("productionController", null);
        productionControllerData = productionControllerJSON != null ? JsonConvert.DeserializeObject<ProductionControllerData>(productionControllerJSON) : new ProductionControllerData();

        var storehouseJSON = SaveGame.GetString("storehouse", null);
        storehouseData = storehouseJSON != null ? JsonConvert.DeserializeObject<StorehouseData>(storehouseJSON) : new StorehouseData();

        var eraJSON = SaveGame.GetString("era", null);
        eraData = eraJSON != null ? JsonConvert.DeserializeObject<EraData>(eraJSON) : new EraData();

        var humanResourcesJSON = SaveGame.GetString("humanResources", null);
        // Also treats the literal text "null" as missing, since Json.NET writes that text when a
        // null object is serialized; this keeps the field from being set to null.
        humanResourcesData = humanResourcesJSON != null && humanResourcesJSON != "null" ? JsonConvert.DeserializeObject<HumanResourcesData>(humanResourcesJSON) : new HumanResourcesData();

        var productionJSON = SaveGame.GetString("production", null);
        productionData = productionJSON != null ? JsonConvert.DeserializeObject<ProductionData>(productionJSON) : new ProductionData();

        var parkingJSON = SaveGame.GetString("parking", null);
        parkingData = parkingJSON != null ? JsonConvert.DeserializeObject<ParkingData>(parkingJSON) : new ParkingData();

        var carSellerJSON = SaveGame.GetString("carSeller", null);
        carSellerData = carSellerJSON != null ? JsonConvert.DeserializeObject<CarSellerData>(carSellerJSON) : new CarSellerData();

        var subassembliesJSON = SaveGame.GetString("subassemblies", null);
        subassembliesData = subassembliesJSON != null ? JsonConvert.DeserializeObject<SubassembliesData>(subassembliesJSON) : new SubassembliesData();

        var merchantJSON = SaveGame.GetString("merchant", null);
        merchantData = merchantJSON != null ? JsonConvert.DeserializeObject<MerchantData>(merchantJSON) : new MerchantData();

        var dateTimeJSON = SaveGame.GetString("dateTime", null);
        // A new save starts the clock at local DateTime.Now, not at DateTimeUtcNow.
        dateTime = dateTimeJSON != null ? JsonConvert.DeserializeObject<DateTime>(dateTimeJSON) : DateTime.Now;

        // Started before the remaining sections are loaded; the guard in UpdateDateTime prevents a
        // second loop when OnRegistered starts it as well.
        StartCoroutine(UpdateDateTime(0.5f));

        var startOrCollectedOfDaysAchievementDateTimeJSON = SaveGame.GetString("startOrCollectedOfDaysAchievementDateTime", null);
        startOrCollectedOfDaysAchievementDateTime = startOrCollectedOfDaysAchievementDateTimeJSON != null ? JsonConvert.DeserializeObject<DateTime>(startOrCollectedOfDaysAchievementDateTimeJSON) : DateTime.Now;

        var tutorialJSON = SaveGame.GetString("tutorial", null);
        tutorialData = tutorialJSON != null ? JsonConvert.DeserializeObject<TutorialData>(tutorialJSON) : new TutorialData();

        var bankruptcyJSON = SaveGame.GetString("bankruptcy", null);
        bankruptcyData = bankruptcyJSON != null ? JsonConvert.DeserializeObject<BankruptcyData>(bankruptcyJSON) : new BankruptcyData();

        var achievementsJSON = SaveGame.GetString("achievements", null);
        achievementsData = achievementsJSON != null ? JsonConvert.DeserializeObject<AchievementsData>(achievementsJSON) : new AchievementsData();

        var settingsJSON = SaveGame.GetString("settings", null);
        settingsData = settingsJSON != null ? JsonConvert.DeserializeObject<SettingsData>(settingsJSON) : new SettingsData();

        var detectionOfCheatingJSON = SaveGame.GetString("detectionOfCheating", null);
        detectionOfCheatingData = detectionOfCheatingJSON != null ? JsonConvert.DeserializeObject<DetectionOfCheatingData>(detectionOfCheatingJSON) : new DetectionOfCheatingData();

        var reportProblemJSON = SaveGame.GetString("reportProblem", null);
        reportProblemData = reportProblemJSON != null ? JsonConvert.DeserializeObject<ReportProblemData>(reportProblemJSON) : new ReportProblemData();

        var redeemCodeJSON = SaveGame.GetString("redeemCode", null);
        redeemCodeData = redeemCodeJSON != null ? JsonConvert.DeserializeObject<RedeemCodeData>(redeemCodeJSON) : new RedeemCodeData();

        var offlineIncomeManagerJSON = SaveGame.GetString("offlineIncomeManager", null);
        offlineIncomeManagerData = offlineIncomeManagerJSON != null ? JsonConvert.DeserializeObject<OfflineIncomeManagerData>(offlineIncomeManagerJSON) : new OfflineIncomeManagerData();

        var notificationsJSON = SaveGame.GetString("NOTIFICATIONS", null);
        notificationsData = notificationsJSON != null ? JsonConvert.DeserializeObject<NotificationsData>(notificationsJSON) : new NotificationsData();

        var quickUpgradesJSON = SaveGame.GetString("quickUpgrades", null);
        quickUpgradesData = quickUpgradesJSON != null ? JsonConvert.DeserializeObject<QuickUpgradesData>(quickUpgradesJSON) : new QuickUpgradesData();

        var buyingCrystalsJSON = SaveGame.GetString("buyingCrystals", null);
        buyingCrystalsData = buyingCrystalsJSON != null ? JsonConvert.DeserializeObject<BuyingCrystalsData>(buyingCrystalsJSON) : new BuyingCrystalsData();

        // Runs after the money fields have been read, so it can raise the lifetime total from
        // them.
        UpdateEarnedMoney();

        Crashlytics.SetUserName(nick);
    }

    IEnumerator UpdateDateTime(float delay)
    {
        // A second start exits at once, so only the first loop keeps running.
        if (updateDateTimeStarted) {
            yield break;
        }

        updateDateTimeStarted = true;

        yield return new WaitForSeconds(delay);

        while (true) {
            // The clock advances only while the scene named "Game" is active; time spent in other
            // scenes is not added.
            if (SceneManager.GetActiveScene().name == "Game") {
                dateTime = dateTime.AddSeconds(acceleration * updateDateTimeInterval);

                SaveDateTime();
                // Reports whole elapsed days, rounded down, for the Days achievement: 2.7 days
                // reports 2.
                Singleton<Achievements>.Instance.SetAmountForAchievement(Convert.ToInt64(Mathf.FloorToInt((float)(dateTime - startOrCollectedOfDaysAchievementDateTime).TotalDays)), AchievementType.Days);
            }


            // The wait runs on every pass, including passes where the scene check fails, so the
            // loop checks once per interval.
            yield return new WaitForSeconds(updateDateTimeInterval);
        }
    }


    static bool HasEnough(long amount, long required)
    {
        return amount >= required;
    }

    static bool HasEnough(ulong amount, ulong required)
    {
        return amount >= required;
    }

    void OnRegistered(string newNick, string extra)
    {
        // A null or empty nick leaves the profile unchanged.
        if (String.IsNullOrEmpty(newNick)) return;

        nick = newNick;

        SaveGame.SaveString("nick", newNick, false);

        // Starting balance for a new profile: MoneyAfterBankruptcy money and 25 crystals, without
        // the top bar refresh.
        SetMoney(MoneyAfterBankruptcy, false);
        SetCrystals(25, false);

        // The game clock and the Days reference restart together, so the Days achievement starts
        // from 0.
        dateTime = DateTime.Now;

        startOrCollectedOfDaysAchievementDateTime = dateTime;

        StartCoroutine(UpdateDateTime(0.5f));

        SaveDateTime();
        SaveStartOrCollectedOfDaysAchievementDateTime();

        // Written to PlayerPrefs, apart from SaveGame.
        PlayerPrefs.SetString("Nick was saved", nick);

        Crashlytics.SetUserName(nick);
    }

    public void OnBankruptcy()
    {
        SetMoney(MoneyAfterBankruptcy, false);
        // Only the per-prestige earnings are reset; lifetime earnedMoney is kept.
        SetEarnedMoneyCurrentPrestige(0);

        SetFans(0);

        // Removes only the saved key; _prestige in memory keeps its value until a later Load reads
        // the missing key as 0.
        Singleton<SaveGame>.Instance.Remove("prestige");

        ResetFactory();
    }

    public void OnPrestigeAdded(ulong moneyReward, long crystalsReward, float percentOfIncrease)
    {
        // The flag is set only around the zeroing, so it is visible to listeners of that one
        // change; the factory reset and the rewards come after.
        moneyWillBeReset = true;
        SetMoney(0, false);
        moneyWillBeReset = false;

        SetEarnedMoneyCurrentPrestige(0);

        ResetFactory();

        // Called once before each of the two rewards below.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();

        // AddMoney also raises earnedMoney and earnedMoneyCurrentPrestige by the reward, so the
        // new prestige does not begin at exactly 0 earned.
        AddMoney(moneyReward);

        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();

        AddCrystals(crystalsReward, AnalyticsEvents.SourceOfCrystalEarnings.Prestige);

        // Added to the running total kept across prestiges.
        AddPercentOfIncreasePriceOfCars(percentOfIncrease);
    }

    void ResetFactory()
    {
        // Removing keys deletes the saved sections; the fields in memory keep their values until a
        // later Load rebuilds them from defaults.
        Singleton<Bonuses>.Instance.ResetNonPermanentBonuses();

        Singleton<SaveGame>.Instance.Remove("tasks");

        Singleton<SaveGame>.Instance.Remove("productionController");

        Singleton<SaveGame>.Instance.Remove("storehouse");

        Singleton<SaveGame>.Instance.Remove("era");

        Singleton<SaveGame>.Instance.Remove("humanResources");

        Singleton<SaveGame>.Instance.Remove("production");

        Singleton<SaveGame>.Instance.Remove("parking");

        Singleton<SaveGame>.Instance.Remove("carSeller");

        Singleton<SaveGame>.Instance.Remove("subassemblies");

        Singleton<SaveGame>.Instance.Remove("humanResources");


        Singleton<SaveGame>.Instance.Remove("quickUpgrades");


        // Bankruptcy data is updated and saved instead of removed, so its other fields are kept.
        bankruptcyData.panelWasShown = false;
        SaveBankruptcy(bankruptcyData);

        // The saved debt flag is removed, so a later Load reads it as false.
        Singleton<SaveGame>.Instance.Remove("hasNegativeAmountOfMoney");
    }

    void UpdateEarnedMoney()
    {
        // Lifetime earnings never stay below this prestige's earnings: lifetime 500 with current
        // 800 gives earnedMoney 800.
        if (_earnedMoneyCurrentPrestige > _earnedMoney) {
            _earnedMoney = _earnedMoneyCurrentPrestige;
        }

        // Also raises the total to the PlayerPrefs "TotalCoins" string parsed as ulong if that is
        // larger. Changes made here stay in memory only; nothing is saved.
        if (PlayerPrefs.HasKey("TotalCoins")) {
            var totalCoins = Convert.ToUInt64(PlayerPrefs.GetString("TotalCoins", "0"));

            if (totalCoins > _earnedMoney) {
                _earnedMoney = totalCoins;
            }
        }
    }


    public IEnumerator TryToLoadCompanyNameFromServer()
    {
        // Must be started with StartCoroutine. It waits one second before the request, and company
        // is set and saved only when the server responds.
        yield return new WaitForSeconds(1);

        Singleton<ApiManager>.Instance.GetPlayersCompany(nick, (JObject response) =>
        {
            PlayerJSON playerJSON = JsonConvert.DeserializeObject<PlayerJSON>(response.ToString());

            company = playerJSON.company_name;

            SaveGame.SaveString("company", company, false);
        });
    }
}
