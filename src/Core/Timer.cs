using System;
using System.Collections;
using UnityEngine;

namespace CustomTimer
{
    /// <summary>
    /// Calls onComplete after the given seconds (of game time, or of real time with useRealTime), and onUpdate
    /// with the seconds passed on each frame before; a looped timer starts again after each completion. It runs
    /// on the frame loop and outlives scene loads.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false, bool useRealTime = false)
        {
            var timer = new GameObject("Timer").AddComponent<Timer>();
            DontDestroyOnLoad(timer.gameObject);
            timer.StartCoroutine(timer.Run(duration, onComplete, onUpdate, isLooped, useRealTime));
            return timer;
        }

        IEnumerator Run(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime)
        {
            do
            {
                float start = Now(useRealTime);
                while (Now(useRealTime) - start < duration)
                {
                    onUpdate?.Invoke(Now(useRealTime) - start);
                    yield return null;
                }
                onComplete?.Invoke();
            } while (isLooped);
            Destroy(gameObject);
        }

        static float Now(bool useRealTime) => useRealTime ? Time.realtimeSinceStartup : Time.time;
    }
}
