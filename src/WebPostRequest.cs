/*
 * POST request that takes either a string or a WWWForm body; the response is buffered and read as
 * text through GetResponse, which returns null until the request finishes. Both overloads create
 * the request only once and share SendRequestInternal to attach the handler, set the timeout and
 * send.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public sealed class WebPostRequest : WebRequestBase
{
	public WebPostRequest(string url) : base(url)
	{
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	public void SendRequest(string post, int timeout = 0)
	{
		// The body is checked before the already-sent check, so bad input throws even on a
		// repeated call.
		if (string.IsNullOrEmpty(post))
			throw new Exception($"Web post content is null or empty : {URL}");

		if (_webRequest == null)
		{
			_webRequest = UnityWebRequest.Post(URL, post);
			SendRequestInternal(timeout);
		}
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	public void SendRequest(WWWForm form, int timeout = 0)
	{
		if (form == null)
			throw new Exception($"Web post content is null or empty : {URL}");

		if (_webRequest == null)
		{
			_webRequest = UnityWebRequest.Post(URL, form);
			SendRequestInternal(timeout);
		}
	}

	/// <summary>
	/// 返回下载的数据
	/// </summary>
	public string GetResponse()
	{
		if (_webRequest != null && IsDone())
			return _webRequest.downloadHandler.text;
		else
			return null;
	}

	private void SendRequestInternal(int timeout)
	{
		var downloadHandler = new DownloadHandlerBuffer();
		_webRequest.downloadHandler = downloadHandler;
		_webRequest.disposeDownloadHandlerOnDispose = true;
		_webRequest.timeout = timeout;
		_operationHandle = _webRequest.SendWebRequest();
	}
}
