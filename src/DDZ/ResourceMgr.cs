/*
 * Loads assets from one YooAsset package under a fixed root path and keeps every handle so it can
 * be released later. Ordinary handles go to one list, and resident handles go to a second list
 * plus a path-keyed map. Effect prefabs can be swapped for a quality-suffixed variant, falling
 * back to the plain path when the variant is unknown. Loaders return through callbacks after a
 * coroutine yields on the handle, and Init must have set the package first. Tag downloads are
 * handed to ResTagDownloadMgr, and the cleanup methods release handles, unload assets and run a
 * throttled garbage collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;
using DDZ;
using DDZ.UI;
using Object = UnityEngine.Object;

namespace DDZ
{
    /// <summary>
    /// Singleton whose package is set in Init. Load and cleanup calls made before that log an error
    /// or, where unchecked, fail on a null package.
    /// </summary>
    public class ResourceMgr : MonoSingleton<ResourceMgr>
    {
        //资源根目录
        public const string prefixPath = "Assets/AssetsDDZ/Res/";

        /// <summary>
        /// Loaded by LoadRole when the requested role's bundle is not yet on local storage.
        /// </summary>
        private const string DefaultRolePath = "Role/NongMin/NongMin.prefab";

        /// <summary>
        /// Non-resident handles. ClearUnResidentRes releases only the finished ones, while
        /// ClearAllRes releases all of them.
        /// </summary>
        private List<AssetOperationHandle> handlesCollection = new List<AssetOperationHandle>();
        /// <summary>
        /// Resident handles. The map below holds the latest handle per full asset path, so
        /// reloading a path replaces rather than duplicates it.
        /// </summary>
        private List<AssetOperationHandle> handlesCollectionResident = new List<AssetOperationHandle>(); //常驻资源管理链表
        private Dictionary<string, AssetOperationHandle> handlesMapResident = new Dictionary<string, AssetOperationHandle>(); //常驻资源路径 管理
        private ResourcePackage currentPackage = null;

        private MWebRequest webRequest = null;

        #region 自动配置AB包名(AB关键词，路径替换)

        public void LoadEff<T>(string path, Action<T> callback, bool needlmh = true, bool isQkdsEff = false, bool isResident = false) where T : UnityEngine.Object
        {
            // ThemeMgr turns the short name into a relative path before loading.
            string s = ThemeMgr.Instance.GetFullPathByName(path, false, isQkdsEff);
            StartCoroutine(LoadEffIE(s, callback, needlmh, isResident));
        }

        public void LoadItem<T>(string path, Action<T> callback, bool needlmh = true, bool isResident = false) where T : UnityEngine.Object
        {
            StartCoroutine(LoadEffIE(path, callback, needlmh, isResident));
        }

        /// <summary>
        /// 加载卡片集卡牌
        /// </summary>
        public void LoadEffCardCollect<T>(string path, Action<T> callback, bool needlmh = true) where T : UnityEngine.Object
        {
            string s = ThemeMgr.Instance.GetFullPathByName(path, true, false);
            StartCoroutine(LoadEffIE(s, callback, needlmh));
        }

        /// <summary>
        /// Prefixes "EffPref/" so the quality-variant rule in LoadEffIE applies. The caller can
        /// yield on this to wait for the callback.
        /// </summary>
        public IEnumerator CoLoadEff<T>(string path, Action<T> callback, bool needlmh = true) where T : UnityEngine.Object
        {
            yield return StartCoroutine(LoadEffIE("EffPref/" + path, callback, needlmh));
        }

        /// <summary>
        /// The callback always runs after the handle completes, receiving the loaded asset cast to
        /// T, or null if loading failed or the cast does not fit.
        /// </summary>
        IEnumerator LoadEffIE<T>(string path, Action<T> callback, bool needlmh = true, bool isResident = false) where T : UnityEngine.Object
        {
            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                yield break;
            }
            string oldPath = path;
            // Only prefab paths containing "EffPref" get a variant. Quality 0 gives _h, 1 gives _m
            // and any other value gives _l. "EffPref/Boom.prefab" at quality 1 becomes
            // "EffPref/Boom_m.prefab".
            if (needlmh && path.IndexOf(".prefab") != -1 && path.IndexOf("EffPref") != -1)
            {
                if (UISettingMgr.Instance.Quality == 0)
                {
                    path = path.Replace(".prefab", "_h.prefab");
                }
                else if (UISettingMgr.Instance.Quality == 1)
                {
                    path = path.Replace(".prefab", "_m.prefab");
                }
                else
                {
                    path = path.Replace(".prefab", "_l.prefab");
                }
            }
            path = prefixPath + path;
            var info = currentPackage.GetAssetInfo(path);
            // If the package does not know the variant path, the original unsuffixed path is
            // loaded instead, so effects without quality variants still load.
            if (info == null || !string.IsNullOrEmpty(info.Error))
            {
                path = prefixPath + oldPath;
            }
            var handle = currentPackage.LoadAssetAsync<T>(path);
            yield return handle;
            // A failed handle is released at once and kept in neither list, so cleanup never sees
            // it.
            if (handle.AssetObject == null)
            {
                handle.Release();
            }
            else if (isResident)
            {
                AddResidentHandle(path, handle);
            }
            else
            {
                handlesCollection.Add(handle);
            }
            callback?.Invoke(handle?.AssetObject as T);
        }

        public AssetOperationHandle LoadAssetRetHandle(string path, bool isResident = false)
        {
            // The handle is registered before it completes. The caller must wait on it, and a
            // pending handle survives ClearUnResidentRes until it is done.
            path = prefixPath + path;
            AssetOperationHandle handle = currentPackage.LoadAssetAsync<UnityEngine.Object>(path);
            if (isResident)
            {
                AddResidentHandle(path, handle);
            }
            else
            {
                handlesCollection.Add(handle);
            }
            return handle;
        }

        protected override void Init()
        {
            // Reuses a package that already exists under this name, otherwise creates it.
            currentPackage = YooAssets.TryGetPackage("DDZBSBMainPackage");
            if (currentPackage == null)
            {
                currentPackage = YooAssets.CreatePackage("DDZBSBMainPackage");
            }
            webRequest = new MWebRequest();
        }


        public IEnumerator LoadUrlIE<T>(string path, Action<UnityEngine.Object> callback) where T : UnityEngine.Object
        {
            // With an empty path nothing is loaded and the callback is never invoked.
            if (string.IsNullOrEmpty(path))
            {
                yield break;
            }
            yield return webRequest.Download<T>(path, callback);
        }

        public void LoadUrl<T>(string path, Action<UnityEngine.Object> callback) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            webRequest.Load<T>(path, callback);
        }

        [System.Obsolete]
        public void SetAssetBundleResident(string path, bool resident = false)
        {
        }
        
        private void AddResidentHandle(string path, AssetOperationHandle handle)
        {
            //再次加载的话需要释放掉之前的
            AssetOperationHandle tempHandle = null;
            // The resident map is keyed by the full asset path, including any quality suffix, so
            // only an earlier load of exactly that path is released.
            handlesMapResident.TryGetValue(path, out tempHandle);
            if (tempHandle != null)
            {
                for (int i = 0; i < handlesCollectionResident.Count; i++)
                {
                    if (handlesCollectionResident[i] == tempHandle)
                    {
                        handlesCollectionResident[i].Release();
                        handlesCollectionResident.RemoveAt(i);
                        break;
                    }
                }
            }
            //添加
            handlesCollectionResident.Add(handle);
            handlesMapResident[path] = handle;
        }

        #endregion

        /// <summary>
        /// Returns false on a missing package. Otherwise it returns true when the asset's bundle
        /// does not have to be fetched from the remote.
        /// </summary>
        public bool HasInLocal(string path)
        {
            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                return false;
            }
            path = prefixPath + path;
            return ! currentPackage.IsNeedDownloadFromRemote(path);
        }


        /// <summary>
        /// When the role is not local, the callback receives the default role instead and is not
        /// called again. The requested bundle is downloaded in the background with no completion
        /// handling, so a later call can find it local.
        /// </summary>
        public void LoadRole(string path, Action<UnityEngine.Object> callback, bool isResident = false, string defaultRolePath = DefaultRolePath)
        {
            if (HasInLocal(path))
            {
                StartCoroutine(CoLoadAsync(path, typeof(UnityEngine.Object), callback, false, isResident));
                return;
            }
            StartCoroutine(CoLoadAsync(defaultRolePath, typeof(UnityEngine.Object), callback, false, isResident));

            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                return;
            }
            path = prefixPath + path;
            var downloader = currentPackage.CreateBundleDownloader(path, 20, 3, 60);
            downloader.BeginDownload();
        }

        public void LoadAsyncWithProgress(string path, System.Type res_type, Action<float> progressCallback, Action<UnityEngine.Object> completedCallBack, bool isResident = false)
        {
            StartCoroutine(CoLoadAsyncWithProgress(path, res_type, progressCallback, completedCallBack, isResident));
        }

        /// <summary>
        /// When a download is needed, the coroutine ends right after starting it. The completion
        /// callback later fires through a separate LoadAsync coroutine, or with null if the
        /// download failed.
        /// </summary>
        IEnumerator CoLoadAsyncWithProgress(string path,
            System.Type res_type,
            Action<float> progressCallback,
            Action<UnityEngine.Object> completedCallBack,
            bool isResident = false)
        {
            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                yield break;
            }
            string assetPath = path;
            path = prefixPath + path;
            if (currentPackage.IsNeedDownloadFromRemote(path))
            {
                var downloader = currentPackage.CreateBundleDownloader(path, 99, 3, 60);
                // A zero count means nothing is actually missing, so the asset loads directly and
                // progressCallback is never invoked.
                if (downloader.TotalDownloadCount > 0)
                {
                    downloader.OnDownloadProgressCallback = (int totalDownloadCount, int currentDownloadCoun, long totalDownloadBytes, long currentDownloadBytes) =>
                    {
                        // Byte fraction in 0..1, for example 3 MB of 12 MB reports 0.25.
                        progressCallback?.Invoke(currentDownloadBytes / (float)totalDownloadBytes);
                    };
                    downloader.OnDownloadOverCallback = (bool isSucceed) =>
                    {
                        if (isSucceed)
                        {
                            // With no completion callback, the download still finishes but the
                            // asset is not loaded.
                            if (completedCallBack != null)
                            {
                                // The variant rule is disabled here, so the exact path whose
                                // bundle was just downloaded is loaded.
                                LoadAsync(assetPath, res_type, completedCallBack, false, isResident);
                            }
                        }
                        else
                        {
                            completedCallBack?.Invoke(null);
                        }
                    };
                    downloader.BeginDownload();
                }
                else
                {
                    yield return CoLoadAsync(assetPath, res_type, completedCallBack, false, isResident);
                }
            }
            else
            {
                yield return CoLoadAsync(assetPath, res_type, completedCallBack, false, isResident);
            }
        }

        public void LoadAsync(string path, System.Type res_type, Action<UnityEngine.Object> callback, bool needlmh = true, bool isResident = false)
        {
            // Empty paths are logged and ignored, and the callback does not run.
            if (string.IsNullOrEmpty(path))
            {
                QDebug.LogError("path can not be null or empty");
                return;
            }
            StartCoroutine(CoLoadAsync(path, res_type, callback, needlmh, isResident));
        }

        public void LoadAsyncShader(string path, string shaderName, System.Type res_type, Action<UnityEngine.Object> callback)
        {
            StartCoroutine(CoLoadAsyncShader(path, shaderName, res_type, callback));
        }

        public IEnumerator CoLoadAsyncShader(string path, string shaderName, System.Type res_type, Action<UnityEngine.Object> callback)
        {
            yield return CoLoadAsync(path, res_type, callback);
        }

        /// <summary>
        /// Same flow as LoadEffIE but with a runtime Type. The callback gets the untyped object or
        /// null.
        /// </summary>
        public IEnumerator CoLoadAsync(string path, System.Type res_type, Action<UnityEngine.Object> callback, bool needlmh = true, bool isResident = false)
        {
            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                yield break;
            }
            string oldPath = path;
            if (needlmh && path.IndexOf(".prefab") != -1 && path.IndexOf("EffPref") != -1)
            {
                if (UISettingMgr.Instance.Quality == 0)
                {
                    path = path.Replace(".prefab", "_h.prefab");
                }
                else if (UISettingMgr.Instance.Quality == 1)
                {
                    path = path.Replace(".prefab", "_m.prefab");
                }
                else
                {
                    path = path.Replace(".prefab", "_l.prefab");
                }
            }
            path = prefixPath + path;
            var info = currentPackage.GetAssetInfo(path);
            if (info == null || !string.IsNullOrEmpty(info.Error))
            {
                path = prefixPath + oldPath;
            }
            var handle = currentPackage.LoadAssetAsync(path, res_type);
            yield return handle;
            if (handle.AssetObject == null)
            {
                handle.Release();
            }
            else if (isResident)
            {
                AddResidentHandle(path, handle);
            }
            else
            {
                handlesCollection.Add(handle);
            }
            callback?.Invoke(handle?.AssetObject);
        }

        /// <summary>
        /// Takes a complete asset path, so the fallback and the resident key use the path exactly
        /// as given, without prefixPath.
        /// </summary>
        public IEnumerator CoLoadAsyncFullPath(string path, System.Type res_type, Action<UnityEngine.Object> callback, bool needlmh = true, bool isResident = false)
        {
            if (currentPackage == null)
            {
                QDebug.LogError("异常：Package为NULL！");
                yield break;
            }
            string oldPath = path;
            if (needlmh && path.IndexOf(".prefab") != -1 && path.IndexOf("EffPref") != -1)
            {
                if (UISettingMgr.Instance.Quality == 0)
                {
                    path = path.Replace(".prefab", "_h.prefab");
                }
                else if (UISettingMgr.Instance.Quality == 1)
                {
                    path = path.Replace(".prefab", "_m.prefab");
                }
                else
                {
                    path = path.Replace(".prefab", "_l.prefab");
                }
            }
            var info = currentPackage.GetAssetInfo(path);
            if (info == null || !string.IsNullOrEmpty(info.Error))
            {
                path = oldPath;
            }
            var handle = currentPackage.LoadAssetAsync(path, res_type);
            yield return handle;
            if (handle.AssetObject == null)
            {
                handle.Release();
            }
            else if (isResident)
            {
                AddResidentHandle(path, handle);
            }
            else
            {
                handlesCollection.Add(handle);
            }
            callback?.Invoke(handle?.AssetObject);
        }

        public YooAsset.ResourcePackage GetCurrentPackage()
        {
            return currentPackage;
        }

        /// <summary>
        /// The path is relative to prefixPath and must match a handle's asset path exactly. An
        /// effect loaded under its quality-suffixed path is released only by passing that suffixed
        /// path.
        /// </summary>
        public void ReleaseResident(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = prefixPath + path;
            // Walks backwards so RemoveAt does not shift unvisited entries. Every matching handle
            // is released, not just the first.
            for (int i = handlesCollectionResident.Count - 1; i >= 0; i--)
            {
                AssetInfo assetInfo = handlesCollectionResident[i].GetAssetInfo();
                if (assetInfo != null && assetInfo.AssetPath == path)
                {
                    handlesCollectionResident[i].Release();
                    handlesCollectionResident.RemoveAt(i);
                }
            }
            handlesMapResident.Remove(path);
        }
        
        public void ClearUnResidentRes()
        {
            // Handles still loading are kept, and a later call releases them once they are done.
            for (int i = handlesCollection.Count - 1; i >= 0; i--)
            {
                if (handlesCollection[i].IsDone)
                {
                    handlesCollection[i].Release();
                    handlesCollection.RemoveAt(i);
                }
            }
            if (currentPackage != null)
            {
                currentPackage.UnloadUnusedAssets();
            }
            // The coroutine throttles itself, so calling this often triggers at most one
            // unload-and-collect every 180 seconds.
            StartCoroutine(ClearResourcesAndGCCollect());
        }

        /// <summary>
        /// Releases every handle, pending or done, resident or not, and empties both lists and the
        /// map. Any handle a caller still holds should be treated as released.
        /// </summary>
        public void ClearAllRes()
        {
            for (int i = 0; i < handlesCollection.Count; i++)
            {
                handlesCollection[i].Release();
            }
            handlesCollection.Clear();
            for (int i = 0; i < handlesCollectionResident.Count; i++)
            {
                handlesCollectionResident[i].Release();
            }
            handlesCollectionResident.Clear();
            handlesMapResident.Clear();
            if (currentPackage != null)
            {
                currentPackage.UnloadUnusedAssets();
            }
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Compared with the current Unix time in seconds. Once that time is later, each cleanup
        /// skips the throttle and collects at once.
        /// </summary>
        private long collectGCTime = 9711426670L;
        /// <summary>
        /// A value of -1 means no collection time has been recorded yet.
        /// </summary>
        private float lastCollectGCTime = -1f;
        private IEnumerator ClearResourcesAndGCCollect()
        {
            DateTimeOffset dto = new DateTimeOffset(DateTime.Now);
            if( dto.ToUnixTimeSeconds() > collectGCTime)
            {
                Resources.UnloadUnusedAssets();
                CallInvokeM();
                yield break;
            }
            // The first call only records the current time. Since the gap is then 0 and not above
            // 180, it returns without collecting.
            if (lastCollectGCTime <= 0)
            {
                lastCollectGCTime = Time.realtimeSinceStartup;
            }
            // For example, with a recorded time of 10 s, a call at 100 s (gap 90) is skipped, and
            // a call at 200 s (gap 190) resets the time to 200 and collects.
            if (Time.realtimeSinceStartup - lastCollectGCTime <= 180)
            {
                yield break;
            }
            lastCollectGCTime = Time.realtimeSinceStartup;
            // Unloading and collection are spread over about four seconds instead of running in
            // the frame that requested cleanup.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.5f);
            Resources.UnloadUnusedAssets();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            CallInvokeM();
        }

        private void CallInvokeM()
        {
            // Looks up the parameterless GC.Collect overload through reflection and invokes it as
            // a static method.
            typeof(GC).GetMethod("Collect", System.Type.EmptyTypes).Invoke(null, null);
        }

        /// <summary>
        /// 检查资源是否存在
        /// </summary>
        /// <returns></returns>
        public bool CheckAssetExist(string path)
        {
            if (currentPackage == null)
            {
                QDebug.LogError("检查资源是否存在异常：Package为NULL！");
                return false;
            }
            // Checks only that the location is known to the package, not that its bundle is local.
            path = prefixPath  + path;
            return currentPackage.CheckLocationValid(path);
        }

        public bool CheckHasDownloaded(string tagName)
        {
            return ResTagDownloadMgr.CheckHasDownloaded(tagName);
        }
        
        public void DownloadResByTagBackGround(string tag)
        {
            // Tags that CheckHasDownloaded already reports as complete are not queued.
            if (CheckHasDownloaded(tag) == false)
            {
                ResTagDownloadMgr.Instance.PushBackgroundTask(tag);
            }
        }
        
        public void DownloadResByTagFront(string tag)
        {
            if (CheckHasDownloaded(tag) == false)
            {
                ResTagDownloadMgr.Instance.PushFrontTask(tag);
            }
        }
        
        public void DownloadResByTagFrontWithWindow(string tag, string title, Action<string> callBack = null)
        {
            // Progress and size are snapshots taken before the task is pushed. An unstarted or
            // unqueued tag shows 0 for both, and later values arrive through the events.
            var config = new DDZUILoadTipsViewData();
            config.finishAction = callBack;
            config.isLoading = true;
            config.progress = ResTagDownloadMgr.Instance.GetProgressByTagName(tag);
            // Integer MiB, for example 52,428,800 remaining bytes gives 50.
            config.size = ResTagDownloadMgr.Instance.GetLeftDownloadSizeByTagName(tag) / (1024 * 1024);
            config.progressEventInt = 20011204;
            config.progressExEventInt = 20011205;
            config.progressFinishEventInt = 20011206;
            config.pauseAction = OnPauseAction;
            config.startAction = OnStartAction;
            config.title = title;
            // The tag is passed as extraData and comes back as the argument of the pause and start
            // actions.
            config.extraData = tag;
            DDZUIMgr.Instance.OpenWindow<DDZUILoadTipsView>((view) =>
            {
                // The tag is moved to the front only after the window has opened, so its progress
                // events have a listener. This method does not check whether the tag is already
                // downloaded.
                ResTagDownloadMgr.Instance.PushFrontTask(tag);
            }, config);
        }
        
        public void CheckAndDownloadResByTagFrontWithWindow(string tag, string title, Action<string> callBack = null)
        {
            if (CheckHasDownloaded(tag) == false)
            {
                DownloadResByTagFrontWithWindow(tag, title, callBack);
            }
            else
            {
                // Already-downloaded tags skip the window, and the callback receives the tag
                // immediately.
                if (callBack != null)
                {
                    callBack(tag);
                }
            }
        }
        
        private void OnPauseAction(string tag = null)
        {
            // Manual pause moves the tag to the back of the queue and keeps it from auto-resuming.
            ResTagDownloadMgr.Instance.PauseDownloadManual(tag);
        }

        private void OnStartAction(string tag = null)
        {
            ResTagDownloadMgr.Instance.ResumeDownloadManual(tag);
        }
    }
}
