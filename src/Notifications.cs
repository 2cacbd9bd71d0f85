/*
 * Schedules local notifications and cancels them at start and when the game resumes from pause.
 * Set clears pending notifications and the saved delays. It then sends four kinds: daily reward,
 * days without login, raw materials running out, and free crystals. It saves the delays that were
 * sent, together with the crystal reward.
 */
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Local notifications for the time the game is away: set on pause and quit, cancelled when the game is back.
/// </summary>
public class Notifications : Singleton<Notifications>
{
    [HideInInspector] public int freeCrystalsReward = BuyingCrystalsPanel.freeCrystalsReward;
    [HideInInspector] public float daysUntilPlayerHasNotLoggedNotification = 3f;

    private void Start()
    {
        NotificationManager.CancelAll();
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            NotificationManager.CancelAll();
        }
    }

    public void Set()
    {
        NotificationManager.CancelAll();
        NotificationsData data = Singleton<Player>.Instance.notificationsData;
        data.timeLeftToShowNotifications.Clear();
        data.freeCrystalsReward = freeCrystalsReward;

        Send(data, NotificationType.DailyLogin, (float)Singleton<DailyLogin>.Instance.GetTimeInSecondsWhenPlayerCanCollectReward(),
            "Codzienna nagroda", "Twoja codzienna nagroda czeka na odbiór!");
        // 3 days gives 3 × 24 × 3600 = 259200 seconds.
        Send(data, NotificationType.PlayerHasNotLoggedForDays, daysUntilPlayerHasNotLoggedNotification * 24f * 3600f,
            "Fabryka czeka", "Twoi pracownicy czekają na nowe zlecenia!");
        Send(data, NotificationType.LackOfRawMaterials, GetSecondsUntilLackOfRawMaterials(),
            "Brak surowców", "W magazynie zabrakło surowców. Uzupełnij je, aby produkcja trwała dalej.");
        // This is negative once free crystals can already be received, so Send skips it.
        Send(data, NotificationType.FreeCrystals,
            (float)(Singleton<Player>.Instance.buyingCrystalsData.canReceiveFreeCrystals - Player.DateTimeUtcNow()).TotalSeconds,
            "Darmowe kryształy", "Odbierz /1/ darmowych kryształów!");

        Singleton<Player>.Instance.SaveNotifications(data);
    }

    private void Send(NotificationsData data, NotificationType type, float seconds, string title, string text)
    {
        // A zero or negative delay sends nothing and saves no entry.
        if (seconds <= 0f)
        {
            return;
        }

        data.timeLeftToShowNotifications[type] = seconds;
        // Any /1/ in the translated text becomes the free crystal reward.
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds), LocalizationManager.GetTextTranslation(title),
            LocalizationManager.GetTextTranslation(text).Replace("/1/", freeCrystalsReward.ToString()), Color.white);
    }

    /// <summary>
    /// When the first built stand runs out of its raw material, at one worker tap every few seconds per car part; 0 if it has none now.
    /// </summary>
    private float GetSecondsUntilLackOfRawMaterials()
    {
        ProductionController productionController = Singleton<ProductionController>.Instance;
        var builtStands = productionController.stands.Where(stand => stand.WasBuilt()).ToList();
        // With no built stand this returns 0, which Send treats as nothing to notify.
        if (builtStands.Count == 0)
        {
            return 0f;
        }

        // For each stand, the whole car parts its raw material allows, with integer division: 30
        // units at 4 per part gives 7. Stand number n reads raw material n - 1, and Mathf.Max
        // keeps the divisor at least 1.
        int subassembliesLeft = builtStands.Min(stand =>
            Singleton<Storehouse>.Instance.rawMaterials[stand.number - 1].quantity / Mathf.Max(1, stand.materialsRequiredToBuildSubassembly));
        // Min picks the first stand to run out. For example, 7 parts × 60 s / 6 stands = 70 s.
        return subassembliesLeft * Singleton<Production>.Instance.currentlyManufacturedCar.GetCarConstructionTime() / productionController.numberOfStands;
    }
}
