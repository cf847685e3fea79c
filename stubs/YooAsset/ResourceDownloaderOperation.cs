// Stand-in for YooAsset.ResourceDownloaderOperation: downloads the files of a package that are not on the device.
// All of the stand-in's content is local, so the list of files to download is empty.
using System;

namespace YooAsset
{
    public class ResourceDownloaderOperation : AsyncOperationBase
    {
        public delegate void OnDownloadError(string fileName, string error);
        public delegate void OnDownloadOver(bool isSucceed);
        public delegate void OnDownloadProgress(int totalDownloadCount, int currentDownloadCount, long totalDownloadBytes, long currentDownloadBytes);

        public int TotalDownloadCount { get; private set; }
        public long TotalDownloadBytes { get; private set; }
        public int CurrentDownloadCount { get; private set; }
        public long CurrentDownloadBytes { get; private set; }
        public OnDownloadError OnDownloadErrorCallback { get; set; }
        public OnDownloadProgress OnDownloadProgressCallback { get; set; }
        public OnDownloadOver OnDownloadOverCallback { get; set; }

        internal ResourceDownloaderOperation() { }

        public void BeginDownload()
        {
            OnDownloadProgressCallback?.Invoke(TotalDownloadCount, CurrentDownloadCount, TotalDownloadBytes, CurrentDownloadBytes);
            OnDownloadOverCallback?.Invoke(Status == EOperationStatus.Succeed);
        }

        public bool IsPaused { get; private set; }
        public void PauseDownload() { IsPaused = true; }
        public void ResumeDownload() { IsPaused = false; }

        /// <summary>Adds another downloader's files to this one.</summary>
        public void Combine(ResourceDownloaderOperation other)
        {
            TotalDownloadCount += other.TotalDownloadCount;
            TotalDownloadBytes += other.TotalDownloadBytes;
        }
    }
}
