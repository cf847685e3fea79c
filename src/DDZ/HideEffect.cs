/*
 * Hides its GameObject about t seconds after activation: Update adds deltaTime to delayTime until
 * it reaches t, then deactivates the object and zeroes the counter for reuse.
 */
using UnityEngine;

namespace DDZ
{
    public class HideEffect : MonoBehaviour
    {
        void Start()
        {
            
        }

        void Update()
        {
            if (gameObject.activeSelf)
            {
                if (this.delayTime < t)
                {
                    this.delayTime += Time.deltaTime;

                }
                else
                {
                    gameObject.SetActive(false);
                    delayTime = 0;

                }

            }
        }
        public float t = 1f;
        private float delayTime;
    }
}
