/*
 * Tears down the DDZ game so control can return to a host "manage" scene. ClearRes is a coroutine
 * that runs the teardown in stages, with frame yields between them. The stages are: sound and
 * events; then scene exit, asset-bundle unload and CleanData; then removal of named root objects
 * and the YooAsset package; then the scene switch and the last objects and singletons. CleanData
 * destroys the singleton types registered through CreateSingleton and CreateMonoSingleton, except
 * four types that the main scene still needs, and reaches each instance by reflection on the
 * generic base's static field. The registration methods keep both type lists free of duplicates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DDZ;
using DDZ.AssetBundles;
using DDZ.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using YooAsset;
using Object = UnityEngine.Object;

namespace GamePlugin
{
    /// <summary>
    /// 在斗地主里注入，供外部调用。
    /// </summary>
    public static class DDZInject
    {
        /// <summary>
        /// Wraps Object.Destroy, which in Unity removes the object at the end of the current frame
        /// rather than immediately.
        /// </summary>
        private static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        /// <summary>
        /// Looks up an active object by name or hierarchy path and destroys it, logging the path
        /// when nothing matches.
        /// </summary>
        private static void DirectRemove(string path)
        {
            var go = GameObject.Find(path);
            if (go != null)
            {
                Destroy(go);
            }
            else
            {
                Debug.Log($"{path} not found");
            }
        }

        /// <summary>
        /// Must be run with StartCoroutine. Each yield return null lets a frame pass, so objects
        /// destroyed in one stage are gone before the next stage looks objects up by name.
        /// </summary>
        public static IEnumerator ClearRes()
        {
            yield return null;
            SoundMgr.Instance.PauseBgm();
            SoundMgr.Instance.ClearRes();
            EventCenter.Instance.Cleanup();

            yield return null;
            ScenesMgr.Instance.ExistDDZ();
            AssetBundleManager.Instance.UnloadAB();
            // Registered singletons are destroyed here, before the named root objects below are
            // looked up and removed.
            CleanData();

            yield return null;
            
            //DDZUIManager
            var ddzUiManger = GameObject.Find("DDZUIManager");
            if (ddzUiManger != null)
            {
                Destroy(ddzUiManger);
            }
            
            var modPackage = GameObject.Find("Launcher");
            if (modPackage != null)
            {
                Destroy(modPackage);
            }

            //scenesbaseobjs
            var sbPackage = GameObject.Find("scenesbaseobjs");
            if (sbPackage != null)
            {
                Destroy(sbPackage);
            }

            //Destroy yooasset package sb
            YooAssets.DestroyPackage("DDZBSBMainPackage");

            // LoadSceneAsync uses single mode by default, so loading "manage" replaces the scenes
            // currently loaded. YooAssets itself is destroyed only after that load has finished.
            var asyncOperation = SceneManager.LoadSceneAsync("manage");
            yield return asyncOperation;
            YooAssets.Destroy();
            var resMgr = GameObject.Find("ResMgr");
            if (resMgr != null)
            {
                Destroy(resMgr);
            }
            QMsgService.Instance.Destroy();
            var gameStart = GameObject.Find("GameStart");
            if (gameStart != null)
            {
                Destroy(gameStart);
            }
            
            var ddz3DTable = GameObject.Find("DDZ3DTableMgr(Clone)");
            if (ddz3DTable != null)
            {
                Destroy(ddz3DTable);
            }
            yield return null;

            var startLauncher = GameObject.Find("StartLauncher");
            if (startLauncher != null)
            {
                Destroy(startLauncher);
            }
            
            
            // The four singletons that CleanData spares are destroyed last, after the switch to
            // "manage".
            LobbyMgr.Instance.DestroySelf();
            UpdateUserData.Instance.DestroySelf();
            PushWindowMgr.Instance.DestroySelf();
            Login.Instance.DestroySelf();
            
            // The unload is only started when "main" is still loaded.
            if (SceneManager.GetSceneByName("main").isLoaded)
                yield return SceneManager.UnloadSceneAsync("main");
            
            yield return new WaitForSeconds(0.1f);
            DumpSingletonState();
            DumpMonoSingletonState();
        }
        
        /// <summary>
        /// Destroys the ScreenClick object and each registered singleton except UpdateUserData,
        /// PushWindowMgr, Login and LobbyMgr, then unloads unused assets and shuts EventCenter
        /// down.
        /// </summary>
        public static void CleanData()
        {
            var screenClickObj = Object.FindObjectOfType(typeof(ScreenClick));
            if (screenClickObj != null)
            {
                Destroy(screenClickObj);
            }
            
            var singletonsNeedInMain = new List<Type>
            {
                typeof(UpdateUserData),typeof(PushWindowMgr),typeof(Login),typeof(LobbyMgr)
            };

            // Filtering into a separate list gives the loop below a fixed snapshot, so entries
            // removed from MonoSingletonList while singletons are destroyed do not shift its
            // indices.
            var leftMonoSingleton = new List<Type>();
            for (var i = 0; i < MonoSingletonList.Count; i++)
            {
                if (!singletonsNeedInMain.Contains(MonoSingletonList[i]))
                {
                    leftMonoSingleton.Add(MonoSingletonList[i]);
                }
            }

            // Walks from the end, so the type registered last is destroyed first.
            for (var i = leftMonoSingleton.Count - 1; i >= 0; i--)
            {
                // Builds MonoSingleton<T> for the registered type T and reads its non-public
                // static mInstance field. When no instance was created the value is null and
                // DestroySelf is skipped.
                var type = typeof(MonoSingleton<>).MakeGenericType(leftMonoSingleton[i]);
                var field = type.GetField("mInstance",BindingFlags.Static | BindingFlags.NonPublic);
                Debug.Log(string.Format("Destroying: {0} ,{1}",type,field));
                var instance = field.GetValue(null);
                if (instance != null)
                {
                    type.GetMethod("DestroySelf", BindingFlags.Instance | BindingFlags.Public)?.Invoke(instance,null);
                }

                // The component is disabled whatever DestroySelf did, so it gets no further Update
                // or similar callbacks while it still exists.
                if (instance is MonoBehaviour mb)
                {
                    mb.enabled = false;
                }
            }
            
            var leftSingleton = new List<Type>();
            for (var i = 0; i < SingletonList.Count; i++)
            {
                if (!singletonsNeedInMain.Contains(SingletonList[i]))
                {
                    leftSingleton.Add(SingletonList[i]);
                }
            }
            
            // The same pass for plain singletons, whose instance lives in the non-public static
            // _instance field of Singleton<T>.
            for (var i = leftSingleton.Count - 1; i >= 0; i--)
            {
                var type = typeof(Singleton<>).MakeGenericType(leftSingleton[i]);
                var field = type.GetField("_instance",BindingFlags.Static | BindingFlags.NonPublic);
                Debug.Log(string.Format("Destroying: {0} ,{1}",type,field));
                var instance = field.GetValue(null);
                if (instance != null)
                {
                    type.GetMethod("DestroySelf", BindingFlags.Instance | BindingFlags.Public)?.Invoke(instance,null);
                }
            }
            
            // Starts an asynchronous unload of assets no longer referenced. EventCenter is cleaned
            // and destroyed after every singleton's DestroySelf has run.
            Resources.UnloadUnusedAssets();
            EventCenter.Instance.Cleanup();
            EventCenter.Destroy();
        }

        /// <summary>
        /// Registries filled by CreateSingleton and CreateMonoSingleton; CleanData reads them to
        /// learn which singleton types exist.
        /// </summary>
        public static List<Type> MonoSingletonList = new List<Type>();
        public static List<Type> SingletonList = new List<Type>();
        
        public static Dictionary<Type, Vector2Int> CreatedSingleton = new Dictionary<Type, Vector2Int>();
        public static Dictionary<Type, Vector2Int> CreatedMonoSingleton = new Dictionary<Type, Vector2Int>();

        /// <summary>
        /// Adds the type only when absent, so repeated registration leaves one entry.
        /// DestroySingleton removes it again and ignores types that were never added.
        /// </summary>
        public static void CreateSingleton(Type type)
        {
            if (!SingletonList.Contains(type))
            {
                SingletonList.Add(type);
            }
        }
        
        public static void DestroySingleton(Type type)
        {
            if (SingletonList.Contains(type))
            {
                SingletonList.Remove(type);
            }
        }
        
        public static void DumpSingletonState()
        {
        }
        
        /// <summary>
        /// Same contract as CreateSingleton, for MonoBehaviour-based singletons.
        /// </summary>
        public static void CreateMonoSingleton(Type type)
        {
            if (!MonoSingletonList.Contains(type))
            {
                MonoSingletonList.Add(type);
            }
        }
        
        public static void DestroyMonoSingleton(Type type)
        {
            if (MonoSingletonList.Contains(type))
            {
                MonoSingletonList.Remove(type);
            }
        }
        
        public static void DumpMonoSingletonState()
        {
        }
        
    }
}
