/*
 * Two lazily created singleton bases that report creation and teardown to DDZInject.
 * MonoSingleton<T> returns a T component already in the scene, or else builds a new GameObject for
 * it under a shared "Boot" object. Singleton<T> constructs a plain T with new. Both call Init on
 * creation, which runs the RegisterMsg hook, and DestroySelf runs UnRegisterMsg before clearing
 * the stored instance; static fields belong to each closed type, so every T keeps its own.
 */
using GamePlugin;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 全局Monobehaviour单例基类
    /// </summary>
    public abstract class MonoSingleton<T> : DDZMonoBehaviour where T : MonoSingleton<T>
    {
        public static T Instance
        {
            get
            {
                // "is null" tests the plain reference, so a destroyed object left in this field
                // would still be returned. OnDestroy clears the field when the object is
                // destroyed.
                if (mInstance is null)
                {
                    mInstance = FindObjectOfType(typeof(T)) as T;
                    if (mInstance is null)
                    {
                        DDZInject.CreateMonoSingleton(typeof(T));

                        GameObject gameObject = new GameObject(typeof(T).Name);
                        // AddComponent runs Awake immediately, which stores the component and
                        // calls Init before this assignment happens.
                        mInstance = gameObject.AddComponent<T>();
                        // BootRoot is static per T, so each singleton type looks up "Boot" by name
                        // the first time. The first type that finds none creates it.
                        if (BootRoot == null)
                        {
                            var go = GameObject.Find("Boot");
                            if (go is null)
                            {
                                go = new GameObject("Boot");
                                BootRoot = go.transform;
                                DontDestroyOnLoad(go);
                            }
                            else
                            {
                                BootRoot = go.transform;
                            }
                        }

                        if (!(BootRoot is null))
                        {
                            gameObject.transform.parent = BootRoot;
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
            // A later duplicate keeps the existing instance, but it still survives scene loads and
            // runs Init.
            if (mInstance == null)
                mInstance = this as T;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        protected virtual void Init()
        {
            RegisterMsg();
        }

        protected virtual void RegisterMsg()
        {
        }
        protected virtual void UnRegisterMsg()
        {
        }
        public void DestroySelf()
        {
            // Unregisters, disposes and clears the instance before Destroy. Destroy then leads to
            // OnDestroy, which notifies DDZInject.
            UnRegisterMsg();
            Dispose();

            mInstance = null;
            Destroy(gameObject);
        }

        public virtual void Dispose()
        {
        }
        protected virtual void OnDestroy()
        {
            DDZInject.DestroyMonoSingleton(typeof(T));
            mInstance = null;
        }
        private static T mInstance = null;
        private static Transform BootRoot = null;
    }

    /// <summary>
    /// 全局单例基类
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    DDZInject.CreateSingleton(typeof(T));
                    _instance = new T();
                }

                return _instance;
            }
        }

        public void DestroySelf()
        {
            Destroy();
            // DDZInject is told only when an instance was stored.
            if (_instance != null)
            {
                DDZInject.DestroySingleton(typeof(T));
            }
            _instance = null;
        }

        public virtual void Destroy()
        {
            UnRegisterMsg();
        }

        public Singleton()
        {
            // Init runs from the base constructor, so an overriding RegisterMsg sees the derived
            // field initializers applied but the derived constructor body not yet run.
            Init();
        }

        public void Startup()
        {
        }

        protected virtual void Init()
        {
            RegisterMsg();
        }
        protected virtual void RegisterMsg()
        {
        }
        protected virtual void UnRegisterMsg()
        {
        }

        public static bool IsValid()
        {
            // Checks for an instance without creating one, unlike Instance.
            return _instance != null;
        }

        protected static T _instance;
    }
}
