using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using BestHTTP;
public partial class ApiManager : Singleton<ApiManager> {
	public IEnumerator EntryInGame(string data,UnityAction onSuccess,UnityAction onFailure,UnityAction onError,string url,bool addAuthHeader=false,bool checkTimeout=false) {
		byte[] rawData=System.Text.Encoding.UTF8.GetBytes(data);
		HTTPRequest request=new HTTPRequest(new Uri(GetUrl(url)),HTTPMethods.Post,(finishedRequest,response)=>{ HandleResult(finishedRequest,onSuccess,onFailure,onError); });
		if(checkTimeout) {
			StartCoroutine(CheckIfRequestTakesTooLong(request));
		}
		if(addAuthHeader) { request.AddHeader(AAB,BAB+XORCipher.Decrypt(AAAB)); }
		request.AddHeader(ABB,BBB);
		request.RawData=rawData;
		if(Testing.isDelayForApiOn) {
			yield return new WaitForSeconds(10);
		}
		request.Send();
	}
}
