/*
 * Drives a nickname screen that either registers a new player or changes an existing player's
 * nick. Awake picks the mode from whether a congratulations object is assigned, wires the input
 * field and button, and in registration mode may first show a cloud-save panel. A click trims and
 * checks the nick locally, then sends it to the API with input locked, and one of three callbacks
 * (reply, no connection, error) either moves on or unlocks input. The buttonIsPushed flag is
 * shared with a five-second timer coroutine, so the waiting indicator appears only while no
 * callback has run yet. Error messages reuse the text element that shows the privacy notice, and
 * ShowNickError restyles it.
 */
using I2.Loc;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginManager : Singleton<LoginManager>
{
    public InputField nickInputField;
    public GameObject congratulations;
    public GameObject description;
    public TextMeshProUGUI errorText;
    public GameObject waitingForServerResponse;
    public Button submitButton;
    public GameObject loadingText;
    public GameObject backgroundColor;
    public GameObject loadingFromCloud;

    bool errorVisible = false;
    bool buttonIsPushed = false;
    bool isNickChange = false;

    void Awake()
    {
        // A scene with no congratulations object is treated as the nick-change screen. That mode
        // skips the cloud panel here, and on success calls OnChangeOfNick instead of
        // LoadGameScene, which deactivates congratulations.
        isNickChange = congratulations == null;

        nickInputField.characterLimit = 16;
        nickInputField.onEndEdit.AddListener(OnNickInputFieldEndEdit);
        submitButton.onClick.AddListener(() =>
        {
            // Clearing the text first removes the privacy notice or an old error, so any text
            // shown afterwards comes from this attempt's validation or server reply.
            errorText.text = "";
            ProcessRegistrationClick();
        });

        if (Singleton<SaveGameCloud>.Instance.saveGameIsAvailable && isNickChange == false)
        {
            ShowLoadingFromCloudPanel();
        }

        StartCoroutine(ShowPrivacyPolicyMessage());
    }

    /// <summary>
    /// The text is styled one frame after the two components are added, using fonts read from the
    /// AppearanceOfText singleton.
    /// </summary>
    IEnumerator ShowPrivacyPolicyMessage()
    {
        gameObject.AddComponent<AppearanceOfText>();

        errorText.gameObject.AddComponent<OpenHyperlinks>();

        yield return null;

        errorText.gameObject.SetActive(true);
        errorText.color = SharedData.NAVY_BLUE;
        errorText.font = Singleton<AppearanceOfText>.Instance.exoRegularFontAsset;
        errorText.text = "By clicking Confirm you accept our " + OpenHyperlinks.GetLink(OpenHyperlinks.termsAndConditionsUrl, "Terms and Conditions") +
            " and " + OpenHyperlinks.GetLink(OpenHyperlinks.privacyPolicyUrl, "Privacy Policy");
    }

    public void HideError()
    {
        // Only messages shown through ShowNickError set errorVisible, so the privacy notice is
        // left on screen by this method.
        if (errorVisible)
        {
            errorText.gameObject.SetActive(false);
            errorVisible = false;
        }
    }

    void OnNickInputFieldEndEdit(string nickInput)
    {
        // Only the message text is cleared; the object stays active and errorVisible stays true.
        if (errorVisible)
        {
            errorText.text = "";
        }
    }

    public void ProcessRegistrationClick()
    {
        // The trimmed value is written back so the field shows exactly what is validated and sent,
        // e.g. "  Ann7 " becomes "Ann7".
        string nick = nickInputField.text.Trim();

        nickInputField.text = nick;

        bool nickIsCorrect = PreValidateNick(nick);

        if (!nickIsCorrect)
        {
            return;
        }

        InitiateRegistration(nick);
    }

    void InitiateRegistration(string nick)
    {
        nickInputField.interactable = false;
        submitButton.interactable = false;

        // Each of the three callbacks sets this to true, so if none has run when the 5-second
        // timer ends, the waiting indicator is shown.
        buttonIsPushed = false;

        StartCoroutine(CheckIfRequestTakesTooLong());

        Singleton<ApiManager>.Instance.Register(
            nick,
            false,
            (result) =>
            {
                // A non-empty Constants.ID value in the JSON reply means the nick was accepted.
                // Otherwise the "errors" value is mapped to a message and input is unlocked; on
                // success input stays locked.
                JToken token = JObject.Parse(result.ToString());

                string playerId = (string)token.SelectToken(Constants.ID);

                bool gotPlayerId = string.IsNullOrEmpty(playerId) == false;

                if (gotPlayerId)
                {
                    if (isNickChange)
                    {
                        OnChangeOfNick(nick, playerId);
                    } else
                    {
                        EventManager.TriggerEvent("registered", nick, playerId);
                        LoadGameScene();
                    }
                } else
                {
                    string backendError = (string)token.SelectToken("errors");

                    ProcessBackendError(backendError);

                    nickInputField.interactable = true;
                    submitButton.interactable = true;
                }

                // Set after the reply is handled so a timer that finishes later does nothing, and
                // the indicator is hidden in case it already appeared.
                buttonIsPushed = true;

                waitingForServerResponse.SetActive(false);
            },
            () =>
            {
                ShowCheckYourInternetConnectionError();

                buttonIsPushed = true;

                waitingForServerResponse.SetActive(false);

                nickInputField.interactable = true;
                submitButton.interactable = true;
            },
            (error) =>
            {
                // The error text goes through the same mapping as a backend reply, so it shows
                // either the nick-taken message or the generic server message.
                ShowConnectionError(error);

                buttonIsPushed = true;

                waitingForServerResponse.SetActive(false);

                nickInputField.interactable = true;
                submitButton.interactable = true;
            }
        );
    }

    /// <summary>
    /// Applies the new identity locally: the encrypted id becomes the auth token and the nick is
    /// updated in memory and in the save. Then country code, money, fans and prestige are sent
    /// again. Both country-code delegates clear the stored code, and the first one also triggers
    /// the no-internet handling.
    /// </summary>
    void OnChangeOfNick(string nick, string id)
    {
        PanelManager.Instance.TryToClosePanel(Panel.ProblemWithAccount);
        ApiManager.Instance.SetAuthToken(XORCipher.Encrypt(id));
        Player.Instance.nick = nick;
        SaveGame.SaveString("nick", nick, false);
        ApiManager.Instance.SavePlayersCountryCode(Player.Instance.countryCode,
            null,
            delegate { Player.Instance.countryCode = string.Empty; SaveGame.SaveString("countryCode", string.Empty, false); NoInternetConnection.Instance.OnNoInternetConnection(true); },
            delegate { Player.Instance.countryCode = string.Empty; SaveGame.SaveString("countryCode", string.Empty, false); }
        );
        ApiManager.Instance.SavePlayersEarnedMoney();
        ApiManager.Instance.SavePlayersFans();
        ApiManager.Instance.SavePlayersPrestige();
    }

    void LoadGameScene()
    {
        loadingText.SetActive(true);
        congratulations.SetActive(false);
        description.SetActive(false);
        errorText.gameObject.SetActive(false);
        nickInputField.gameObject.SetActive(false);
        submitButton.gameObject.SetActive(false);

        // The Game scene is requested one frame later, which leaves a frame in which the loading
        // text activated above can be drawn.
        StartCoroutine(ContinueLoadingGameInNextFrame());
    }

    IEnumerator ContinueLoadingGameInNextFrame()
    {
        yield return null;

        SceneManager.LoadScene("Game");
    }

    void ProcessBackendError(string backendError)
    {
        // A substring match, e.g. "nick already exists" shows the nick-taken message, while null,
        // empty or any other text shows the generic server message.
        if (!string.IsNullOrEmpty(backendError) && backendError.Contains("already exists"))
        {
            ShowNickAlreadyExistsError();
        } else
        {
            ShowUnknownNickError();
        }
    }

    void ShowConnectionError(string error)
    {
        ProcessBackendError(error);
    }

    bool PreValidateNick(string nick)
    {
        // Checked on the trimmed nick before the pattern check, e.g. "ab" fails here without
        // NameIsCorrect being called, while "ab!" reaches it.
        bool nickTooShort = nick.Length < 3;

        if (nickTooShort)
        {
            ShowNickIsTooShortError();

            return false;
        }

        bool nickIsCorrect = RegexConstantsAndFunction.NameIsCorrect(nick);

        if (!nickIsCorrect)
        {
            ShowInvalidNickFormatError();

            return false;
        }

        return true;
    }

    IEnumerator CheckIfRequestTakesTooLong()
    {
        yield return new WaitForSeconds(5f);

        if (!buttonIsPushed)
        {
            waitingForServerResponse.SetActive(true);
            waitingForServerResponse.GetComponent<Animator>().SetBool("Slow pulse", true);
        }
    }

    /// <summary>
    /// Every nick error passes through here. It switches the element from the navy privacy-notice
    /// style to red bold and sets errorVisible, so HideError and the end-edit handler act on it.
    /// </summary>
    void ShowNickError(string error)
    {
        errorText.color = Color.red;
        errorText.font = Singleton<AppearanceOfText>.Instance.exoBoldFontAsset;
        errorText.text = error;
        errorText.gameObject.SetActive(true);
        errorVisible = true;
    }

    void ShowNickIsTooShortError()
    {
        // The Polish source sentence is the term looked up by LocalizationManager for the
        // translated message.
        ShowNickError(LocalizationManager.GetTextTranslation("Nick powinien składać się przynajmniej z 3 znaków."));
    }

    void ShowInvalidNickFormatError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Nick może zawierać tylko litery i cyfry."));
    }

    void ShowNickAlreadyExistsError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Ten nick jest już zajęty."));
    }

    void ShowUnknownNickError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Wystąpił problem z serwerem. Spróbuj ponownie za chwilę."));
    }

    void ShowCheckYourInternetConnectionError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Sprawdź czy jesteś połączony z internetem."));
    }

    public void ShowLoadingFromCloudPanel()
    {
        backgroundColor.SetActive(false);
        loadingFromCloud.SetActive(true);
    }

    public void HideLoadingFromCloudPanel()
    {
        backgroundColor.SetActive(true);
        loadingFromCloud.SetActive(false);
    }

    /// <summary>
    /// Restores the saved game from the cloud, puts back the normal background and loads the Game
    /// scene without sending any registration request.
    /// </summary>
    public void LoadDataFromCloud()
    {
        Singleton<SaveGameCloud>.Instance.Load();

        HideLoadingFromCloudPanel();

        LoadGameScene();
    }
}
