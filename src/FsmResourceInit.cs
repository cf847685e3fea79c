/*
 * Creates and initializes the base and fish YooAsset packages in that order, using the play mode
 * held by FsmManager. It then sets up the pooling spawner for the fish package and moves to
 * FsmResourceManifest. Each package step reuses an existing package and skips initialization when
 * that package has already succeeded. On failure, a step logs the error and sends the
 * resource-init-failed message. The outer coroutine then stops with no transition, so the fish
 * package is never attempted after a base failure.
 */
using Fish;
using System.Collections;
using UnityEngine;
using UniFramework.Machine;
using UniFramework.Pooling;
using UniFramework.Singleton;
using YooAsset;

/// <summary>
/// 资源系统初始化
/// </summary>
 public class FsmResourceInit : IStateNode
{
    /// <summary>
    /// A delivery query service for host mode: QueryDeliveryFiles always answers false, and
    /// GetDeliveryFileInfo throws NotSupportedException if called.
    /// </summary>
    private class DefaultDeliveryQueryServices : IDeliveryQueryServices
    {
        public DeliveryFileInfo GetDeliveryFileInfo(string packageName, string fileName)
        {
            throw new System.NotSupportedException();
        }

        public bool QueryDeliveryFiles(string packageName, string fileName)
        {
            return false;
        }
    }

    /// <summary>
    /// These are kept as fields so CreateResourceSystem can read each status after its nested
    /// coroutine returns.
    /// </summary>
    private InitializationOperation _basePackageInitOperation;
    private InitializationOperation _fishPackageInitOperation;

    public string Name { private set; get; } = "FsmResourceInit";

