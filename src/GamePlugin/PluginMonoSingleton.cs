/*
 * Gives each MonoBehaviour subclass one shared instance. Instance first looks for an existing
 * component in the scene, and if there is none it creates a GameObject for it under a
 * PluginSingleton root that persists across scene loads. Awake records the first instance, keeps
 * its object across scene loads and calls Init. DestroySelf calls Dispose, clears the reference
 * and destroys the object, so the next read of Instance finds or builds a new one.
 */
using UnityEngine;

namespace GamePlugin
{
    public abstract class PluginMonoSingleton<T> : MonoBehaviour
        where T : PluginMonoSingleton<T>
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType(typeof(T)) as T;
                    if (mInstance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        mInstance = go.AddComponent<T>();
                        var poolRoot = GameObject.Find("PluginSingleton");
                        if (poolRoot == null)
                        {
                            poolRoot = new GameObject("PluginSingleton");
                            GameObject.DontDestroyOnLoad(poolRoot);
                        }
                        if (poolRoot != null)
                        {
                            go.transform.parent = poolRoot.transform;
                        }
                    }
                }

                return mInstance;
            }
        }

        public void Startup()
        {
        }

        private void Awake()
        {
            if (mInstance == null)
            {
                mInstance = this as T;
            }
            // This runs for every copy, so a second component also survives scene loads, while
            // Instance keeps the first.
            DontDestroyOnLoad(gameObject);
            Init();
        }

        protected virtual void Init()
        {

        }

        public void DestroySelf()
        {
            Dispose();
            mInstance = null;
            GameObject.Destroy(gameObject);
        }
        public virtual void Dispose()
        {

        }
    }
}
