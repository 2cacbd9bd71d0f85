/*
 * Each public instance string field holds one save key, and each value matches its field's name;
 * for example, money holds "money" and NOTIFICATIONS holds "NOTIFICATIONS". GetAllFields exposes
 * these fields through reflection, so code can visit every key without listing them by hand. A new
 * key is picked up only if it is added the same way, as a public instance field.
 */
using System.Reflection;

/// <summary>
/// Every key of the saved game; SaveGame reloads and deletes the keys listed here.
/// </summary>
public class SaveKeyName
{
    public string nick = "nick";
    public string countryCode = "countryCode";
    public string company = "company";
    public string authToken = "authToken";
    public string money = "money";
    public string hasNegativeAmountOfMoney = "hasNegativeAmountOfMoney";
    public string earnedMoney = "earnedMoney";
    public string earnedMoneyCurrentPrestige = "earnedMoneyCurrentPrestige";
    public string crystals = "crystals";
    public string fans = "fans";
    public string prestige = "prestige";
    public string percentOfIncreasePriceOfCars = "percentOfIncreasePriceOfCars";
    public string bonuses = "bonuses";
    public string mailbox = "mailbox";
    public string dailyLogin = "dailyLogin";
    public string tasks = "tasks";
    public string productionController = "productionController";
    public string storehouse = "storehouse";
    public string era = "era";
    public string humanResources = "humanResources";
    public string production = "production";
    public string parking = "parking";
    public string carSeller = "carSeller";
    public string subassemblies = "subassemblies";
    public string merchant = "merchant";
    public string dateTime = "dateTime";
    public string startOrCollectedOfDaysAchievementDateTime = "startOrCollectedOfDaysAchievementDateTime";
    public string tutorial = "tutorial";
    public string bankruptcy = "bankruptcy";
    public string achievements = "achievements";
    public string settings = "settings";
    public string detectionOfCheating = "detectionOfCheating";
    public string reportProblem = "reportProblem";
    public string redeemCode = "redeemCode";
    public string offlineIncomeManager = "offlineIncomeManager";
    public string NOTIFICATIONS = "NOTIFICATIONS";
    public string quickUpgrades = "quickUpgrades";
    public string buyingCrystals = "buyingCrystals";
    public string kiteBonusTimeLeft = "kiteBonusTimeLeft";
    public string roeBonusTimeLeft = "roeBonusTimeLeft";
    public string lastKitePowerupId = "lastKitePowerupId";
    public string lastRoePowerupId = "lastRoePowerupId";
    public string leaveCompany = "leaveCompany";
    public string takingOverCompany = "takingOverCompany";
    public string savedAt = "savedAt";
    public string timePlayed = "timePlayed";

    /// <summary>
    /// Returns only public instance fields, so a key declared as static, const or a property would
    /// be skipped. Reading each key's string needs a SaveKeyName instance passed to
    /// FieldInfo.GetValue. Reflection does not guarantee the fields come back in declaration order.
    /// </summary>
    public static FieldInfo[] GetAllFields()
    {
        return typeof(SaveKeyName).GetFields(BindingFlags.Public | BindingFlags.Instance);
    }
}
