/*
 * Singleton that owns the state machine driving the resource update flow and carries data its
 * nodes can share. OnCreate takes a CreateParameters, stores its play mode and registers the node
 * types. OnUpdate ticks the machine, Run starts it once at FsmPrepare, and Transition or
 * HandleOperation switch nodes by name. The public fields hold app-version flags, manifest and
 * downloader operations, and the intermediate file data in MergeData.
 */
using UniFramework.Machine;
using UniFramework.Singleton;
using YooAsset;

public class FsmManager : SingletonInstance<FsmManager>, ISingleton
{
    private StateMachine _fsm;
    private bool _isRun = false;

    /// <summary>
    /// Set only from the creation parameters in OnCreate.
    /// </summary>
    public EPlayMode PlayMode { private set; get; }
    public string AppURL = string.Empty;
    public bool FoundNewApp = false;
    public bool ForceInstall = false;
    public bool OpenClearUnused = true;
    public bool EnableGameObjectPool = true;
    
    // 记录 FishPackage.zip的原 版本号
    public string RecordFishPackageVersion = string.Empty;

    // 下载器
    public UpdatePackageManifestOperation BaseManifestOp;
    public UpdatePackageManifestOperation FishManifestOp;
    public ResourceDownloaderOperation BaseDownloader;
    public ResourceDownloaderOperation FishDownloader;

    // 更新进度是否完成
    public bool UpdateProcessFinish;
    
    // set merge中间文件信息
    public readonly MergeDataWrapper MergeData = new MergeDataWrapper();
    /// <summary>
    /// Plain data holder; sizes are byte counts starting at 0, and every string starts empty until
    /// filled in.
    /// </summary>
    public class MergeDataWrapper
    {
        /// <summary>
        /// 存储空间字节数
        /// </summary>
        public long StorageSpace = 0;
        
        /// <summary>
        /// FishPackage.zip文件大小字节数
        /// </summary>
        public long ZipFileSize = 0;
        /// <summary>
        /// ConfigPackab.u3d文件大小字节数
        /// </summary>
        public long ConfigFileSize = 0;
        /// <summary>
        /// 渔场包版本号
        /// </summary>
        public string FishPackageVersion = string.Empty;
        /// <summary>
        ///  FishPackage.zip文件保存全路径
        /// </summary>
        public string ZipFileSavePath = string.Empty;

        /// <summary>
        ///  FishPackage.zip下载路径
        /// </summary>
        public string ZipFileURL = string.Empty;
        
        /// <summary>
        /// FishPackage.zip文件md5值
        /// </summary>
        public string ZipFileMD5 = string.Empty;

        /// <summary>
        ///  ConfigPackage.u3d文件保存路径
        /// </summary>
        public string ConfigFileSavePath = string.Empty;
        
        /// <summary>
        /// ConfigPackage.u3d下载路径
        /// </summary>
        public string ConfigFileURL = string.Empty;
        
        /// <summary>
        /// ConfigPackage.u3d文件md5
        /// </summary>
        public string ConfigFileMD5 = string.Empty;

        /// <summary>
        /// wolf子渔场合并资源输出目录
        /// </summary>
        public string MergeOutputDirectory = string.Empty;
        
        /// <summary>
        /// wolf子渔场包合并资源过程临时目录
        /// </summary>
        public string MergeTempDirectory = string.Empty;
    }
    
    public class CreateParameters
    {
        /// <summary>
        /// 资源运行模式
        /// </summary>
        public EPlayMode PlayMode;
    }

    /// <summary>
    /// 创建补丁包
    /// </summary>
    void ISingleton.OnCreate(object createParam)
    {
        // With a null or non-CreateParameters argument the cast gives null and the next line
        // throws, so creation requires this type.
        var parameters = createParam as CreateParameters;

        PlayMode = parameters.PlayMode;

        _fsm = new StateMachine(this);
        // Run and Transition name nodes by type name, so each target used there must be one of the
        // types added here.
        _fsm.AddNode<FsmPrepare>();
        _fsm.AddNode<FsmApplicationInit>();
        _fsm.AddNode<FsmResourceInit>();
        _fsm.AddNode<FsmResourceManifest>();
        _fsm.AddNode<FsmCheckAppVersion>();
        _fsm.AddNode<FsmCreateDownloader>();
        _fsm.AddNode<FsmDownloadWebFiles>();
        _fsm.AddNode<FsmResourceDone>();
        _fsm.AddNode<FsmClearUnusedFiles>();
        _fsm.AddNode<FsmStartGame>();
        _fsm.AddNode<FsmTrialGame>();
    }

    /// <summary>
    /// 更新状态机
    /// </summary>
    void ISingleton.OnUpdate()
    {
        _fsm.Update();
    }

    /// <summary>
    /// 销毁补丁包
    /// </summary>
    void ISingleton.OnDestroy()
    {
        DestroyInstance();
    }

    /// <summary>
    /// 开启补丁流程
    /// </summary>
    public void Run()
    {
        // The _isRun flag makes Run start the machine only once; later calls are ignored, and
        // state changes after that go through Transition.
        if (_isRun == false)
        {
            _isRun = true;
            _fsm.Run("FsmPrepare");
        }
    }

    /// <summary>
    /// 切换状态节点
    /// </summary>
    /// <param name="nodeName"></param>
    public void Transition(string nodeName)
    {
        // The name is passed through unchanged; using nameof on the node types keeps callers in
        // step with the registered names.
        _fsm.ChangeState(nodeName);
    }

    /// <summary>
    /// 处理补丁阶段发生的异常情况
    /// </summary>
    public void HandleOperation(EResourceOperation operation)
    {
        // Maps a recovery request to the node that retries it. Resource init and manifest update
        // go back to their own nodes, and BeginDownloadWebFiles goes straight to
        // FsmDownloadWebFiles. TryDownloadWebFiles instead goes to FsmCreateDownloader rather than
        // to FsmDownloadWebFiles.
        if (operation == EResourceOperation.TryInitResource)
        {
            Transition(nameof(FsmResourceInit));
        }
        else if (operation == EResourceOperation.BeginDownloadWebFiles)
        {
            Transition(nameof(FsmDownloadWebFiles));
        }
        else if(operation == EResourceOperation.TryInitResource)
        {
            Transition(nameof(FsmResourceInit));
        }
        else if(operation == EResourceOperation.TryUpdateManifest)
        {
            Transition(nameof(FsmResourceManifest));
        }
        else if(operation == EResourceOperation.TryDownloadWebFiles)
        {
            Transition(nameof(FsmCreateDownloader));
        }
        else
        {
            // Any other operation value throws.
            throw new System.NotImplementedException($"{operation}");
        }
    }
}
