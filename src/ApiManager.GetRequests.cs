/*
 * GET helpers that hand a JObject or a JArray to the caller's callbacks, plus an error report that
 * waits for a screenshot before posting.
 */
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    #region Public Methods

    public IEnumerator Get(string url, UnityAction<JObject> SuccessEvent, UnityAction TimeOutEvent, UnityAction NoInternetEvent, bool headers = false, bool longTimeout = false, bool loader = true)
    {
        HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Get, (req, resp) =>
            {
                HandleResult(req, SuccessEvent, TimeOutEvent, NoInternetEvent);
            });

        // With loader false, no long-request check is started.
        if (loader)
            StartCoroutine(CheckIfRequestTakesTooLong(request));

        // longTimeout sets the request's timeout to ten seconds. Otherwise BestHTTP's own default
        // applies.
        if (longTimeout)
            request.Timeout = TimeSpan.FromSeconds(10);

        if (headers)
            request.AddHeader(AuthorizationHeaderName, AuthorizationHeaderPrefix + XORCipher.Decrypt(accessToken));

        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10);

        request.Send();
    }

    public IEnumerator GetArray(string url, UnityAction<JArray> SuccessEvent, UnityAction TimeOutEvent, UnityAction NoInternetEvent, bool headers = false)
    {
        HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Get, (req, resp) =>
        {
            HandleResultArray(req, SuccessEvent, TimeOutEvent, NoInternetEvent);
        });

        StartCoroutine(CheckIfRequestTakesTooLong(request));

        if (headers)
            request.AddHeader(AuthorizationHeaderName, AuthorizationHeaderPrefix + XORCipher.Decrypt(accessToken));

        // GetArray always starts the check, and its testing delay is one second rather than ten.
        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(1);

        request.Send();
    }

    public IEnumerator AddErrorReport(string data, string dataDump, UnityAction SuccessEvent, UnityAction TimeOutEvent, UnityAction NoInternetEvent, bool longTimeout)
    {
        ReportProblem.Instance.TakeScreenshot();

        float time = 0.1f;

        // Polls every 0.1 seconds after TakeScreenshot until ReportProblem reports the screenshot
        // saved, so GetScreenshot below reads a finished capture.
        while (ReportProblem.Instance.WasScreenshotSaved() == false)
            yield return new WaitForSeconds(time);

        // The body carries the player's nick, the description, the data dump and the screenshot as
        // returned by GetScreenshot.
        var body = new JObject();
        body.Add(new JProperty("nick", Player.Instance.nick));
        body.Add(new JProperty("description", data));
        body.Add(new JProperty("data_dump", dataDump));
        body.Add(new JProperty("screenshot", ReportProblem.Instance.GetScreenshot()));

        // This seven-argument Post is the EntryInGame one. longTimeout becomes checkTimeout, and
        // no authorization header is added.
        StartCoroutine(Post(ApiUrls.AddErrorReport(), body.ToString(Formatting.None), SuccessEvent, TimeOutEvent, NoInternetEvent, longTimeout, false));
    }


    #endregion
}
