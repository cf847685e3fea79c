/*
 * Loads assets through a singleton manager that asks ResourceMgr for a load handle and wraps it in
 * an AssetAsyncLoader. The loader types derive from ResourceAsyncOperation, which implements
 * IEnumerator so a loader can be yielded from a Unity coroutine. The coroutine resumes until
 * IsDone reports true. Subclasses supply Update, IsDone and Progress, and clear their held
 * references in Dispose.
 */
using System;
using System.Collections;
using UnityEngine;
using YooAsset;

namespace DDZ.AssetBundles
{
    public class AssetBundleManager : MonoSingleton<AssetBundleManager>
    {
        /// <summary>
        /// isResident is passed straight to ResourceMgr. The returned loader is already initialised
        /// with the handle, so callers can yield it or poll isDone and progress.
        /// </summary>
        public BaseAssetAsyncLoader LoadAssetAsync(string assetPath, Type assetType, bool isResident = false)
        {
            var handle = MonoSingleton<ResourceMgr>.Instance.LoadAssetRetHandle(assetPath, isResident);
            var loader = AssetAsyncLoader.Get();
            loader.Init(handle);
            return loader;
        }

        public void UnloadAB()
        {
        }

        public void SetAssetBundleResident(string assetbundleName, bool resident)
        {
        }
    }

    abstract public class ResourceAsyncOperation : IEnumerator, IDisposable
    {
        #region
        /// <summary>
        /// A null Current makes a Unity coroutine wait one frame before it calls MoveNext again.
        /// </summary>
        public object Current
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IEnumerator
        public bool isDone
        {
            get
            {
                return IsDone();
            }
        }

        public float progress
        {
            get
            {
                return Progress();
            }
        }

        /// <summary>
        /// Move iterator to the next, see details in Unity manual.
        /// </summary>
        public bool MoveNext()
        {
            // Returning true while the load is unfinished keeps the coroutine suspended, and the
            // first false ends the yield.
            return !IsDone();
        }

        /// <summary>
        /// Has no effect in this class, see details in Unity manual.
        /// </summary>
        public void Reset()
        {
        }

        #endregion

        /// <summary>
        /// The base does nothing, so subclasses override it to drop the references they hold.
        /// </summary>
        virtual public void Dispose()
        {
        }

        abstract public void Update();

        abstract public bool IsDone();

        abstract public float Progress();
    }

    abstract public class BaseAssetBundleAsyncLoader : ResourceAsyncOperation
    {
        // The asset bundle name that is managed.
        public string assetbundleName { get; protected set; }

        public AssetBundle assetbundle { get; protected set; }

        /// <summary>
        /// This only nulls the name and bundle properties and does not call AssetBundle.Unload.
        /// </summary>
        public override void Dispose()
        {
            assetbundleName = null;
            assetbundle = null;
        }
    }

    abstract public class BaseAssetAsyncLoader : ResourceAsyncOperation
    {
        // The asset that is managed.
        public virtual UnityEngine.Object asset { get; protected set; }

        public override void Dispose()
        {
            asset = null;
        }
    }

    /// <summary>
    /// Pairs a bundle name with the asset name inside that bundle.
    /// </summary>
    public class ResourcesMapItem
    {
        public string assetbundleName;
        public string assetName;
    }
}
