/*
 * Drives startup. Awake configures the app and creates the YooAsset package. The Start coroutine
 * then initializes the package, retrying every second without a practical limit. In host mode it
 * shows a loading view, updates the package version and manifest, and downloads the DDZMainTag
 * files before loading and instantiating the GameStart prefab. Each step's coroutine writes its
 * outcome to the shared _assetState and to an error field (initYooAssetsError or hasError), and
 * Start polls _assetState. When a step gives up after ten tries, the flow waits on a notice whose
 * retry button restarts that step and whose cancel button quits. Bundles are read through an
 * XOR-decoding file stream handed to YooAsset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DDZ.Bridge;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using YooAsset;
using UnityEngine.Events;
using DG.Tweening;
using QFramework;

namespace DDZ.IN
{
    public class DDZGameLauncher : MonoBehaviour
    {
        [Header("玩法模式")]
        EPlayMode GamePlayMode;
        
        [Header("引导界面")] 
        private int initYooAssetsError = 0;

        private Transform LogoLayer;
        private GameObject SplashObj;
        private Text SplashInfo;
        private bool hasError = false;
        private InAssetState _assetState;

        /// <summary>
        /// Real time when Start began; the splash logic measures its 2-second minimum from this
        /// value.
        /// </summary>
        private float _endterTime = 0;
        private GameObject _inLoadingObj;
        private InLoadingView _loadingView;

        /// <summary>
        /// Cached so the retry loops do not allocate a new wait object on each iteration.
        /// </summary>
        private WaitForSeconds retryOneSecTimeWait = new WaitForSeconds(1f);
        private WaitForSeconds retryTwoSecTimeWait = new WaitForSeconds(2.0f);
        void Awake()
        {
            QDebug.LogError("=====>Awake");

            // A GameObject named LogoLayer must exist in the scene; it parents the loading view
            // and holds the Splash child.
            LogoLayer = GameObject.Find("LogoLayer").transform;
            
            // Kept across scene loads so the startup coroutines keep running until GameStart takes
            // over.
            DontDestroyOnLoad(gameObject);
            Application.runInBackground = true;
            Application.targetFrameRate = 60;
            Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
            Input.multiTouchEnabled = false;

            // Host mode is set here unconditionally, so the non-host branches in Start and
            // InitialYooAssets are reached only if this assignment changes.
            GamePlayMode = EPlayMode.HostPlayMode;

            Transform SplashLayer = LogoLayer.Find("Splash");
            SplashObj = SplashLayer.gameObject;
            SplashInfo = SplashObj.transform.Find("initTip").GetComponent<Text>();
            Destroy(SplashObj);

            // YooAssets must be initialized before a package is created; registering the package
            // with InLoader lets the later InLoad call find it.
            YooAssets.Initialize();
            YooAssets.CreatePackage("DDZBSBMainPackage");

            InLoader.Instance.SetCurPackage("DDZBSBMainPackage");
            QDebug.LogError("=====>Awake");
        }


        IEnumerator Start()
        {
            QDebug.LogError("=====>Start");
            _endterTime = Time.realtimeSinceStartup;
            // Passing 0 turns the retry count into Int32.MaxValue, so in practice this returns
            // only after a successful initialization; the check below stops startup if it still
            // failed.
            yield return InitialYooAssets(0);
            if (initYooAssetsError > 0)
            {
                yield break;
            }

            QDebug.LogError("=====>GamePlayMode : " + GamePlayMode.ToString());
            if (GamePlayMode == EPlayMode.HostPlayMode)
            {
                QDebug.LogError("=====>Start GamePlayMode == HostPlayMode");
                ResourceRequest op = Resources.LoadAsync<GameObject>("InLoading");
                yield return op;
                // Builds the loading view under LogoLayer and starts the splash hide timing.
                InitLoading(op);

                QDebug.LogError("=====>Start InLoading.prefab end");

                yield return UPByYooAssetsVersionDuoci();
                
                QDebug.LogError("=====>Start UPByYooAssetsVersionDuoci end");

                // The version step may end in error and show a notice whose retry button starts a
                // fresh run, so this loop waits until some run reports VeSuccess or the app quits.
                while (_assetState != InAssetState.VeSuccess)
                {
                    yield return null;
                }

                yield return UPByYooAssetsMainTagDuoci();
                
                QDebug.LogError("=====>Start UPByYooAssetsMainTagDuoci end");

                // Same wait for the tag download, whose retry is also started from its notice.
                while (_assetState != InAssetState.MainTagSuccess)
                {
                    yield return null;
                }
            }
            else
            {
                QDebug.LogError("=====>Start HideSplashImage");
                HideSplashImage();
            }
            
            InAsHelper.LoadMainDDZAS();
            
            // Outside host mode no loading view was created, so the text update is guarded.
            if (_loadingView != null)
            {
                _loadingView._curInfoText.text = $"好运正在路上！！！";
            }

            // GameStart is loaded from the main package, and InitGameStart receives the resulting
            // handle.
            yield return InLoader.Instance.InLoad<GameObject>("Assets/AssetsDDZ/Res/UI/Prefabs/Common/DDZLauncher/GameStart.prefab",InitGameStart,"DDZBSBMainPackage");
        }

        void SetFishParam()
        {
        }
        
        void SetMJParam()
        {
        }

        /// <summary>
        /// Instantiates the loading prefab from a Resources request under LogoLayer, resets its
        /// scale and position, and caches its InLoadingView; the splash hide runs whether or not
        /// the request finished.
        /// </summary>
        void InitLoading(ResourceRequest op)
        {
            QDebug.LogError("=====>Start InLoading.prefab op.IsDone : " + op.isDone);
            if (op.isDone)
            {
                _inLoadingObj = Instantiate(op.asset as GameObject, LogoLayer);
                _inLoadingObj.TryGetComponent(out _loadingView);
                _inLoadingObj.name = op.asset.name;
                _inLoadingObj.transform.localScale = Vector3.one;
                _inLoadingObj.transform.localPosition = Vector3.zero;
            }
            
            QDebug.LogError("=====>InitLoading HideSplashImage");
            HideSplashImage();
        }
        
        void InitLoading(AssetOperationHandle handle)
        {
            QDebug.LogError("=====>Start InLoading.prefab handle.IsDone : " + handle.IsDone);
            if (handle.IsDone)
            {
                _inLoadingObj = Instantiate(handle.AssetObject as GameObject, LogoLayer);
                _inLoadingObj.TryGetComponent(out _loadingView);
                _inLoadingObj.name = handle.AssetObject.name;
                _inLoadingObj.transform.localScale = Vector3.one;
                _inLoadingObj.transform.localPosition = Vector3.zero;
            }

            QDebug.LogError("=====>InitLoading HideSplashImage");
            HideSplashImage();
        }
        
        /// <summary>
        /// Reusable dialog: listeners are removed before new ones are added, so repeated notices do
        /// not stack callbacks on the buttons.
        /// </summary>
        void ShowLoadingNotice(string des,UnityAction trueCal,UnityAction closeCal)
        {
            if (!_loadingView._noticeNode.activeSelf)
            {
                _loadingView._noticeNode.SetActive(true);
            }
            _loadingView._noticeInfo.text = des;
            
            _loadingView._trueButton.onClick.RemoveAllListeners();
            _loadingView._trueButton.onClick.AddListener(trueCal);
            _loadingView._closeButton.onClick.RemoveAllListeners();
            _loadingView._closeButton.onClick.AddListener(closeCal);
        }
        
        void CloseLoadingotice()
        {
            if (_loadingView._noticeNode.activeSelf)
            {
                _loadingView._noticeNode.SetActive(false);
            }
            _loadingView._trueButton.onClick.RemoveAllListeners();
            _loadingView._closeButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Final step: the GameStart instance persists across scenes, then the loading view is
        /// removed, InLoader releases its handles and is reset, and the cached update operations
        /// are dropped.
        /// </summary>
        void InitGameStart(AssetOperationHandle handle)
        {
            GameObject ob = Instantiate(handle.AssetObject as GameObject);
            ob.name = handle.AssetObject.name;
            ob.transform.localScale = Vector3.one;
            ob.transform.localPosition = Vector3.zero;
            DontDestroyOnLoad(ob);
            
            if (_inLoadingObj != null)
            {
                Destroy(_inLoadingObj);
            }
            InLoader.Destroy();

            operationVer = null;
            operationManifest = null;
        }

        /// <summary>
        /// Retries initialization with a one-second pause between attempts; a retryTime of zero or
        /// less means Int32.MaxValue attempts. The state ends at InitSuccess, or at InitError with
        /// a failure message if every attempt failed.
        /// </summary>
        IEnumerator InitialYooAssets(int retryTime)
        {
            if (SplashInfo != null && !SplashInfo.gameObject.activeSelf)
            {
                SplashInfo.gameObject.SetActive(true);
            }
            
            if (retryTime <= 0)
            {
                retryTime = Int32.MaxValue;
            }

            

            for (int retry = 0;retry < retryTime; ++retry)
            {
                yield return InitialYooAssets();
                if (initYooAssetsError == 0)
                {
                    _assetState = InAssetState.InitSuccess;
                    break;
                }

                if (SplashInfo != null)
                {
                    SplashInfo.text = "初始化重试...";
                }
                _assetState = InAssetState.InitRetry;
                yield return retryOneSecTimeWait;
            }

            if (initYooAssetsError > 0)
            {
                if (SplashInfo != null)
                {
                    SplashInfo.text = "游戏初始化失败，请检查网络！！！";
                }
                _assetState = InAssetState.InitError;
            }
        }


        /// <summary>
        /// One attempt: sets initYooAssetsError to 1 on failure and leaves it at 0 otherwise, which
        /// the retry loop reads.
        /// </summary>
        private IEnumerator InitialYooAssets()
        {
            initYooAssetsError = 0;
            if (SplashInfo != null)
            {
                SplashInfo.text = "正在初始化中...";
            }

            _assetState = InAssetState.Initing;
            // 获取资源文件管理器(按照指定的默认资源包名称获取)
            ResourcePackage package = YooAssets.TryGetPackage("DDZBSBMainPackage");
            if (package == null)
            {
                package = YooAssets.CreatePackage("DDZBSBMainPackage");
            }
 
            // 单机运行模式
            if (GamePlayMode == EPlayMode.OfflinePlayMode)
            {
                OfflinePlayModeParameters createParameters = new OfflinePlayModeParameters();
                InitializationOperation initOperation = package.InitializeAsync(createParameters);
                yield return initOperation;
 
                if (initOperation.Status != EOperationStatus.Succeed)
                {
                    initYooAssetsError = 1;
                    RealLogError($" 初始化失败,错误码：{initYooAssetsError}");
                }
            }
 
            // 联机运行模式
            else if (GamePlayMode == EPlayMode.HostPlayMode)
            {
                // A package that already initialized successfully is left alone, so an attempt
                // after success changes nothing here.
                if (package.InitializeStatus != EOperationStatus.Succeed)
                {
                    // Each remote root is a CDN base followed by the package name, a slash and the
                    // version string.
                    string cdnString1 = $"{InPackageConst.AssetBundleCDNAddr1}{"DDZBSBMainPackage"}/{InPackageConst.GetVersionIntStr()}";
                    string cdnString2 = $"{InPackageConst.AssetBundleCDNAddr2}{"DDZBSBMainPackage"}/{InPackageConst.GetVersionIntStr()}";
                    
                    QDebug.LogError($"=====>InitialYooAssets cdnString1 : " + cdnString1);
                    QDebug.LogError($"=====>InitialYooAssets cdnString2 : " + cdnString2);
                    
                    HostPlayModeParameters createParameters = new HostPlayModeParameters();
                    // Built-in lookups use the StreamingAssets manifest, bundles are decrypted by
                    // GameDecryptionServices, and no file is reported as delivered.
                    createParameters.BuildinQueryServices = new DDZGameQueryServices();
                    createParameters.RemoteServices = new HostRemoteServices(cdnString1,cdnString2);
                    createParameters.DecryptionServices = new GameDecryptionServices();
                    createParameters.DeliveryQueryServices = new DefaultDeliveryQueryServices();
                    createParameters.ClearManifestFilesWhenOverrideInstall = true;

                    InitializationOperation initOperation = package.InitializeAsync(createParameters);
                    yield return initOperation;
                    Debug.Log($"error:{initOperation.Error?.ToString()},{initOperation.Status},{initOperation.PackageVersion},{initOperation.RecordVersion},{initOperation.IsDone},{initOperation.Progress}");
                    

                    if (initOperation.Status != EOperationStatus.Succeed)
                    {
                        initYooAssetsError = 1;
                        RealLogError($"cdn1:{cdnString1} cdn1:{cdnString2} 初始化失败,错误码：{initYooAssetsError}");
                    }
                }
            }
        }


        /// <summary>
        /// Kept between attempts: a successful version request is reused, so retries repeat only
        /// the manifest download, and the manifest operation is later used to save the version.
        /// </summary>
        UpdatePackageVersionOperation operationVer;
        UpdatePackageManifestOperation operationManifest;
        private int retryMainTagTimes;

        /// <summary>
        /// Up to ten attempts one second apart. On success it sets VeSuccess; otherwise it shows
        /// the retry-or-quit notice and sets VerError.
        /// </summary>
        IEnumerator UPByYooAssetsVersionDuoci()
        {
            _loadingView._curInfoText.text = $"正在检查资源...";
            for (int retry = 0;retry < 10; ++retry)
            {
                yield return UPYooAssetsVersion();
                if (initYooAssetsError == 0)
                {
                    
                    _assetState = InAssetState.VeSuccess;
                    
                    break;
                }

                _assetState = InAssetState.VerRetry;
                _loadingView._curInfoText.text = $"正在检查资源重试...";
                yield return retryOneSecTimeWait;
            }

            if (initYooAssetsError > 0)
            {
                ShowLoadingNotice($"游戏检查资源版本失败,请检查网络并重试！取消将无法进入游戏并退出！",RetryUPByYooAssetsVer,CloseAndQuit);

                _loadingView._curInfoText.text = $"检查资源失败！！！";
                _assetState = InAssetState.VerError;
            }
        }

        void CloseAndQuit()
        {
            QDebug.LogError("CloseAndQuit");
            // Stops Start's polling loop and any running update coroutine before quitting.
            StopAllCoroutines();
            CloseLoadingotice();
            Application.Quit();
        }


        /// <summary>
        /// Hides the notice and starts a new batch of ten attempts; Start is still polling
        /// _assetState for the result.
        /// </summary>
        void RetryUPByYooAssetsVer()
        {
            CloseLoadingotice();
            StartCoroutine(UPByYooAssetsVersionDuoci());
        }
        /// <summary>
        /// Error codes: 2 when the version request fails (the manifest step is then skipped), 3
        /// when the manifest download fails, and 0 on success.
        /// </summary>
        IEnumerator UPYooAssetsVersion()
        {
            //更新日志
            initYooAssetsError = 0;
            _assetState = InAssetState.VerIng;
            ResourcePackage package = YooAssets.TryGetPackage("DDZBSBMainPackage");
            if (package == null)
            {
                package = YooAssets.CreatePackage("DDZBSBMainPackage");
            }
            if (operationVer == null || operationVer.Status != EOperationStatus.Succeed)
            {
                operationVer = package.UpdatePackageVersionAsync(true);
                yield return operationVer;

                if (operationVer.Status != EOperationStatus.Succeed)
                {
                    initYooAssetsError = 2;
                    RealLogError($"检查资源失败:版本号文件下载失败! : {operationVer.Error}");
                    yield break;
                }
            }
            operationManifest = package.UpdatePackageManifestAsync(operationVer.PackageVersion);
            if (_loadingView != null)
            {
                _loadingView._curSlider.value = 0.0f;
            }
            float totalTime = 0.0f;

            // The slider shows elapsed time, not real progress: it advances by frame time up to
            // 0.9 while the manifest downloads, so after 0.5 s it reads 0.5, and it jumps to 1
            // when the operation ends.
            while (operationManifest.Status == EOperationStatus.Processing)
            {
                if (_loadingView != null)
                {
                    if (totalTime < 0.9f)
                    {
                        _loadingView._curSlider.value = totalTime;
                        totalTime += Time.deltaTime;
                    }
                    else
                    {
                        _loadingView._curSlider.value = 0.9f;
                    }
                }

                yield return null;
            }

            yield return operationManifest;
            
            if (_loadingView != null)
            {
                _loadingView._curSlider.value = 1.0f;
            }
            if (operationManifest.Status != EOperationStatus.Succeed)
            {
                initYooAssetsError = 3;
                RealLogError($"检查资源失败:清单文件下载失败! : {operationManifest.Error}");
            }
            else
            {
                initYooAssetsError = 0;
            }
        }

        /// <summary>
        /// Ten attempts two seconds apart, judged by hasError rather than initYooAssetsError; after
        /// the last failure it shows the retry-or-quit notice and sets MainTagError.
        /// </summary>
        IEnumerator UPByYooAssetsMainTagDuoci()
        {
            _loadingView._curInfoText.text = $"正在检查资源...";
            for (int retry = 0;retry < 10; ++retry)
            {
                yield return UPYooAssetMainTag();
                if (hasError == false)
                {
                    _assetState = InAssetState.MainTagSuccess;
                    break;
                }

                _assetState = InAssetState.MainTagRetry;
                _loadingView._curInfoText.text = $"正在检查资源重试...";
                yield return retryTwoSecTimeWait;
            }

            if (hasError == true)
            {
                ShowLoadingNotice($"游戏资源更新失败,请检查网络并重试！关闭将无法进入游戏并退出！",RetryUPByYooAssetsMainTag,CloseAndQuit);

                _loadingView._curInfoText.text = $"检查资源失败！！！";
                _assetState = InAssetState.MainTagError;
            }
        }

       
        void RetryUPByYooAssetsMainTag()
        {
            CloseLoadingotice();
            StartCoroutine(UPByYooAssetsMainTagDuoci());
        }

        IEnumerator UPYooAssetMainTag()
        {
            _assetState = InAssetState.MainTagIng;
            ResourcePackage package = YooAssets.TryGetPackage("DDZBSBMainPackage");
            if (package == null)
            {
                package = YooAssets.CreatePackage("DDZBSBMainPackage");
            }
            // Downloader for the DDZMainTag files not yet cached: up to 20 concurrent downloads, 3
            // retries per failed file and a 60-second timeout.
            ResourceDownloaderOperation downloaderMainTag = package.CreateResourceDownloader("DDZMainTag", 20, 3, 60);
            downloaderMainTag.OnDownloadProgressCallback = OnDownloadProgress;
            downloaderMainTag.OnDownloadErrorCallback = OnDownloadError;

            // The progress text and the funnel start event appear only when something remains to
            // download.
            if (downloaderMainTag.TotalDownloadBytes > downloaderMainTag.CurrentDownloadBytes)
            {
                _loadingView._curSlider.value = 0.0f;
                _loadingView._curInfoText.text = $"正在更新资源：0% [0/{downloaderMainTag.TotalDownloadCount}]";
                //bridge
                DDZGAManagerBridge.Instance.track(INEventType.game, InEventStr.Funnel, new string[] { "card1", "DDZGameLauncher", "card2", "UPMainTag_Start" });
            }

            QDebug.Log($"需要下载的文件总数：{downloaderMainTag.TotalDownloadCount} 总大小 : {GetMBStr(downloaderMainTag.TotalDownloadBytes)}MB");

            downloaderMainTag.BeginDownload();
            yield return downloaderMainTag;
            
            
            if (downloaderMainTag.Status == EOperationStatus.Succeed)
            {
                //更新成功
                if (operationManifest != null && operationManifest.Status == EOperationStatus.Succeed)
                {
                    // The new version is saved only after all tagged files have downloaded, so it
                    // is recorded only once its files are present.
                    operationManifest.SavePackageVersion();
                }

                
                
                hasError = false;
            }
            else
            {
                //更新失败
                hasError = true;
                RealLogError($"更新失败:资源文件下载失败! : {downloaderMainTag.Error}");
            }
        }

        /// <summary>
        /// Formats bytes as megabytes. For example, 5,242,880 bytes gives 5.0 and prints "5" (F0
        /// rounds), 524,288 bytes gives 0.5 and prints "0.50", and 0.01 MB or less prints "0.01".
        /// </summary>
        string GetMBStr(long loadBytes)
        {
            double loadMB = (loadBytes / 1024.0 / 1024.0);
            var mbstr = "";
            if (loadMB > 0.01)
            {
                mbstr = loadMB < 1.0 ? $"{loadMB:F2}" : $"{loadMB:F0}";
            }
            else
            {
                mbstr = "0.01";
            }
            return mbstr;
        }
        
        void DownTipTrue()
        {
            QDebug.LogError("DownTipTrue");
            isShowIngNotice = false;
            CloseLoadingotice();
        }
        

        /// <summary>
        /// When bytes remain, the text shows a truncated percentage: 50 of 200 bytes gives prog
        /// 0.25, shown as "25%". Otherwise it shows 100% with the total file count on both sides.
        /// </summary>
        void OnDownloadProgress(int totalDownloadCount, int currentDownloadCount, long totalDownloadBytes, long currentDownloadBytes)
        {
            if (totalDownloadBytes - currentDownloadBytes > 0)
            {
                float prog = (float)(currentDownloadBytes / (double)totalDownloadBytes);
                var progInt = (int)(prog * 100);
                _loadingView._curInfoText.text = $"正在更新资源：{progInt}% [{currentDownloadCount}/{totalDownloadCount}]";
                _loadingView._curSlider.value = prog;
            }
            else
            {
                _loadingView._curInfoText.text = $"正在更新资源：100% [{totalDownloadCount}/{totalDownloadCount}]";
                _loadingView._curSlider.value = 1.0f;
            }
        }

        void OnDownloadError(string fileName, string error)
        {
            RealLogError($"{fileName}&&&&&{error}");
        }

        /// <summary>
        /// Keeps the splash visible until at least 2 seconds after Start began. At 0.5 s it
        /// attaches InDestroyByTime with 1.5 s left; at 2 s or later it destroys the splash at
        /// once.
        /// </summary>
        void LoadingComplete()
        {
            if (SplashObj != null)
            {
                float time = 0;
                time = Time.realtimeSinceStartup - _endterTime;
                if (time < 2)
                {
                    time = 2 - time;
                    var inDesTime = (InDestroyByTime)SplashObj.AddComponent(typeof(InDestroyByTime));
                    inDesTime.destroyTime = time;
                }
                else
                {
                    UnityEngine.Object.Destroy(SplashObj);
                    SplashObj = null;
                }
            }
        }

        void HideSplashImageJava()
        {
            
        }
        
        
        /// <summary>
        /// Schedules HideSplashImageJava at the same 2-second mark through Invoke, then handles the
        /// splash object.
        /// </summary>
        public void HideSplashImage()
        {
            QDebug.LogError("=====>HideSplashImage");

            var time = Time.realtimeSinceStartup - _endterTime;
            if (time < 2)
            {
                time = 2 - time;
                
                Invoke("HideSplashImageJava",time);
            }
            else
            {
                HideSplashImageJava();
            }
            LoadingComplete();
        }

        #region birdge

        /// <summary>
        /// Reports the message to the funnel tracker, then turns Unity logging on just for this
        /// error and restores the previous setting, so the error is printed even when logging is
        /// disabled.
        /// </summary>
        private void RealLogError(string logStr)
        {
            DDZGAManagerBridge.Instance.track(INEventType.game, InEventStr.Funnel, new string[]
                { "card1", "DDZGameLauncher", "card2", "RealLogError", "card3", logStr });
            var _DebugerOff = Debug.unityLogger.logEnabled;
            Debug.unityLogger.logEnabled = true;
            Debug.LogError(logStr);
            Debug.unityLogger.logEnabled = _DebugerOff;
        }

        #endregion

        #region downloaddelegatecs

        /// <summary>
        /// QueryDeliveryFiles returns false and GetDeliveryFileInfo returns a default value, so no
        /// file is treated as delivered.
        /// </summary>
        class DefaultDeliveryQueryServices : IDeliveryQueryServices
        {
            public DeliveryFileInfo GetDeliveryFileInfo(string packageName, string fileName)
            {
                return default(DeliveryFileInfo);
            }

            public bool QueryDeliveryFiles(string packageName, string fileName)
            {
                //本地文件置顶，不继续判断预先拷贝文件
                return false;
            }
        }
        
        private bool isShowIngNotice = true;
        
        #endregion


        //------------------------------------------

        #region Decrpt
        private class GameDecryptionServices : IDecryptionServices
        {
            public ulong LoadFromFileOffset(DecryptFileInfo fileInfo)
            {
                return 32;
            }

            public byte[] LoadFromMemory(DecryptFileInfo fileInfo)
            {
                return null;
            }

            /// <summary>
            /// 同步方式获取解密的资源包对象
            /// 注意：加载流对象在资源包对象释放的时候会自动释放
            /// </summary>
            public Stream LoadFromStream(DecryptFileInfo fileInfo)
            {
                // Opened read-only with FileShare.Read, so other readers may open the same file at
                // the same time.
                BundleStream bundleStream = new BundleStream(fileInfo.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                return bundleStream;

            }
            
            public uint GetManagedReadBufferSize()
            {
                return 2048;
            }
        }
        private class BundleStream : FileStream
        {
            public const byte KEY = 64;
            public BundleStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
            {
            }

            public BundleStream(string path, FileMode mode) : base(path, mode)
            {
            }

            /// <summary>
            /// After the base read, XORs the buffer with KEY to decode it, and returns the byte
            /// count reported by the base read.
            /// </summary>
            public override int Read(byte[] array, int offset, int count)
            {
                var index = base.Read(array, offset, count);
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] ^= KEY;
                }
                return index;
            }
        }

        #endregion
    }
}
