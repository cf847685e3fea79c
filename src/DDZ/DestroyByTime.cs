using DG.Tweening;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Destroys its GameObject destroyTime seconds after it starts; with isDestroyTween its
    /// transform's tweens are killed first, so they do not run on a destroyed object.
    /// </summary>
    public class DestroyByTime : MonoBehaviour
    {
        public float destroyTime;
        public bool isDestroyTween;

        private void Start()
        {
            Invoke(nameof(DestroySelf), destroyTime);
        }

        private void DestroySelf()
        {
            if (isDestroyTween)
                transform.DOKill();
            Destroy(gameObject);
        }
    }
}
