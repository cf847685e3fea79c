// Stand-in for QFramework's Singleton<T>: one instance, made on first use through its non-public constructor.
using System;
using System.Collections;

namespace QFramework
{
    public abstract class Singleton<T> where T : Singleton<T>
    {
        static T instance;
        static readonly object instanceLock = new object();

        public static T Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        // Activator also accepts a public parameterless constructor here, while
                        // QFramework's singleton creator throws unless it finds a non-public one.
                        instance = (T)Activator.CreateInstance(typeof(T), true);
                        instance.OnSingletonInit();
                    }
                    return instance;
                }
            }
        }

        public virtual void OnSingletonInit() { }

        public virtual IEnumerator InitAsync() { yield break; }
    }
}
