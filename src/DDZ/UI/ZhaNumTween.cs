/*
 * On each enable the object jumps 100 units right of its position and slides back using the
 * configured delay, duration and ease, then hides itself 0.3 s after arriving. OnDisable kills the
 * tween and restores the end position.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public class ZhaNumTween : MonoBehaviour
    {
        public float delayTime = 0.1f;
        public float playTime = 0.2f;
        public Ease easeTyep = Ease.OutBack;
        private Vector3 endvec3 = Vector3.zero;
        void OnEnable()
        {
            endvec3 = transform.position;
            var temVec3 = transform.position;
            temVec3.x += 100;
            transform.position = temVec3;
            
            transform.DOMoveX(endvec3.x, playTime).SetDelay(delayTime).SetEase(easeTyep).OnComplete(() =>
            {
                StartCoroutine(delayOnDisable());
            });
        }


        public IEnumerator delayOnDisable()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            gameObject.SetActive(false);
        }
        void OnDisable()
        {
            // Restoring endvec3 means a disable mid-slide still lets the next enable start from
            // the resting spot.
            transform.DOKill();
            transform.position = endvec3;
        }
    }
}
