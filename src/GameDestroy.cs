/*
 * Tears down runtime state so the game can be rebuilt from scratch. DestroyAll closes networking,
 * clears the event, action and asset managers and post-processing state, then destroys a fixed
 * list of root GameObjects by name. DestroyMotionFramework then clears the UniFramework event,
 * pooling and singleton systems and destroys both YooAsset packages. GameReload calls the two on
 * separate frames, in that order.
 */
using Fish;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using YooAsset;

public static class GameDestroy
{
	public static void DestroyAll()
	{
		GameLogger.LogWarning("GameDestroy::DestroyAll,start.......");
		NetCenter.Close();
		NetCenter.ClearAllEvent();

		EventCenter.inst.ClearAll();
		GActionManager.ClearAll();
		Asset.ClearAll();
		PostProcessManager.OnGameReload();

		string[] objNames =
		{
			"ChannelUtil", "GameLauncher", "Global", "NetMonitor", "BackKey", "Utils", "ManualUpdateManager",
			"FmodSound.FmodSound3D_poolParent",
			"UIManager"
		};
		foreach (string objName in objNames)
		{
			// GameObject.Find matches only active objects with exactly this name, so a missing or
			// inactive one is skipped by the null check.
			GameObject obj = GameObject.Find(objName);
			if (obj != null)
			{
				// Object.Destroy takes effect at the end of the current frame, not immediately.
				Object.Destroy(obj);
			}
		}

		// Raised after the objects above are queued for destruction and after
		// EventCenter.inst.ClearAll.
		EventCenter.Trigger("AUDIO_RESET");

		GameLogger.LogWarning("GameDestroy::DestroyAll,end.......");
	}
	
	public static void DestroyMotionFramework()
	{
		GameLogger.LogWarning("GameDestroy::DestroyMotionFramework,start.......");
		{
			UniFramework.Event.UniEvent.ClearAll();
			UniFramework.Pooling.UniPooling.Destroy();
			UniFramework.Singleton.UniSingleton.Destroy();
			var packageNames = new[]
			{
				Game.FishPackageName,
				Game.BasePackageName
			};
			YooAssets.DestroyByPackageName(packageNames);
		}
		GameLogger.LogWarning("GameDestroy::DestroyMotionFramework,end.......");
	}
}
