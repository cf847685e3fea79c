/*
 * State node that only loads the trial scene on entry; its create, update and exit hooks do
 * nothing.
 */
using YooAsset;
using UniFramework.Machine;
using UniFramework.Singleton;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FsmTrialGame : IStateNode
{
    public string Name { get; private set;} = "FsmTrialGame";

	public void OnCreate(StateMachine machine)
    {
	}
	public void OnEnter()
    {
		SceneManager.LoadScene("trial");
    }
	public void OnExit()
    {
	}
	public void OnUpdate()
    {
	}
}
