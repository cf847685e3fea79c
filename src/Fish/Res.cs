/*
 * Measures and downloads YooAsset content for the fish package, by tag groups and by asset
 * locations. Size queries create downloaders only to read their byte totals and never start them.
 * The sync methods configure a downloader, wire its progress and completion callbacks, start it
 * and return its total byte count. When nothing needs downloading, the sync methods call
 * OnFinish(true) at once and return 0 without starting a download.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

namespace Fish
{
    public class Res
    {
        public static int CheckGroups(List<string> fileLocations, params string[] groupTags)
        {
            // The long total is cast to int, so a size above int.MaxValue does not fit. In an
            // unchecked context it wraps to a wrong or negative value.
            return (int)GetDownloadTotalSize(fileLocations, groupTags);
        }

        public static int SyncGroups(Action<float> OnProgress, Action<bool> OnFinish, params string[] groupTags)
        {
            // Copies the params array so the downloader receives its own array.
            string[] newGroups = new string[groupTags.Length];
            for (int i = 0; i < groupTags.Length; i++)
            {
                newGroups[i] = groupTags[i];
            }

            //下载方式为并行下载, 超时时间60秒
            const int downloadingMaxNumber = 5;
            // Up to 5 files download in parallel, each failed file is retried up to int.MaxValue
            // times, and the timeout is 60 seconds.
            const int failedTryAgain = int.MaxValue;
            const int timeout = 60;
            ResourceDownloaderOperation downloader = YooAssets.GetPackage(Game.FishPackageName).CreateResourceDownloader(newGroups, downloadingMaxNumber,
                failedTryAgain, timeout);
            // With nothing to download, OnFinish runs synchronously before this method returns,
            // and no callbacks are wired.
            if (downloader.TotalDownloadCount == 0)
            {
                OnFinish?.Invoke(true);
                return 0;
            }

            downloader.OnDownloadProgressCallback = (totalDownloadCount, currentDownloadCoun, totalDownloadBytes,
                currentDownloadBytes) =>
            {
                // Progress is the ratio of downloaded bytes to total bytes. For example, 512 of
                // 2048 bytes reports 0.25.
                var downloadProgress = (float)currentDownloadBytes / totalDownloadBytes;
                OnProgress?.Invoke(downloadProgress);
            };
            downloader.OnDownloadOverCallback = (isSucceed) => { OnFinish?.Invoke(isSucceed); };

            downloader.BeginDownload();

            // The byte total is cast to int, like in CheckGroups.
            return (int)downloader.TotalDownloadBytes;
        }

        public static int SyncResources(Action<float> OnProgress, Action<bool> OnFinish, string[] groupTags,
            string[] fileLocations)
        {
            // Null arrays become empty, so a call with only tags or only locations works.
            if (groupTags == null) groupTags = new string[0];
            if (fileLocations == null) fileLocations = new string[0];

            string[] newGroups = new string[groupTags.Length];
            for (int i = 0; i < groupTags.Length; i++)
            {
                newGroups[i] = groupTags[i];
            }

            string[] newLocations = new string[fileLocations.Length];
            for (int i = 0; i < fileLocations.Length; i++)
            {
                newLocations[i] = fileLocations[i];
            }

            //下载方式为并行下载, 超时时间60秒
            const int downloadingMaxNumber = 5;
            const int failedTryAgain = int.MaxValue;
            const int timeout = 60;
            ResourcePackage package = YooAssets.GetPackage(Game.FishPackageName);
            ResourceDownloaderOperation groupDownloader =
                package.CreateResourceDownloader(newGroups, downloadingMaxNumber, failedTryAgain, timeout);
            ResourceDownloaderOperation resDownloader = package.CreateBundleDownloader(newLocations, downloadingMaxNumber,
                failedTryAgain, timeout);
            // Merging the location downloader into the group downloader lets one count, one
            // progress callback and one completion callback cover both.
            groupDownloader.Combine(resDownloader);
            if (groupDownloader.TotalDownloadCount == 0)
            {
                OnFinish?.Invoke(true);
                return 0;
            }

            groupDownloader.OnDownloadProgressCallback = (totalDownloadCount, currentDownloadCoun, totalDownloadBytes,
                currentDownloadBytes) =>
            {
                var downloadProgress = (float)currentDownloadBytes / totalDownloadBytes;
                OnProgress?.Invoke(downloadProgress);
            };
            groupDownloader.OnDownloadOverCallback = (isSucceed) => { OnFinish?.Invoke(isSucceed); };

            groupDownloader.BeginDownload();

            return (int)groupDownloader.TotalDownloadBytes;
        }

        public static long GetDownloadTotalSize(List<string> fileLocations, params string[] fileTags)
        {
            var addressable = YooAssets.GetPackage(Game.FishPackageName);
            long totalSize = 0;

            if (fileTags != null && fileTags.Length > 0)
            {
                // These downloaders are built only to read TotalDownloadBytes. The concurrency of
                // 99, 1 retry and 60-second timeout never take effect because no download starts.
                ResourceDownloaderOperation tagRes = addressable.CreateResourceDownloader(fileTags, 99, 1, 60);
                totalSize += tagRes.TotalDownloadBytes;
            }

            if (fileLocations != null && fileLocations.Count >0)
            {
                ResourceDownloaderOperation bundleRes = addressable.CreateBundleDownloader(fileLocations.ToArray(), 99, 1, 60);
                // The tag total and the location total are added together. Null or empty inputs
                // contribute 0.
                totalSize += bundleRes.TotalDownloadBytes;
            }

            return totalSize;
        }

        public static long GetNeedDownloadTotalSize(string packageName)
        {
            // A downloader with no tags covers everything the named package still needs, and only
            // its byte total is read.
            return YooAssets.GetPackage(packageName).CreateResourceDownloader(99, 1, 60).TotalDownloadBytes;
        }

        private static string GetTagString(string[] tags)
        {
            string str = string.Empty;
            foreach (var tag in tags)
            {
                // Joins the tags with '-', and RemoveLastChar then drops the trailing dash. For
                // example, ["a","b"] gives "a-b-" and then "a-b".
                str += tag + "-";
            }

            return str.RemoveLastChar();
        }
    }
}
