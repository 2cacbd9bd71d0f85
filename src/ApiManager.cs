/*
 * Wraps calls to the game's REST backend. Most public methods build a small JSON body with
 * Json.NET, pick a URL from ApiUrls and start a Get, Post, Put or Delete coroutine with success,
 * fail and server-error callbacks. The HandleResult overloads sort a finished BestHTTP request
 * into one of those callbacks. An empty body is swapped for empty JSON and reported to
 * Crashlytics. The bearer token is read from the save game once loading completes and is replaced
 * on registration. CheckIfRequestTakesTooLong and OnHandleResult share waitingForServerResponseUrl
 * to show and hide a waiting panel for one slow request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using Fabric.Crashlytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    /// <summary>
    /// Header names and values let callers build an "Authorization: Bearer &lt;token&gt;" header
    /// and a JSON content type.
    /// </summary>
    public const string AuthorizationHeaderName = "Authorization";
    public const string AuthorizationHeaderPrefix = "Bearer ";
    public const string ContentTypeHeaderName = "Content-Type";
    public const string ContentTypeHeaderValue = "application/json";
    /// <summary>
    /// A request in the Error state whose exception message equals this text skips the connection
    /// check. With no response, IsServerError then returns true, so serverError runs.
    /// </summary>
    const string requestTimedOutMessage = "Processing the request Timed Out!";
    /// <summary>
    /// Seconds CheckIfRequestTakesTooLong waits before it shows the waiting panel.
    /// </summary>
    const float waitingTimeForServerResponse = 3;

    /// <summary>
    /// Chooses the stage base URL in GetUrl, but only when the API_URL environment variable is
    /// empty.
    /// </summary>
    public static bool stage;

    /// <summary>
    /// Set by SetServerTime and stays null until a server time has been parsed.
    /// </summary>
    [HideInInspector]
    public DateTime? serverDateTime;

    /// <summary>
    /// Holds the value stored under "authToken". HasToken treats null or empty as having no token.
    /// </summary>
    string accessToken;
    /// <summary>
    /// Absolute URI of the request the waiting panel is shown for. Only one is tracked, so a later
    /// slow request overwrites it and only that request's completion hides the panel.
    /// </summary>
    string waitingForServerResponseUrl;

    protected ApiManager()
    {
    }

    private void OnEnable()
    {
        // The token is read on this event, not at enable, because SaveGame holds nothing to read
        // before loading completes.
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    private void Load()
    {
        // Defaults to null when nothing was saved, so HasToken returns false.
        accessToken = SaveGame.GetString("authToken", null);
    }

    private void OnRegistered(string nick, string token)
    {
        // The token is passed through XORCipher.Encrypt before it is stored, so accessToken holds
        // the transformed value, not the raw one.
        SetAuthToken(XORCipher.Encrypt(token));
    }

    public void SetAuthToken(string authToken)
    {
        accessToken = authToken;
        // Saved under the same key Load reads, so the token is restored on the next run.
        SaveGame.SaveString("authToken", accessToken, false);
    }

    public bool HasToken()
    {
        return !string.IsNullOrEmpty(accessToken);
    }

    public void GetCompanyMembers(UnityAction<JObject> success, UnityAction fail, UnityAction serverError)
    {
        // The flag passed after the callbacks is true only when a serverError callback was given.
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
        // Levels up to 2 are POSTed as a container that lists one upgrade. Higher levels are PUT
        // to the upgrade's own URL with flat fields. For example, level 2 sends an upgrades list
        // with one entry, while level 3 sends upgrade_name, upgrade_level and
        // company_points_to_subtract.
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

            // The cast fixes the success parameter's type as a parameterless UnityAction so the
            // null literal resolves to one Post overload.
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

    /// <summary>
    /// Appends arguments as a query string: "?" before the first and "&amp;" before the rest.
    /// Values are URL-escaped as UTF-8, but keys are not. For example, url "u" with {a:"x", b:"y"}
    /// gives "u?a=x&amp;b=y". A null or empty dictionary returns url unchanged.
    /// </summary>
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
        // When offline the call returns without sending anything.
        if (!Singleton<NoInternetConnection>.Instance.isOnline) { return; }
        var crystalsBody = new JObject
        {
            new JProperty("crystals", Singleton<Player>.Instance.crystals)
        };

        // Every callback is null, so the outcome is not reported to anyone.
        StartCoroutine(Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
            crystalsBody.ToString(Formatting.None), null, null, null, false));
    }

    public void SavePlayersMoney()
    {
        // These money, fans and prestige savers check isOnline first. SavePlayersCountryCode and
        // SaveDetectionOfCheating send without that check.
        if (Singleton<NoInternetConnection>.Instance.isOnline) SavePlayersData("money", Singleton<Player>.Instance.money);
    }

    public void SavePlayersEarnedMoney()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline) SavePlayersData("money_earned", Singleton<Player>.Instance.earnedMoney);
    }

    public void SavePlayersFans()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline) SavePlayersData("fans", Singleton<Player>.Instance.fans);
    }

    public void SavePlayersPrestige()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline) SavePlayersData("prestige", Singleton<Player>.Instance.prestige);
    }

    public void SavePlayersCountryCode(string countryCode, UnityAction success, UnityAction fail, UnityAction serverError)
    {
        SavePlayersData("country_code", countryCode, success, fail, serverError);
    }

    public void SaveDetectionOfCheating(UnityAction success, UnityAction fail)
    {
        // The same fail callback covers both the fail path and the server-error path.
        SavePlayersData("is_cheater", true, success, fail, fail);
    }

    /// <summary>
    /// Sends a one-property body to the current player's data URL, for example ("fans", 10) becomes
    /// {"fans":10}.
    /// </summary>
    private void SavePlayersData(string name, object value, UnityAction success = null, UnityAction fail = null,
        UnityAction serverError = null)
    {
        var playerBody = new JObject
        {
            new JProperty(name, value)
        };

        StartCoroutine(Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
            playerBody.ToString(Formatting.None), success, fail, serverError, false));
    }

    public void Register(string nick, bool existingPlayer, UnityAction<JObject> success, UnityAction fail,
        UnityAction<string> error)
    {
        var registerBody = new JObject
        {
            new JProperty("nick", nick),
            new JProperty("existing", existingPlayer)
        };

        StartCoroutine(Post(registerBody, ApiUrls.register, null, null, success, fail, error));
    }

    public void SetServerTime(UnityAction done)
    {
        // done is passed as the success, fail and serverError outcomes, so the caller continues
        // whether or not the time was fetched.
        StartCoroutine(Get(ApiUrls.time, (JObject result) =>
        {
            // The JObject is turned back into text so it can be deserialized into ServerDateTime.
            var datetime = JsonConvert.DeserializeObject<ServerDateTime>(result.ToString(Formatting.None)).datetime;
            if (!string.IsNullOrEmpty(datetime))
            {
                serverDateTime = ParseDateTime.GetDate(datetime, null);
                // Offset equals server time minus local UTC. A server 10 s ahead gives +10.
                Player.serverTimeOffsetInSeconds = (serverDateTime.Value - DateTime.UtcNow).TotalSeconds;
            }
            done();
        }, done, done, false, false, false));
    }

    public void GetTime(UnityAction<JObject> success)
    {
        StartCoroutine(Get(ApiUrls.time, success, null, null, false, false, false));
    }

    public void GetPlayersCompany(string nick, UnityAction<JObject> success)
    {
        StartCoroutine(Get(ApiUrls.GetOrSetPlayerData(nick), success, null, null, true, false, false));
    }

    public void GetRefund(UnityAction<JObject> success)
    {
        StartCoroutine(Get(ApiUrls.GetRefund(), success, null, null, true, false, false));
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
        // Runs first so the waiting panel is hidden whatever the outcome.
        OnHandleResult(request);

        // For non-timeout transport errors, a connectivity check decides between serverError and
        // fail.
        if (request.State == HTTPRequestStates.Error && request.Exception.Message != requestTimedOutMessage)
        {
            CheckInternetConnectionToHandleResult(serverError, fail);
        }
        else if (IsServerError(request.Response))
        {
            serverError?.Invoke();
        }
        else
        {
            // An empty body becomes "{}" so parsing does not fail.
            var body = JObject.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, false));
            success.Invoke(body);
        }
    }

    private void HandleResult(HTTPRequest request, UnityAction<JObject> success, UnityAction fail,
        UnityAction<string> error)
    {
        // Adapts a string error callback by passing the response text, else the exception message,
        // else an empty string.
        HandleResult(request, success, fail,
            () => error?.Invoke(request.Response?.DataAsText ?? request.Exception?.Message ?? string.Empty));
    }

    private void HandleResult(HTTPRequest request, UnityAction success, UnityAction fail, UnityAction<string> error)
    {
        // Adapts a parameterless success by discarding the parsed body.
        HandleResult(request, (JObject body) => success?.Invoke(), fail, error);
    }

    private void HandleResult(HTTPRequest request, UnityAction success, UnityAction fail, UnityAction serverError)
    {
        HandleResult(request, (JObject body) => success?.Invoke(), fail, serverError);
    }

    /// <summary>
    /// Follows the same routing as HandleResult but parses a JSON array, with "[]" standing in for
    /// an empty body.
    /// </summary>
    private void HandleResultArray(HTTPRequest request, UnityAction<JArray> success, UnityAction fail,
        UnityAction serverError)
    {
        OnHandleResult(request);

        if (request.State == HTTPRequestStates.Error && request.Exception.Message != requestTimedOutMessage)
        {
            CheckInternetConnectionToHandleResult(serverError, fail);
        }
        else if (IsServerError(request.Response))
        {
            serverError?.Invoke();
        }
        else
        {
            success?.Invoke(JArray.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, true)));
        }
    }

    private bool IsServerError(HTTPResponse response)
    {
        var testing = FindObjectOfType<Testing>();
        // A null or non-success response counts as a server error. A Testing object in the scene
        // with serverError set forces that result.
        return response == null || !response.IsSuccess || (testing != null && testing.serverError);
    }

    private bool IsRefundUrl(string absolutePath)
    {
        return absolutePath.EndsWith("/admin_overrides");
    }

    /// <summary>
    /// Connected means serverError runs; not connected means fail runs. Either one may be null.
    /// </summary>
    private void CheckInternetConnectionToHandleResult(UnityAction serverError, UnityAction fail)
    {
        InternetConnectionChecker.CheckConnection((bool isConnected) => (isConnected ? serverError : fail)?.Invoke());
    }

    private IEnumerator CheckIfRequestTakesTooLong(HTTPRequest request)
    {
        yield return new WaitForSeconds(waitingTimeForServerResponse);

        // BestHTTP orders its finished states after Processing, so a request that has already
        // ended shows no panel.
        if (request.State > HTTPRequestStates.Processing) yield break;

        waitingForServerResponseUrl = request.Uri.AbsoluteUri;
        Singleton<Loading>.Instance.ShowWaitingForServerResponsePanel(waitingForServerResponseUrl);
    }

    private void OnHandleResult(HTTPRequest request)
    {
        // Only the request that opened the panel may clear it.
        if (request.Uri.AbsoluteUri != waitingForServerResponseUrl) return;

        waitingForServerResponseUrl = null;
        Singleton<Loading>.Instance.TryToHideWaitingForServerResponsePanel(request.Uri.AbsoluteUri);
    }

    private string GetUrl(string url)
    {
        // An API_URL environment variable, when set, overrides both the stage and base URLs.
        var baseUrl = Environment.GetEnvironmentVariable("API_URL");

        if (string.IsNullOrEmpty(baseUrl))
            baseUrl = stage ? ApiUrls._STAGE_API_URL : ApiUrls._BASE_API_URL;

        // The base prefix in url is swapped for the chosen one. Trimming a trailing '/' prevents a
        // double slash before the path.
        return url.Replace(ApiUrls._BASE_API_URL, baseUrl.TrimEnd('/'));
    }

    private string UpdateRequestDownloadHandlerText(string str, HTTPRequest request, bool arrayReturns)
    {
        if (string.IsNullOrEmpty(str))
        {
            // An empty reply from the refund path is expected and is not reported.
            var isRefundUrl = IsRefundUrl(request.Uri.AbsolutePath);

            if (!isRefundUrl)
            {
                // The report lists the path, the status code (or a space when there is no
                // response) and the dumped headers.
                var text = "url=" + request.Uri.AbsolutePath + "\nresponse code=" +
                           (request.Response != null ? request.Response.StatusCode.ToString() : " ") +
                           "\nresponse headers=" + JsonConvert.SerializeObject(request.DumpHeaders());
                if (request.Exception != null)
                {
                    text += "\nerror=" + request.Exception.Message;
                }

                Crashlytics.RecordCustomException("Nothing returned from API", text, string.Empty);
            }

            // Returns empty JSON of the expected shape so the caller's Parse succeeds.
            return arrayReturns ? "[]" : "{}";
        }

        return str;
    }
}
