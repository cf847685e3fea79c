/*
 * Tracks asynchronous asset loads keyed by resource path, so repeated requests for a path already
 * loading share one operation and only append a callback. AddResAsync starts a Resources load, and
 * AddABAsync loads a prefab from an already opened AssetBundle. Update must be called regularly,
 * for example once per frame. It finds finished operations, runs every queued callback with the
 * loaded asset, returns the item to the object pool and removes its key. Each pooled AsyncItem
 * keeps its callbacks, params and resource names in three parallel lists.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DDZ
{
    public class AsyncOperationMgr
    {

        /// <summary>
        /// Keys of finished items are collected here because removing from a Dictionary while
        /// enumerating it throws. They are removed and the list is cleared in Update's finally
        /// block.
        /// </summary>
        private List<string> _tempRemove = new List<string>(8);
        /// <summary>
        /// 正在加载的资源
        /// </summary>
        private Dictionary<string, AsyncItem> allAsyncOperation = new Dictionary<string, AsyncItem>();

        /// <summary>
        /// 添加Resource异步资源
        /// </summary>
        /// <param name="resName"></param>
        /// <param name="resPath"></param>
        /// <param name="useCache"></param>
        /// <param name="callback"></param>
        /// <param name="param"></param>
        public AsyncItem AddResAsync(string resName, string resPath, bool useCache, OnResLoadDone callback, object param)
        {
            // Lookup is by resPath, not resName, so two requests for one path under different
            // names share a single load, and each callback still receives its own resName.
            AsyncItem asyncItem = null;
            allAsyncOperation.TryGetValue(resPath, out asyncItem);
            if (asyncItem != null)
            {
                // When the path is already loading and no callback is given, nothing is queued and
                // the existing item is returned.
                if (callback != null)
                {
                    asyncItem.AddCallback(callback, param, resName);
                }
            }
            else
            {
                var res = Resources.LoadAsync(resPath);
                // The first callback is stored even when null; DoResAsyncDone skips null entries.
                asyncItem = AsyncItem.Create(resName, resPath, res, false, useCache, callback, param);
                allAsyncOperation[resPath] = asyncItem;
            }
            return asyncItem;
        }

        /// <summary>
        /// 添加Assetbunlde异步资源
        /// </summary>
        /// <param name="type"> 0：正常  1：预制体在bundle中的</param>
        /// <param name="resName"></param>
        /// <param name="resPath"></param>
        /// <param name="abInfo"></param>
        /// <param name="callback"></param>
        /// <param name="param"></param>
        /// <param name="isDeps"></param>
        public AsyncItem AddABAsync(int type, string resName, string resPath, AssetBundle abInfo,
                                    OnResLoadDone callback, object param, bool isDeps)
        {
            AsyncItem asyncItem = null;
            allAsyncOperation.TryGetValue(resPath, out asyncItem);
            if (asyncItem != null)
            {
                if (callback != null)
                {
                    asyncItem.AddCallback(callback, param, resName);
                }
            }
            else
            {
                AssetBundleRequest res = null;
                // The ".prefab" suffix is appended here, so resName must be passed without an
                // extension, and abInfo must be a loaded bundle.
                res = abInfo.LoadAssetAsync(resName + ".prefab");
				QDebug.Log("Asyn res name:" + resName);
                // Bundle loads always pass useCache as false and keep a reference to the bundle on
                // the item.
                asyncItem = AsyncItem.Create(resName, resPath, res, true, false, callback, param, abInfo);
                allAsyncOperation[resPath] = asyncItem;
            }
            return asyncItem;
        }

        /// <summary>
        /// 异步资源加载完成
        /// </summary>
        /// <param name="asyncItem"></param>
        private void DoResAsyncDone(AsyncItem asyncItem)
        {
            Object res = null;
            // isAB selects the request type that the matching Add method stored, so the cast
            // matches the stored object.
            if (asyncItem.isAB)
            {
                res = ((AssetBundleRequest)asyncItem.asyncOpt).asset;
            }
            else
            {
                res = ((ResourceRequest)asyncItem.asyncOpt).asset;
            }
            // Every callback runs, with a null asset when the load failed, so no caller is left
            // waiting. callback, param and listResName are parallel lists indexed together. Count
            // is read on every pass, so a callback added for this path during the loop also runs.
            for (var ix = 0; ix < asyncItem.callback.Count; ix++)
            {
                var item = asyncItem.callback[ix];
                // Null entries come from requests created without a callback.
                if (item != null)
                {
                    item(res, asyncItem.param[ix], asyncItem.listResName[ix]);
                }
            }

        }
        public void Update()
        {
            if (allAsyncOperation.Count <= 0)
                return;
            // A callback may start a load for a new path and grow the dictionary. Continuing the
            // enumeration after that would throw, so the loop stops and the remaining finished
            // items are handled on the next call.
            int startCount = allAsyncOperation.Count;
            var enumerator = allAsyncOperation.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var asyncItem = enumerator.Current.Value;
                    if (asyncItem != null && asyncItem.asyncOpt.isDone)
                    {
                        // The key is recorded before the callbacks run, so the finally block still
                        // removes it if a callback throws.
                        _tempRemove.Add(enumerator.Current.Key);
                        DoResAsyncDone(asyncItem);
                        // This returns the item to the pool, but its key still maps to it until
                        // the finally block runs.
                        asyncItem.Destroy();
                        if (startCount != allAsyncOperation.Count)
                            break;
                    }
                }

            }
            finally
            {
                // Removal happens only here, after enumeration has ended or been broken off.
                if (_tempRemove.Count > 0)
                {
                    for (int ix = 0; ix < _tempRemove.Count; ++ix)
                        allAsyncOperation.Remove(_tempRemove[ix]);

                    _tempRemove.Clear();
                }
                enumerator.Dispose();
            }
        }
        /// <summary>
        /// obj is the request's asset, which is null when the load produced nothing, and resName is
        /// the name given by that particular requester.
        /// </summary>
        public delegate void OnResLoadDone(Object obj, object param, string resName);


        /// <summary>
        /// Instances are pooled and reused. The three lists stay the same length, and one index
        /// gives one requester's callback, param and name.
        /// </summary>
        public class AsyncItem
        {
            public bool isAB = false;
            public bool useCache = false;
            public string resPath;
            public Object bundle;
            public List<OnResLoadDone> callback = new List<OnResLoadDone>();
            public List<object> param = new List<object>();
            public List<string> listResName = new List<string>();
            public AsyncOperation asyncOpt;
            public static AsyncItem Create(string _resName, string _resPath, AsyncOperation _asyncOpt,
                                           bool _isAB, bool _useCache, OnResLoadDone _callback, object _param, Object bundle = null)
            {
                // A reused instance depends on Destroy having cleared the lists; otherwise a
                // previous load's callbacks would run again.
                AsyncItem obj = ObjectPool<AsyncItem>.Get();
                obj.resPath = _resPath;
                obj.asyncOpt = _asyncOpt;
                obj.isAB = _isAB;
                obj.bundle = bundle;
                obj.useCache = _useCache;
                obj.callback.Add(_callback);
                obj.param.Add(_param);
                obj.listResName.Add(_resName);
                return obj;
            }

            /// <summary>
            /// All three lists are appended together to keep their indices aligned.
            /// </summary>
            public void AddCallback(OnResLoadDone _callback, object _param, string resName)
            {
                callback.Add(_callback);
                param.Add(_param);
                listResName.Add(resName);
            }

            /// <summary>
            /// After this call the instance can be handed out again by Create, so holders must not
            /// keep using it. Fields other than the lists and asyncOpt are overwritten by the next
            /// Create.
            /// </summary>
            public void Destroy()
            {
                callback.Clear();
                param.Clear();
                listResName.Clear();
                this.asyncOpt = null;
                ObjectPool<AsyncItem>.Free(this);
            }

        }

    }//end class
}//end namespace
