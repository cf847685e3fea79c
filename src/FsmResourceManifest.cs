/*
 * Brings the base and fish resource packages' manifests up to date in that order, then hands
 * control to FsmCheckAppVersion. Entering the state announces the ResourceManifest step and starts
 * a coroutine that runs one package update after the other. Each update uses a preset version from
 * Global if one is set, otherwise it asks the server for the latest version with a 30 second
 * timeout. It then stores the manifest operation on the shared FsmManager. Any failure logs a
 * warning and sends ManifestUpdateFailed. The coroutine then stops without a transition, so the
 * machine stays in this state.
 */
using UnityEngine;
using YooAsset;
using UniFramework.Machine;
using UniFramework.Singleton;
using Fish;

/// <summary>
/// 资源清单
/// </summary>
public class FsmResourceManifest : IStateNode
{
    public string Name { get; private set; } = "FsmResourceManifest";

    /// <summary>
    /// Each flag is set only by its own update coroutine, which first resets it to false so an
    /// earlier success is never reused.
    /// </summary>
    private bool _basePackageSucceed;
    private bool _fishPackageSucceed;

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.ResourceManifest);
        UniSingleton.StartCoroutine(UpdatePackageManifest());
    }
    void IStateNode.OnUpdate()
    {
    }
    void IStateNode.OnExit()
    {
    }


    private System.Collections.IEnumerator UpdatePackageManifest()
    {

        // Start report for this step; each package update later sends its own succeed or failed
        // report under the same event.
        BI.Inst.ReportBi(124002, new object[]{"proj_param01", "begining"});
        // 更新基础包清单
        yield return UpdateBasePackageManifest();

        // A failed base package stops the flow here; the fish package is never tried and no
        // transition happens.
        if (_basePackageSucceed == false)
            yield break;

        // 更新捕鱼包清单
        yield return UpdateFishPackageManifest();

        if (_fishPackageSucceed == false)
            yield break;

        // 切换下一个流程节点
        var fsm = SingletonInstance<FsmManager>.Instance;
        fsm.Transition(nameof(FsmCheckAppVersion));
    }

    private System.Collections.IEnumerator UpdateBasePackageManifest()
    {

        _basePackageSucceed = false;

        var package = YooAssets.GetPackage(Game.BasePackageName);

        string packageVersion = string.Empty;
        // An empty or null preset version means the current version must first be fetched from the
        // server.
        if(string.IsNullOrEmpty(Global.baseResourceVer))
        {
            var operation = package.UpdatePackageVersionAsync(true, 30);
            yield return operation;
            if (operation.Status != EOperationStatus.Succeed)
            {
                GameLogger.LogWarning(operation.Error);
                // A failed version query returns before any manifest request and sends no BI
                // report, unlike a failed manifest update below.
                ResourceEventDispatcher.SendManifestUpdateFailedMsg();
                yield break;
            }

            packageVersion = operation.PackageVersion;
        }
        else 
        {
            packageVersion = Global.baseResourceVer;
        }

        // 更新补丁清单
        int timeout = 30;
        var fsm = SingletonInstance<FsmManager>.Instance;
        // The operation is kept on the FsmManager singleton rather than in a local, so it outlives
        // this coroutine and can be reached from there.
        fsm.BaseManifestOp = package.UpdatePackageManifestAsync(packageVersion, false, timeout);
        yield return fsm.BaseManifestOp;

        // 检测补丁清单更新结果
        if (fsm.BaseManifestOp.Status == EOperationStatus.Succeed)
        {

            BI.Inst.ReportBi(124002, new object[]{"proj_param01", "succeed"});
            _basePackageSucceed = true;

        }
        else
        {
            BI.Inst.ReportBi(124002, new object[]{"proj_param01", "failed"});
            GameLogger.LogWarning(fsm.BaseManifestOp.Error);
            ResourceEventDispatcher.SendManifestUpdateFailedMsg();
        }
    }

    /// <summary>
    /// Follows the same steps as UpdateBasePackageManifest for the fish package, using
    /// Global.fishResourceVer and FsmManager.FishManifestOp.
    /// </summary>
    private System.Collections.IEnumerator UpdateFishPackageManifest()
    {
        _fishPackageSucceed = false;

        var package = YooAssets.GetPackage(Game.FishPackageName);

        string packageVersion = string.Empty;
        if(string.IsNullOrEmpty(Global.fishResourceVer))
        {
            var operation = package.UpdatePackageVersionAsync(true, 30);
            yield return operation;
            if (operation.Status != EOperationStatus.Succeed)
            {
                GameLogger.LogWarning(operation.Error);
                ResourceEventDispatcher.SendManifestUpdateFailedMsg();
                yield break;
            }
            packageVersion = operation.PackageVersion;
        } 
        else 
        {
            packageVersion = Global.fishResourceVer;
        }
        // 更新清单
        int timeout = 30;
        var fsm = SingletonInstance<FsmManager>.Instance;
        fsm.FishManifestOp = package.UpdatePackageManifestAsync(packageVersion, false, timeout);
        yield return fsm.FishManifestOp;

        // 检测清单更新结果
        if (fsm.FishManifestOp.Status == EOperationStatus.Succeed)
        {
            BI.Inst.ReportBi(124002, new object[]{"proj_param01", "succeed"});
            _fishPackageSucceed = true;

        }
        else
        {
            BI.Inst.ReportBi(124002, new object[]{"proj_param01", "failed"});
            GameLogger.LogWarning(fsm.FishManifestOp.Error);
            ResourceEventDispatcher.SendManifestUpdateFailedMsg();
        }
    }
}
