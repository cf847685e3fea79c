/*
 * Lazily creates a single shared instance of any class T, using double-checked locking so that
 * only one instance is built even if threads race. The setter and Destory let callers replace the
 * instance or clear it, so the next access builds a new one.
 */
namespace QFrameWork
{
    using System;
    public class Singleton<T> where T : class 
    {
        #region 公共属性

        public static T Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists; the inner check
                // stops a second thread that waited on the lock from creating another.
                if (s_instance == null)
                {
                    lock (s_synclock)
                    {
                        if (s_instance == null)
                        {
                            //创建该对象
                            s_instance = Activator.CreateInstance<T>(); 
                        }
                    }
                }

                return s_instance;
            }
            set
            {
                s_instance = value;
            }
        }
        #endregion

        public virtual void Destory()
        {
            s_instance = null;
        }

        #region 私有变量、属性

        /// <summary>
        /// 线程锁
        /// </summary>
        private static readonly object s_synclock = new object();

        private static T s_instance = null;
        #endregion
    }
}
