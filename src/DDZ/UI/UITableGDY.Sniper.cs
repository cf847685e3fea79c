/*
 * Plays the table's pooled visual effects, the sniper-anchor streamer effect and the end-of-game
 * bankruptcy follow-up for this part of the table view. ShowEffect is a coroutine that looks up an
 * already-created effect object by prefab name in a static dictionary, places it, waits an
 * optional delay, then picks an animation from the prefab name and cardNum before showing it for a
 * set time and hiding it. The shared playingEffectCount goes up each time ShowEffect shows an
 * object, and down on each of its three hide paths. Parabola is a standalone helper that computes
 * points along an arc for flying objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Coffee.UIEffects;
using DG.Tweening;
using Newtonsoft.Json;
using QFramework;
using Spine.Unity;
using TMPro;
using UnityEngine;
using Animation = UnityEngine.Animation;
using UnityEngine.UI;
using Random = System.Random;


namespace DDZ.UI
{
    public partial class UITableGDY : UITableBaseView
    {
        /// <summary>
        /// Effect objects keyed by prefab path. The dictionary is static, so every instance of the
        /// view shares the same entries. ShowEffect only reads it and logs an error for a name it
        /// does not hold.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();
        public static float flyTime = 0.2f;

        private void SniperAnchorPlaySniperEffect()
        {
            // Returns early when the server sent no match result, so the streamer id below is read
            // from a non-null result.
            if (Singleton<SniperAnchorMgr>.Instance
                    .matchResult == null) // 服务器没有下发参与特效,不播 避免发生空引用异常
            {
                return;
            }


            var streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null
                ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId
                : 0;
            ShowSniperStreamEffect(streamerId);
        }

        /// <summary>
        /// The x and z coordinates, and the base height, move in a straight line from start to end.
        /// 4·height·(t − t²) is added on top, which is 0 at t = 0 and t = 1 and reaches height at t
        /// = 0.5. Example: height 2, both ends at y = 0: t = 0.5 gives y = 2, and t = 0.25 gives
        /// 4·(−0.125 + 0.5) = 1.5. The Lerp calls clamp t, but the arc term does not, so t outside
        /// 0..1 sinks below the line.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x) => 4 * (-height * x * x + height * x);

            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        public void ShowRadarEmpty()
        {
            // Opens the radar window with a null argument.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>(null); //播放雷达特效
        }

        /// <summary>
        /// Hides the hunter marker on all four seat heads and destroys the sniper-anchor object if
        /// one still exists. Unity's bool check on the object is false once it has been destroyed.
        /// </summary>
        private void SniperEnd()
        {
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }

        /// <summary>
        /// In replay mode, returns the id of the user being replayed instead of the logged-in user,
        /// so seat logic follows the replayed player.
        /// </summary>
        private int GetRealMyUserId()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }

            return UserData.Instance.userId;
        }

        /// <summary>
        /// A startup fund takes priority over the bankruptcy window, so only one of them is
        /// triggered.
        /// </summary>
        private void ShowBankruptWindow()
        {
            if (MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult == null)
            {
                return;
            }

            var haveStartupFund = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.haveStartupFund;
            var bankruptWindow = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.bankruptWindow;
            if (haveStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bankruptWindow)
            {
                GameCommon.ColorDebug($"jdoe say 打开破产推送界面");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
            }

            // The result is cleared only when one action was taken. A result with both flags false
            // stays stored and is checked again on the next call.
            if (haveStartupFund || bankruptWindow)
            {
                MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult = null;
            }
        }

        /// <summary>
        /// time is how long the effect stays visible after the delay. For most prefabs, cardNum
        /// selects an animation variant or a seat direction (1 to 3, anything else falls to the
        /// fourth). isfanzhuan mirrors the effect horizontally.
        /// </summary>
        IEnumerator ShowEffect(string name, float time, Transform parentTrans = null, Vector3 localPosition = default,
            bool isLast = false, float delay = 0f, int cardNum = -1, bool isfanzhuan = false)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject bbObj = bbEffectDict[name];
                // A request for an effect that is already visible hides it and keeps the counter
                // balanced. The bomb arrow then continues and is shown again, which restarts it.
                // Any other effect stops here, so a repeat request acts as a toggle-off.
                if (bbObj.activeSelf)
                {
                    if (name == BOMB_ARROW_PREFAB)
                    {
                        playingEffectCount--;
                        bbObj.SetActive(false);
                    }
                    else
                    {
                        playingEffectCount--;
                        bbObj.SetActive(false);
                        yield break;
                    }
                }

                // These prefabs override the caller's time with a fixed length, found by substring
                // match on the name.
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

                if (name.Contains(SHANG_LOU_PREFAB))
                {
                    // The upstairs tip is shown only when the manager has non-empty text. It is
                    // hidden again when this effect ends.
                    if (!string.IsNullOrEmpty(MonoSingleton<GDYManager>.Instance.upStairsTip))
                    {
                        shanglouTip.SetActiveEx(true);
                        shanglouTipText.text = MonoSingleton<GDYManager>.Instance.upStairsTip;
                    }
                    else
                    {
                        shanglouTip.SetActiveEx(false);
                    }
                }

                Transform bbTrans = bbObj.transform;
                // The object is parented under the anchor only to set localPosition relative to
                // it. It is then returned to the pool parent. SetParent keeps the world position
                // by default, so the object stays at the anchor point.
                if (parentTrans != null)
                {
                    bbTrans.SetParent(parentTrans);
                    bbTrans.localPosition = localPosition;
                    bbTrans.SetParent(effectPoolTrans);
                }

                if (isLast)
                {
                    // Last sibling draws on top of the other pooled effects in the UI.
                    bbTrans.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation animation = bbObj.GetComponent<Animation>();
                    // cardNum 0 selects the zhadanBlast1 clip, and every other value selects
                    // zhadanBlast.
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
                    bbTrans.localScale = new Vector3(-1f, 1f, 1f);
                }

                // This scale runs after the mirror step, so for these prefabs it replaces any
                // horizontal flip.
                if (GuanMenPrefabNames.Contains(name))
                {
                    bbTrans.localScale = new Vector3(1.6f, 1.6f, 1f);
                }


                // Incremented immediately before activation. Every later hide of this object
                // decrements it once.
                playingEffectCount++;
                bbObj.SetActive(true);
                var skeletonGraphic = bbObj.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    if (name == N_XING_ZHA_PREFAB)
                    {
                        // Only 3 to 10 map to an animation name, for example 5 gives "5xing".
                        // Outside that range no animation is set.
                        if (cardNum >= 3 && cardNum <= 10)
                        {
                            var animateName = $"{cardNum}xing";
                            skeletonGraphic.AnimationState.SetAnimation(0, animateName, false);
                        }
                    }
                    else if (GuanMenPrefabNames.Contains(name))
                    {
                        // cardNum 3 plays "quanguan", and any other value plays "guanmen".
                        var animateName = cardNum == 3 ? "quanguan" : "guanmen";
                        skeletonGraphic.AnimationState.SetAnimation(0, animateName, false);
                    }
                    else if (QiaoZhuoZiPrefabNames.Contains(name))
                    {
                        var animateName = "";
                        if (cardNum == 1)
                        {
                            animateName = "xia";
                        }
                        else if (cardNum == 2)
                        {
                            animateName = "you";
                        }
                        else if (cardNum == 3)
                        {
                            animateName = "shang";
                        }
                        else
                        {
                            animateName = "zuo";
                        }

                        skeletonGraphic.AnimationState.SetAnimation(0, animateName, false);
                    }
                    else if (name == SHOU_CHU_PREFAB)
                    {
                        var animateName = "";
                        if (cardNum == 1)
                        {
                            animateName = "bottom";
                        }
                        else if (cardNum == 2)
                        {
                            animateName = "right";
                        }
                        else if (cardNum == 3)
                        {
                            animateName = "top";
                        }
                        else
                        {
                            animateName = "left";
                        }

                        skeletonGraphic.AnimationState.SetAnimation(0, animateName, false);
                    }
                    else if (name == BOMB_ARROW_PREFAB)
                    {
                        var animateName = "";
                        if (cardNum == 1)
                        {
                            animateName = "arrow_bottom";
                        }
                        else if (cardNum == 2)
                        {
                            animateName = "arrow_right";
                        }
                        else if (cardNum == 3)
                        {
                            animateName = "arrow_top";
                        }
                        else
                        {
                            animateName = "arrow_left";
                        }

                        // The arrow loops (loop flag true) and is excluded from the timed hide
                        // below. It stays visible until a later request for the same name hides
                        // it.
                        skeletonGraphic.AnimationState.SetAnimation(0, animateName, true);
                    }
                    else if (GameCommon.IsPadScreen() && name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                    {
                        // On pad screens the phoenix prefab plays its second animation, and other
                        // prefabs fall through to their first.
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[1], false);
                    }
                    else
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
                    }
                }
                else
                {
                    var skeletonAnimation = bbObj.GetComponent<SkeletonAnimation>();
                    if (skeletonAnimation != null)
                    {
                        bbObj.transform.localPosition = Vector3.zero; //直接给zero,有物品无法预置坐标
                        var items = skeletonAnimation.skeleton.Data.Animations;
                        // A single animation is played by its name. With several, the first
                        // animation whose pad or normal naming matches the screen type is played.
                        // If none matches, no animation is set.
                        if (items.Count == 1)
                        {
                            var animationName = "";
                            foreach (var item in items)
                            {
                                animationName = item.Name;
                            }

                            skeletonAnimation.AnimationState.SetAnimation(0, animationName, false);
                        }
                        else
                        {
                            var aniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                            foreach (var item in items)
                            {
                                var itemAniName = item.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                                if (itemAniName.Equals(aniName))
                                {
                                    skeletonAnimation.AnimationState.SetAnimation(0, item.Name, false);
                                    break;
                                }
                            }
                        }
                    }
                }

                // If a repeat request already hid it, that request has already done the decrement.
                yield return new WaitForSeconds(time);
                // The activeSelf check stops a second decrement when a repeat request already hid
                // the object. The bomb arrow is skipped because it loops. Hiding here also hides
                // the upstairs tip if it is showing.
                if (name != BOMB_ARROW_PREFAB && bbObj.activeSelf)
                {
                    playingEffectCount--;
                    bbObj.SetActive(false);
                    if (shanglouTip.activeSelf)
                    {
                        shanglouTip.SetActiveEx(false);
                    }
                }
            }
            else
            {
                // Reached when the name has no pooled object in the dictionary. Nothing is shown
                // and the counter is unchanged.
                Debug.LogError("no effect!");
            }
        }
    }
}
