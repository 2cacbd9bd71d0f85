/*
 * Sends a DELETE to the given path with the authorization header. It starts the long-request check
 * first and, when the testing delay is on, waits ten seconds before sending. The three callbacks
 * go to HandleResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using BestHTTP;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;


public partial class ApiManager : Singleton<ApiManager>
{
	public IEnumerator Delete(string url, UnityAction success, UnityAction failed, UnityAction connectionError)
	{
		HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Delete, (req, resp)=> 
		HandleResult(req, success, failed, connectionError));

		StartCoroutine(CheckIfRequestTakesTooLong(request));

		request.AddHeader(AuthorizationHeaderName, AuthorizationHeaderPrefix + XORCipher.Decrypt(accessToken));
		
		if(Testing.isDelayForApiOn)
		yield return new WaitForSeconds(10); 
		request.Send ();
	}
}
