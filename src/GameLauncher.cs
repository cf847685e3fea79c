/*
 * Boots the framework and forwards Unity's frame callbacks into the hot-update game code. Awake
 * keeps this object across scene loads and forces host play mode. It also initializes YooAsset and
 * the UniFramework singletons, enables crash reporting and creates the FsmManager, which Start
 * then runs. Update, LateUpdate, FixedUpdate and OnDestroy pass through to ILRManager, which
 * ignores the frame calls until the game assembly has started.
 */
using Fish;
using UnityEngine;
using YooAsset;

public class GameLauncher : MonoBehaviour
{
	public static bool                 SimulationOnEditor = false;
	public static  string              DefaultHostServer  = "";
	public static  string              FallbackHostServer = "";
	public         EPlayMode           GamePlayMode;
	private        int                 RequestCount = 0;
	private        bool                _isRequestingRemoteVersion;
	private        float               _lastTimeStamp = 0;


	private void Awake()
	{
		Global.currentScene = "GameLauncher";

		DontDestroyOnLoad(this.gameObject);
		GamePlayMode = EPlayMode.HostPlayMode;
		// Always false here, because GamePlayMode was set to HostPlayMode on the line above.
		SimulationOnEditor = GamePlayMode == EPlayMode.EditorSimulateMode;

		YooAssets.Initialize();

		UniFramework.Singleton.UniSingleton.Initialize();
		GPMBridge.EnableCrashReport();
		Debug.Log("Before [LogMonitor] Start!");

		// Skipped once GameReload.Awake has set _reloading, so a reload does not initialize
		// UniEvent again after DestroyMotionFramework cleared it.
		if (!GameReload._reloading)
		{
			UniFramework.Event.UniEvent.Initalize();
		}

		UniFramework.Singleton.UniSingleton.CreateSingleton<FsmManager>(
			new FsmManager.CreateParameters()
			{
				PlayMode = YooAsset.EPlayMode.HostPlayMode
			});
	}

	/// <summary>
	/// 初始化完成
	/// </summary>
	void Start() =>UniFramework.Singleton.SingletonInstance<FsmManager>.Instance.Run();
	/// <summary>
	/// Does nothing until ILRManager.StartGame has succeeded and set IsValid.
	/// </summary>
	void Update() => ILRManager.Instance.UpdateGame();

	void LateUpdate() =>ILRManager.Instance.LateUpdateGame();

	void FixedUpdate() =>ILRManager.Instance.FixedUpdateGame();

	void OnDestroy()
	{
		// Unlike the frame forwarders this does not check IsValid; it only does nothing while the
		// hot Destroy method is unbound.
		ILRManager.Instance.DestroyGame();
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public static void LoadScene(string sceneName)
	{
		// The scene path is built under Assets/GameRes/Scenes/ in the fish package, with Single
		// mode replacing the open scenes. The returned handle is discarded, so callers cannot wait
		// on the load.
		ResourcePackage package = YooAssets.GetPackage(Game.FishPackageName);
		if (package != null)
		{
			package.LoadSceneAsync("Assets/GameRes/Scenes/" + sceneName, UnityEngine.SceneManagement.LoadSceneMode.Single, false, 100);
		}
		else
		{
			Fish.GameLogger.LogError("GameLauncher::package is null,LoadScene error!sceneName is" + sceneName);
		}
	}
}
