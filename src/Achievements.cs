/*
 * Tracks achievement progress stored inside the Player's achievementsData. Callers add to or set
 * an amount for one AchievementType. Each matching Achievement updates itself, AchievementsPanel
 * is told both the old state and the new one, and the whole set is saved through Player. The
 * default list is built on first read, when no achievements are present, and pairs each list of
 * required amounts with the first rewards from rewardsByLevel.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Progress of the achievements, one for each AchievementType in enum order (AchievementsPanel picks the
/// sprites by that order). Saved after every change, so a scene reload keeps the progress.
/// </summary>
public class Achievements : Singleton<Achievements>
{
    /// <summary>
    /// Reward for each level in order. An achievement with n levels gets the first n of these, so
    /// one with three levels pays 5, 10 and 20.
    /// </summary>
    private static readonly int[] rewardsByLevel = { 5, 10, 20, 40, 80 };

    /// <summary>
    /// Reads through to Player's achievementsData on every access. When its list is null, it fills
    /// the list with the defaults in place, so later reads and Save see the same list.
    /// </summary>
    public AchievementsData data
    {
        get
        {
            AchievementsData achievementsData = Singleton<Player>.Instance.achievementsData;
            if (achievementsData.achievements == null)
            {
                achievementsData.achievements = GetDefaultAchievements();
            }
            return achievementsData;
        }
    }

    public void AddAmountToAchievement(long amount, AchievementType type)
    {
        AddOrSetAmount(amount, type, true);
    }

    public void SetAmountForAchievement(long amount, AchievementType type)
    {
        AddOrSetAmount(amount, type, false);
    }

    public void Save()
    {
        Singleton<Player>.Instance.SaveAchievements(data);
    }

    /// <summary>
    /// Shared path for add and set. The add flag is passed on to Achievement.AddOrSetAmount, which
    /// decides whether value is added to the amount or replaces it.
    /// </summary>
    private void AddOrSetAmount(long value, AchievementType type, bool add)
    {
        // Every achievement of the given type is updated. If none matches, the loop does nothing,
        // but the data is still saved.
        foreach (Achievement achievement in data.achievements.Where(a => a.type == type))
        {
            // Amount, level and collectable state are captured before the change, so the panel
            // receives both the old values and the updated achievement.
            long previousAmount = achievement.amount;
            int previousLevel = achievement.level;
            bool rewardCouldBeCollected = achievement.rewardCanBeCollected;
            achievement.AddOrSetAmount(value, add);
            Singleton<AchievementsPanel>.Instance.OnAddOrSetAmountForAchievement(previousAmount, previousLevel, achievement, rewardCouldBeCollected);
        }
        // Saving once after the loop writes every changed achievement in a single call.
        Save();
    }

    /// <summary>
    /// Counters carry the surplus into the next level; levels of buildings are set, so nothing is subtracted from them.
    /// </summary>
    private static Achievement Create(AchievementType type, string target, long[] amountsRequired, bool subtractAmountOnCollectingReward = true)
    {
        // Rewards come from rewardsByLevel, cut to the number of levels. Prestige's four
        // thresholds 1, 3, 5 and 10 get rewards 5, 10, 20 and 40.
        return new Achievement(type, target, amountsRequired.ToList(), rewardsByLevel.Take(amountsRequired.Length).ToList(), subtractAmountOnCollectingReward);
    }

    private static List<Achievement> GetDefaultAchievements()
    {
        // Storehouse, Stand and Parking are the only entries passing false. Every other entry
        // keeps the default of true.
        return new List<Achievement>
        {
            Create(AchievementType.Tap, "Stuknij x razy", new long[] { 100, 1000, 10000, 100000 }),
            Create(AchievementType.Money, "Zarób x $", new long[] { 100000, 1000000, 10000000, 100000000, 1000000000 }),
            Create(AchievementType.Crystals, "Zdobądź x kryształów", new long[] { 100, 500, 2000, 10000 }),
            Create(AchievementType.Achievement, "Odbierz nagrodę za osiągnięcie x razy", new long[] { 5, 10, 25, 50 }),
            Create(AchievementType.Fans, "Zdobądź x fanów", new long[] { 100, 1000, 10000 }),
            Create(AchievementType.Prestige, "Sprzedaj fabrykę x razy", new long[] { 1, 3, 5, 10 }),
            Create(AchievementType.DailyLogin, "Odbierz codzienną nagrodę x razy", new long[] { 1, 7, 30, 100 }),
            Create(AchievementType.Task, "Wykonaj zadanie x razy", new long[] { 1, 5, 25, 100 }),
            Create(AchievementType.SellCar, "Sprzedaj x samochodów", new long[] { 10, 100, 1000, 10000 }),
            Create(AchievementType.PowerUp, "Złap bonus x razy", new long[] { 10, 50, 200, 1000 }),
            Create(AchievementType.JoinCompany, "Dołącz do spółki x razy", new long[] { 1 }),
            Create(AchievementType.Chat, "Napisz na czacie x razy", new long[] { 10, 100 }),
            Create(AchievementType.IdealWorker, "Wyszkol idealnego pracownika x razy", new long[] { 1, 3, 6 }),
            Create(AchievementType.IdealCar, "Wyprodukuj x idealnych samochodów", new long[] { 10, 100, 1000 }),
            Create(AchievementType.DismissWorker, "Zwolnij pracownika x razy", new long[] { 1, 5, 20 }),
            Create(AchievementType.EmployWorker, "Zatrudnij pracownika x razy", new long[] { 1, 6, 20, 50 }),
            Create(AchievementType.ProductionLine, "Zbuduj stanowisko x razy", new long[] { 1, 5, 15, 30 }),
            Create(AchievementType.BuildCar, "Wyprodukuj x samochodów", new long[] { 10, 100, 1000, 10000 }),
            Create(AchievementType.Storehouse, "Rozbuduj magazyn do poziomu x", new long[] { 5, 10, 20, 30, 49 }, false),
            Create(AchievementType.Stand, "Rozbuduj stanowisko do poziomu x", new long[] { 5, 10, 15, 20, 24 }, false),
            Create(AchievementType.Parking, "Rozbuduj parking do poziomu x", new long[] { 5, 10, 20, 30, 49 }, false),
            Create(AchievementType.CompanyTask, "Wykonaj zadanie spółki x razy", new long[] { 1, 10 }),
            Create(AchievementType.TrainingOfWorker, "Wyszkol pracownika x razy", new long[] { 1, 10, 50, 100 }),
            Create(AchievementType.Days, "Graj przez x dni", new long[] { 3, 7, 30, 100 }),
            Create(AchievementType.Salary, "Wypłać pracownikom x $", new long[] { 10000, 100000, 1000000, 10000000 }),
        };
    }
}
