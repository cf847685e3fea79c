/*
 * GET request whose response is buffered in memory; GetData and GetText return null until the
 * request exists and IsDone reports it finished.
 */
using UnityEngine.Networking;

public sealed class WebGetRequest : WebRequestBase
{
	public WebGetRequest(string url) : base(url)
	{
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	public void SendRequest(int timeout = 0)
	{
		// Sends only once. A timeout of 0 is passed through to UnityWebRequest, where 0 means no
		// timeout.
		if (_webRequest == null)
		{
			_webRequest = new UnityWebRequest(URL, UnityWebRequest.kHttpVerbGET);
			var downloadHandler = new DownloadHandlerBuffer();
			_webRequest.downloadHandler = downloadHandler;
			_webRequest.disposeDownloadHandlerOnDispose = true;
			_webRequest.timeout = timeout;
			_operationHandle = _webRequest.SendWebRequest();
		}
	}

	/// <summary>
	/// 返回下载的数据
	/// </summary>
	public byte[] GetData()
	{
		if (_webRequest != null && IsDone())
			return _webRequest.downloadHandler.data;
		else
			return null;
	}

	/// <summary>
	/// 返回下载的数据
	/// </summary>
	public string GetText()
	{
		if (_webRequest != null && IsDone())
			return _webRequest.downloadHandler.text;
		else
			return null;
	}
}
