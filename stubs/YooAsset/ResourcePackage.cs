// Stand-in for YooAsset.ResourcePackage: a package whose content is local blank placeholders (missing art). The
// version a package runs is the one its manifest update made active; with all content on the device, a downloader
// finds nothing to fetch and no server is contacted.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace YooAsset
{
    public class ResourcePackage
    {
        /// <summary>The version of the content that ships with the stand-in.</summary>
        public const string LocalVersion = "local";

        private string _activeVersion;

        public string PackageName { get; }
        public EOperationStatus InitializeStatus { get; private set; } = EOperationStatus.None;

        internal ResourcePackage(string packageName) { PackageName = packageName; }

        public InitializationOperation InitializeAsync(InitializeParameters parameters)
        {
            string error = parameters == null ? "Initialize parameters is null" : null;
            if (parameters is HostPlayModeParameters host && host.RemoteServices == null) error = "Remote services is null";
            var op = new InitializationOperation(error) { RecordVersion = _activeVersion ?? LocalVersion, PackageVersion = LocalVersion };
            InitializeStatus = op.Status;
            if (error == null && _activeVersion == null) _activeVersion = LocalVersion;
            return op;
        }

        /// <summary>
        /// appendTimeTicks and timeout are ignored, and LocalVersion is always reported; in
        /// YooAsset this asks the remote server for the latest package version.
        /// </summary>
        public UpdatePackageVersionOperation UpdatePackageVersionAsync(bool appendTimeTicks = true, int timeout = 60)
            => new UpdatePackageVersionOperation(LocalVersion, CheckInitialized());

        public UpdatePackageManifestOperation UpdatePackageManifestAsync(string packageVersion, bool autoSaveVersion = true, int timeout = 60)
        {
            string error = CheckInitialized() ?? (string.IsNullOrEmpty(packageVersion) ? "Package version is null or empty." : null);
            if (error == null) _activeVersion = packageVersion;
            return new UpdatePackageManifestOperation(error);
        }

        public string GetPackageVersion() => _activeVersion;

        public bool CheckLocationValid(string location) => !string.IsNullOrEmpty(location);

        public ResourceDownloaderOperation CreateResourceDownloader(int downloadingMaxNumber, int failedTryAgain, int timeout = 60) => new ResourceDownloaderOperation();
        public ResourceDownloaderOperation CreateResourceDownloader(string tag, int downloadingMaxNumber, int failedTryAgain, int timeout = 60) => new ResourceDownloaderOperation();
        public ResourceDownloaderOperation CreateResourceDownloader(string[] tags, int downloadingMaxNumber, int failedTryAgain, int timeout = 60) => new ResourceDownloaderOperation();
        public ResourceDownloaderOperation CreateBundleDownloader(string[] locations, int downloadingMaxNumber, int failedTryAgain, int timeout = 60) => new ResourceDownloaderOperation();

        public ResourceDownloaderOperation CreateBundleDownloader(string location, int downloadingMaxNumber, int failedTryAgain, int timeout = 60) => new ResourceDownloaderOperation();

        /// <summary>Whether the location's bundle must still be fetched; all of the stand-in's content is on the device.</summary>
        public bool IsNeedDownloadFromRemote(string location) => false;

        public AssetInfo GetAssetInfo(string location) => new AssetInfo(PackageName, location, null, CheckLocationValid(location) ? null : $"Invalid location : {location}");

        public ClearUnusedCacheFilesOperation ClearUnusedCacheFilesAsync() => new ClearUnusedCacheFilesOperation();

        /// <summary>
        /// Does nothing here; YooAsset unloads assets and bundles that are no longer referenced.
        /// </summary>
        public void UnloadUnusedAssets() { }

        public AssetOperationHandle LoadAssetSync<TObject>(string location) where TObject : UnityEngine.Object => LoadAssetSync(location, typeof(TObject));
        public AssetOperationHandle LoadAssetSync(string location, Type type) => new AssetOperationHandle(Info(location, type), CheckLoad(location));
        public AssetOperationHandle LoadAssetAsync<TObject>(string location) where TObject : UnityEngine.Object => LoadAssetAsync(location, typeof(TObject));
        public AssetOperationHandle LoadAssetAsync(string location, Type type)
        {
            AssetOperationHandle handle = LoadAssetSync(location, type);
            handle.awaitsUpdate = true;
            return handle;
        }

        public RawFileOperationHandle LoadRawFileSync(string location) => new RawFileOperationHandle(Info(location, null), CheckLoad(location));

        public SceneOperationHandle LoadSceneAsync(string location, LoadSceneMode sceneMode = LoadSceneMode.Single, bool suspendLoad = false, int priority = 100)
        {
            string error = CheckLoad(location);
            if (error == null) SceneManager.LoadSceneAsync(Path.GetFileNameWithoutExtension(location), sceneMode);
            return new SceneOperationHandle(Info(location, null), error);
        }

        private AssetInfo Info(string location, Type type) => new AssetInfo(PackageName, location, type);

        private string CheckInitialized() => InitializeStatus == EOperationStatus.Succeed ? null : $"Package {PackageName} is not initialized.";

        private string CheckLoad(string location)
        {
            string error = CheckInitialized() ?? (_activeVersion == null ? "Package manifest is not loaded." : null);
            if (error == null && !CheckLocationValid(location)) error = $"Invalid location : {location}";
            if (error != null) Debug.LogError(error);
            return error;
        }
    }
}
