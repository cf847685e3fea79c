// Stand-in for UnityEngine.StateMachineBehaviour: a script on an animator state; its callbacks run when an
// Animator enters and leaves that state (this Animator stand-in has no state machine asset to attach it to).
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
