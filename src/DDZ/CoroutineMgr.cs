using System;
using System.Collections;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour (managers, loaders, web requests).
    /// </summary>
    public class CoroutineMgr : MonoSingleton<CoroutineMgr>
    {
        public Coroutine StartSomeCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void Stop(Coroutine coroutine)
        {
            if (coroutine != null)
                StopCoroutine(coroutine);
        }

        /// <summary>
        /// Calls callback after time seconds, counted in real time when realTime is set, else in
        /// scaled game time.
        /// </summary>
        public Coroutine WaitTime(float time, bool realTime, Action callback)
        {
            return StartCoroutine(Wait(time, realTime, callback));
        }

        private IEnumerator Wait(float time, bool realTime, Action callback)
        {
            if (realTime)
                yield return new WaitForSecondsRealtime(time);
            else
                yield return new WaitForSeconds(time);
            callback?.Invoke();
        }
    }
}
