/*
 * Manages rewarded videos: Start initializes Advertisements and starts a one-second poll, ShowAd
 * plays a video and stores its callback, and AdResultCallback clears the flags and runs that
 * callback. The poll and the show path share IsAdLoading and IsShowingAd, which gate when
 * "adAvailabilityChanged" is raised.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Ads : Singleton<Ads>
{
    private bool IsAdLoading = false;
    private bool IsShowingAd = false;
    /// <summary>
    /// Set on every ShowAd call, even when no video plays; it starts as DateTime.MinValue, so both
    /// time checks start false.
    /// </summary>
    private DateTime LastSucessfullViewTime;
    private UnityAction onComplete;
    private bool tryToClaim;
    private const float ADS_CHECK_TIME_IN_SECONDS = 1;

    public bool WillAdBeShownSoon()
    {
        // For five seconds after a ShowAd call this returns true, so IsAdAvailable reports false.
        double MINIMUM_TIME_BETWEEN_ADS_IN_SECONDS = 5;
        return (DateTime.UtcNow - LastSucessfullViewTime).TotalSeconds < MINIMUM_TIME_BETWEEN_ADS_IN_SECONDS;
    }

    public bool WasAdJustShown()
    {
        return (DateTime.UtcNow - LastSucessfullViewTime).TotalMinutes < 1d;
    }

    public bool IsAdAvailable()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable() && !WillAdBeShownSoon() && !IsShowingAd)
        {
            return true;
        }

        return false;
    }

    private void Start()
    {
        Advertisements.Instance.Initialize();
        StartCoroutine(CheckIfUnityAdIsAvailable());
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator CheckIfUnityAdIsAvailable()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // IsAdLoading stays true until AdResultCallback, so the event fires once per available
            // video, not every second.
            if (!IsAdLoading && Advertisements.Instance.IsRewardVideoAvailable() && !IsShowingAd)
            {
                IsAdLoading = true;
                EventManager.TriggerEvent("adAvailabilityChanged");
            }
        }
    }

    public void ShowAd(UnityAction action, bool showLoadingScreen = true)
    {
        LastSucessfullViewTime = DateTime.UtcNow;
        onComplete = action;
        tryToClaim = showLoadingScreen;
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            IsShowingAd = true;
            Advertisements.Instance.ShowRewardedVideo(AdResultCallback);
        }
        EventManager.TriggerEvent("adAvailabilityChanged");
    }

    private void AdResultCallback(bool result)
    {
        IsShowingAd = false;
        if (result)
        {
            // The stored action runs only when the video reports success.
            onComplete();
        }
        IsAdLoading = false;
        // Comes from ShowAd's showLoadingScreen argument.
        if (tryToClaim)
        {
            EventManager.TriggerEvent("adAvailabilityChanged");
        }
    }
}
