/*
 * Builds the in-game options panel and runs the cloud load and save flow that starts from it.
 * ShowPanel hands InformationInPanel to PanelManager, which fills the panel content: exit,
 * nickname, legal links, sound and music toggles, language list, new game, report problem, and the
 * cloud Load and Save buttons. Load or Save opens a yes/no question, then a progress panel, then
 * an internet check before calling SaveGameCloud. The public OnSaveSucces, OnSaveError and
 * OnLoadError methods replace the progress panel with a result message that can be closed. The
 * three button fields are assigned only when the panel content is filled, and later calls reuse
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsPanel : Singleton<SettingsPanel>
{
    /// <summary>
    /// Assigned in InformationInPanel each time the content is built, so these refer to the most
    /// recently filled Settings content.
    /// </summary>
    Button reportProblem;
    Button load;
    Button save;

    /// <summary>
    /// The information panel is shown through PanelManager, and only the text component is kept.
    /// </summary>
    GameObject informationPanel;

    TextMeshProUGUI informationText;

    void OnNoInternetConnection()
    {
        // The progress panel from ShowInformationPanel is closed before the shared offline
        // handling runs, so the "in progress" message does not stay on screen.
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.SaveGameCloudInformation);
        Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
        TryToDisableReportProblemLoadAndSaveButtons();
    }

    public void OnSaveSucces()
    {
        ShowInformationPanel("Stan gry został nadpisany poprawnie", true);
    }

    public void OnSaveError()
    {
        ShowInformationPanel("Nie udało się nadpisać stanu gry", true);
    }

    public void OnLoadError()
    {
        // Unlike the save callbacks, a load failure is reported only while Settings is open.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Settings))
        {
            ShowInformationPanel("Nie udało się wczytać stanu gry", true);
        }
    }

    public void TryToDisableReportProblemLoadAndSaveButtons()
    {
        // The fields are only meaningful while the Settings content they were taken from is on
        // screen, so nothing is changed otherwise.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Settings))
        {
            reportProblem.interactable = false;
            load.interactable = false;
            save.interactable = false;
        }
    }

    public void ShowPanel()
    {
        ShowPanel(true);
    }

    /// <summary>
    /// Shows the panel with the "Report problem" button visible or not.
    /// The "Report problem" button should be only visible if there is available connection with the server.
    /// </summary>
    public void ShowPanel(bool showReportProblemButton)
    {
        // showReportProblemButton is passed both as the fifth argument and as the last one.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Opcje", Background.Large, Panel.Settings, showReportProblemButton, Direction.Right,
            InformationInPanel,
            (GameObject gameObject) =>
            {
                // This callback closes Settings and reopens it through ShowPanel(false), so the
                // reopened panel never asks for the report button.
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Settings);
                ShowPanel(false);
            },
            null,
            null,
            null,
            false,
            false,
            false,
            showReportProblemButton
        );
    }

    /// <summary>
    /// Fills the content of this settings panel
    /// </summary>
    /// <param name="content">The new content to put on the panel</param>
    void InformationInPanel(GameObject content)
    {
        Button button = content.transform.Find("Exit").GetComponent<Button>();

        button.onClick.AddListener(() => Application.Quit());

        TMP_Text playerNickText = content.transform.Find("Your nickname").GetComponent<TextMeshProUGUI>();

        // The label is translated and the nickname is appended untranslated. For the nick "Ala",
        // the result is the translated label, a space, then "Ala".
        playerNickText.text = I2.Loc.LocalizationManager.GetTextTranslation("Twój nick:") + " " + Singleton<Player>.Instance.nick;

        TMP_Text privacyPolicy = content.transform.Find("Privacy Policy").GetComponent<TextMeshProUGUI>();

        privacyPolicy.text = OpenHyperlinks.GetLink(OpenHyperlinks.privacyPolicyUrl, "Privacy Policy");

        TMP_Text termsAndConditions = content.transform.Find("Terms and Conditions").GetComponent<TextMeshProUGUI>();

        termsAndConditions.text = OpenHyperlinks.GetLink(OpenHyperlinks.termsAndConditionsUrl, "Terms and Conditions");

        Button sound = content.transform.Find("Sound").GetComponent<Button>();
        sound.onClick.AddListener(ToggleSound);

        bool isSoundOn = Singleton<Settings>.Instance.data.isSoundOn;
        // The "Off" child is shown when the setting is false, so it marks a muted state.
        sound.transform.Find("Off").gameObject.SetActive(!isSoundOn);

        Button music = content.transform.Find("Music").GetComponent<Button>();
        music.onClick.AddListener(ToggleMusic);

        bool isMusicOn = Singleton<Settings>.Instance.data.isMusicOn;
        music.transform.Find("Off").gameObject.SetActive(!isMusicOn);

        SetLanguages(content);

        Button newGame = content.transform.Find("New game").GetComponent<Button>();
        newGame.onClick.AddListener(() => Singleton<BankruptcyPanel>.Instance.Show());

        reportProblem = content.transform.Find("Report problem").GetComponent<Button>();
        reportProblem.onClick.AddListener(() => Singleton<ReportProblem>.Instance.ShowPanel());
        // The button is hidden here whatever showReportProblemButton was.
        reportProblem.gameObject.SetActive(false);

        load = content.transform.Find("Load").GetComponent<Button>();
        save = content.transform.Find("Save").GetComponent<Button>();

        // All conditions must hold. On any platform other than Android both buttons stay disabled.
        // Load also needs saveGameIsAvailable, so a signed-in Android user with a token but no
        // cloud save can press Save but not Load.
        load.interactable = Application.platform == RuntimePlatform.Android && Social.localUser.authenticated &&
            Singleton<SaveGameCloud>.Instance.saveGameIsAvailable && Singleton<ApiManager>.Instance.HasToken();
        save.interactable = Application.platform == RuntimePlatform.Android && Social.localUser.authenticated &&
            Singleton<ApiManager>.Instance.HasToken();

        load.onClick.AddListener(() => AreYouSureQuestion(true));
        save.onClick.AddListener(() => AreYouSureQuestion(false));
    }

    void ToggleSound()
    {
        Singleton<Settings>.Instance.ToggleSound();
        // The panel is refreshed after the toggle so the content can be rebuilt from the changed
        // setting.
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
    }

    void ToggleMusic()
    {
        Singleton<Settings>.Instance.ToggleMusic();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
    }

    void SetLanguages(GameObject content)
    {
        GameObject languagesContainer = content.transform.Find("Languages container").gameObject;

        int index = 0;

        foreach (KeyValuePair<SystemLanguage, Language> kvp in Singleton<Settings>.Instance.languages)
        {
            // The copy gives each listener its own captured entry, so a click selects the language
            // of its own row.
            KeyValuePair<SystemLanguage, Language> language = kvp;

            bool isOn = Singleton<Settings>.Instance.selectedLanguage == language.Key;

            // The nth dictionary entry fills the nth child of the container. The container must
            // have at least as many children as there are languages, or GetChild fails on the
            // extra entry.
            GameObject languageContainer = languagesContainer.transform.GetChild(index++).gameObject;

            languageContainer.transform.Find("Background").GetComponent<Image>().enabled = isOn;
            languageContainer.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = language.Value.name;
            languageContainer.transform.Find("Flag").GetComponent<Image>().sprite = Singleton<Flags>.Instance.GetCountryFlag(language.Value.countryCode);

            // Only unselected rows get a click handler. With three languages and the second
            // selected, rows 0 and 2 respond to clicks and row 1 only shows its background.
            if (!isOn)
            {
                languageContainer.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Singleton<Settings>.Instance.SetSelectedLanguage(language.Key);
                    Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
                });
            }
        }
    }

    void AreYouSureQuestion(bool isLoad)
    {
        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.VerySmall,
            Panel.LoadSaveFromCloudQuestion,
            false,
            default(Direction?),
            (GameObject content) =>
            {
                // The whole sentence is built before translation. The localization table therefore
                // needs the complete load sentence and the complete save sentence as separate
                // keys.
                content.transform.Find("Question").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Czy na pewno chcesz " + (isLoad ? "wczytać" : "zapisać") + " dane z chmury?");

                content.transform.Find("Yes").GetComponent<Button>().onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
                    // This panel is opened without a close button, so the progress message stays
                    // until a result or offline callback replaces it.
                    ShowInformationPanel("Trwa " + (isLoad ? "wczytywanie" : "zapisywanie") + "...", false);

                    InternetConnectionChecker.CheckConnection(connectionSucceed =>
                    {
                        // On a failed check nothing is loaded or saved. OnNoInternetConnection
                        // closes the progress panel and disables the cloud buttons.
                        if (!connectionSucceed)
                        {
                            OnNoInternetConnection();
                        }
                        else if (isLoad)
                        {
                            Singleton<SaveGameCloud>.Instance.Load();
                        }
                        else
                        {
                            // Save is called on the type, while Load is called on the singleton
                            // instance.
                            SaveGameCloud.Save();
                        }
                    });
                });

                content.transform.Find("No").GetComponent<Button>().onClick.AddListener(() => Singleton<PanelManager>.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion));
            },
            null,
            null,
            null,
            null,
            false,
            false,
            false,
            true
        );
    }

    void ShowInformationPanel(string info, bool showCloseButton)
    {
        // Any earlier information panel is closed first, so a result message replaces the progress
        // message instead of stacking on it.
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.SaveGameCloudInformation);
        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.SmallRectangular,
            Panel.SaveGameCloudInformation,
            false,
            default(Direction?),
            (GameObject content) =>
            {
                informationText = content.transform.Find("Information").GetComponent<TextMeshProUGUI>();

                informationText.text = I2.Loc.LocalizationManager.GetTextTranslation(info);

                // The close button is looked up from PanelManager inside the fill callback. It is
                // hidden for progress messages and shown for results.
                Singleton<PanelManager>.Instance.GetCloseButton(Panel.SaveGameCloudInformation).gameObject.SetActive(showCloseButton);
            },
            null,
            null,
            null,
            null,
            false,
            false,
            false,
            true
        );
    }
}
