// Stand-in for UniFramework.Singleton.SingletonInstance<T>: holds the one instance of T that UniSingleton created.
namespace UniFramework.Singleton
{
    public abstract class SingletonInstance<T> where T : class, ISingleton
    {
        private static T _instance;

        // A clean engine is a new player process: no instance is left.
        static SingletonInstance() => UnityEngine.Engine.Resetting += () => _instance = null;
        public static T Instance
        {
            get
            {
                if (_instance == null) UnityEngine.Debug.LogError($"{typeof(T).Name} is not created. Use {nameof(UniSingleton.CreateSingleton)} create.");
                return _instance;
            }
        }

        protected SingletonInstance()
        {
            if (_instance != null) throw new System.Exception($"{typeof(T)} instance already created.");
            _instance = this as T;
        }

        protected void DestroyInstance() => _instance = null;
    }
}
