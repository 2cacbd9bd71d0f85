/*
 * Posts a ready JSON string with a content-type header, adding the authorization header and the
 * long-request check only when asked. The outcome goes to HandleResult.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using BestHTTP;
public partial class ApiManager : Singleton<ApiManager> {
	public IEnumerator Post(string url,string body,UnityAction onSuccess,UnityAction onFailure,UnityAction onError,bool checkTimeout,bool addAuthHeader) {
		// Only reorders the arguments into EntryInGame. Here checkTimeout comes before
		// addAuthHeader, while EntryInGame takes them the other way round.
		return EntryInGame(body,onSuccess,onFailure,onError,url,addAuthHeader,checkTimeout);
	}
	public IEnumerator EntryInGame(string data,UnityAction onSuccess,UnityAction onFailure,UnityAction onError,string url,bool addAuthHeader=false,bool checkTimeout=false) {
		byte[] rawData=System.Text.Encoding.UTF8.GetBytes(data);
		HTTPRequest request=new HTTPRequest(new Uri(GetUrl(url)),HTTPMethods.Post,(finishedRequest,response)=>{ HandleResult(finishedRequest,onSuccess,onFailure,onError); });
		if(checkTimeout) {
			StartCoroutine(CheckIfRequestTakesTooLong(request));
		}
		if(addAuthHeader) { request.AddHeader(AuthorizationHeaderName,AuthorizationHeaderPrefix+XORCipher.Decrypt(accessToken)); }
		request.AddHeader(ContentTypeHeaderName,ContentTypeHeaderValue);
		request.RawData=rawData;
		if(Testing.isDelayForApiOn) {
			yield return new WaitForSeconds(10);
		}
		request.Send();
	}
}
