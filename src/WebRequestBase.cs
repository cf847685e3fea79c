using System.Collections;
using UnityEngine.Networking;

/// <summary>
/// Base of the web requests: holds one UnityWebRequest and its operation. A coroutine can yield on
/// a request; it resumes once the request is done.
/// </summary>
public abstract class WebRequestBase : IEnumerator
{
	protected UnityWebRequest _webRequest;
	protected UnityWebRequestAsyncOperation _operationHandle;

	/// <summary>
	/// 请求URL地址
	/// </summary>
	public string URL { private set; get; }

	public WebRequestBase(string url)
	{
		URL = url;
	}

	/// <summary>
	/// 释放下载器
	/// </summary>
	public void Dispose()
	{
		if (_webRequest != null)
		{
			_webRequest.Dispose();
			_webRequest = null;
			_operationHandle = null;
		}
	}

	/// <summary>
	/// 是否完毕（无论成功失败）
	/// </summary>
	public bool IsDone()
	{
		return _webRequest != null && _webRequest.isDone;
	}

	/// <summary>
	/// 下载是否发生错误
	/// </summary>
	public bool HasError()
	{
		return _webRequest.result != UnityWebRequest.Result.Success;
	}

	bool IEnumerator.MoveNext() => !IsDone();
	void IEnumerator.Reset() { }
	object IEnumerator.Current => null;
}
