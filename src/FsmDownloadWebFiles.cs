/*
 * Downloads the pending patch files, base package first and fish package second, using the
 * downloaders that FsmCreateDownloader left on FsmManager. Analytics events mark the start and end
 * of the run with the total size in kilobytes, both package versions and the elapsed seconds. If a
 * downloader finishes with any status other than Succeed, the coroutine stops with no transition.
 * Its errors reach ResourceEventDispatcher through the callbacks that are set just before
 * BeginDownload.
 */
using Fish;
using System.Collections;
using UnityEngine;
using UniFramework.Machine;
using UniFramework.Singleton;
using YooAsset;

/// <summary>
/// 下载Web端资源文件
/// </summary>
public class FsmDownloadWebFiles : IStateNode
{
    public string Name { private set; get; } = "FsmDownloadWebFiles";

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.DownloadWebFiles);

        UniSingleton.StartCoroutine(Download());
    }
    void IStateNode.OnUpdate()
    {
    }
    void IStateNode.OnExit()
    {
    }

    IEnumerator Download()
    {
        // 灵动参数：资源下载总大小
        var totalSize = FsmManager.Instance.BaseDownloader.TotalDownloadBytes;
        totalSize += FsmManager.Instance.FishDownloader.TotalDownloadBytes;
        // Integer division to kilobytes, so 3,000,000 bytes gives 2929.
        totalSize /= 1024;

        // 灵动参数：资源下载开始时间
        var beginTime = Time.realtimeSinceStartupAsDouble;

        // 灵动参数：基础包版本号和主包版本号
        var basePackage = YooAssets.GetPackage(Game.BasePackageName);
        var fishPackage = YooAssets.GetPackage(Game.FishPackageName);
        var baseVersion = basePackage.GetPackageVersion();
        var fishVersion = fishPackage.GetPackageVersion();

        // 灵动埋点 -- 开始下载资源
        BI.Inst.ReportBi("boot_download_begin",
            "proj_param01", totalSize,
            "proj_param02", baseVersion,
            "proj_param03", fishVersion);

        // 下载基础包
        if (FsmManager.Instance.BaseDownloader.TotalDownloadCount > 0)
        {
            yield return DownloadBasePackage();

            // The fish download starts only after the base one has finished successfully.
            if (FsmManager.Instance.BaseDownloader.Status != EOperationStatus.Succeed)
                yield break;
        }

        // 下载主包
        if(FsmManager.Instance.FishDownloader.TotalDownloadCount > 0)
        {
            yield return DownloadFishPackage();

            if (FsmManager.Instance.FishDownloader.Status != EOperationStatus.Succeed)
                yield break;
        }

        // 灵动参数：资源下载结束时间 = 结束时间－开始时间
        var endTime = Time.realtimeSinceStartupAsDouble;
        // Whole seconds, truncated, so 12.8 seconds of downloading is reported as 12.
        var usedTime = (int)(endTime - beginTime);

        // 灵动埋点：资源下载完毕
        BI.Inst.ReportBi("boot_download_end",
            "proj_param01", totalSize,
            "proj_param02", baseVersion,
            "proj_param03", fishVersion,
            "proj_param04", usedTime);

        FsmManager.Instance.Transition("FsmResourceDone");
    }

    IEnumerator DownloadBasePackage()
    {
        // Both downloaders feed the same progress and error messages, so listeners see the base
        // package's progress followed by the fish package's.
        FsmManager.Instance.BaseDownloader.OnDownloadErrorCallback = ResourceEventDispatcher.SendWebFileDownloadFailedMsg;
        FsmManager.Instance.BaseDownloader.OnDownloadProgressCallback = ResourceEventDispatcher.SendDownloadProgressMsg;
        FsmManager.Instance.BaseDownloader.BeginDownload();
        // Yielding the downloader itself makes the coroutine wait until the download operation
        // completes.
        yield return FsmManager.Instance.BaseDownloader;
    }

    IEnumerator DownloadFishPackage()
    {
        FsmManager.Instance.FishDownloader.OnDownloadErrorCallback = ResourceEventDispatcher.SendWebFileDownloadFailedMsg;
        FsmManager.Instance.FishDownloader.OnDownloadProgressCallback = ResourceEventDispatcher.SendDownloadProgressMsg;
        FsmManager.Instance.FishDownloader.BeginDownload();
        yield return FsmManager.Instance.FishDownloader;
    }
}
