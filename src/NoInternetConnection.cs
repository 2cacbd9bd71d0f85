/*
 * Tracks whether the game is online and, when the connection is down or the player has no auth
 * token, shows the matching panel and recovers. OnStart runs on Start and again on every
 * "saveGameLoadingCompleted" event. It checks connectivity, then either keeps the game online,
 * takes the offline path, or registers the player to get a token. OnNoInternetConnection clears
 * isOnline and starts a coroutine that polls the connection every delay seconds until it returns,
 * setting isOnline back to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoInternetConnection : Singleton<NoInternetConnection>
{
    /// <summary>
    /// Starts true so the first call to OnNoInternetConnection counts as a transition and starts
    /// polling.
    /// </summary>
    [HideInInspector]
    public bool isOnline = true;

    List<GameObject> refreshButtonOvjects = new List<GameObject>();

    /// <summary>
    /// Seconds to wait between connection checks in CheckInternetConnection.
    /// </summary>
    float delay = 1;

    void OnEnable()
    {
        EventManager.AddListener("saveGameLoadingCompleted", OnStart);
    }

    void Start()
    {
        OnStart();
    }

    void OnStart()
    {
        InternetConnectionChecker.CheckConnection((bool isConnectedToInternet) =>
        {
            if (isConnectedToInternet == false)
            {
                // Passes false so a failed check here starts polling without showing the panel.
                OnNoInternetConnection(false);
            }
            else
            {
                if (Singleton<ApiManager>.Instance.HasToken())
                {
                    isOnline = true;
                }
                else
                {
                    // Connected but tokenless, so registration is attempted to obtain one.
                    OnPlayerDidNotReceiveTokenAfterImportingData();
                }
            }
        });
    }

    /// <summary>
    /// The first attempt passes true. A "does not exist" reply retries once with false, and only
    /// that pass uploads country code and stats. The second pass cannot retry again, because its
    /// flag is false and that reply then goes to OnServerError.
    /// </summary>
    void OnPlayerDidNotReceiveTokenAfterImportingData(bool showImportCloudSaveDataPanel = true)
    {
        Singleton<ApiManager>.Instance.Register(Singleton<Player>.Instance.nick, showImportCloudSaveDataPanel,
            (JObject jobject) =>
            {
                var obj = JObject.Parse(jobject.ToString());
                string token = (string)obj.SelectToken("auth_token");
                if (!string.IsNullOrEmpty(token))
                {
                    // The token is stored through XORCipher.Encrypt, then committed at once so it
                    // is saved before the uploads below.
                    Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(token));
                    Singleton<SaveGame>.Instance.ForceInstantCommit();
                    if (showImportCloudSaveDataPanel == false)
                    {
                        if (string.IsNullOrEmpty(Singleton<Player>.Instance.countryCode) == false)
                        {
                            // Both callbacks clear the stored country code so it is not sent
                            // again. The first of them also enters the offline path with the panel
                            // shown.
                            Singleton<ApiManager>.Instance.SavePlayersCountryCode(Singleton<Player>.Instance.countryCode, null,
                                () =>
                                {
                                    Singleton<Player>.Instance.countryCode = "";
                                    SaveGame.SaveString("countryCode", "", false);
                                    OnNoInternetConnection();
                                },
                                () =>
                                {
                                    Singleton<Player>.Instance.countryCode = "";
                                    SaveGame.SaveString("countryCode", "", false);
                                });
                        }
                        Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();
                        Singleton<ApiManager>.Instance.SavePlayersFans();
                        Singleton<ApiManager>.Instance.SavePlayersPrestige();
                    }
                }
                else
                {
                    // A reply without auth_token is treated as a server problem rather than a lost
                    // connection.
                    OnServerError();
                }
            }, () =>
            {
                OnNoInternetConnection();
            },
            (string response) =>
            {
                if (response.Contains("does not exist") == true && showImportCloudSaveDataPanel)
                {
                    OnPlayerDidNotReceiveTokenAfterImportingData(showImportCloudSaveDataPanel: false);
                }
                else
                {
                    OnServerError();
                }

            });
    }

    public void OnNoInternetConnection(bool showNoIternetConnectionPanel = true)
    {
        if (showNoIternetConnectionPanel)
        {
            TryToShowNoInternetConnectionPanel();
        }

        // The polling coroutine starts only on the online-to-offline change, so repeated calls
        // while offline do not stack loops. That is why isOnline is cleared after this check.
        if (isOnline)
        {
            StartCoroutine(CheckInternetConnection());
        }

        isOnline = false;
    }

    void TryToShowNoInternetConnectionPanel()
    {
        // Returns early so repeated offline events show the panel only once.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.NoInternetConnection)) return;

        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "", Background.LargeWithLines, Panel.NoInternetConnection, true, Direction.Left,
            (GameObject noInternetConnectionPanelObject) =>
            {
                noInternetConnectionPanelObject.transform.Find("Close" ).GetComponent<Button>().onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.NoInternetConnection);
                });
            },
                null, null, null, null, false, false, false, hasAnalytics: true);
    }

    void OnServerError()
    {
        // A static flag on ProblemWithServer picks which problem panel is shown and which known
        // problem is reported.
        if (ProblemWithServer.showWrongDateInformation)
        {
            Singleton<ProblemWithServer>.Instance.TryToShowPanel();
            // Marks the game offline here without starting the polling coroutine.
            isOnline = false;
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.WrongDateAndToken);
        }
        else
        {
            ShowProblemWithAccountPanel();
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.TokenInVersion102);
        }
    }

    void ShowProblemWithAccountPanel()
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "", Background.MediumOrange, Panel.ProblemWithAccount, true, Direction.Left, null, null, null, null, null, false, false, false, hasAnalytics: true);
        // Hides the close button so the account problem panel cannot be dismissed.
        Singleton<PanelManager>.Instance.GetCloseButton(Panel.ProblemWithAccount).gameObject.SetActive(false);
    }

    IEnumerator CheckInternetConnection()
    {
        // Set from the check's callback, which may finish later. The loop reads it only after each
        // wait, and each pass starts a fresh check.
        var isConnectionRestored = false;

        while (true)
        {
            InternetConnectionChecker.CheckConnection((bool isConnectedToInternet) =>
            {
                if (isConnectedToInternet)
                {
                    isOnline = true;
                    isConnectionRestored = true;
                }
            });

            yield return new WaitForSeconds(delay);

            if (isConnectionRestored) 
            { 
                break;
            }
        }
    }
}
