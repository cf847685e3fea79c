/*
 * Makes a single MonoBehaviour of type T reachable by a static property. It reuses a scene
 * instance when one exists, and otherwise creates a hidden, persistent GameObject to hold it.
 * Destroying the instance clears the static field, so the next access finds or creates a new one.
 */
namespace QFrameWork
{
    using UnityEngine;

    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// 得到实例
        /// </summary>
        /// <returns></returns>
        public static T GetInstance()
        {
            return MonoSingleton<T>._instance;
        }


        private static object _lock = new object();
        private static T _instance = null;
        private static Transform _transform;
        private static bool applicationIsQuitting = false;

        public static T Instance
        {
            get
            {
                // Once this flag is set, Instance returns null and creates nothing.
                if (applicationIsQuitting)
                {
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        // An existing instance already in the scene is taken before anything is
                        // created; in that case TF stays null, because _transform is set only when
                        // the object is created below.
                        _instance = (T)FindObjectOfType(typeof(T));

                        if (_instance == null)
                        {
                            GameObject gObj;
                            gObj = new GameObject(typeof(T) + "_(singleton)");
                            _instance = gObj.AddComponent<T>();
                            _transform = gObj.transform;
                            // Keeps the created holder alive across scene loads.
                            DontDestroyOnLoad(gObj);
                        }
                    }

                    return _instance;
                }
            }
        }

        public static Transform TF
        {
            get
            {
                return _transform;
            }
        }

        /// <summary>
        /// Unity's Destroy is deferred to the end of the frame; the static field is cleared later
        /// by OnDestroy.
        /// </summary>
        public virtual void Destory()
        {
            Destroy(_instance.gameObject);
        }
        /// <summary>
        /// Clears the static reference when the component is destroyed, so the next Instance access
        /// finds or creates a new one.
        /// </summary>
        public void OnDestroy()
        {
            _instance = null;
        }


        public static void DestorySingle()
        {
            Destroy(_instance.gameObject);
            _instance = null;
        }
    }
}
