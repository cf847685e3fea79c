/*
 * Lazily created singleton that loads assets asynchronously from the current YooAsset package and
 * records each handle, so Clear can release finished ones and unload unused assets. The launcher
 * selects the package in Awake, loads GameStart through InLoad, and calls Destroy afterwards,
 * which drops the instance so the next Instance access builds a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.IN;
using UnityEngine;
using YooAsset;

namespace DDZ.IN
{
    public class InLoader
    {
        private static InLoader _Instance;
 
        public static InLoader Instance
        {
            get {
                if (_Instance == null)
                {
                    _Instance = new InLoader();
                }
                return _Instance;
            }
        }

        private ResourcePackage _currentPackage;

        private List<AssetOperationHandle> InLoadHandle = new List<AssetOperationHandle>(10);

        public void SetCurPackage(string packageName)
        {
            _currentPackage = YooAssets.TryGetPackage(packageName);
            if (_currentPackage == null)
            {
                _currentPackage = YooAssets.CreatePackage("DDZBSBMainPackage");
            }
        }

        public IEnumerator InLoad<T>(string path, Action<AssetOperationHandle> callback = null,string packageName = "DDZBSBMainPackage") where T : UnityEngine.Object
        {
            QDebug.LogError("InLoad path : " + path);
            // The literal string "null" is treated like an empty path: nothing is loaded and no
            // callback runs.
            if (path == "null" || string.IsNullOrEmpty(path))
            {
                yield break;
            }
            if (_currentPackage == null)
            {
                yield break;
            }
            
            if (_currentPackage != null)
            {
                AssetOperationHandle handle = _currentPackage.LoadAssetAsync<T>(path);   
                yield return handle;
                QDebug.LogError("InLoad path : " + path + " isDone : " + handle.IsDone + " status : " + handle.Status);
                // The callback receives the handle whether or not an asset was loaded; a handle
                // with no asset has already been released here.
                if (handle.AssetObject == null)
                {
                    handle.Release();
                }
                InLoadHandle.Add(handle);
                if (callback != null)
                {
                    callback(handle);
                }
            }
            else
            {
                QDebug.LogError("未实例化资源包!");
            }
        }

        public void Clear()
        { 
            //异步加载后释放资源句柄
            for (int i = InLoadHandle.Count - 1 ; i >= 0; --i)
            {
                if (InLoadHandle[i].IsDone)
                {
                    InLoadHandle[i].Release();
                    InLoadHandle.RemoveAt(i);
                }
            }
            
            if (_currentPackage != null)
            {
                _currentPackage.UnloadUnusedAssets();
            }
        }

        public static void Destroy()
        {
            Instance.Clear();
            // Handles still loading after Clear are dropped from the list without being released.
            Instance.InLoadHandle.Clear();
            Instance._currentPackage = null;
            _Instance = null;
        }
    }
}
