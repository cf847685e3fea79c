/*
 * Holds one effect instance's root transform and its state flags; Reset hides and detaches a
 * pooled instance for reuse, while a destroy-type one only loses its reference.
 */
using UnityEngine;

namespace DDZ
{
    public class FxLoader
    {
        public delegate void FxLoaderHandler(FxLoader fx, object param);

        public enum ReleaseType
        {
            Destroy = 0,   // 直接销毁
            Back2Pool = 1, // 回收到资源池
        }

        public Transform transRoot;  // 特效根节点

        public bool isUsing;
        public bool isDestroy;

        public void Reset()
        {
            isUsing = false;
            if (isDestroy)
            {
                transRoot = null;
            }
            else if (null != transRoot)
            {
                transRoot.SetParent(null);
                transRoot.gameObject.SetActive(false);
            }
        }
    }
}
