/*
 * Loops a Spine SkeletonGraphic through a few plain idle plays and then one randomly chosen
 * special animation. Awake finds the SkeletonGraphic and an optional Animator among the children.
 * Start collects every animation name that contains "dongtai". OnEnable hooks complete to the
 * Spine Complete event and begins a round with startPlay, and each finished animation then decides
 * what plays next.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using System;

namespace DDZ
{
    public class DynamicHeadController : DDZMonoBehaviour
    {
        /// <summary>
        /// When false, a finished round of idles starts a new round instead of playing a special.
        /// </summary>
        public void IsPlaySpecial(bool b)
        {
            isPlaySpecial = b;
        }

        Animator _animator;
        SkeletonGraphic _skeletonGraphic;

        private int idleCount;

        private List<string> dongtaiList;


        private bool isPlaySpecial = true;

        private void Awake()
        {
            _animator = transform.GetComponentInChildren<Animator>();
            _skeletonGraphic = transform.GetComponentInChildren<SkeletonGraphic>();
        }

        private void Start()
        {
            dongtaiList = new List<string>();
            for (int i = 0; i < _skeletonGraphic.SkeletonData.Animations.Count; i++)
            {
                string name = _skeletonGraphic.SkeletonData.Animations.Items[i].Name;
                if (name.Contains("dongtai"))
                {
                    dongtaiList.Add(name);
                }
            }
        }

        private void OnEnable()
        {
            if (_skeletonGraphic != null)
            {
                // Removing before adding keeps a single subscription when the object is enabled
                // more than once.
                _skeletonGraphic.AnimationState.Complete -= new Spine.AnimationState.TrackEntryDelegate(this.complete);
                _skeletonGraphic.AnimationState.Complete += new Spine.AnimationState.TrackEntryDelegate(this.complete);
            }

            startPlay();
        }

        void OnDisable()
        {
            idleCount = 0;
            if (_skeletonGraphic != null)
            {
                _skeletonGraphic.AnimationState.Complete -= new Spine.AnimationState.TrackEntryDelegate(this.complete);
            }
        }

        private void startPlay()
        {
            // Random.Range with int arguments excludes the maximum, so this is 1, 2 or 3. If
            // idle_01 does not exist, nothing plays and no Complete event continues the loop.
            idleCount = UnityEngine.Random.Range(1, 4);
            if (_skeletonGraphic.SkeletonData.FindAnimation("idle_01") != null)
            {
                play("idle_01");
            }
        }


        void complete(TrackEntry trackEntry)
        {
            // Trace with idleCount 2: the first idle ends at 1 and idle replays, the second ends
            // at 0 and a special plays, and the special's completion gives -1, which reaches the
            // final else and restarts the round.
            idleCount--;
            if (idleCount > 0)
            {
                if (_skeletonGraphic.SkeletonData.FindAnimation("idle_01") != null)
                {
                    play("idle_01");
                }
            }
            else if (idleCount == 0)
            {
                // dongtaiList stays null until Start runs, while playback already begins in
                // OnEnable.
                if (isPlaySpecial && dongtaiList != null && dongtaiList.Count > 0)
                {
                    var _random = UnityEngine.Random.Range(0, dongtaiList.Count);
                    var currAniName = dongtaiList[_random];
                    if (_skeletonGraphic.SkeletonData.FindAnimation(currAniName) != null)
                    {
                        play(currAniName);
                    }
                    else
                    {
                        startPlay();
                    }

                }
                else
                {
                    startPlay();
                }
            }
            else
            {
                startPlay();
            }
        }

        void play(string name)
        {
            if (_skeletonGraphic != null)
            {
                // Track 0 plays without looping, so each animation ends with a Complete event that
                // calls complete.
                _skeletonGraphic.AnimationState.SetAnimation(0, name, false);

                // When an Animator exists, its state of the same name on layer 0 restarts from the
                // beginning.
                _animator?.Play(name, 0, 0f);
            }
        }

    }
}
