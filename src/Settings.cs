/*
 * Keeps the player's music, sound and language settings in a singleton component. Start takes the
 * settings data from Player, then matches the localization manager's current language name against
 * the enum names in the languages table. If nothing matches, it falls back to English and writes
 * that back. Each toggle flips a flag, starts or stops audio through Sounds, and saves the whole
 * data object through Player.SaveSettings.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Settings : Singleton<Settings> {
    [HideInInspector]
    public SettingsData data;
    [HideInInspector]
    public SystemLanguage selectedLanguage;

    [HideInInspector]
    public readonly Dictionary<SystemLanguage, Language> languages = new Dictionary<SystemLanguage, Language> {
        {
            SystemLanguage.Polish,
            new Language ("PL", "Język polski")
        },
        {
            SystemLanguage.English,
            new Language ("GB", "English language")
        },
        {
            SystemLanguage.Spanish,
            new Language ("ES", "Idioma español")
        },
        {
            SystemLanguage.French,
            new Language ("FR", "Langue fançaise")
        },
        {
            SystemLanguage.Russian,
            new Language ("RU", "Pусский язык")
        },
        {
            SystemLanguage.German,
            new Language ("DE", "Deutsche Sprache")
        },
        {
            SystemLanguage.Turkish,
            new Language ("TR", "Türk dili")
        }
    };
    readonly SystemLanguage defaultLanguage = SystemLanguage.English;

    public void ToggleMusic()
    {
        data.isMusicOn = !data.isMusicOn;
        if (data.isMusicOn)
        {
            Singleton<Sounds>.Instance.PlayMusic();
        }
        else
        {
            Singleton<Sounds>.Instance.StopMusic();
        }
        // Both toggles read data, so Start must have assigned it from Player before either toggle
        // runs.
        Singleton<Player>.Instance.SaveSettings(this.data);
    }

    public void SetSelectedLanguage(SystemLanguage language)
    {
        LocalizationManager.CurrentLanguage = language.ToString();
        selectedLanguage = language;
        Singleton<TopBar>.Instance.UpdatePrestige();
    }

    void Start()
    {
        data = Singleton<Player>.Instance.settingsData;
        // A current language of "Italian" matches no key, so English is selected and pushed to the
        // localization manager.
        if (languages.Any((KeyValuePair<SystemLanguage, Language> lang) => lang.Key.ToString() == LocalizationManager.CurrentLanguage))
        {
            selectedLanguage = languages.First((KeyValuePair<SystemLanguage, Language> lang) => lang.Key.ToString() == LocalizationManager.CurrentLanguage).Key;
            return;
        }
        selectedLanguage = defaultLanguage;
        LocalizationManager.CurrentLanguage = defaultLanguage.ToString();
    }

    public void ToggleSound()
    {
        data.isSoundOn = !data.isSoundOn;
        // Turning sound on starts nothing; only switching it off reaches Sounds.
        if (!data.isSoundOn)
        {
            Singleton<Sounds>.Instance.StopSounds();
        }
        Singleton<Player>.Instance.SaveSettings(this.data);
    }

    public bool IsSelectedLanguagePolish()
    {
        // Reads the localization manager's string rather than selectedLanguage, so a language set
        // elsewhere still counts.
        return (LocalizationManager.CurrentLanguage == "Polish");
    }
}
