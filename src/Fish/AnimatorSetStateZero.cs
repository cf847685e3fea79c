/*
 * Sets the animator's integer parameter "state" back to 0 each time the animator leaves the state
 * this behaviour is attached to.
 */
using UnityEngine;

namespace Fish
{
public class AnimatorSetStateZero : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetInteger ("state", 0);
	}
}
}
