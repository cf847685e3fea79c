/*
 * Keeps one shared ObjectPool that caches inactive GameObjects in queues keyed by name, so objects
 * can be reused instead of reloaded. GetPrefab takes an object from the queue for prefabName, or
 * loads the asset through Asset.LoadPrefab when that queue is empty or absent. RecyclePrefab
 * deactivates an object and pushes it onto the queue for its name, creating the queue on the first
 * recycle. Getting and recycling must use the same prefabName, because it is the only key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 对象池
    /// </summary>
    public class ObjectPool
    {
        /// <summary>
        /// 对象池-单利
        /// </summary>
        private static ObjectPool instance = null;

        /// <summary>
        /// 获取单利方法
        /// </summary>
        /// <returns></returns>
        public static ObjectPool GetInstance()
        {
            if (instance == null)
                instance = new ObjectPool();
            return instance;
        }

        /// <summary>
        /// 池子-容器
        /// </summary>
        private Dictionary<string, Queue<GameObject>> pools;

        private ObjectPool()
        {
            pools = new Dictionary<string, Queue<GameObject>>();
        }

        /// <summary>
        /// 得到缓存池里对象
        /// </summary>
        /// <param name="prefabName">池子里的名字</param>
        /// <returns></returns>
        public GameObject GetPrefab(string prefabName, string bundleName, string assetName, Transform tran)
        {
            GameObject go;
            // A missing key yields a fresh empty queue that is not stored, so the first call for a
            // name always loads; a queue only enters the dictionary through RecyclePrefab.
            Queue<GameObject> thepool = pools.ContainsKey(prefabName) ? pools[prefabName] : new Queue<GameObject>();

            if (thepool.Count > 0)
            {
                go = thepool.Dequeue();
                // A queued object compares equal to null once Unity has destroyed it, for example
                // along with its parent; such an entry is dropped and replaced by a fresh load.
                if (go == null)
                {
                    go = Asset.LoadPrefab(tran, bundleName, assetName, true);
                }
                go.SetActive(true);
                // RecyclePrefab does not reparent, so a reused object may still sit under its old
                // parent; it is moved under tran here.
                go.transform.SetParent(tran);
            }
            else
            {
                go = Asset.LoadPrefab(tran, bundleName, assetName, true);
            }
            return go;
        }

        public T GetPrefab<T>(string prefabName, string bundleName, string assetName, Transform tran) where T : Component
        {
            GameObject prefabObj = GetPrefab(prefabName, bundleName, assetName, tran);

            // Adds T when the object lacks it, so the result is non-null whenever a GameObject was
            // obtained.
            T result = prefabObj.GetComponent<T>();
            if (result == null)
            {
                result = prefabObj.AddComponent<T>();
            }

            return result;
        }

        /// <summary>
        /// 回收对象
        /// </summary>
        /// <param name="prefab"></param>
        public void RecyclePrefab(string prefabName, GameObject prefab)
        {
            // Objects are deactivated but not reparented or reset, and GetPrefab reactivates them;
            // recycling the same object twice enqueues it twice.
            prefab.SetActive(false);
            if (pools.ContainsKey(prefabName))
            {
                pools[prefabName].Enqueue(prefab);
            }
            else
            {
                Queue<GameObject> thepool = new Queue<GameObject>();
                thepool.Enqueue(prefab);
                pools.Add(prefabName, thepool);
            }
        }
    }
}
