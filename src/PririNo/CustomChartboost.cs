/*
 * Implements the ads interface as an inert component: every availability check reports false, and
 * every show, hide, consent or initialize call returns without doing anything. Callbacks passed to
 * the show methods are never invoked, so a caller that waits on one for completion gets no
 * notification.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

namespace PririNo
{
    public class CustomChartboost : MonoBehaviour, ICustomAds
    {
        public void UpdateConsent(GDPRConsent consent)
        {
        }

        /// <summary>
        /// Because this returns false, a caller that checks availability first never reaches
        /// ShowInterstitial, whose callback is never called.
        /// </summary>
        public bool IsInterstitialAvailable()
        {
            return false;
        }

        public bool IsBannerAvailable()
        {
            return false;
        }

        public void HideBanner()
        {

        }

        public bool BannerAlreadyUsed()
        {
            return false;
        }

        public void ResetBannerUsage()
        {
        }

        public bool IsRewardVideoAvailable()
        {
            return false;
        }

        /// <summary>
        /// onRewardVideoFinished is never called, not even with false.
        /// </summary>
        public void ShowRewardVideo(UnityAction<bool> onRewardVideoFinished)
        {
        }

        public void ShowInterstitial(UnityAction onInterstitialFinished = null)
        {
        }

        public void ShowRewardVideo(UnityAction<bool, string> onRewardVideoFinished)
        {
        }

        public void ShowInterstitial(UnityAction<string> onInterstitialFinished)
        {
        }

        public void ShowBanner(BannerPosition position, BannerType bannerType, UnityAction<bool, BannerPosition, BannerType> onBannerShown)
        {
        }

        /// <summary>
        /// Neither the consent nor the platform list is stored or read.
        /// </summary>
        public void InitializeAds(GDPRConsent consent, List<PlatformSettings> platforms)
        {
        }
    }
}
