// Stand-in for UniFramework.Machine.IStateNode: one node of a StateMachine.
namespace UniFramework.Machine
{
    public interface IStateNode
    {
        void OnCreate(StateMachine machine);
        void OnEnter();
        void OnUpdate();
        void OnExit();
    }
}
