using System;
using System.Collections;
using System.Text;
using BestHTTP;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    //---------------------------------------------------------------
    // URL CALLS
    //---------------------------------------------------------------

    #region Url Requests

    /// <summary>
    /// Sends a PUT request carrying the session headers
    /// </summary>
    /// <param name="body">JSON Body</param>
    /// <param name="url">Endpoint path</param>
    /// <param name="OnSuccess">OnSuccess Callback</param>
    /// <param name="OnError">OnError Callback</param>
    /// <param name="OnFinished">OnFinished Callback</param>
    /// <param name="checkTimeout">Abort the request when it takes too long</param>
    public IEnumerator PutRequest(string body, string url,
        UnityAction OnSuccess, UnityAction OnError, UnityAction OnFinished, bool checkTimeout)
    {
        var bodyRaw = Encoding.UTF8.GetBytes(body);

        var request = new HTTPRequest(
            new Uri(GetUrl(url)),
            HTTPMethods.Put,
            (req, res) => HandleResult(req, OnSuccess, OnError, OnFinished)
        );

        if (checkTimeout)
            StartCoroutine(CheckIfRequestTakesTooLong(request));
        request.AddHeader(AuthorizationHeaderName, AuthorizationHeaderPrefix + XORCipher.Decrypt(accessToken));
        request.AddHeader(ContentTypeHeaderName, ContentTypeHeaderValue);

        request.RawData = bodyRaw;

        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10f);

        yield return request.Send();
    }

    public IEnumerator Put(string url, string body,
        UnityAction OnSuccess, UnityAction OnError, UnityAction OnFinished, bool checkTimeout)
    {
        return PutRequest(body, url, OnSuccess, OnError, OnFinished, checkTimeout);
    }

    #endregion
}
