/*
 * Shows a chat emoji as a looping Spine animation that pops in, holds and then hides itself. An
 * emoji name is mapped to a Spine prefab name. On first use the prefab is loaded asynchronously,
 * instantiated under EmojiParent and cached, and later plays reuse the cached SkeletonGraphic. A
 * chained scale tween on EmojiInfo runs the pop-in and the hide, and starting a new emoji kills
 * whichever stage of that chain is running.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace DDZ.UI
{
    public class TALVARIOEmoji : MonoBehaviour
    {
        private float MinWidth;

        private float ExtendWidth = 100;

        private float MaxWidth = 1000;

        // spine文件名字
        private static Dictionary<string, string> SpineNameDic = new Dictionary<string, string>()
        {
            { "jingya", "jingyaSpine"},
            { "YinXianLian_Ani", "yinxianSpine"},
            { "zhaoji", "zhaojiSpine"},
            { "zuo_you_xun_shi", "zuoyouSpine"},
            { "buxie", "buxieSpine"},
        };
        private Tween _emojiTween;
        protected Transform _emojiInfo;
        protected Transform _emojiParent;

        // 各个spine的实例
        private Dictionary<string, SkeletonGraphic> spineDic;

        private Dictionary<string, bool> spineIsLoading;

        private void Awake()
        {
            _emojiInfo = transform.Find("EmojiInfo");
            _emojiParent = _emojiInfo.Find("EmojiParent");   

            // Awake must run before PlayEmoji. spineDic is keyed by prefab name and spineIsLoading
            // by emoji name.
            spineDic = new Dictionary<string, SkeletonGraphic>(System.StringComparer.Ordinal);
            spineIsLoading = new Dictionary<string, bool>(System.StringComparer.Ordinal);
        }

        public void ResetShow()
        {
            _emojiInfo.SetTransActive(false);
        }

        public void PlayEmoji(string emojiName)
        {
            if (_emojiTween != null)
            {
                // Only the current stage is stored. Killing it also stops the later stages,
                // because they are attached as its completion callbacks.
                _emojiTween.Kill();
            }
            PlayEmojiInner(emojiName);
        }

        private void PlayEmojiInner(string emojiName)
        {
            _emojiParent.gameObject.SetActive(true);
            // Every previous emoji instance is hidden, so only the one played now stays visible.
            foreach (var item in _emojiParent)
            {
                ((Transform)item).transform.SetTransActive(false);
            }
            string spineAni = emojiName;
            if (SpineNameDic.TryGetValue(spineAni, out var spineName))
            {
                // 播放对应动画
                SkeletonGraphic curSpine = null;
                if (spineDic.ContainsKey(spineName))
                {
                    curSpine = spineDic[spineName];
                }

                // A cached instance that Unity has destroyed compares equal to null, so it is
                // loaded again.
                if (curSpine == null)
                {
                    // 没有spine实例
                    if (spineIsLoading.TryGetValue(spineAni, out var isLoading))
                    {
                        if (isLoading)
                        {
                            // A second request while the prefab is still loading returns at once,
                            // without starting the pop-in tween.
                            return;
                        }
                    }
                    spineIsLoading[spineAni] = true;
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/emoji/" + spineName + ".prefab", typeof(GameObject), (obj) =>
                    {
                        if (obj == null || _emojiParent == null)
                        {
                            return;
                        }
                        var goSpine = Object.Instantiate(obj as GameObject, _emojiParent);
                        goSpine.AddComponent<DestroyByTime>().destroyTime = 10;
                        goSpine.SetActiveEx(true);
                        // jingya is enlarged to 1.2, YinXianLian_Ani is reduced to 0.8, and every
                        // other emoji keeps scale 1.
                        if (spineAni == "jingya")
                        {
                            goSpine.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                        }
                        else if (spineAni == "YinXianLian_Ani")
                        {
                            goSpine.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        }
                        else
                        {
                            goSpine.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        curSpine = goSpine.GetComponent<SkeletonGraphic>();
                        if (curSpine != null)
                        {
                            curSpine.AnimationState.SetAnimation(0, spineAni, true);
                            spineDic[spineName] = curSpine;
                            // The loading flag is cleared only once a SkeletonGraphic is found on
                            // the instance.
                            spineIsLoading[spineAni] = false;
                        }
                    });

                }
                else
                {
                    // 有直接播放动画
                    curSpine.transform.SetTransActive(true);
                    curSpine.AnimationState.SetAnimation(0, spineAni, true);
                    // Each replay sets destroyTime back to 10 on the cached instance.
                    curSpine.GetComponent<DestroyByTime>().destroyTime = 10;
                }
            }
            else
            {
                QDebug.LogError("播放聊天表情失败，未配置spine资源名字：" + spineAni);
                _emojiInfo.SetTransActive(false);
                return;

            }

            // Timeline: scale goes from 0 to 1.2 in 0.33 s, then back to 1 after a 0.05 s delay
            // over 0.12 s. A 0.88 s delay plus a 0.12 s no-change tween then serves as a hold
            // before hiding, about 1.5 s in all.
            _emojiInfo.SetTransActive(true);
            _emojiInfo.localScale = Vector3.zero;
            _emojiTween = _emojiInfo.DOScale(1.2f, 0.33f);
            _emojiTween.onComplete += () =>
            {
                _emojiTween = _emojiInfo.DOScale(1f, 0.12f);
                _emojiTween.SetDelay(0.05f);
                _emojiTween.onComplete += () =>
                {
                    _emojiTween = _emojiInfo.DOScale(1f, 0.12f);
                    _emojiTween.SetDelay(0.88f);
                    _emojiTween.onComplete += () =>
                    {
                        _emojiInfo.SetTransActive(false);
                    };
                };
            };

        }
    }
}
