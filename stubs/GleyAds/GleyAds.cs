// Stands in for the Gley Mobile Ads package: a rewarded video is always available and completes when shown.
using UnityEngine;
using UnityEngine.Events;

public interface ICustomAds { }

public class PlatformSettings { }

public class Advertisements
{
    public static Advertisements Instance { get; } = new Advertisements();

    public bool enableLogging;

    public void Initialize() { }

    public bool IsRewardVideoAvailable() { return true; }

    public void ShowRewardedVideo(UnityAction<bool> completeMethod)
    {
        Debug.Log("Ads: rewarded video shown");
        Engine.Post(() => completeMethod(true));
    }
}
