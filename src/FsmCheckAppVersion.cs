/*
 * Chooses between an app-store update prompt and a patch download, using the flags that
 * FsmApplicationInit stored on FsmManager.
 */
using Fish;
using UniFramework.Machine;

/// <summary>
/// 检测App包版本
/// </summary>
public class FsmCheckAppVersion : IStateNode
{
    public string Name { private set; get; } = "FsmCheckAppVersion";

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.CheckAppVersion);

        CheckAppVersion();
    }
    void IStateNode.OnUpdate()
    {
    }
    void IStateNode.OnExit()
    {
    }

    void CheckAppVersion()
    {
        // 如果没有发现新的App包则直接创建下载器
        if(!FsmManager.Instance.FoundNewApp)
        {
            FsmManager.Instance.Transition("FsmCreateDownloader");
            return;
        }

        // When a new app is found, this state only sends the prompt message and makes no
        // transition itself, so the machine stays here until something else moves it on.
        bool isForceInstall = FsmManager.Instance.ForceInstall;
        string appURL = FsmManager.Instance.AppURL;

        // 提示用户版本更新
        ResourceEventDispatcher.SendFoundNewAppMsg(isForceInstall, appURL, string.Empty);
    }
}
