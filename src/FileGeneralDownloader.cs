/*
 * Downloads a file by advancing a step machine through repeated Update calls after SendRequest. If
 * a file already at the save path passes size and MD5 verification it is reused; otherwise it is
 * deleted. The GET response is then streamed to that path and verified. The process ends in Done,
 * with status Succeed or Failed and the last error and code. Abort can end the process early from
 * any step.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using YooAsset;

public class FileGeneralDownloader : FileDownloader
{
	private enum ESteps
	{
		None = 0,
		CheckTempFile,
		PrepareDownload,
		CreateDownloader,
		CheckDownload,
		VerifyTempFile,
		CachingFile,
		Done,
	}

	private ESteps _steps = ESteps.None;

	public FileGeneralDownloader(string url, string fileSavePath, string fileMD5, long fileSize, int timeout,
		OnDownloadProgress progressCallback)
		: base(url, fileSavePath, fileMD5, fileSize, timeout, progressCallback)
	{
	}

	/// <summary>
	/// Only starts from None, so calling it again, or after Done, changes nothing.
	/// </summary>
	public override void SendRequest()
	{
		if (_steps == ESteps.None)
			_steps = ESteps.CheckTempFile;
	}

	/// <summary>
	/// Steps are plain sequential ifs, so one call can pass through several. For example, an
	/// existing valid file goes from CheckTempFile to CachingFile to Succeed in a single call.
	/// </summary>
	public override void Update()
	{
		if (_steps == ESteps.None)
			return;
		if (IsDone())
			return;

		#region 验证补丁包1

		// 1.判断是补丁包存在
		if (_steps == ESteps.CheckTempFile)
		{
			if (FileVerify.Verify(_fileSavePath, _fileSize, _fileMD5) == FileVerify.EVerifyResult.Succeed)
			{
				_steps = ESteps.CachingFile;
			}
			else
			{
				if (File.Exists(_fileSavePath))
					File.Delete(_fileSavePath);
				_steps = ESteps.PrepareDownload;
			}
		}

		#endregion
		

		#region 下载补丁文件,返回HTTP 错误码200情况下，启动zip文件验证

		#region 下载文件

		if (_steps == ESteps.PrepareDownload)
		{
      _downloadProgress = 0f;
      _downloadedBytes = 0;
      _isAbort = false;
      _latestDownloadBytes = 0;
			_latestDownloadRealtime = Time.realtimeSinceStartup;

			// 检测路径
			FileUtility.CreateFileDirectory(_fileSavePath);
			if (File.Exists(_fileSavePath))
				File.Delete(_fileSavePath);

			_steps = ESteps.CreateDownloader;
			// Returning here leaves request creation to the next Update call.
			return;
		}

		if (_steps == ESteps.CreateDownloader)
		{
			//创建并发送网络请求
			_webRequest = new UnityWebRequest(_requestURL, UnityWebRequest.kHttpVerbGET);
			var downloadHandler = new DownloadHandlerFile(_fileSavePath);
			// A timeout abort from CheckTimeout therefore removes the partial file. The aborted
			// request then finishes with a non-success result and is reported as Failed.
			downloadHandler.removeFileOnAbort = true;
			_webRequest.downloadHandler = downloadHandler;
			_webRequest.disposeDownloadHandlerOnDispose = true;
			_webRequest.SendWebRequest();
			_steps = ESteps.CheckDownload;
		}

		if (_steps == ESteps.CheckDownload)
		{
			_downloadProgress = _webRequest.downloadProgress;
			_downloadedBytes = _webRequest.downloadedBytes;
			if (_webRequest.isDone == false)
			{
				CheckTimeout();
				return;
			}

			// 检查网络错误
			bool hasError = false;
			if (_webRequest.result != UnityWebRequest.Result.Success)
			{
				hasError = true;
				_lastError = _webRequest.error;
				_lastCode = _webRequest.responseCode;
			}

			if (hasError)
			{
				_status = EStatus.Failed;
				_steps = ESteps.Done;
			}
			else
			{
				_steps = ESteps.VerifyTempFile;
			}

			DisposeWebRequest();
		}

		#endregion

		#endregion

		#region 验证补丁包2

		// 3.验证补丁文件
		if (_steps == ESteps.VerifyTempFile)
		{
			var verifyResult = FileVerify.Verify(_fileSavePath, _fileSize, _fileMD5);
			if (verifyResult == FileVerify.EVerifyResult.Succeed)
			{
				_steps = ESteps.CachingFile;
			}
			else
			{
				// A failed check deletes the file, so the next attempt does not find a bad file at
				// the save path.
				_status = EStatus.Failed;
				_steps = ESteps.Done;
				_lastError = $"File verify failed : {verifyResult}";
				_lastCode = 0;
				if (File.Exists(_fileSavePath))
					File.Delete(_fileSavePath);
			}
		}

		#endregion

		#region 补丁包下载完成

		// 4.补丁流程完成
		if (_steps == ESteps.CachingFile)
		{
			// Nothing is copied here; reaching this step only records success and clears the
			// error.
			_status = EStatus.Succeed;
			_steps = ESteps.Done;
			_lastError = string.Empty;
			_lastCode = 0;
		}

		#endregion
	}

	public override void Abort()
	{
		// Does nothing once the download has finished, so a completed result is never overwritten.
		if (IsDone() == false)
		{
			_status = EStatus.Failed;
			_steps = ESteps.Done;
			_lastError = "user abort";
			_lastCode = 0;
			DisposeWebRequest();
		}
	}

	private void DisposeWebRequest()
	{
		if (_webRequest != null)
		{
			_webRequest.Dispose();
			_webRequest = null;
		}
	}
}
