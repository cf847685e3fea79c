// Stand-in for QFramework's MonoSingleton<T>: one component on its own object that outlives scene loads,
// made on first use (or found in the scene).
using System.Collections;
using UnityEngine;

namespace QFramework
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<T>();
                    }
                    instance.OnSingletonInit();
                }
                return instance;
            }
        }

        public virtual void OnSingletonInit() { }

        public virtual IEnumerator InitAsync() { yield break; }

        protected virtual void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
