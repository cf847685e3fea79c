namespace JALVEDOR.DDZ.Service
{
    /// <summary>
    /// Base of a screen's service: one instance, set up by OnInit when it is first asked for.
    /// </summary>
    public abstract class ServiceBase<T> where T : ServiceBase<T>, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    instance.OnInit();
                }
                return instance;
            }
        }

        protected virtual void OnInit()
        {
        }
    }
}
