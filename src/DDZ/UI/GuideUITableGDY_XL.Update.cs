/*
 * Plays pooled table effects as coroutines and keeps playingEffectCount in step with how many are
 * shown. Effects are looked up in bbEffectDict by prefab path and placed by briefly parenting them
 * to a target transform, then moving them back under effectPoolTrans. Each is then activated with
 * a chosen Spine animation and hidden after a timed wait. effectPlayIds lets a newer play of the
 * same object keep an older coroutine from hiding it. SetBombBoom chains an optional flying bomb,
 * the card shatter and a boom effect, and Update forwards to HandleMessage once initialization has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace DDZ.UI
{

    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Per pooled object, the id of its latest play; each LoadEffectFromPool call overwrites it
        /// with the previous id plus one.
        /// </summary>
        private readonly Dictionary<GameObject, int> effectPlayIds = new Dictionary<GameObject, int>();

        /// <summary>
        /// Runs as a coroutine: the fly stage takes flyTime seconds and the boom stage boomTime
        /// seconds, so the whole run lasts about their sum when both effects exist.
        /// </summary>
        public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, Transform flyStartParent, Vector3 flyStartLocalPos, bool needFly, float flyTime, bool isMe, Transform boomParent, Vector3 boomLocalPos, float boomTime)
        {
            // If needFly is false or fxNameUse is not pooled, the fly stage is skipped and the
            // shatter and boom start at once.
            if (needFly && bbEffectDict.TryGetValue(fxNameUse, out var obj))
            {
                Transform flyEffTran = obj.transform;
                playingEffectCount++;
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                }

                // SetParent keeps world position by default, so parenting to flyStartParent,
                // setting the local position and reparenting turns flyStartLocalPos into a world
                // spot under the pool.
                flyEffTran.SetParent(flyStartParent);
                flyEffTran.localPosition = flyStartLocalPos;
                flyEffTran.SetParent(effectPoolTrans);
                obj.GetComponent<Animator>().Play("use_end");

                // Objects whose name contains "zhadan_04" stay at the start point; the others
                // tween to boomParent's world position, not to boomLocalPos.
                if (!obj.name.Contains("zhadan_04"))
                {
                    flyEffTran.DOMove(boomParent.position, flyTime);
                }

                yield return new WaitForSeconds(flyTime);

                obj.SetActive(false);
                flyEffTran.position = flyEffTran.position;
                // Every increment here is paired with one decrement, so playingEffectCount
                // stays balanced for each run of this coroutine.
                playingEffectCount--;

                // 飞到最后的炸弹动画结束的时候，让牌展开
            }

            // ShatterCards runs as its own coroutine, so the boom effect below plays alongside it
            // rather than after it.
            StartCoroutine(ShatterCards());
            PlayFx_DengYan();
            // 飞炸弹动画结束
            // 播放目标位置的炸弹特效
            if (bbEffectDict.TryGetValue(fxNameBoom, out GameObject objBoom))
            {
                Transform boomTran = objBoom.transform;
                // Same reparent step as above, placing the boom at boomLocalPos relative to
                // boomParent while it stays a child of the pool.
                boomTran.SetParent(boomParent);
                boomTran.localPosition = boomLocalPos;
                boomTran.SetParent(effectPoolTrans);

                playingEffectCount++;
                objBoom.SetActive(true);

                yield return new WaitForSeconds(boomTime);
                objBoom.SetActive(false);
                playingEffectCount--;
            }
        }

        /// <summary>
        /// 把table上的粒子特效缓存池里的东西拿出来并播放
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null,
            float delay = 0f, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false
            , int cardNum = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                // A worked case: a first play gets id 1; a replay while it runs gets id 2, so when
                // the first call's wait ends the stored id is 2 and it leaves the object shown.
                int playId = effectPlayIds.TryGetValue(obj, out int lastPlayId) ? lastPlayId + 1 : 1;
                effectPlayIds[obj] = playId;
                // 解决新的连炸连续播放时，炸弹预制体上的原管粒子切换到下一个特效上的时候会停在前面的特效的最后一帧的问题
                Transform tran = obj.transform;
                // A running effect is stopped and its count released, and then it replays.
                if (obj.activeSelf)
                {
                    if (name == BOMB_ARROW_PREFAB)
                    {
                        playingEffectCount--;
                        obj.SetActive(false);
                    }
                    else
                    {
                        playingEffectCount--;
                        obj.SetActive(false);
                    }
                }
                // 炸弹动画/光效结束时间
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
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



                // Without parentTrans the object keeps wherever it last was; with it,
                // localPosition is taken relative to parentTrans and kept in world space after the
                // reparent.
                if (parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    // Makes it the last child of effectPoolTrans, which puts it after its siblings
                    // in draw order.
                    tran.SetAsLastSibling();
                }

                // The delay runs with the object inactive, and the play id has already been
                // claimed, so a newer call during the delay still takes over.
                yield return new WaitForSeconds(delay);
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    var ani = obj.GetComponent<Animation>();
                    // cardNum 0 picks clip "zhadanBlast1"; any other value picks "zhadanBlast".
                    if (cardNum == 0)//代表4钱的
                    {
                        ani.clip = ani.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        ani.clip = ani.GetClip("zhadanBlast");
                    }

                }

                if (isfanzhuan)
                {
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    // Keeps the current size but makes x positive, undoing a mirror left on this
                    // pooled object by an earlier flipped play.
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }

                if (GuanMenPrefabNames.Contains(name))
                {
                    // Applied after the flip step, so these prefabs drop any mirroring and use
                    // this fixed scale.
                    tran.localScale = new Vector3(1.6f, 1.6f, 1f);
                }



                playingEffectCount++;
                obj.SetActive(true);

                SkeletonGraphic skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    if (name == N_XING_ZHA_PREFAB) // 代表n星炸 n为多少张
                    {
                        // Outside 3 to 10 no animation is set, but the object is still shown and
                        // counted.
                        if (cardNum >= 3 && cardNum <= 10) // 只有三到十张的才有这个特效
                        {
                            string ani = $"{cardNum}xing";
                            skeletonGraphic.AnimationState.SetAnimation(0, ani, false); // 播放名为"x_xing"的动画
                        }
                    }
                    else if (GuanMenPrefabNames.Contains(name))
                    {
                        string ani = cardNum == 3 ? "quanguan" : "guanmen";
                        skeletonGraphic.AnimationState.SetAnimation(0, ani, false);
                    }
                    else if (QiaoZhuoZiPrefabNames.Contains(name)) // 代表针对敲桌子的优化后的反转变化接口
                    {
                        // cardNum 1, 2 and 3 map to the first three names; any other value, 0 or 4
                        // included, maps to "zuo". The two branches below use the same mapping.
                        string ani = cardNum == 1 ? "xia" : (cardNum == 2 ? "you" : (cardNum == 3 ? "shang" : "zuo"));
                        skeletonGraphic.AnimationState.SetAnimation(0, ani, false);
                    }
                    else if (name == SHOU_CHU_PREFAB)// 代表出牌的时候首出的特效
                    {


                        ChangeSkin(skeletonGraphic);

                        string ani = cardNum == 1 ? "bottom" : (cardNum == 2 ? "right" : (cardNum == 3 ? "top" : "left"));
                        skeletonGraphic.AnimationState.SetAnimation(0, ani, false);
                    }
                    else if (name == BOMB_ARROW_PREFAB)// 代表炸弹x3/炸弹x4酸能的时候箭头指向的动作
                    {
                        string ani = cardNum == 1 ? "arrow_bottom" : (cardNum == 2 ? "arrow_right" : (cardNum == 3 ? "arrow_top" : "arrow_left"));

                        skeletonGraphic.AnimationState.SetAnimation(0, ani, true);
                    }
                    else if (GameCommon.IsPadScreen() && name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                    {
                        // On pad screens this prefab plays its second animation; the other prefabs
                        // here play their first.
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[1], false);
                    }
                    else
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
                    }

                }
                else
                {
                    SkeletonAnimation skeletonAnimation = obj.GetComponent<SkeletonAnimation>();
                    if (skeletonAnimation != null)
                    {
                        // Resets to the pool's origin, overriding any position set from
                        // parentTrans.
                        obj.transform.localPosition = Vector3.zero;
                        var ani = skeletonAnimation.skeleton.Data.Animations;
                        if (ani.Count == 1)
                        {
                            string aniName = "";
                            // With exactly one animation the loop leaves aniName as that
                            // animation's name.
                            foreach (var a in ani)
                            {
                                aniName = a.Name;
                            }

                            
                            skeletonAnimation.AnimationState.SetAnimation(0, aniName, false);
                        }
                        else
                        {
                            string curPlayAniType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                            // Plays the first animation whose name-based type, "pad" or not,
                            // matches the screen; if none matches, nothing is set.
                            foreach (var a in ani)
                            {
                                string temp = a.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                                if (temp.Equals(curPlayAniType))
                                {
                                    skeletonAnimation.AnimationState.SetAnimation(0, a.Name, false);
                                    break;
                                }
                            }
                        }

                    }
                }

                yield return new WaitForSeconds(time);

                // Only the latest play of this object hides it and releases its count, so a stale
                // timer cannot cut short a restarted effect.
                if (name != BOMB_ARROW_PREFAB && effectPlayIds[obj] == playId)
                {
                    playingEffectCount--;
                    obj.SetActive(false);
                }
            }
            else
            {
                // An unknown name plays nothing and leaves playingEffectCount unchanged.
                Debug.LogError("no effect!");
            }
        }
        /// <summary>
        /// 检查某个特效是否正在播放
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool CheckEffectPlaying(string name)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                // Uses activeSelf, so the looping arrow effect reads as playing until it is
                // stopped.
                return bbEffectDict[name].activeSelf;
            }
            return false;
        }

        private void Update()
        {
            // Messages are held back each frame until isinitfinsh is set.
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }
    }
}
