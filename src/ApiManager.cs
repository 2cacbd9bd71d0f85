using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using CarTuning.GameState.Data;
using Fabric.Crashlytics;
using InstantGamesBridge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    protected ApiManager()
    {
    }

    private void OnEnable()
    {
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    private void Load()
    {
        AAAB = SaveGame.GetString("authToken", null);
    }

    public void SetAuthToken(string authToken)
    {
        AAAB = authToken;
        SaveGame.SaveString("authToken", AAAB, false);
    }

    public bool HasToken()
    {
        return !string.IsNullOrEmpty(AAAB);
    }

    public void GetCompanyMembers(UnityAction<JObject> success, UnityAction fail, UnityAction serverError)
    {
        StartCoroutine(Get(ApiUrls.GetCompanyMembers(), success, fail, serverError, serverError != null, false, false));
    }

    public void DissolveCommpany(UnityAction success, UnityAction fail, UnityAction serverError)
    {
        StartCoroutine(Delete(ApiUrls.DissolveCompany(Singleton<Player>.Instance.nick), success, fail, serverError));
    }

    public void GetCompanyUpgrades(UnityAction<JObject> success, UnityAction fail, UnityAction serverError,
        bool handleErrors = true)
    {
        StartCoroutine(Get(ApiUrls.GetOrAddCompanyUpgrade(), success, fail, serverError, handleErrors, false, false));
    }

    public void SaveCompanyUpgrade(int level, string upgradeName, int pointsToSubtract, UnityAction fail,
        UnityAction serverError)
    {
        if (level <= 2)
        {
            var container = new CompanyUpgradeContainerJSON
            {
                upgrades = new List<CompanyUpgradeJSON>
                {
                    new CompanyUpgradeJSON { name = upgradeName, level = level }
                },
                company_points_to_subtract = pointsToSubtract
            };

            StartCoroutine(Post(ApiUrls.GetOrAddCompanyUpgrade(),
                JsonConvert.SerializeObject(container, Formatting.None), (UnityAction)null, fail, serverError, true,
                true));
        }
        else
        {
            var upgradeBody = new JObject
            {
                new JProperty("upgrade_name", upgradeName),
                new JProperty("upgrade_level", level),
                new JProperty("company_points_to_subtract", pointsToSubtract)
            };

            StartCoroutine(Put(ApiUrls.UpdateCompanyUpgrade(upgradeName), upgradeBody.ToString(Formatting.None), null,
                fail, serverError, true));
        }
    }

    public string GetUrlWithArguments(string url, Dictionary<string, string> arguments)
    {
        int index = 0;
        var builder = new StringBuilder(url);

        if (arguments != null && arguments.Count > 0)
        {
            foreach (var argument in arguments)
            {
                index++;
                builder.Append(index == 1 ? "?" : "&");
                builder.Append(argument.Key + "=" + WWW.EscapeURL(argument.Value, Encoding.UTF8));
            }
        }

        return builder.ToString();
    }

    public void RegisterCompany(string companyName, UnityAction success, UnityAction fail, UnityAction<string> error)
    {
        var companyBody = new JObject
        {
            new JProperty("company_name", companyName)
        };

        StartCoroutine(Post(ApiUrls.registerCompany, companyBody.ToString(Formatting.None), success, fail, error, true));
    }

    public void SavePlayersCrystals()
    {
        if (!Singleton<NoInternetConnection>.Instance.isOnline) { return; }
        var crystalsBody = new JObject
        {
            new JProperty("crystals", Singleton<Player>.Instance.crystals)
        };

        StartCoroutine(Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
            crystalsBody.ToString(Formatting.None), null, null, null, false));
    }

    public void SetCompanyDescription(string companyName, string description, UnityAction success, UnityAction fail,
        UnityAction serverError)
    {
        var descriptionBody = new JObject
        {
            new JProperty("description", description)
        };

        StartCoroutine(Put(ApiUrls.GetOrModifyCompany(companyName), descriptionBody.ToString(Formatting.None), success,
            fail, serverError, true));
    }

    public void SetMiniGameResult(int score, UnityAction success, UnityAction fail, UnityAction serverError)
    {
        var scoreBody = new JObject
        {
            new JProperty("score", score)
        };

        StartCoroutine(Post(ApiUrls.SetMiniGameResults(Singleton<Player>.Instance.company),
            scoreBody.ToString(Formatting.None), success, fail, serverError, true, true));
    }

    private void HandleResult(HTTPRequest request, UnityAction<JObject> success, UnityAction fail,
        UnityAction serverError)
    {
        OnHandleResult(request);

        if (request.State == HTTPRequestStates.Error && request.Exception.Message != AB)
        {
            CheckInternetConnectionToHandleResult(serverError, fail);
        }
        else if (IsServerError(request.Response))
        {
            serverError?.Invoke();
        }
        else
        {
            var body = JObject.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, false));
            success.Invoke(body);
        }
    }

    private string UpdateRequestDownloadHandlerText(string str, HTTPRequest request, bool arrayReturns)
    {
        if (string.IsNullOrEmpty(str))
        {
            var isRefundUrl = IsRefundUrl(request.Uri.AbsolutePath);

            if (!isRefundUrl)
            {
                var text = "url=" + request.Uri.AbsolutePath + "\nresponse code=" +
                           (request.Response != null ? request.Response.StatusCode.ToString() : " ") +
                           "\nresponse headers=" + JsonConvert.SerializeObject(request.DumpHeaders());
                if (request.Exception != null)
                {
                    text += "\nerror=" + request.Exception.Message;
                }

                Crashlytics.RecordCustomException("Nothing returned from API", text, string.Empty);
            }

            return arrayReturns ? "[]" : "{}";
        }

        return str;
    }
}
