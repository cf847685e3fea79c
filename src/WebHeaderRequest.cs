/*
 * HEAD request for reading response headers. GetResponseHeader returns null until the request is
 * sent and IsDone reports it finished. Only the first SendRequest call sends.
 */
using UnityEngine.Networking;

public sealed class WebHeaderRequest : WebRequestBase
{
	public WebHeaderRequest(string url) : base(url)
	{
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	public void SendRequest(int timeout = 0)
	{
		if (_webRequest == null)
		{
			_webRequest = UnityWebRequest.Head(URL);
			_webRequest.timeout = timeout;
			_webRequest.SendWebRequest();
		}
	}

	public string GetResponseHeader(string name)
	{
		if (_webRequest != null && IsDone())
			return _webRequest.GetResponseHeader(name);
		else
			return null;
	}
}
