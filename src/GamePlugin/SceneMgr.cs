/*
 * Switches the app between Unity scenes for the fish and DDZ games, and tears the fish game back
 * down to the "manage" scene. Entry methods start the LoadSceneAsync coroutine, which frees unused
 * assets, loads one scene and then runs a callback. Exit methods start coroutines that load
 * "manage", unload leftover scenes, destroy named persistent objects and hand resource cleanup to
 * FishInject or DDZInject. The component survives scene changes, so the coroutines it starts keep
 * running through the loads they trigger.
 */
using System;
using System.Collections;
using DG.Tweening;
using MotionFramework.Resource;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GamePlugin
{
    public class SceneMgr : PluginMonoSingleton<SceneMgr>
    {
        public bool isLoading;
        /// <summary>
        /// Holds the running load only from the start of LoadSceneAsync's scene load until one
        /// frame after it finishes; it is null at all other times.
        /// </summary>
        public AsyncOperation opLoadScene;

        private void Awake()
        {
            // LoadSceneAsync with only a scene name replaces every loaded scene, so without this
            // the manager, and the coroutine driving the load, would be destroyed by its own load.
            DontDestroyOnLoad(gameObject);
        }

        public void EnterLocalGame(string gameid)
        {
            // "fish" and "fish_debug" both enter the same launcher scene; any other id does
            // nothing.
            switch (gameid)
            {
                case "fish":
                    EnterBuyu();
                    break;
                case "fish_debug":
                    EnterBuyu();
                    break;
                default:
                    return;
            }
        }

        public IEnumerator LoadSceneAsync(string scenename, Action callback)
        {
            Debug.Log("LoadSceneAsync:UnloadUnusedAssets");
            // Frees assets the outgoing scene no longer references before the new load starts.
            yield return Resources.UnloadUnusedAssets();
            Debug.Log("LoadSceneAsync:LoadSceneAsync " + scenename);
            opLoadScene = SceneManager.LoadSceneAsync(scenename);
            yield return opLoadScene;
            Debug.Log("LoadSceneAsync:LoadSceneAsync Finish");
            // The extra frame runs the callback one frame after the load completes, and
            // opLoadScene is cleared only at that point.
            yield return null;
            opLoadScene = null;
            callback?.Invoke();
        }

        public void EnterDDZ()
        {
            Debug.Log("SceneMgr:加载DDZ Main场景");
            // Returns when "main" is already loaded, so repeated calls do not restart the load;
            // the log line above still prints.
            if (SceneManager.GetSceneByName("main").isLoaded) return;
            StartCoroutine(LoadSceneAsync("main", () => { Debug.Log("SceneMgr:已进入DDZMain场景"); }));

            // Runs in the same frame the coroutine starts, before the scene has finished loading.
            Manage.Instance.SetActive(false, 1);
        }

        public void EnterBuyu()
        {
            if (SceneManager.GetSceneByName("launcher").isLoaded) return;
            // Once "launcher" is loaded, the callback starts listening for update messages and
            // then shows the logo, in that order.
            StartCoroutine(LoadSceneAsync("launcher", () =>
            {
                Debug.Log("SceneMgr:已进入捕鱼Launcher场景");
                FishInject.ListenUpdateMessage();
                FishInject.ShowFishLogo();
            }));
            Manage.Instance.SetActive(false, 1);
        }

        public void ExitBuyu()
        {
            ClearBuyu();
            // ClearBuyu only starts the teardown coroutine, so ShowCocos runs while that teardown
            // is still in progress.
            NativeInterface.Instance.ShowCocos();
        }

        public void ClearBuyu()
        {
            StartCoroutine(StartExitFish());
            // StartCoroutine runs StartExitFish up to its first yield at once, so the audio object
            // is already gone when Reset runs, but the scene changes come later.
            UpdateHelper.Instance.Reset();
        }

        private IEnumerator StartExitFish()
        {
            var audio = GameObject.Find("New Game Object");
            // Only an object with this name that also carries FmodSound3D is destroyed; one
            // without the component is left alone.
            if (audio != null && audio.GetComponent<FmodSound.FmodSound3D>() != null)
            {
                Destroy(audio);
            }

            yield return null;
            // Loading "manage" by name replaces the loaded scenes; the checks below unload lobby,
            // login or launcher only if they are still reported loaded.
            yield return SceneManager.LoadSceneAsync("manage");

            if (SceneManager.GetSceneByName("lobby").isLoaded)
                yield return SceneManager.UnloadSceneAsync("lobby");
            if (SceneManager.GetSceneByName("login").isLoaded)
                yield return SceneManager.UnloadSceneAsync("login");
            if (SceneManager.GetSceneByName("launcher").isLoaded)
                yield return SceneManager.UnloadSceneAsync("launcher");
            Application.targetFrameRate = 60;
            var needClear = new[] { "NetMonitor", "ChannelUtil", "HandlerPlayerProperty", "[PoolManager]" };
            foreach (var item in needClear)
            {
                var go = GameObject.Find(item);
                if (go != null)
                {
                    // DestroyImmediate removes these objects now instead of at frame end, so they
                    // are gone before the fish resources are cleared.
                    DestroyImmediate(go);
                }
            }

            yield return ClearFishResNew();

            // Passing true completes every tween before killing it.
            DOTween.KillAll(true);
            // Unloading and collecting come last, after every object holding fish assets has been
            // destroyed, so those assets are no longer referenced.
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            Shader.globalMaximumLOD = 300;
            yield return null;
        }

        private IEnumerator ClearFishResNew()
        {
            yield return FishInject.ClearFishRes();
        }

        /// <summary>
        /// Runs the same scene teardown as StartExitFish, but clears resources through
        /// ClearFishRes, which destroys a longer object list with deferred Destroy. It neither
        /// removes the audio object nor kills tweens or forces a collection.
        /// </summary>
        private IEnumerator StartExitBuyu()
        {
            yield return null;
            yield return SceneManager.LoadSceneAsync("manage");

            if (SceneManager.GetSceneByName("lobby").isLoaded)
                yield return SceneManager.UnloadSceneAsync("lobby");
            if (SceneManager.GetSceneByName("login").isLoaded)
                yield return SceneManager.UnloadSceneAsync("login");
            if (SceneManager.GetSceneByName("launcher").isLoaded)
                yield return SceneManager.UnloadSceneAsync("launcher");
            Shader.globalMaximumLOD = 300;
            Application.targetFrameRate = 60;
            yield return ClearFishRes();

            yield return Resources.UnloadUnusedAssets();
            yield return null;
        }

        private IEnumerator ClearFishRes()
        {
            yield return FishInject.ClearFishRes();
            Debug.Log("Fish Res Clear Done.");
            yield return null;
            var needClear = new[]
            {
                "Framework4Unity", "Utils", "Audio", "BackKey", "FmodSound.FmodSound3D_poolParent",
                "GameLauncher", "[PoolManager]"
            };
            yield return null;
            foreach (var item in needClear)
            {
                var go = GameObject.Find(item);
                if (go != null)
                {
                    // Destroy takes effect at the end of the frame, so the trailing yield lets the
                    // removals finish before the caller unloads assets.
                    Destroy(go);
                }
            }

            yield return null;
        }

        public void ExitDDZ()
        {
            StartCoroutine(ClearDDZ());
        }

        public IEnumerator ClearDDZ()
        {
            // Waits one frame before DDZInject clears its resources.
            yield return null;
            yield return DDZInject.ClearRes();
        }
    }
}
