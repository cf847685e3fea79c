using System;
using System.Collections;
using UnityEngine;

namespace CustomTimer
{
    /// <summary>
    /// Calls an action once, after the given seconds of game time, on the frame loop; it outlives scene loads.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public static Timer Register(float duration, Action onComplete)
        {
            var timer = new GameObject("Timer").AddComponent<Timer>();
            DontDestroyOnLoad(timer.gameObject);
            timer.StartCoroutine(timer.Run(duration, onComplete));
            return timer;
        }

        IEnumerator Run(float duration, Action onComplete)
        {
            yield return new WaitForSeconds(duration);
            Destroy(gameObject);
            onComplete?.Invoke();
        }
    }
}
