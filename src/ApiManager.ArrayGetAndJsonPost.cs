/*
 * Two coroutines that each build a BestHTTP request and start the long-request check on it. When
 * the testing delay is on, they wait ten seconds, then send. The finished request goes to
 * HandleResultArray or HandleResult with the caller's callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
		/// <summary>
		/// The authorization header is added only when useAuthorization is true, using
		/// AuthorizationHeaderPrefix followed by the decrypted accessToken.
		/// </summary>
		public IEnumerator Get(string url, UnityAction<JArray> onSuccess = null, UnityAction onFail = null, UnityAction onError = null, bool useAuthorization = false)
		{
			HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Get, delegate(HTTPRequest finishedRequest, HTTPResponse response)
			{
                HandleResultArray(finishedRequest, onSuccess, onFail, onError);
			});
			StartCoroutine(CheckIfRequestTakesTooLong(request));
			if (useAuthorization)
			{
				request.AddHeader(ApiManager.AuthorizationHeaderName, ApiManager.AuthorizationHeaderPrefix + XORCipher.Decrypt(this.accessToken));
			}
			if (Testing.isDelayForApiOn)
			{
				yield return new WaitForSeconds(10f);
			}
			request.Send();
			yield break;
        }

		public IEnumerator Post(JObject data, string url, byte[] bytes, string json, UnityAction<JObject> onSuccess, UnityAction onFail, UnityAction<string> onError)
		{
            // Whatever json and bytes the caller passes are replaced here by data, serialized
            // without indentation and encoded as UTF-8.
            json = data.ToString(Formatting.None, new JsonConverter[0]);
            bytes = Encoding.UTF8.GetBytes(json);
            HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Post, delegate (HTTPRequest finishedRequest, HTTPResponse response)
            {
                HandleResult(finishedRequest, onSuccess, onFail, onError);
            });
            StartCoroutine(CheckIfRequestTakesTooLong(request));
            request.AddHeader(ApiManager.ContentTypeHeaderName, ApiManager.ContentTypeHeaderValue);
            // The content-type header is set, but no authorization header is added to this
            // request.
            request.RawData = bytes;
            if (Testing.isDelayForApiOn)
            {
                yield return new WaitForSeconds(10f);
            }
            request.Send();
            yield break;
        }
}
