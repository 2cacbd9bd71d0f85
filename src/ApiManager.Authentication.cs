/*
 * Sends POST requests through BestHTTP and routes each finished request to HandleResult.
 * AuthenticateWithoutSign serializes a JObject and sends it with only a data header carrying
 * Testing.testID. AuthenticateWithSign, also reached through the six-argument Post, sends a ready
 * string with the authorization and content-type headers.
 */
using BestHTTP;
using System;
using System.Collections;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager> {
    public System.Collections.IEnumerator AuthenticateWithoutSign(JObject payload,
        string url,
        UnityEngine.Events.UnityAction<Newtonsoft.Json.Linq.JObject> success,
        UnityEngine.Events.UnityAction failure,
        UnityEngine.Events.UnityAction<string> error)
    {
        string payloadText = payload.ToString(Newtonsoft.Json.Formatting.None);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(payloadText);
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new System.Uri(GetUrl(url)), BestHTTP.HTTPMethods.Post, 
            (req, resp) => {
                HandleResult(req, success, failure, error);
            }
        );

        StartCoroutine(CheckIfRequestTakesTooLong(request));

        // No authorization or content-type header is set on this request, only this data header.
        request.AddHeader("data", Testing.testID);
        request.RawData = data;
        if (Testing.isDelayForApiOn)
        {
            // With the testing delay on, the wait is a random length between apiResponseDelayMin
            // and apiResponseDelayMax, not a fixed ten seconds.
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(Testing.apiResponseDelayMin, Testing.apiResponseDelayMax));
        }
        request.Send();
    }

    public System.Collections.IEnumerator Post(string url, string payload, UnityAction success, UnityAction failure,
        UnityAction<string> error, bool checkTimeout)
    {
        // Only reorders the arguments: url and payload swap places for AuthenticateWithSign.
        return AuthenticateWithSign(payload, url, success, failure, error, checkTimeout);
    }

    public System.Collections.IEnumerator AuthenticateWithSign(
			string payload,
			string url,
			UnityEngine.Events.UnityAction success,
			UnityEngine.Events.UnityAction failure,
			UnityEngine.Events.UnityAction<string> error,
			bool checkTimeout)
    {
        byte[] data = System.Text.Encoding.UTF8.GetBytes(payload);
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new System.Uri(GetUrl(url)), BestHTTP.HTTPMethods.Post, 
            (req, resp) => {
                HandleResult(req, success, failure, error);
            }
        );

        // The long-request check runs only when checkTimeout is true.
        if (checkTimeout)
        {
            StartCoroutine(CheckIfRequestTakesTooLong(request));
        }

        // The stored accessToken is decrypted each time it goes into the header.
        request.AddHeader(AuthorizationHeaderName, AuthorizationHeaderPrefix + XORCipher.Decrypt(accessToken));
        request.AddHeader(ContentTypeHeaderName, ContentTypeHeaderValue);
        request.RawData = data;
        if (Testing.isDelayForApiOn)
        {
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(Testing.apiResponseDelayMin, Testing.apiResponseDelayMax));
        }
        request.Send();
    }
}
