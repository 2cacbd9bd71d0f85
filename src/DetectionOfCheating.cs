/*
 * Detects device clock tampering by counting suspicious time readings in the player's shared
 * detection data, which Start takes from the Player singleton. On launch and on each resume, the
 * current UTC time is appended to a list, checked against server time (cached or freshly
 * requested) and against the previous recorded time. Each failed check raises one counter. Once it
 * reaches the threshold, both checks stop running and the detection is saved online and locally.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ServerDateTime {
    public string datetime;
}

public class DetectionOfCheatingData {
    public int cheatingWasDetected;
    public bool detectionOfCheatingWasNotSavedOnline;
    public List<DateTime> datesWhenGameStartedOrResumed = new List<DateTime>();
}

public class DetectionOfCheating : MonoBehaviour {
    /// <summary>
    /// A device clock 75 minutes off from server time counts as one detection; 60 minutes off does
    /// not.
    /// </summary>
    const int maximumAllowedDateDifferenceInMinutes = 70; // time zone change
    /// <summary>
    /// Once the counter reaches this value, both checks become no-ops for the rest of the data's
    /// lifetime.
    /// </summary>
    const int cheatingDetecionThreshold = 3;

    DetectionOfCheatingData detectionOfCheatingData;

    void Start() {
        detectionOfCheatingData = Singleton<Player>.Instance.detectionOfCheatingData;
        OnGameStartedOrResumed(true);
    }

    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) OnGameStartedOrResumed(false);
    }

    void OnGameStartedOrResumed(bool useCachedServerTime) {
        // The timestamp is appended before the checks so the order check compares this start
        // against the previous one.
        detectionOfCheatingData.datesWhenGameStartedOrResumed.Add(DateTime.UtcNow);
        TryToCheckServerTime(useCachedServerTime);
        TryToCheckAreDatesInCorrectOrder();
    }

    protected void TryToCheckServerTime(DateTime result) {
        // The absolute value makes a clock set either ahead or behind count the same.
        detectionOfCheatingData.cheatingWasDetected += Math.Abs((DateTime.UtcNow - result).TotalMinutes) > maximumAllowedDateDifferenceInMinutes ? 1 : 0;

        if (WasCheatingDetectedSeveralTimes()) {
            SaveDetectionOfCheatingOnline();
            Singleton<Player>.Instance.SaveDetectionOfCheating(detectionOfCheatingData);
        }
    }

    protected void TryToCheckServerTime(bool useCachedServerTime = false) {
        if (!WasCheatingDetectedSeveralTimes()) {
            if (useCachedServerTime && Singleton<ApiManager>.Instance.serverDateTime.HasValue) {
                // The cached path compares against Player.DateTimeUtcNow() instead of making a
                // network request.
                TryToCheckServerTime(Player.DateTimeUtcNow());
            }
            else {
                // The callback runs when the response arrives, which may be after the order check
                // has already saved the data.
                Singleton<ApiManager>.Instance.GetTime(
                    delegate (JObject result) {
                        ServerDateTime serverDateTime = JsonConvert.DeserializeObject<ServerDateTime>(result.ToString(Formatting.None));
                        DateTime serverTime = ParseDateTime.GetDate(serverDateTime.datetime, null);
                        TryToCheckServerTime(serverTime);
                    });
            }
        }
    }

    void SaveDetectionOfCheatingOnline()
    {
        Singleton<ApiManager>.Instance.SaveDetectionOfCheating(
                           delegate ()
                           {
                               // The outcome of the online save is kept in the shared data so a
                               // failure stays recorded.
                               detectionOfCheatingData.detectionOfCheatingWasNotSavedOnline = false;
                           },
                           delegate ()
                           {
                               detectionOfCheatingData.detectionOfCheatingWasNotSavedOnline = true;
                           });
    }

    void TryToCheckAreDatesInCorrectOrder() {
        if (!WasCheatingDetectedSeveralTimes()) {
            // Only the last two timestamps are kept, so the list does not grow across sessions.
            while (detectionOfCheatingData.datesWhenGameStartedOrResumed.Count > 2) {
                detectionOfCheatingData.datesWhenGameStartedOrResumed.RemoveAt(0);
            }

            if (detectionOfCheatingData.datesWhenGameStartedOrResumed.Count == 2) {
                // A resume at 10:00 recorded after a start at 12:00 means the clock went
                // backwards, adding one.
                detectionOfCheatingData.cheatingWasDetected += detectionOfCheatingData.datesWhenGameStartedOrResumed[1] < detectionOfCheatingData.datesWhenGameStartedOrResumed[0] ? 1 : 0;
                if (WasCheatingDetectedSeveralTimes()) {
                    SaveDetectionOfCheatingOnline();
                }
            }

            // The trimmed list and counter are saved on every call below the threshold, not only
            // when cheating is found.
            Singleton<Player>.Instance.SaveDetectionOfCheating(detectionOfCheatingData);
        }
    }

    bool WasCheatingDetectedSeveralTimes() {
        return detectionOfCheatingData.cheatingWasDetected >= cheatingDetecionThreshold;
    }
}
