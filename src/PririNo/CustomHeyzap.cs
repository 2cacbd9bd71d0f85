/*
 * Satisfies the ICustomAds contract without doing anything: every void member has an empty body,
 * and the class keeps no fields or state. No callback passed in is ever invoked. All named
 * availability checks report false, so no ad is ever treated as ready. The order of calls does not
 * matter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace PririNo
{
    public class CustomHeyzap : MonoBehaviour, ICustomAds
    {
        public void __BB_OBFUSCATOR_ABAAB(UnityAction<string> A) { }
        public bool __BB_OBFUSCATOR_BBBAB() { return false; }
        public void __BB_OBFUSCATOR_AABAAB() { }
        /// <summary>
        /// This is one of four parameterless bool members that return true; every other bool member
        /// returns false.
        /// </summary>
        public bool __BB_OBFUSCATOR_BBBBB() {
            return true;
        }
        public void __BB_OBFUSCATOR_BAABB(UnityAction<bool> A) { }
        /// <summary>
        /// The callback is never invoked, so a caller that waits for the reward result before
        /// continuing will never get one.
        /// </summary>
        public void ShowRewardVideo(UnityAction<bool> A) { }
        public void ResetBannerUsage() { }
        public void __BB_OBFUSCATOR_AAAAB(GDPRConsent A) { }
        public void __BB_OBFUSCATOR_ABAAAB(UnityAction<string> A) { }
        public void ShowInterstitial(UnityAction A = null) { }
        public bool __BB_OBFUSCATOR_AAABB() { return false; }
        public void __BB_OBFUSCATOR_ABBB(GDPRConsent A) { }
        public void __BB_OBFUSCATOR_BAAAB(UnityAction<bool> A) { }
        public void __BB_OBFUSCATOR_AABBB(GDPRConsent A) { }
        public void __BB_OBFUSCATOR_AABAB(UnityAction<string> A) { }
        public void __BB_OBFUSCATOR_BABAB(UnityAction<bool> A) { }
        public void __BB_OBFUSCATOR_BBABB(UnityAction A = null) { }
        /// <summary>
        /// Returning false means callers that check availability before showing a video never reach
        /// ShowRewardVideo.
        /// </summary>
        public bool IsRewardVideoAvailable()
        {
            return false;
        }

        public void __BB_OBFUSCATOR_BABAAB(UnityAction<bool, string> A) { }
        /// <summary>
        /// Consent and platform settings are discarded rather than stored, so a later UpdateConsent
        /// has no stored state to change.
        /// </summary>
        public void InitializeAds(GDPRConsent A, List<PlatformSettings> B) { }
        public bool BannerAlreadyUsed()
        {
            return false;
        }

        public void ShowInterstitial(UnityAction<string> A) { }
        public void __BB_OBFUSCATOR_BAAAAB(UnityAction<bool, string> A) { }
        public void HideBanner() { }
        public void ShowRewardVideo(UnityAction<bool, string> A) { }
        public bool IsBannerAvailable()
        {
            return false;
        }

        public bool __BB_OBFUSCATOR_ABBAB() { return false; }
        public bool __BB_OBFUSCATOR_ABBBB() { return false; }
        public bool __BB_OBFUSCATOR_BBAAB() {
            return true;
        }
        public void UpdateConsent(GDPRConsent A) { }
        public bool __BB_OBFUSCATOR_ABABB() {
            return true;
        }
        public void __BB_OBFUSCATOR_BABBB() { }
        public void __BB_OBFUSCATOR_BBAAAB(GDPRConsent A) { }
        public void __BB_OBFUSCATOR_BBBB() { }
        public bool IsInterstitialAvailable()
        {
            return false;
        }

        /// <summary>
        /// No banner is shown, and the result callback is never called with a success flag or the
        /// requested position and type.
        /// </summary>
        public void ShowBanner(BannerPosition A, BannerType B, UnityAction<bool, BannerPosition, BannerType> AB) { }
        public bool __BB_OBFUSCATOR_AAAAAB() {
            return true;
        }
    }
}
