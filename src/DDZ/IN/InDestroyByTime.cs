/*
 * Counts destroyTime down by frame time; once it reaches zero or below, it completes any DOTween
 * tweens on the transform if isDestroyTween is set, then destroys the GameObject.
 */
using DG.Tweening;
using UnityEngine;
using YooAsset;

namespace DDZ.IN
{
    public class InDestroyByTime : MonoBehaviour
    {
        public float destroyTime = 10;

        public bool isDestroyTween = false;

        void Update()
        {
            if (destroyTime > 0)
            {
                destroyTime -= Time.deltaTime;
            }
            else
            {
                if (isDestroyTween)
                {
                    transform.DOComplete();
                }
                Destroy(gameObject);
            }
        }
    }
}
