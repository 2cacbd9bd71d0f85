using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves a player of the earlier version, kept in plain PlayerPrefs ("Nick", "TotalCoins"), to the save game. The
/// player starts a factory as a new account does; Player reads "TotalCoins" as money earned so far.
/// </summary>
public static class ImportData
{
    private const string NickKey = "Nick";

    public static bool IsOldDataAvailable()
    {
        return !string.IsNullOrEmpty(PlayerPrefs.GetString(NickKey, null));
    }

    public static void LoadOldData(UnityAction onLoaded)
    {
        string nick = PlayerPrefs.GetString(NickKey);
        string now = JsonConvert.SerializeObject(DateTime.Now);
        SaveGame.SaveString("nick", nick);
        SaveGame.SaveUlong("money", 10000);
        SaveGame.SaveLong("crystals", 25);
        SaveGame.SaveString("dateTime", now);
        SaveGame.SaveString("startOrCollectedOfDaysAchievementDateTime", now);
        PlayerPrefs.SetString("Nick was saved", nick);
        Singleton<Player>.Instance.Load();
        onLoaded();
    }
}
