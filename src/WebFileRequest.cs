/*
 * Streams a GET response straight to a file and reports progress from the underlying request, both
 * as 0 to 100 and in bytes. Both values are 0 before sending.
 */
using System;
using UnityEngine.Networking;

public sealed class WebFileRequest : WebRequestBase
{
	/// <summary>
	/// 下载进度（0-100）
	/// </summary>
	public float DownloadProgress
	{
		get
		{
			if (_webRequest == null)
				return 0f;
			else
				return _webRequest.downloadProgress * 100f;
		}
	}

	/// <summary>
	/// 已经下载的总字节数
	/// </summary>
	public ulong DownloadedBytes
	{
		get
		{
			if (_webRequest == null)
				return 0;
			else
				return _webRequest.downloadedBytes;
		}
	}

	public WebFileRequest(string url) : base(url)
	{
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	public void SendRequest(string savePath, int timeout = 0)
	{
		// The path is checked before the already-sent check, so a null or empty path throws even
		// on a repeated call.
		if (string.IsNullOrEmpty(savePath))
			throw new System.ArgumentNullException();

		// Only the first call sends; later calls are ignored.
		if (_webRequest == null)
		{
			_webRequest = new UnityWebRequest(URL, UnityWebRequest.kHttpVerbGET);
			var downloadHandler = new DownloadHandlerFile(savePath);
			downloadHandler.removeFileOnAbort = true;
			_webRequest.timeout = timeout;
			_webRequest.downloadHandler = downloadHandler;
			_webRequest.disposeDownloadHandlerOnDispose = true;
			_operationHandle = _webRequest.SendWebRequest();
		}
	}
}
