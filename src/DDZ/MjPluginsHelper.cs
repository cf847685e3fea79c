/*
 * Stores MJ plugin settings from a host JSON object in static fields. MjPluginsHttp runs GET and
 * POST requests as UnityWebRequest coroutines on its singleton object and reports each result to a
 * callback as a success flag plus text.
 */
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace DDZ
{
	public static class MjPluginsHelper
	{
		/// <summary>
		/// SDKgame
		/// </summary>
		public static string AppId;
		/// <summary>
		/// Instance Id
		/// </summary>
		public static string ClientId;
		/// <summary>
		/// Instance package
		/// </summary>
		public static string MJPackageName;
		/// <summary>
		/// cdn url
		/// </summary>
		public static string CdnUrl1;
		/// <summary>
		/// cdn ver
		/// </summary>
		public static string CdnVer;
		public static string CdnUrl2;
		public static string MJURL;
		/// <summary>
		/// json
		/// </summary>
		/// <param name="jObject"></param>
		public static void SetMjParams(JObject jObject)
		{
			// Same pattern as the Fish parameters: the key is the field name with exact case, and
			// an absent key leaves the earlier value.
			JToken AppId = default;
			if (jObject.TryGetValue(nameof(AppId), out AppId))
			{
				MjPluginsHelper.AppId = AppId.ToString(); 
			}
			JToken ClientId = default;
			if (jObject.TryGetValue(nameof(ClientId), out ClientId))
			{
				MjPluginsHelper.ClientId = ClientId.ToString();
			}
			JToken MJPackageName = default;
			if (jObject.TryGetValue(nameof(MJPackageName), out MJPackageName))
			{
				MjPluginsHelper.MJPackageName = MJPackageName.ToString();
			}
			JToken MJURL = default;
			if (jObject.TryGetValue(nameof(MJURL), out MJURL))
			{
				MjPluginsHelper.MJURL = MJURL.ToString();
			}
			JToken CdnUrl1 = default;
			if (jObject.TryGetValue(nameof(CdnUrl1), out CdnUrl1))
			{
				MjPluginsHelper.CdnUrl1 = CdnUrl1.ToString();
			}
			JToken CdnVer = default;
			if (jObject.TryGetValue(nameof(CdnVer), out CdnVer))
			{
				MjPluginsHelper.CdnVer = CdnVer.ToString();
			}
			JToken CdnUrl2 = default;
			if (jObject.TryGetValue(nameof(CdnUrl2), out CdnUrl2))
			{
				MjPluginsHelper.CdnUrl2 = CdnUrl2.ToString();
			}
		}
	}

	public class MjPluginsHttp : MonoSingleton<MjPluginsHttp>
	{
		/// <summary>
		/// timeOut is in seconds, 10 by default for POST. The request is sent only when the
		/// coroutine runs.
		/// </summary>
		public void HttpPost(string url, WWWForm formData, System.Action<bool, string> callback,int timeOut = 10)
		{
			var webRequest = UnityEngine.Networking.UnityWebRequest.Post(url, formData);
			webRequest.timeout = timeOut;
			StartCoroutine(Send(webRequest, callback));
		}

		/// <summary>
		/// GET requests allow 30 seconds by default, and the URL is logged before sending.
		/// </summary>
		public void HttpGet(string url, System.Action<bool, string> callback,int timeOut = 30)
		{
			QDebug.Log("MjPluginsHttp: "+url);
			var webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);
			webRequest.timeout = timeOut;
			StartCoroutine(Send(webRequest, callback));
		}

		private IEnumerator Send(UnityWebRequest webRequest, System.Action<bool, string> callback)
		{
			yield return webRequest.SendWebRequest();
			bool succrss = false;
			string text = "";
			// On a network or HTTP error, the callback receives false and the error message;
			// otherwise it receives true and the response body.
			if (webRequest.isNetworkError || webRequest.isHttpError)
			{
				QDebug.Log("MjPluginsHttp-Error downling: " + webRequest.error);
				text = webRequest.error;
			}
			else
			{
				QDebug.Log(webRequest.url + webRequest.downloadHandler.text);
				succrss = true;
				text = webRequest.downloadHandler.text;
			}
			// The request is disposed before the callback runs, so the callback has only the
			// copied text and must not rely on the request.
			webRequest.Dispose();
			// A null callback is allowed; the request still runs and is disposed.
			if (callback != null)
			{
				callback(succrss, text);
			}
		}
	}
}
