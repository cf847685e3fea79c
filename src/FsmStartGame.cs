/*
 * Final step of the resource update flow. On entering, it marks the update finished on FsmManager
 * and reports both packages' current versions. After a 0.1 second wait it initializes the asset
 * system and the game, then loads the login scene.
 */
using YooAsset;
using UniFramework.Machine;
using UniFramework.Singleton;
using UnityEngine;
using Fish;

public class FsmStartGame : IStateNode
{
    public string Name { get; private set;} = "FsmStartGame";

	public void OnCreate(StateMachine machine)
    {
	}
	public void OnEnter()
    {
		ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.StartGame);
        UniSingleton.StartCoroutine(StartGame());
    }
	public void OnExit()
    {
	}
	public void OnUpdate()
    {
	}

    private System.Collections.IEnumerator StartGame()
    {
        // 通知更新流程结束
        SingletonInstance<FsmManager>.Instance.UpdateProcessFinish = true;

        //报资源版本
        var basePackage = YooAssets.GetPackage(Game.BasePackageName);
        var fishPackage = YooAssets.GetPackage(Game.FishPackageName);
		string base_ver = basePackage.GetPackageVersion();
		string fish_ver = fishPackage.GetPackageVersion();
		BI.Inst.ReportBi("PLAYER_CURRENT_RES", new object[] {"proj_param01", base_ver, "proj_param02", fish_ver});

        yield return new WaitForSeconds(0.1f);

        //初始化资源系统
        Asset.InitAsset();
        Global.inst.StartGame();
        // If ILRManager.StartGame returns false, a message box with no retry button is shown on
        // main_canvas and the login scene is never loaded.
        if(!ILRManager.Instance.StartGame())
        {
            GameObject main_canvas = GameObject.Find("main_canvas");
            ResMessageBoxMgr.ShowMessageBox("正式版本请使用Release版本的程序集！", main_canvas.transform);
            yield break;
        }
        GameLauncher.LoadScene("login");
    }
}
