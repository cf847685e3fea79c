using UniFramework.Event;

/// <summary>
/// These are plain message types for UniEvent. Fields are public and are set after construction, so
/// unset fields keep their defaults. Types with no fields signal by their type alone.
/// </summary>
public class ResourceEventMessageDefine
{
    /// <summary>
    /// 资源状态变更事件
    /// </summary>
    public class StatesChange : IEventMessage
    {
        /// <summary>
        /// Holds the state that is being entered.
        /// </summary>
        public EResourceStates CurrentStates;
    }

    /// <summary>
    /// 清单更新步骤
    /// </summary>
    public class ManifestUpdateSteps : IEventMessage
    {
        public int Steps;
    }

    /// <summary>
    /// 补丁发现新App
    /// </summary>
    public class FoundNewApp : IEventMessage
    {
        public bool ForceInstall;
        public string InstallURL;
        public string NewVersion;
    }

    /// <summary>
    /// 补丁文件总数
    /// </summary>
    public class FoundUpdateFiles : IEventMessage
    {
        public int TotalCount;
        public long TotalSizeBytes;
    }

    /// <summary>
    /// 补丁下载进度
    /// </summary>
    public class DownloadProgress : IEventMessage
    {
        public int TotalDownloadCount;
        public int CurrentDownloadCount;
        public long TotalDownloadSizeBytes;
        public long CurrentDownloadSizeBytes;
    }

    /// <summary>
    /// 清理缓存进度
    /// </summary>
    public class ClearCacheProgress : IEventMessage
    {
        public int Progress;
    }

    /// <summary>
    /// 初始化失败
    /// </summary>
    public class ResourceInitFailed : IEventMessage
    {
    }

    /// <summary>
    /// 更新静态版本文件和资源清单失败
    /// </summary>
    public class ManifestUpdateFailed : IEventMessage
    {
    }

    /// <summary>
    /// 网络资源文件下载失败
    /// </summary>
    public class WebFileDownloadFailed : IEventMessage
    {
        /// <summary>
        /// Holds the file name only.
        /// </summary>
        public string Name;
    }

    /// <summary>
    /// 设备磁盘空间不足
    /// </summary>
    public class LowStorageSpace : IEventMessage
    {
    }

    /// <summary>
    /// 选择语言
    /// </summary>
    public class SelectLanguage : IEventMessage
    {
    }

    /// <summary>
    /// 发送增量更新文件列表
    /// </summary>
    public class FoundDiffFiles : IEventMessage
    {
        public long DownloadSize;
        public long NeedSpace;
    }

    /// <summary>
    /// 增量更新获取Diff数据失败
    /// </summary>
    public class ParseDiffDataFailed : IEventMessage
    {
    }

    /// <summary>
    /// 增量更新获取Diff数据文件失败
    /// </summary>
    public class QueryDiffDataFailed : IEventMessage
    {
    }

    /// <summary>
    /// 下载Config配置文件失败
    /// </summary>
    public class DiffConfigDownloadFailed : IEventMessage
    {
        public string Error;
        public long ErrorCode;
    }

    /// <summary>
    /// 下载ZIP文件失败
    /// </summary>
    public class DiffZipDownloadFailed : IEventMessage
    {
        public string Error;
        public long ErrorCode;
    }

    /// <summary>
    /// 增量下载进度
    /// </summary>
    public class DiffDownloadProgress : IEventMessage
    {
        public long TotalDownloadBytes;
        /// <summary>
        /// Unsigned, unlike TotalDownloadBytes, so comparing the two needs a cast.
        /// </summary>
        public ulong CurrentDownloadBytes;
    }

    /// <summary>
    /// 合并进度
    /// </summary>
    public class MergeProgress : IEventMessage
    {
        /// <summary>
        /// Float, unlike the int Progress in ClearCacheProgress.
        /// </summary>
        public float Progress;
    }

    /// <summary>
    /// 导入进度事件
    /// </summary>
    public class ImportProgress : IEventMessage
    {
        /// <summary>
        /// Carries counts only, with no byte sizes.
        /// </summary>
        public int TotalCount;
        public int CurrentCount;
    }
}
