/*
 * Clears unused cached files for the fish package and then the base package, reports percent
 * progress while doing so, and then moves to FsmStartGame. The coroutine started in OnEnter
 * assigns each clear operation to _op in turn, and OnUpdate polls whichever one is current.
 */
using Fish;
using System.Collections;
using UniFramework.Machine;
using UniFramework.Singleton;
using YooAsset;

/// <summary>
/// 清理未使用的缓存文件
/// </summary>
class FsmClearUnusedFiles : IStateNode
{
    public string Name { private set; get; } = "FsmClearUnusedFiles";
    /// <summary>
    /// Starts at -1 so the first reading, even 0, is always sent.
    /// </summary>
    private int _lastProgress = -1;

    private ClearUnusedCacheFilesOperation _op = null;

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.ClearUnusedFiles);

        UniSingleton.StartCoroutine(ClearUnusedFiles());
    }
    void IStateNode.OnUpdate()
    {
        if (_op != null)
        {
            // Progress is truncated to a whole percent, so 0.426 gives 42. A message goes out only
            // when that number changes, and the count starts again from 0 once _op switches to the
            // second package.
            int progress = (int)(_op.Progress * 100);
            if (progress != _lastProgress)
            {
                _lastProgress = progress;
                ResourceEventDispatcher.SendClearCacheProgressMsg(progress);
            }
        }
    }
    void IStateNode.OnExit()
    {
    }

    private IEnumerator ClearUnusedFiles()
    {
        if (FsmManager.Instance.OpenClearUnused)
        {
            // 注意：设置系统运行时间切片时间
            YooAssets.SetOperationSystemMaxTimeSlice(100L);

            // 清理文件
            var package = YooAssets.GetPackage(Game.FishPackageName);
            _op = package.ClearUnusedCacheFilesAsync();
            yield return _op;

            package = YooAssets.GetPackage(Game.BasePackageName);
            _op = package.ClearUnusedCacheFilesAsync();
            yield return _op;

            // 注意：重置系统运行时间切片时间
            YooAssets.SetOperationSystemMaxTimeSlice(long.MaxValue);
        }

        // 结束
        FsmManager.Instance.Transition("FsmStartGame");
    }
}
