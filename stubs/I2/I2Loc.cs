// Stands in for the I2 Localization core: no translations are loaded, so a term translates to itself.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource { }

    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string paramName);
    }

    public static class LocalizationManager
    {
        private const string LanguagePrefsKey = "I2 Language";

        public static readonly List<LanguageSource> Sources = new List<LanguageSource>();

        private static readonly List<string> languages = new List<string>();

        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString(LanguagePrefsKey, string.Empty); }
            set
            {
                if (!languages.Contains(value))
                    languages.Add(value);
                PlayerPrefs.SetString(LanguagePrefsKey, value);
            }
        }

        public static void UpdateSources() { }

        /// <summary>
        /// Ignores its flags and knows only languages once assigned to CurrentLanguage, where I2
        /// checks the languages of its loaded sources.
        /// </summary>
        public static bool HasLanguage(string language, bool allowDiscartingRegion = true, bool initialize = true, bool skipDisabled = true)
        {
            return languages.Contains(language);
        }

        public static List<string> GetAllLanguages(bool skipDisabled = true) { return new List<string>(languages); }

        public static bool IsPlaying() { return true; }

        public static void EnableChangingCultureInfo(bool enable) { }

        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return Term;
        }

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
        }

        public static string GetTextTranslation(string text) { return GetTranslation(GetTerm(text)); }

        public static string GetTerm(string text) { return text; }
    }

    public class Localize : MonoBehaviour
    {
        private string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize(true);
        }

        public void OnLocalize(bool Force = false)
        {
            string translation = LocalizationManager.GetTranslation(mTerm);
            var tmp = GetComponent<TMPro.TMP_Text>();
            if (tmp != null)
                tmp.text = translation;
            else
            {
                var text = GetComponent<UnityEngine.UI.Text>();
                if (text != null)
                    text.text = translation;
            }
        }
    }

    public static class RTLFixerTool
    {
        public static bool showTashkeel = true;
        public static bool useHinduNumbers;

        public static string FixLine(string str) { return str; }
    }
}
