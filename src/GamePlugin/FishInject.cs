/*
 * Resets a running game's singletons, caches and scene objects so it can be started again, and
 * adds a few UI adjustments. ClearFishRes is the entry coroutine and runs the clears in a fixed
 * order. It first clears actions, audio, events, config, back key, utils, post-processing, update
 * manager, UI manager, globals and launcher. After one frame it runs GameDestroy and then
 * YooAssets.Destroy. After a second frame it clears the framework, assets, object pool and
 * resource tables. Most clears read private fields through ReflectionHelper, empty the collections
 * they hold, destroy the component and its GameObject, and null the static field. NotchFix,
 * FixNotch and SetNotch shift left-edge UI by Manage.Instance.notchHeight once a scene's nodes
 * exist.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
namespace GamePlugin
{
    public static class FishInject
    {
        /// <summary>
        /// Every call in this class passes only the object, so destruction is deferred to the end
        /// of the current frame rather than immediate.
        /// </summary>
        static void Destroy(Object obj, bool immediate = false)
        {
            if (immediate)
            {
                GameObject.DestroyImmediate(obj);
            }
            else
            {
                GameObject.Destroy(obj);
            }
        }
        /// <summary>
        /// This is an iterator, so it must be driven by StartCoroutine; nothing after the first
        /// yield runs until the next frame.
        /// </summary>
        public static IEnumerator ClearFishRes()
        {
            Fish.GActionManager.inst.Clear();
            ClearAudio();
            Fish.EventCenter.inst.ClearAll();
            ClearConfig();
            ClearBackKey();
            ClearUtil();
            UnityEngine.Rendering.PostProcessing.PostProcessManager.OnGameReload();
            ClearManualUpdateManager();
            ClearFishUIManager();
            ClearGlobal();
            ClearGameLauncher();
            // Waiting one frame lets the deferred Destroy calls above complete before GameDestroy
            // runs against the scene.
            yield return null;
            // The finally block runs YooAssets.Destroy even if GameDestroy throws, but the
            // exception still ends the coroutine, so the clears after the second yield are then
            // skipped.
            try
            {
                UnityEngine.Debug.Log("[FishInject]Call GameDestroy");
                GameDestroy.DestroyAll();
                GameDestroy.DestroyMotionFramework();
            }
            finally
            {
                UnityEngine.Debug.Log("[FishInject]destroy YooAsset");
                YooAsset.YooAssets.Destroy();
            }
            yield return null;
            ClearFramework4Unity();
            ClearAsset();
            ClearObjectPool();
            ClearResourceWindowHelper();

        }
        /// <summary>
        /// Any failure here is logged as a warning and swallowed, including a missing field that
        /// makes fi null, so ClearFishRes keeps going.
        /// </summary>
        public static void ClearConfig()
        {

            try
            {
                Fish.Config.inst = new Fish.Config();

                // bossIdMap is static and so outlives the Config instance replaced above; it is
                // emptied in place.
                var fi = ReflectionHelper.GetField<Fish.Config>("bossIdMap", BindingFlags.NonPublic | BindingFlags.Static);
                var map = (Dictionary<int, int>)fi.GetValue(null);
                if (map != null)
                {
                    map.Clear();
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning(e);
            }

        }
        /// <summary>
        /// GameObject.Find matches only active objects by name, so an inactive launcher is left
        /// alone.
        /// </summary>
        public static void ClearGameLauncher()
        {
            var go = GameObject.Find("GameLauncher");
            if (go != null)
            {
                var c = go.GetComponent<GameLauncher>();
                Destroy(go);
                Destroy(c);
            }
        }

        public static void ClearOperationUpdater()
        {
        }

        /// <summary>
        /// The four static flags go back to false first. The method expects _inst to be set: with
        /// no instance, g.gameObject throws and the calling coroutine stops there.
        /// </summary>
        public static void ClearGlobal()
        {
            Fish.Global.manifestLoaded = false;
            Fish.Global.loadConfigFlag = false;
            Fish.Global.loadLuaFlag = false;
            Fish.Global.quit = false;

            var fi = ReflectionHelper.GetField<Fish.Global>("_inst", BindingFlags.Static | BindingFlags.NonPublic);
            var g = (Fish.Global)fi.GetValue(null);
            Destroy(g.gameObject);
            Destroy(g);
            // A destroyed Unity object still compares equal to null but remains a live reference;
            // clearing the field drops that reference for later readers.
            fi.SetValue(null, null);
        }

        /// <summary>
        /// The SDK reference is cleared on the instance before the instance is destroyed. The
        /// static field is then nulled, and a missing instance makes the whole method a no-op.
        /// </summary>
        public static void ClearFramework4Unity()
        {
            var field = ReflectionHelper.GetField<Fish.Framework4Unity>("instance", BindingFlags.Static | BindingFlags.NonPublic);
            var f4u = (Fish.Framework4Unity)field.GetValue(null);
            if (f4u != null)
            {
                // 删除SDK
                var sdkField = ReflectionHelper.GetField<Fish.Framework4Unity>("_sdkInterface", BindingFlags.Instance | BindingFlags.NonPublic);
                sdkField.SetValue(f4u, null);
                // 删除游戏对象
                Destroy(f4u.gameObject);
                Destroy(f4u);
                field.SetValue(null, null);
            }
        }
        public static void ClearNetMonitor()
        {
            GameObject.Find("NetMonitor");
        }
        /// <summary>
        /// ClearFishRes calls this before EventCenter is cleared, so listeners registered for
        /// AUDIO_RESET still receive it. The AudioSample singleton is only unreferenced, not
        /// destroyed.
        /// </summary>
        public static void ClearAudio()
        {
            Fish.EventCenter.Trigger("AUDIO_RESET");
            FieldInfo fi = ReflectionHelper.GetField<FmodSound.AudioSample>("_inst", BindingFlags.Static | BindingFlags.NonPublic);
            if (fi != null)
            {
                fi.SetValue(null, null);
            }
        }
        public static void ClearChannelUtil()
        {
        }
        /// <summary>
        /// The callback stack is emptied and unreferenced before the component and its GameObject
        /// are destroyed, so no pending back-key callback survives through the stack.
        /// </summary>
        public static void ClearBackKey()
        {
            var field = ReflectionHelper.GetField<Fish.BackKey>("_inst", BindingFlags.Static | BindingFlags.NonPublic);
            var backKey = (Fish.BackKey)field.GetValue(null);
            if (backKey != null)
            {
                var fi = ReflectionHelper.GetField<Fish.BackKey>("_callbacks", BindingFlags.Instance | BindingFlags.NonPublic);
                var stack = (Stack<Fish.BackKey.Callback>)fi.GetValue(backKey);
                stack.Clear();
                fi.SetValue(backKey, null);
                Destroy(backKey.gameObject);
                Destroy(backKey);
                field.SetValue(null, null);
            }
        }
        public static void ClearHandlerPlayerProperty()
        {
        }
        /// <summary>
        /// Coroutines started on the Utils instance are stopped before it is destroyed. Clearing
        /// the dictionary only drops the cached Texture2D references.
        /// </summary>
        public static void ClearUtil()
        {
            var field = ReflectionHelper.GetField<Fish.Utils>("_inst", BindingFlags.Static | BindingFlags.NonPublic);
            var util = (Fish.Utils)field.GetValue(null);

            if (util != null)
            {
                util.StopAllCoroutines();
                var fi = ReflectionHelper.GetField<Fish.Utils>("textures", BindingFlags.Instance | BindingFlags.NonPublic);
                var textures = (Dictionary<string, Texture2D>)fi.GetValue(util);
                textures.Clear();
                fi.SetValue(util, null);
                Destroy(util.gameObject);
                Destroy(util);
                field.SetValue(null, null);
            }
            // This lookup runs whether or not the singleton was set, so an active object named
            // Utils is destroyed even when the static field was already null.
            var go = GameObject.Find("Utils");
            if (go != null)
            {
                GameObject.Destroy(go);
            }
        }
        /// <summary>
        /// Registered behaviours are dropped from mUpdateList but are not destroyed here.
        /// </summary>
        public static void ClearManualUpdateManager()
        {
            var field = ReflectionHelper.GetField<ManualUpdateManager>("instance", BindingFlags.Static | BindingFlags.NonPublic);
            var obj = (ManualUpdateManager)field.GetValue(null);
            if (obj != null)
            {
                List<ManualUpdateBehaviour> list = ReflectionHelper.GetField<ManualUpdateManager>("mUpdateList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj) as List<ManualUpdateBehaviour>;
                list.Clear();
                Destroy(obj.gameObject);
                Destroy(obj);
                field.SetValue(null, null);
            }
        }
        public static void ClearFishUIManager()
        {
            Destroy(GameObject.Find("UIManager"));
        }
        public static void ClearResourceSettingData()
        {
        }
        /// <summary>
        /// Both collections are emptied in place, so the manager keeps the same dictionary and list
        /// objects afterwards.
        /// </summary>
        public static void Clear(this Fish.GActionManager instance)
        {
            var fi = ReflectionHelper.GetFieldValue<Fish.GActionManager, Dictionary<GameObject, List<Fish.GAction>>>(instance, "actions", BindingFlags.Instance | BindingFlags.NonPublic);
            var cfi = ReflectionHelper.GetFieldValue<Fish.GActionManager, List<KeyValuePair<GameObject, Fish.GAction>>>(instance, "cacheActions", BindingFlags.Instance | BindingFlags.NonPublic);
            fi.Clear();
            cfi.Clear();

        }
        /// <summary>
        /// The types of toAdd and infos are not named here, so their public Clear method is looked
        /// up at run time. A type without one is silently left as is.
        /// </summary>
        public static void Clear(this Fish.EventCenter instance)
        {
            var fi = ReflectionHelper.GetFieldValue<Fish.EventCenter, Dictionary<string, Action<object[]>>>(instance, "events", BindingFlags.Instance | BindingFlags.NonPublic);
            fi.Clear();
            var fif = ReflectionHelper.GetField<Fish.EventCenter>("toAdd", BindingFlags.NonPublic | BindingFlags.Instance);
            var o = fif.GetValue(instance);
            var m = o.GetType().GetMethod("Clear");
            m?.Invoke(o, null);
            var fif2 = ReflectionHelper.GetField<Fish.EventCenter>("infos", BindingFlags.NonPublic | BindingFlags.Instance);
            var o2 = fif2.GetValue(instance);
            var m2 = o2.GetType().GetMethod("Clear");
            m2?.Invoke(o2, null);
        }
        /// <summary>
        /// The container is emptied reflectively; the moudle and parent GameObjects are destroyed
        /// when present, and both fields are set to null either way.
        /// </summary>
        public static void Clear(this FmodSound.ObjectPool<FmodSound.FmodSound3D> instance)
        {
            var fi = ReflectionHelper.GetField<FmodSound.ObjectPool<FmodSound.FmodSound3D>>("container", BindingFlags.NonPublic | BindingFlags.Instance);
            var o = fi.GetValue(instance);
            var m = o.GetType().GetMethod("Clear");
            m?.Invoke(o, null);

            GameObject go = ReflectionHelper.GetFieldValue<FmodSound.ObjectPool<FmodSound.FmodSound3D>, GameObject>(instance, "moudle", BindingFlags.NonPublic | BindingFlags.Instance);
            if (go != null)
            {
                GameObject.Destroy(go);
            }
            ReflectionHelper.GetField<FmodSound.ObjectPool<FmodSound.FmodSound3D>>("moudle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, null);

            GameObject go2 = ReflectionHelper.GetFieldValue<FmodSound.ObjectPool<FmodSound.FmodSound3D>, GameObject>(instance, "parent", BindingFlags.NonPublic | BindingFlags.Instance);
            if (go2 != null)
            {
                GameObject.Destroy(go2);
            }
            ReflectionHelper.GetField<FmodSound.ObjectPool<FmodSound.FmodSound3D>>("parent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, null);

        }
        /// <summary>
        /// Pooled GameObjects are only dropped from their queues, not destroyed, and the static
        /// instance field is nulled.
        /// </summary>
        public static void ClearObjectPool()
        {
            var fi = ReflectionHelper.GetField<Fish.ObjectPool>("instance", BindingFlags.Static | BindingFlags.NonPublic);
            var obj = (Fish.ObjectPool)fi.GetValue(null);
            if (obj != null)
            {
                Dictionary<string, Queue<GameObject>> pools = ReflectionHelper.GetFieldValue<Fish.ObjectPool, Dictionary<string, Queue<GameObject>>>(obj, "pools", BindingFlags.Instance | BindingFlags.NonPublic);
                pools.Clear();
                fi.SetValue(null, null);
            }
        }
        public static void ClearGameObjectPoolManager()
        {

        }
        /// <summary>
        /// Connections are closed before event handlers and remaining state are cleared; with no
        /// inst nothing happens.
        /// </summary>
        public static void ClearNetCenter()
        {
            if (Fish.NetCenter.inst != null)
            {
                Fish.NetCenter.Close();
                Fish.NetCenter.ClearAllEvent();
                Fish.NetCenter.Clear();
            }
        }
        /// <summary>
        /// The path mapping is released before the loaded assets are cleared. This reads the static
        /// _prefabManifest, so a null manifest would throw at Release.
        /// </summary>
        public static void ClearAsset()
        {
            // 删除路径映射
            var manifest = ReflectionHelper.GetFieldValue<Fish.Asset, Fish.PrefabManifest>(null, "_prefabManifest", BindingFlags.Static | BindingFlags.NonPublic);
            manifest.Release();
            // 删除资源
            Fish.Asset.ClearAll();
        }
        public static void ClearResourceWindowHelper()
        {
            ResourceWindowHelper._tables.Clear();
        }
        /// <summary>
        /// The old dictionary is emptied in place, so any other holder of that reference also sees
        /// it empty. A new dictionary with capacity 1000 is then installed, so later lookups find
        /// nothing instead of hitting null.
        /// </summary>
        public static void Release(this Fish.PrefabManifest instance)
        {
            var fi = ReflectionHelper.GetField<Fish.PrefabManifest>("_fileMapping", BindingFlags.NonPublic | BindingFlags.Instance);
            var o = (Dictionary<string, string>)fi.GetValue(instance);
            o.Clear();
            fi.SetValue(instance, new Dictionary<string, string>(1000));
        }
        /// <summary>
        /// The state machine is cleared before its field is nulled, so the manager holds no machine
        /// afterwards.
        /// </summary>
        public static void Release(this FsmManager instance)
        {
            var fi = ReflectionHelper.GetField<FsmManager>("_fsm", BindingFlags.NonPublic | BindingFlags.Instance);
            var o = (UniFramework.Machine.StateMachine)fi.GetValue(instance);
            o.Clear();
            fi.SetValue(instance, null);
        }
        /// <summary>
        /// Only when _mainScene is set does it run the non-public UnLoadAllAdditionScenes and then
        /// the scene's public UnLoad. A method that cannot be found is skipped by the
        /// null-conditional call.
        /// </summary>
        public static void Release(this UnityEngine.SceneManagement.SceneManager instance)
        {
            var fi = ReflectionHelper.GetField<UnityEngine.SceneManagement.SceneManager>("_mainScene", BindingFlags.NonPublic | BindingFlags.Instance);
            var o = fi.GetValue(instance);
            if (o != null)
            {
                var m = instance.GetType().GetMethod("UnLoadAllAdditionScenes", BindingFlags.NonPublic | BindingFlags.Instance);
                m?.Invoke(instance, null);

                m = o.GetType().GetMethod("UnLoad", BindingFlags.Instance | BindingFlags.Public);
                m?.Invoke(o, null);
                fi.SetValue(instance, null);
            }
        }
        /// <summary>
        /// Removing before adding keeps repeated calls from stacking handlers, provided
        /// RemoveListener drops a matching registration.
        /// </summary>
        public static void ListenUpdateMessage()
        {
            UniFramework.Event.UniEvent.RemoveListener<ResourceEventMessageDefine.FoundUpdateFiles>(OnHandleEvent);
            UniFramework.Event.UniEvent.AddListener<ResourceEventMessageDefine.FoundUpdateFiles>(OnHandleEvent);
        }
        /// <summary>
        /// On each FoundUpdateFiles message the main canvas is offset by (50, -50). A ddz_exit_btn
        /// instance is then added under it, keeping its local layout because worldPositionStays is
        /// false. Its btn_exit is wired to ExitPluginGame, so every message adds another button.
        /// </summary>
        private static void OnHandleEvent(UniFramework.Event.IEventMessage msg)
        {
            if (msg is ResourceEventMessageDefine.FoundUpdateFiles)
            {
                RectTransform mainTransfrom = GameObject.Find("main_canvas").GetComponent<RectTransform>();
                mainTransfrom.anchoredPosition = new Vector2(50, -50);
                Transform trans = GameObject.Instantiate(Resources.Load<GameObject>("ddz_exit_btn"), mainTransfrom, false).transform;
                Button btn = trans.Find("btn_exit").GetComponent<Button>();
                btn.onClick.AddListener(delegate ()
                {
                    Manage.Instance.ExitPluginGame();
                });
            }
        }
        private static bool sceneChange = false;
        private static bool isNotchFix = false;
        /// <summary>
        /// Starting from an empty string, the first call with any named scene counts as a change
        /// and starts a fix.
        /// </summary>
        private static string lastScene = "";
        /// <summary>
        /// Calling this every frame starts exactly one FixNotch per scene change. For example,
        /// lobby, lobby, game starts two coroutines.
        /// </summary>
        public static void NotchFix()
        {
            UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            string currentScene = scene.name;
            if (lastScene != currentScene)
            {
                Debug.Log("[FishInject]change scene!try fix notch: " + currentScene);
                lastScene = currentScene;
                Manage.Instance.StartCoroutine(FixNotch(currentScene));
            }
        }

        /// <summary>
        /// Polls every 0.5 seconds with no time limit while the target nodes are missing. Scenes
        /// other than lobby, main and game end at once.
        /// </summary>
        public static IEnumerator FixNotch(string sceneName)
        {
            UnityEngine.Debug.Log("Fix Notch of :" + sceneName);
            while (true)
            {
                // 修复的比较早，所以还不存在
                if (sceneName.Equals("lobby"))
                {
                    if (UnityEngine.GameObject.Find("main_canvas/UI/dock_lobby/leftDockScroll") != null)
                    {
                        SetNotch("main_canvas/UI/dock_lobby/leftDockScroll");
                        yield break;
                    }
                    else
                    {
                        Debug.Log("Not found fix node in lobby,wait");
                    }
                }
                else if (sceneName.Equals("main") || sceneName.Equals("game"))
                {
                    // Only the presence of leftEdge01 is checked. The other five dock_v3 paths go
                    // through SetNotch, which logs and skips any that are absent.
                    if (UnityEngine.GameObject.Find("main_canvas/RootUI/dock_v2/dock_game_v3/leftEdge01") != null)
                    {
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/leftEdge01");
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/left01");
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/left02");
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/left03");
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/left04");
                        SetNotch("main_canvas/RootUI/dock_v2/dock_game_v3/leftNextDockScroll");
                        SetNotch("main_canvas/RootUI/dock_game");
                        yield break;
                    }
                    else if (UnityEngine.GameObject.Find("main_canvas/RootUI/dock_game"))
                    {
                        SetNotch("main_canvas/RootUI/dock_game");
                        yield break;
                    }
                    else
                    {
                        Debug.Log("Not found fix node in game,wait");
                    }
                }
                else
                {
                    Debug.Log("Not fix scene");
                    yield break;
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// Returns true whenever the RectTransform is found, even when the position check leaves it
        /// unchanged.
        /// </summary>
        static bool SetNotch(string path)
        {
            var obj = UnityEngine.GameObject.Find(path)?.GetComponent<RectTransform>();
            if (obj)
            {
                Debug.Log("[FishInject]set Notch width " + path + ":" + Manage.Instance.notchHeight);
                // 为了保证修复的 不会变右ban。锚点坐标不为0的不修复
                if (obj.anchoredPosition.x < Manage.Instance.notchHeight)
                {
                    // Example: with notchHeight 80 and anchoredPosition.x 0, offsetMin.x moves
                    // from 0 to 80. If anchorMax.x is 0, offsetMax also moves, so the rect slides
                    // right by 80 instead of narrowing. A rect already at x 100 is untouched.
                    Vector2 min = new Vector2(obj.offsetMin.x + Manage.Instance.notchHeight, obj.offsetMin.y);
                    obj.offsetMin = min;
                    // 如果锚点坐标右边=0 那么右边也应该移动
                    if (obj.anchorMax.x == 0)
                    {
                        Vector2 max = new Vector2(obj.offsetMax.x + Manage.Instance.notchHeight, obj.offsetMax.y);
                        obj.offsetMax = max;
                    }
                }
                return true;
            }
            else
            {
                Debug.Log("[FishInject]not found transform  :" + path);
            }
            return false;
        }

        /// <summary>
        /// Switches the main canvas to screen-space overlay and adds the logo at half its native
        /// size.
        /// </summary>
        public static void ShowFishLogo()
        {
            Sprite logoSprite = UnityEngine.Resources.Load<Sprite>("fishLogo");
            Image img = (new GameObject("fishLogo")).AddComponent<Image>();
            var main = GameObject.Find("main_canvas").GetComponent<RectTransform>();
            Canvas canvas = main.GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            img.transform.SetParent(main);
            img.sprite = logoSprite;
            img.SetNativeSize();
            img.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
            // With the new RectTransform's centered anchors and pivot, a 1920x1080 canvas and a
            // 400x200 sprite give x = 960 - 100 = 860 and y = 540 - 50 = 490. That puts the logo's
            // top-right corner on the canvas's top-right corner.
            Vector2 pos = new Vector2(main.rect.width * 0.5f - img.rectTransform.rect.width * 0.5f * img.rectTransform.localScale.x, main.rect.height * 0.5f - img.rectTransform.rect.height * 0.5f * img.rectTransform.localScale.y);
            img.rectTransform.anchoredPosition = pos;
        }
    }


}
