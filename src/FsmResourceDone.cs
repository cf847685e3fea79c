/*
 * A pass-through state: entering it immediately moves the machine to FsmClearUnusedFiles.
 */
using UniFramework.Machine;

/// <summary>
/// 验证完成
/// </summary>
class FsmResourceDone : IStateNode
{
    public string Name { private set; get; } = "FsmResourceDone";

    void IStateNode.OnCreate(StateMachine machine)
    {
    }
    void IStateNode.OnEnter()
    {
        FsmManager.Instance.Transition("FsmClearUnusedFiles");
    }
    void IStateNode.OnUpdate()
    {
    }
    void IStateNode.OnExit()
    {
    }
}
