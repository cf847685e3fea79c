/*
 * Static helpers that wrap each resource update notification in a ResourceEventMessageDefine
 * message and post it through UniEvent.SendMessage. Each method creates a new message, copies its
 * arguments into the message's fields and sends it at once. No state is kept between calls.
 * Callers such as FsmResourceManifest and FsmStartGame use these instead of building the messages
 * themselves.
 */
using UniFramework.Event;

/// <summary>
/// 记录状态
/// </summary>
public static class ResourceEventDispatcher
{
    public static void SendSelectLanguageMsg()
    {
        UniEvent.SendMessage(new ResourceEventMessageDefine.SelectLanguage());
    }

    /// <summary>
    /// Sent on entry by FsmResourceManifest with ResourceManifest and by FsmStartGame with
    /// StartGame, so listeners learn which step is running.
    /// </summary>
    public static void SendStepsChangeMsg(EResourceStates currentStates)
    {
        var msg = new ResourceEventMessageDefine.StatesChange();
        msg.CurrentStates = currentStates;
        UniEvent.SendMessage(msg);
    }

    public static void SendManifestUpdateStepsMsg(int steps)
    {
        var msg = new ResourceEventMessageDefine.ManifestUpdateSteps();
        msg.Steps = steps;
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// Listeners receive whether installing is forced, where to install from and the new version
    /// string, exactly as passed in.
    /// </summary>
    public static void SendFoundNewAppMsg(bool forceInstall, string installURL, string newVersion)
    {
        var msg = new ResourceEventMessageDefine.FoundNewApp();
        msg.ForceInstall = forceInstall;
        msg.InstallURL = installURL;
        msg.NewVersion = newVersion;
        UniEvent.SendMessage(msg);
    }

    public static void SendFoundUpdateFilesMsg(int totalCount, long totalSizeBytes)
    {
        var msg = new ResourceEventMessageDefine.FoundUpdateFiles();
        msg.TotalCount = totalCount;
        msg.TotalSizeBytes = totalSizeBytes;
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// Counts and byte totals are passed through unchanged; any percentage is left for the listener
    /// to compute.
    /// </summary>
    public static void SendDownloadProgressMsg(int totalDownloadCount,
        int currentDownloadCount,
        long totalDownloadSizeBytes,
        long currentDownloadSizeBytes)
    {
        var msg = new ResourceEventMessageDefine.DownloadProgress();
        msg.TotalDownloadCount = totalDownloadCount;
        msg.CurrentDownloadCount = currentDownloadCount;
        msg.TotalDownloadSizeBytes = totalDownloadSizeBytes;
        msg.CurrentDownloadSizeBytes = currentDownloadSizeBytes;
        UniEvent.SendMessage(msg);
    }

    public static void SendClearCacheProgressMsg(int progress)
    {
        var msg = new ResourceEventMessageDefine.ClearCacheProgress();
        msg.Progress = progress;
        UniEvent.SendMessage(msg);
    }

    public static void SendResourceInitFailedMsg()
    {
        var msg = new ResourceEventMessageDefine.ResourceInitFailed();
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// FsmResourceManifest sends this for a failed version query or a failed manifest update of
    /// either package. The message carries no detail; the error text goes only to GameLogger.
    /// </summary>
    public static void SendManifestUpdateFailedMsg()
    {
        var msg = new ResourceEventMessageDefine.ManifestUpdateFailed();
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// web网络资源文件下载失败
    /// </summary>
    public static void SendWebFileDownloadFailedMsg(string fileName,string error)
    {
        var msg = new ResourceEventMessageDefine.WebFileDownloadFailed();
        msg.Name = fileName;
        UniEvent.SendMessage(msg);
    }

    public static void SendLowStorageSpaceMsg()
    {
        var msg = new ResourceEventMessageDefine.LowStorageSpace();
        UniEvent.SendMessage(msg);
    }

    public static void SendParseDiffDataFailedMsg()
    {
        var msg = new ResourceEventMessageDefine.ParseDiffDataFailed();
        UniEvent.SendMessage(msg);
    }

    public static void SendQueryDiffDataFailedMsg()
    {
        var msg = new ResourceEventMessageDefine.QueryDiffDataFailed();
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// Both sizes are carried as given; no check against free disk space happens here.
    /// </summary>
    public static void SendFoundDiffFilesMsg(long downloadSize, long needSpace)
    {
        var msg = new ResourceEventMessageDefine.FoundDiffFiles();
        msg.DownloadSize = downloadSize;
        msg.NeedSpace = needSpace;
        UniEvent.SendMessage(msg);
    }

    public static void SendDiffZipDownloadFailedMsg(string error, long errorCode)
    {
        var msg = new ResourceEventMessageDefine.DiffZipDownloadFailed();
        msg.Error = error;
        msg.ErrorCode = errorCode;
        UniEvent.SendMessage(msg);
    }

    public static void SendDiffConfigDownloadFailedMsg(string error, long errorCode)
    {
        var msg = new ResourceEventMessageDefine.DiffConfigDownloadFailed();
        msg.Error = error;
        msg.ErrorCode = errorCode;
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// The total is a long while the current amount is an ulong, matching the DiffDownloadProgress
    /// field types.
    /// </summary>
    public static void SendDiffDownloadProgressMsg(long totalDownloadBytes, ulong currentDownloadBytes)
    {
        var msg = new ResourceEventMessageDefine.DiffDownloadProgress();
        msg.TotalDownloadBytes = totalDownloadBytes;
        msg.CurrentDownloadBytes = currentDownloadBytes;
        UniEvent.SendMessage(msg);
    }

    /// <summary>
    /// The float is forwarded unchanged; this method sets no range or scale for it.
    /// </summary>
    public static void SendMergeProgressMsg(float progress)
    {
        var msg = new ResourceEventMessageDefine.MergeProgress();
        msg.Progress = progress;
        UniEvent.SendMessage(msg);
    }

    public static void SendImportProgressMsg(int totalCount, int currentCount, long totalDownloadSizeBytes, long currentDownloadSizeBytes)
    {
        var msg = new ResourceEventMessageDefine.ImportProgress();
        msg.TotalCount = totalCount;
        msg.CurrentCount = currentCount;
        UniEvent.SendMessage(msg);
    }
}