    public void OnCreate(StateMachine machine)
    {
    }
    public void OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.ResourceInit);

	    UniSingleton.StartCoroutine(CreateResourceSystem());
    }
    public void OnExit()
    {
    }
    public void OnUpdate()
    {
    }

    IEnumerator CreateResourceSystem()
    {
        yield return CreateBasePackage();
        // Checking the status here stops the flow on a base-package failure before the fish
        // package or pooling is touched.
        if(_basePackageInitOperation.Status != EOperationStatus.Succeed)
            yield break;

        yield return CreateFishPackage();
        if (_fishPackageInitOperation.Status != EOperationStatus.Succeed)
            yield break;

        // 初始化资源对象缓存池系统
        UniPooling.Initalize();
        // The spawner is created under the fish package name, only after both packages are
        // initialized.
        UniPooling.CreateSpawner(Game.FishPackageName);

        // 切换到下一个流程节点
        FsmManager.Instance.Transition("FsmResourceManifest");

        yield break;
    }

    IEnumerator CreateBasePackage()
    {
        var package = YooAssets.TryGetPackage(Game.BasePackageName);
        if (package == null)
            package = YooAssets.CreatePackage(Game.BasePackageName);
        // Re-entering this state does not initialize again a package that has already succeeded.
        if (package.InitializeStatus == EOperationStatus.Succeed)
            yield break;

        // 编辑器下的模拟模式
        if (FsmManager.Instance.PlayMode == YooAsset.EPlayMode.EditorSimulateMode)
        {
            var createParameters = new EditorSimulateModeParameters();
            // Editor simulation builds a simulated manifest for the package and points
            // initialization at it.
            createParameters.SimulateManifestFilePath = EditorSimulateModeHelper.SimulateBuild(Game.BasePackageName);
            _basePackageInitOperation = package.InitializeAsync(createParameters);
        }

        // 单机运行模式
        if (FsmManager.Instance.PlayMode == EPlayMode.OfflinePlayMode)
        {
            var createParameters = new OfflinePlayModeParameters();
            createParameters.DecryptionServices = new GameDecryptionServices();
            _basePackageInitOperation = package.InitializeAsync(createParameters);
        }

        // 联机运行模式   
        if (FsmManager.Instance.PlayMode == EPlayMode.HostPlayMode)
        {
            var hostServerURL = GamePlugin.GamePluginInfo.GetFishHostServerURL();
            var fallbackHostServerURL = GamePlugin.GamePluginInfo.GetFishHostServerURL();

            // The URLs are also written to GameLauncher's static fields before the package is
            // initialized with them.
            GameLauncher.DefaultHostServer = hostServerURL;
            GameLauncher.FallbackHostServer = fallbackHostServerURL;

            var initParameters = new HostPlayModeParameters();
            initParameters.DecryptionServices = new GameDecryptionServices();
            initParameters.BuildinQueryServices = new GameQueryServices();
            // Host mode combines decryption, built-in file queries, the delivery stub above and
            // remote services built from the two server URLs.
            initParameters.DeliveryQueryServices = new DefaultDeliveryQueryServices();
            initParameters.RemoteServices = new HostRemoteServices(hostServerURL, fallbackHostServerURL);
            initParameters.ClearManifestFilesWhenOverrideInstall = true; // 15.10 添加参数 当首包升级时自动清理过期的清单文件
            _basePackageInitOperation = package.InitializeAsync(initParameters);
        }

        // Waits for whichever operation the play-mode branches assigned.
        yield return _basePackageInitOperation;

        // The failure message is sent here, so CreateResourceSystem only needs to check the status
        // and stop.
        if (_basePackageInitOperation.Status != EOperationStatus.Succeed)
        {
            GameLogger.LogError($"初始化资源系统失败：{_basePackageInitOperation.Error}");
            ResourceEventDispatcher.SendResourceInitFailedMsg();
            yield break;
        }
    }

    IEnumerator CreateFishPackage()
    {
        var package = YooAssets.TryGetPackage(Game.FishPackageName);
        if (package == null)
            package = YooAssets.CreatePackage(Game.FishPackageName);
        // This has the same structure as CreateBasePackage, but every operation is stored in
        // _fishPackageInitOperation.
        if (package.InitializeStatus == EOperationStatus.Succeed)
            yield break;

        // 编辑器下的模拟模式
        if (FsmManager.Instance.PlayMode == YooAsset.EPlayMode.EditorSimulateMode)
        {
            var createParameters = new EditorSimulateModeParameters();
            createParameters.SimulateManifestFilePath = EditorSimulateModeHelper.SimulateBuild(Game.FishPackageName);
            _fishPackageInitOperation = package.InitializeAsync(createParameters);
        }

        // 单机运行模式
        if (FsmManager.Instance.PlayMode == EPlayMode.OfflinePlayMode)
        {
            var createParameters = new OfflinePlayModeParameters();
            createParameters.DecryptionServices = new GameDecryptionServices();
            _fishPackageInitOperation = package.InitializeAsync(createParameters);
        }

        // 联机运行模式   
        if (FsmManager.Instance.PlayMode == EPlayMode.HostPlayMode)
        {
            var hostServerURL = GamePlugin.GamePluginInfo.GetFishHostServerURL();
            var fallbackHostServerURL = GamePlugin.GamePluginInfo.GetFishHostServerURL();
            
            GameLauncher.DefaultHostServer = hostServerURL;
            GameLauncher.FallbackHostServer = fallbackHostServerURL;

            var initParameters = new HostPlayModeParameters();
            initParameters.DecryptionServices = new GameDecryptionServices();
            initParameters.BuildinQueryServices = new GameQueryServices();
            initParameters.DeliveryQueryServices = new DefaultDeliveryQueryServices();
            initParameters.RemoteServices = new HostRemoteServices(hostServerURL, fallbackHostServerURL);
            initParameters.ClearManifestFilesWhenOverrideInstall = true; // 15.10 添加参数 当首包升级时自动清理过期的清单文件
            _fishPackageInitOperation = package.InitializeAsync(initParameters);
        }

        yield return _fishPackageInitOperation;

        if (_fishPackageInitOperation.Status != EOperationStatus.Succeed)
        {
            GameLogger.LogError($"初始化资源系统失败：{_fishPackageInitOperation.Error}");
            ResourceEventDispatcher.SendResourceInitFailedMsg();
            yield break;
        }

        // Only the fish package records its version on FsmManager, and only after a successful
        // initialization. The early return for an already initialized package skips this as well.
        FsmManager.Instance.RecordFishPackageVersion = _fishPackageInitOperation.RecordVersion;
    }
}
