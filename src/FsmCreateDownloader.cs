/*
 * Works out the pending patch size for both packages, stops when device storage is short, and
 * otherwise builds the two downloaders that FsmManager holds for the download state. When nothing
 * needs downloading, it jumps straight to FsmResourceDone.
 */
using Fish;
using UniFramework.Machine;
using UniFramework.Singleton;
using YooAsset;

/// <summary>
/// 创建补丁下载器
/// </summary>
public class FsmCreateDownloader : IStateNode
{
    public string Name { private set; get; } = "FsmCreateDownloader";

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.CreateDownloader);
        CreateDownloader();
    }
    void IStateNode.OnUpdate()
    {
    }
    void IStateNode.OnExit()
    {
    }

    void CreateDownloader()
    {
        bool storageDeviceSpace = StorageSpace.CheckMobileStorageSpaceEnough(Res.GetNeedDownloadTotalSize(Game.BasePackageName) + Res.GetNeedDownloadTotalSize(Game.FishPackageName));
        // On low storage it only sends a message and returns, with no downloader created and no
        // transition made.
        if (!storageDeviceSpace)
        {
            ResourceEventDispatcher.SendLowStorageSpaceMsg();
            return;
        }

        var package = YooAssets.GetPackage(Game.BasePackageName);
        // The base package downloader covers all of that package's pending files, while the fish
        // one is limited to files tagged base or login.
        FsmManager.Instance.BaseDownloader = package.CreateResourceDownloader(10, 3, 60);

        string[] fixTags = {"base","login"};
        package = YooAssets.GetPackage(Game.FishPackageName);
        FsmManager.Instance.FishDownloader = package.CreateResourceDownloader(fixTags, 10, 3, 60);

        var baseDownloadWebFilesCount = FsmManager.Instance.BaseDownloader.TotalDownloadCount;
        var fishDownloadWebFilesCount = FsmManager.Instance.FishDownloader.TotalDownloadCount;
        if (baseDownloadWebFilesCount == 0 && fishDownloadWebFilesCount == 0)
        {
            GameLogger.Info($"Not found update web files.");
            FsmManager.Instance.Transition("FsmResourceDone");
        }
        else
        {
            // When files are pending, this state only announces the file count and combined bytes
            // and then waits. It does not start the download itself.
            int downloadCount = baseDownloadWebFilesCount + fishDownloadWebFilesCount;
            long downloadBytes = FsmManager.Instance.BaseDownloader.TotalDownloadBytes + FsmManager.Instance.FishDownloader.TotalDownloadBytes;

            GameLogger.Info($"Found update web files : {downloadCount} = {downloadBytes}");
            ResourceEventDispatcher.SendFoundUpdateFilesMsg(downloadCount, downloadBytes);
        }
    }
}
