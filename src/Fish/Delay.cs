/*
 * Hides its object as soon as Start runs, then uses Invoke to show it again after delayTime
 * seconds.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 延迟N秒后显示的物体
    /// </summary>
    public class Delay : MonoBehaviour
    {
        public float delayTime = 1f;

        private void Start()
        {
            gameObject.SetActive(false);
            Invoke("DelayFunc", delayTime);
        }

        private void DelayFunc()
        {
            gameObject.SetActive(true);
        }
    }
}
