/*
 * Plays a chat emoji as a Spine animation inside a pop-up panel. An emoji name is mapped to a
 * prefab name, and the prefab is loaded once with its SkeletonGraphic cached per prefab name. A
 * per-animation loading flag guards against duplicate loads. Each play hides the other emojis,
 * starts the animation looped and runs a chain of scale tweens on the panel that ends by hiding
 * it. PlayEmoji kills the running chain first.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GDYEmoji : MonoBehaviour
    {
        protected Transform _emojiInfo;
        protected Transform _emojiParent;

        private float MinWidth;
        private float ExtendWidth = 100f;
        private float MaxWidth = 1000f;

        private Dictionary<string, SkeletonGraphic> spineDic;
        private Dictionary<string, bool> spineIsLoading;

        /// <summary>
        /// Emoji names that can play, mapped to the prefab names loaded from the emoji folder; any
        /// other name is logged and hides the panel.
        /// </summary>
        private static Dictionary<string, string> SpineNameDic = new Dictionary<string, string>()
        {
            {"jingya","jingyaSpine"},
            {"YinXianLian_Ani","yinxianSpine"},
            {"zhaoji","zhaojiSpine"},
            {"zuo_you_xun_shi","zuoyouSpine"},
            {"buxie","buxieSpine"},
        };
        
        void Awake()
        {
            // Expects an EmojiInfo child with an EmojiParent child inside it.
            _emojiInfo = transform.Find("EmojiInfo");
            _emojiParent = _emojiInfo.Find("EmojiParent");
            spineDic = new Dictionary<string, SkeletonGraphic>(StringComparer.Ordinal);
            spineIsLoading = new Dictionary<string, bool>(StringComparer.Ordinal);
        }

        public void ResetShow()
        {
            _emojiInfo.SetTransActive(false);
        }

        /// <summary>
        /// Holds whichever stage of the pop-up chain is running. Every stage reassigns it, so one
        /// Kill stops the chain wherever it is, and the final hide never runs.
        /// </summary>
        private Tween _emojiTween;
        
        public void PlayEmoji(string emojiName)
        {
            if (_emojiTween != null)
            {
                _emojiTween.Kill();
            }
            PlayEmojiInner(emojiName);
        }

        void PlayEmojiInner(string emojiName)
        {
            _emojiParent.gameObject.SetActive(true);
            // Hiding every child first leaves only the current emoji visible.
            foreach (Transform childer in _emojiParent)
            {
                childer.transform.SetTransActive(false);
            }
            
            string spineAni = emojiName;
            string spineName;
            if (SpineNameDic.TryGetValue(spineAni, out spineName))
            {
                SkeletonGraphic curSpine = null;
                if (spineDic.ContainsKey(spineName))
                {
                    curSpine = spineDic[spineName];
                }

                // A cached object destroyed by its DestroyByTime timer compares equal to null
                // under Unity's equality, so it is loaded again.
                if (curSpine == null)
                {
                    bool isLoading;
                    if (spineIsLoading.TryGetValue(spineAni, out isLoading))
                    {
                        // A second request while the same prefab is still loading returns without
                        // playing anything or starting the pop-up tween.
                        if (isLoading)
                        {
                            return;
                        }
                    }
                
                    spineIsLoading[spineAni] = true;
                    
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/emoji/" + spineName + ".prefab", typeof(GameObject), obj =>
                    {
                        // The callback bails out if the load failed or the parent transform no
                        // longer exists by the time it arrives.
                        if (obj == null || _emojiParent == null)
                        {
                            return;
                        }
                        GameObject spineObject = GameObject.Instantiate<GameObject>(obj as GameObject, _emojiParent);
                        // Each instance destroys itself after 10 seconds; the replay path below
                        // resets that timer.
                        spineObject.AddComponent<DestroyByTime>().destroyTime = 10.0f;
                        spineObject.SetActiveEx(true);
                        // Per-emoji scale: jingya 1.2, YinXianLian_Ani 0.8, all others 1.
                        if (spineAni == "jingya")
                        {
                            spineObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
                        }
                        else if (spineAni == "YinXianLian_Ani")
                        {
                            spineObject.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                        }
                        else
                        {
                            spineObject.transform.localScale = Vector3.one;    
                        }
                        curSpine = spineObject.GetComponent<SkeletonGraphic>();
                        if (curSpine != null)
                        {
                            curSpine.AnimationState.SetAnimation(0, spineAni, true);
                            spineDic[spineName] = curSpine;
                            // The loading flag is cleared only after a SkeletonGraphic was found
                            // and cached.
                            spineIsLoading[spineAni] = false;
                        }
                    }, true);
                }
                else
                {
                    curSpine.transform.SetTransActive(true);
                    curSpine.AnimationState.SetAnimation(0, spineAni, true);
                    curSpine.GetComponent<DestroyByTime>().destroyTime = 10.0f;
                }
            }
            else
            {
                QDebug.LogError("播放聊天表情失败，未配置spine资源名字：" + spineAni);
                _emojiInfo.SetTransActive(false);
                return;
            }
            
            _emojiInfo.SetTransActive(true);

            // The pop-up starts at zero scale right away, even while a first-time load is still
            // pending.
            _emojiInfo.localScale = Vector3.zero;
            // The chain grows the panel to 1.2 over 0.33 s, then settles it to 1 over 0.12 s after
            // a 0.05 s delay. It then holds through a 0.88 s delay plus a 0.12 s tween that keeps
            // scale at 1, and finally hides the panel, about 1.5 s in total.
            _emojiTween = _emojiInfo.DOScale(1.2f, 0.33f);
            _emojiTween.onComplete += (() =>
            {
                _emojiTween = _emojiInfo.DOScale(1, 0.12f);
                _emojiTween.SetDelay(0.05f);
                _emojiTween.onComplete += (() =>
                {
                    _emojiTween = _emojiInfo.DOScale(1, 0.12f);
                    _emojiTween.SetDelay(0.88f);
                    _emojiTween.onComplete += (() =>
                    {
                        _emojiInfo.SetTransActive(false);
                    });
                });
            });
        }
    }
}
