/*
 * Plays pooled effect objects on the guide-scene table and drives its per-frame message handling.
 * LoadEffectFromPool is a coroutine that looks up a prebuilt object in bbEffectDict by name,
 * positions and scales it, waits the requested delay, activates it, and picks a Spine animation
 * from the name and cardNum. It then waits the play time and hides the object, except for
 * BOMB_ARROW_PREFAB, which stays visible. Every activation and deactivation is mirrored in the
 * shared playingEffectCount counter. Update forwards to HandleMessage each frame once isinitfinsh
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GuideUITableGDY - 赣打游引导场景桌面 UI
/// </summary>
namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {
        /// <summary>
        /// 从缓存池中播放特效
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
            float delay = 0, Vector3 localPosition = new Vector3(), bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            // Names missing from the pool fall through to the error log at the end; nothing is
            // created on demand.
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];

                // 特效正在播放 返回
                if (obj.activeSelf)
                {
                    // 桌子特殊key 允许播报两次桌子拆炸弹 后来覆盖前面的播放（现象: 当轮到拆炸弹的人只剩一张牌的时候 让他拆炸炸弹的时候 服务器要推两次拆炸弹的结果 前端只要显示最后一个结果就行了）
                    if (name == BOMB_ARROW_PREFAB)
                    {
                        // The arrow is hidden and then replayed by the rest of this call, so the
                        // newer direction replaces the older one.
                        playingEffectCount--;
                        obj.SetActive(false);
                    }
                    else
                    {
                        // Any other effect that is already showing is hidden and this call ends,
                        // so a repeat request stops it rather than restarting it.
                        playingEffectCount--;
                        obj.SetActive(false);
                        yield break;
                    }
                }

                // 根据特效 设置播放持续时间
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    // These fixed durations replace the caller's time argument for the matching
                    // prefabs; Contains lets a longer path that ends in one of these names match
                    // as well.
                    time = 2.7f;
                }
                else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }
                else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
                    time = 2.4f;
                }
                else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.8f;
                }

                Transform tran = obj.transform;

                if (parentTrans != null)
                {
                    // The object is placed at localPosition relative to parentTrans and then moved
                    // back under effectPoolTrans; SetParent keeps world position by default, so
                    // the effect stays at that spot while remaining in the pool hierarchy.
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }

                if (isLast)
                {
                    // Being the last sibling under effectPoolTrans makes it draw above the other
                    // pooled effects in UI ordering.
                    tran.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);

                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation animation = obj.GetComponent<Animation>();
                    // cardNum 0 selects the "zhadanBlast1" clip; any other value, including
                    // negatives, selects "zhadanBlast".
                    if (cardNum == 0)
                    {
                        animation.clip = animation.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        animation.clip = animation.GetClip("zhadanBlast");
                    }
                }

                if (isfanzhuan)
                {
                    // Scale is set only when the flag or the name matches. A mirror is undone when
                    // the flag is off, but a pooled object keeps its last enlargement on later plays.
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }

                if (GuanMenPrefabNames.Contains(name))
                {
                    // This runs after the mirror step, so these prefabs always end up at (1.6,
                    // 1.6, 1) and a requested mirror is dropped; for example isfanzhuan true gives
                    // (-1, 1, 1), which this line then overwrites.
                    tran.localScale = new Vector3(1.6f, 1.6f, 1);
                }

                // The counter is raised here and lowered wherever the object is deactivated, so it
                // counts effects currently visible through this method.
                playingEffectCount++;
                obj.SetActive(true);
                
                // ===== Spine 动画播放 =====
                var skeletonGraphic = obj.GetComponent<Spine.Unity.SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    // 特殊动画的参数
                    if (name == N_XING_ZHA_PREFAB)
                    {
                        // For example cardNum 5 plays "5xing"; values outside 3 to 10 leave the
                        // object active with no animation set by this call.
                        if (cardNum >= 3 && cardNum <= 10)
                        {
                            string aniName = string.Format("{0}xing", cardNum);
                            skeletonGraphic.AnimationState.SetAnimation(0, aniName, false);
                        }
                    }
                    else if (GuanMenPrefabNames.Contains(name))
                    {
                        string aniName;
                        // cardNum 3 gives "quanguan"; every other value gives "guanmen".
                        if (cardNum == 3)
                            aniName = "quanguan";
                        else
                            aniName = "guanmen";

                        skeletonGraphic.AnimationState.SetAnimation(0, aniName, false);
                    }
                    else if (QiaoZhuoZiPrefabNames.Contains(name))
                    {
                        string aniName;
                        // Values 1, 2 and 3 pick a direction; 0, 4 and anything else all fall to
                        // "zuo".
                        if (cardNum == 1)
                            aniName = "xia";
                        else if (cardNum == 2)
                            aniName = "you";
                        else if (cardNum == 3)
                            aniName = "shang";
                        else
                            aniName = "zuo";

                        skeletonGraphic.AnimationState.SetAnimation(0, aniName, false);
                    }
                    else if (name == BOMB_ARROW_PREFAB)
                    {
                        string aniName;
                        if (cardNum == 1)
                            aniName = "arrow_bottom";
                        else if (cardNum == 2)
                            aniName = "arrow_right";
                        else if (cardNum == 3)
                            aniName = "arrow_top";
                        else
                            aniName = "arrow_left";

                        // Only this animation loops, which matches the arrow being left visible
                        // after the wait below.
                        skeletonGraphic.AnimationState.SetAnimation(0, aniName, true);
                    }
                    else if ((GameCommon.IsPadScreen() && name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab")))
                    {
                        // On pad screens this prefab plays its second animation; everywhere else
                        // the first animation in the skeleton data is used.
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[1], false);
                    }
                    else
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
                    }
                }
                else
                {
                    var skeleton = obj.GetComponent<Spine.Unity.SkeletonAnimation>();
                    if (skeleton != null)
                    {
                        // 重置位置（Spine 动画特效各种坐标不一致，播放前需要统一回归到原点）
                        obj.transform.localPosition = Vector3.zero;
                        // Resetting to zero also discards the position set from parentTrans above,
                        // for SkeletonAnimation effects only.
                        var animations = skeleton.skeleton.Data.Animations;
                        if (animations.Count == 1)
                        {
                            string animationName = "";
                            // With exactly one animation the loop simply reads its name.
                            foreach (var anim in animations)
                            {
                                animationName = anim.Name;
                            }
                            skeleton.AnimationState.SetAnimation(0, animationName, false);
                        }
                        else
                        {
                            string deviceAniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                            // The first animation whose pad or normal class matches the device is
                            // played; if none matches, no animation is set.
                            foreach (var anim in animations)
                            {
                                string aniName;
                                if (anim.Name.Contains("pad"))
                                    aniName = "pad_ani";
                                else
                                    aniName = "normal_ani";

                                if (aniName.Equals(deviceAniName))
                                {
                                    skeleton.AnimationState.SetAnimation(0, anim.Name, false);
                                    break;
                                }
                            }
                        }
                    }
                }
                // ===== Spine 动画播放 END =====

                yield return new WaitForSeconds(time);

                // 炸弹箭头 特殊播放 不让特效自动关闭
                if (name != BOMB_ARROW_PREFAB && obj.activeSelf)
                {
                    // Only non-arrow effects that are still showing hide themselves once the time has elapsed.
                    playingEffectCount--;
                    // The activeSelf check keeps a later call that already hid this object from
                    // causing a second decrement of playingEffectCount.
                    obj.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        private void Update()
        {
            // Queued messages are not processed until isinitfinsh is true, so nothing is handled
            // before the table has finished initialising.
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }
    }
}
