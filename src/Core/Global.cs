/*
 * Persistent singleton that runs queued coroutines on the main thread. PushCorotine hands a
 * coroutine to threadMessenger, and each frame Update starts every coroutine the messenger yields
 * on this component.
 */
using System.Collections;
using QFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace Core
{
    public class Global : MonoSingleton<Global>
    {
        /// <summary>
        /// GameManager.InitManager reads this as the client id.
        /// </summary>
        public string uuid = "1225564";

        //处理跨线程任务的类
        ThreadMessanger<IEnumerator> threadMessenger = new ThreadMessanger<IEnumerator>();
        public virtual void OnSingletonInit()
        {
            DontDestroyOnLoad(this);
        }

        public override IEnumerator InitAsync()
        {
            return base.InitAsync();
        }

        public void PushCorotine(IEnumerator corotine)
        {
            threadMessenger.PushMsg(corotine);
        }

        public void Update()
        {
            foreach (var msg in threadMessenger)
            {
                StartCoroutine(msg);
            }
        }

        public void ShowCommonLoading()
        {
        }
    }
}
