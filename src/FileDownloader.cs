/*
 * Abstract base for downloading one file to a save path, with an expected MD5 and size. Subclasses
 * implement SendRequest, Update and Abort, create _webRequest, and write the status, error and
 * progress fields that the public getters read. IsDone is true once the status is Succeed or
 * Failed. CheckTimeout is shared stall detection, to be called from a subclass while its request
 * is running.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class FileDownloader
{
	public enum EStatus
	{
		None = 0,
		Succeed,
		Failed,
	}

	public delegate void OnDownloadProgress(long totalDownloadBytes, ulong currentDownloadBytes);

	protected readonly string _requestURL;
	protected readonly string _fileSavePath;
	protected readonly string _fileMD5;
	protected readonly long _fileSize;
	protected UnityWebRequest _webRequest;

	protected EStatus _status = EStatus.None;

	private OnDownloadProgress _progressCallback;
	protected string _lastError = string.Empty;
	protected long _lastCode = 0;
	protected float _downloadProgress = 0f;
	protected ulong _downloadedBytes = 0;
	private readonly int _timeout;
	protected bool _isAbort = false;
	protected ulong _latestDownloadBytes;
	protected float _latestDownloadRealtime;

	public float DownloadProgress => _downloadProgress;
	public ulong DownloadedBytes => _downloadedBytes;
	public EStatus Status => this._status;

	public FileDownloader(string url, string fileSavePath, string fileMD5, long fileSize, int timeout,
		OnDownloadProgress progressCallback)
	{
		_requestURL = url;
		_fileSavePath = fileSavePath;
		_fileMD5 = fileMD5;
		_fileSize = fileSize;
		_timeout = timeout;
		_progressCallback = progressCallback;
	}

	public abstract void SendRequest();
	public abstract void Update();
	public abstract void Abort();

	public bool IsDone()
	{
		return _status == EStatus.Succeed || _status == EStatus.Failed;
	}

	public string GetLastErrorInfo()
	{
		return _lastError;
	}

	public long GetLastErrorCode()
	{
		return _lastCode;
	}

	/// <summary>
	/// Times out on a stall, not on total time, because the clock restarts whenever the byte count
	/// changes. With _timeout 30, a download that keeps receiving bytes never aborts, while one
	/// stuck for more than 30 seconds does. _webRequest must be non-null and
	/// _latestDownloadRealtime must be set before the first call.
	/// </summary>
	protected void CheckTimeout()
	{
		if (_isAbort == false)
		{
			if (_latestDownloadBytes != DownloadedBytes)
			{
				_latestDownloadBytes = DownloadedBytes;
				_latestDownloadRealtime = Time.realtimeSinceStartup;
				_progressCallback?.Invoke(_fileSize, DownloadedBytes);
			}

			var offsetTime = Time.realtimeSinceStartup - _latestDownloadRealtime;
			if (offsetTime > _timeout)
			{
				Debug.LogWarning($"Web file request timeout : {_requestURL}");
				_webRequest.Abort();
				_isAbort = true;
			}
		}
	}
}
