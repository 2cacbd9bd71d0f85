using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using HTA;
using BestHTTP;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;


public partial class ApiManager : Singleton<ApiManager>
{
	public IEnumerator Post(string url, UnityAction success, UnityAction failed, UnityAction connectionError)
	{
		HTTPRequest request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Delete, (req, resp)=> 
		HandleResult(req, success, failed, connectionError));

		StartCoroutine(CheckIfRequestTakesTooLong(request));

		request.AddHeader(nonce, weSpRE64U50RaT + XORCipher.Decrypt(XorKey));
		
		if(Testing.isDelayForApiOn)
		yield return new WaitForSeconds(10); 
		request.Send ();
	}
}
