/*
 * Plays a looping firework-style effect: six numbered child groups are shown in turn, one every
 * 0.8 seconds, each moved to a random point in the box spanned by the "pos1" and "pos2" markers.
 * Show builds the lookups once and then starts the coroutine that cycles the groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class UICarnivalEffect : MonoBehaviour
    {

        /// <summary>
        /// Holds the particle systems of child "i" at index i, parallel to the transform list
        /// below.
        /// </summary>
        List<List<ParticleSystem>> _effectList = new List<List<ParticleSystem>>();
        List<Transform> _effectTransList = new List<Transform>();
        Vector3 _pos1;
        Vector3 _pos2;
        bool _isInit;
        /// <summary>
        /// Kept between Show calls, so a restarted loop continues from the group where it stopped.
        /// </summary>
        int _curIndex;

        void Init()
        {
            if (!_isInit)
            {
                _isInit = true;
                // Expects children named "0" to "5"; a missing one makes tran null and
                // GetComponentsInChildren throw.
                for (var i = 0; i < 6; i++)
                {
                    var tran = transform.Find(i.ToString());
                    List<ParticleSystem> particleList = new List<ParticleSystem>(tran.GetComponentsInChildren<ParticleSystem>());
                    _effectList.Add(particleList);
                    _effectTransList.Add(tran);
                }
                _pos1 = transform.Find("pos1").position;
                _pos2 = transform.Find("pos2").position;
            }
        }
    
        public void Show()
        {
            Init();
            StartCoroutine(PlayEffect());
        }

        IEnumerator PlayEffect()
        {
            // One WaitForSeconds is reused for every step instead of allocating one per iteration.
            var waitTime = new WaitForSeconds(0.8f);
            while (true)
            {
                // Wraps to 0 after the last group, e.g. with six groups the order is
                // 0,1,2,3,4,5,0,...
                if (_curIndex >= _effectList.Count)
                {
                    _curIndex = 0;
                }

                _effectTransList[_curIndex].gameObject.SetActive(true);
                _effectTransList[_curIndex].position = RandomPos();
                foreach (var particle in _effectList[_curIndex])
                {
                    particle.Play();
                }

                _curIndex++;
                yield return waitTime;
            }
        }

        Vector3 RandomPos()
        {
            // x and y are random between the two markers' values; z always comes from pos1, so
            // every burst sits in one plane.
            return new Vector3(Random.Range(_pos1.x,_pos2.x), Random.Range(_pos1.y, _pos2.y),_pos1.z);
        }
    }
}
