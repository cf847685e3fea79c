/*
 * Holds a YooAsset load handle and releases it when its GameObject is destroyed. It releases only
 * a handle that is still valid, then clears the field so no second release happens.
 */
using UnityEngine;
using YooAsset;

namespace Fish
{
    public class AutoReleaseHandle : MonoBehaviour
    {
        public AssetOperationHandle Handle;
        public void Awake()
        {
        }

        public void OnDestroy()
        {
            if (Handle != null && Handle.IsValid)
            {
                Handle.Release();
                Handle = null;
            }
        }
    }
}
