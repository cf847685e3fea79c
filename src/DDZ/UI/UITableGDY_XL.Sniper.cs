/*
 * Drives the sniper-anchor mode and other table overlays. It opens the end-of-game result window,
 * marks the hunters and flies a marker to the streamer's seat, sets the eye robot's animation from
 * the current multiplier, and shows the target-task and bankruptcy popups. ShowBombEffect runs as
 * a coroutine and replays pooled effect objects looked up by prefab path in the static
 * bbEffectDict. It keeps playingEffectCount in step by incrementing it when an effect is shown and
 * decrementing it whenever an active one is hidden. NextRound stops every coroutine of this view
 * and hides all active pooled effects. SniperEnd clears what the sniper methods showed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


namespace DDZ.UI
{
    public partial class UITableGDY_XL : UITableBaseView
    {
        public static float flyTime = 0.2f;

        /// <summary>
        /// Static, so the pooled effect objects outlive any one view instance; ShowBombEffect
        /// reuses the object stored under a prefab path instead of instantiating, and NextRound
        /// walks all values to hide the active ones.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();

        /// <summary>
        /// Sets layout offsets, the prefab-name sets and the per-round flags before any table
        /// method runs; the name sets are matched with exact string equality, so an entry must
        /// equal the name passed to ShowBombEffect character for character.
        /// </summary>
        public UITableGDY_XL()
        {
            wideSpace = new Vector2(166f, 228f);
            narrowSpace = new Vector2(16f, 214f);
            bombLevel1StandbyLoc = new Vector3(-105, 50, 0);
            bombOthersStandbyLoc = new Vector3(0, 0, 0);
            BombLevel1StandbyNames = new HashSet<string>
            {
                "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab",
                "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab",
                "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab",
            };
            // ShowBombEffect checks this set to pick a direction animation from cardNum for any of
            // the four seat variants.
            QiaoZhuoZiPrefabNames = new HashSet<string>
            {
                UITableGDY_XL.QIAO_ZHUO_ZI_PREFAB_MY,
                UITableGDY_XL.QIAO_ZHUO_ZI_PREFAB_RIGHT,
                UITableGDY_XL.QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
                UITableGDY_XL.QIAO_ZHUO_ZI_PREFAB_LEFT
            };
            // Members of this set get a fixed 1.6 scale in ShowBombEffect and the quanguan or
            // guanmen animation.
            GuanMenPrefabNames = new HashSet<string>()
            {
                UITableGDY_XL.GUAN_MEN_PREFAB_MY,
                UITableGDY_XL.GUAN_MEN_PREFAB_RIGHT,
                UITableGDY_XL.GUAN_MEN_PREFAB_OPPOSITE,
                UITableGDY_XL.GUAN_MEN_PREFAB_LEFT
            };
            mycardZhaDict = new Dictionary<int, List<int>>();
            mycardslist = new List<GDYCardEndgameClickable>();
            basecardShow = new List<int>();
            perBombValue = -1;
            turnFaPai_My = true;
            turnFaPai_Left = true;
            turnFaPai_Right = true;
            turnFaPai_Opp = true;
            canNextFlow = true;
            // ShowTargetTask returns at once while this is false.
            shouldShowTargetTask = true;
            spacX = -80;
            flyInsertTime = 0.3f;
        }

        /// <summary>
        /// 狙杀游戏结束弹窗
        /// </summary>
        private void SniperAnchorGameResultImp()
        {
            // Result codes map to windows as 0, 1, 2, 3; any other value opens no window.
            SniperResult sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;

            //3.狙击失败
            if (sniperResult.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
                return;
            }

            //1.狙击成功 int count连杀几局
            if (sniperResult.result == 1)
            {
                // A count of 0 opens the big-success window, and every other count opens the
                // regular success window.
                if (sniperResult.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }

                return;
            }

            //4.防守失败
            if (sniperResult.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
                return;
            }

            //2.防守成功 int count已躲避获胜几局
            if (sniperResult.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();

                return;
            }
        }


        /// <summary>
        /// 展示主播狙击者的标识 ↓
        /// </summary>
        /// <param name="streamId"></param>
        private void ShowSniperHunters(int streamId)
        {
            // A streamId of 0 means there is no streamer, and no marker is changed.
            if (streamId == 0) return;

            // Every seated player whose uid differs from the streamer gets the hunter marker at
            // whichever of the four seat ids matches the key. A key that matches none stays
            // unmarked. Markers are only switched on here, and SniperEnd switches all four off.
            foreach (var item in MonoSingleton<GDYManager_XL>.Instance.tableseatDict)
            {
                int k = item.Key;
                int uid = item.Value.uid;

                //“狙击”标识主播，剩下的玩家都标识狙击者↓
                if (streamId != uid)
                {
                    if (k == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }


        /// <summary>
        /// 播放狙击主播飞存钱罐特效
        /// </summary>
        /// <param name="streamId"></param>
        private void ShowSniperStreamEffect(int streamId)
        {
            if (streamId == 0) return;

            // Stays null when the streamer is not seated or the seat key matches none of the four
            // seat ids; the method then returns before creating anything.
            Transform pos = null;
            foreach (var item in MonoSingleton<GDYManager_XL>.Instance.tableseatDict)
            {
                int k = item.Key;
                int uid = item.Value.uid;

                if (streamId == uid)
                {
                    if (k == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        pos = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        pos = oppositePlayerHead.sniperAnchorPos;
                    }
                    else if (k == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        pos = leftPlayerHead.sniperAnchorPos;
                    }
                }

            }

            if (pos == null) return;

            // Only one streamer marker exists at a time, so the previous one is destroyed before a
            // new one is spawned.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }

            // Instantiating with worldPositionStays true keeps the prefab's world position while
            // parenting it under the seat anchor; the tweens below then move it onto the anchor.
            sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);

            Animator animator = sniperAnchorObj.GetComponent<Animator>();

            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);
            //飞向被狙击者
            if (pos == oppositePlayerHead.sniperAnchorPos)
            {
                sniperAnchorObj.transform
                    .DOMove(pos.transform.position, 1f)
                    .SetEase(Ease.Linear)
                    .onComplete += () => animator.Play(0);
            }
            else
            {
                // The tween drives value from 0 to 1 over one second, and each update places the
                // object on Parabola at t = value. With height 3 at t = 0.5 the arc adds 4 × (−3 ×
                // 0.25 + 3 × 0.5) = 3 above the interpolated y.
                DOTween.To(value =>
                {
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                }, 0, 1f, 1f).SetEase(Ease.Linear).onComplete += () => { animator.Play(0); };
            }
        }

        /// <summary>
        /// 播放狙击炮弹技能
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            // Once this guard passes, the ternary below always takes the streamerId branch.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) return;

            int streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null
                ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId
                : 0;

            ShowSniperStreamEffect(streamId);
        }


        /**
        * 抛物线公式
        */
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            // 计算目标位置
            Vector3 targetPos = Vector3.Lerp(start, end, t);

            // Zero at x = 0 and x = 1 and peaking at height when x = 0.5. For example, height 3 at
            // x = 0.25 gives 4 × (−0.1875 + 0.75) = 2.25. The return adds this lift to the
            // straight-line y, while x and z come from the plain lerp.
            float Func(float x)
            {
                return 4 * (-height * x * x + height * x);
            }

            //抛物线
            return new Vector3(targetPos.x, Func(t) + Mathf.Lerp(start.y, end.y, t), targetPos.z);
        }


        /// <summary>
        /// 雷达探测没有对手，前端自主切换状态，弹窗引导
        /// </summary>
        public void ShowRadarEmpty()
        {
            // Only opens the radar guide window; no state is changed here.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }


        #region 清除与重置

        /// <summary>
        /// 狙杀游戏结束清除标识
        /// </summary>
        private void SniperEnd()
        {
            // All four hunter markers are hidden whether or not ShowSniperHunters lit them.
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);

            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
        }

        #endregion

        public void NextRound()
        {
            // A tableId of -1 marks that no table is active. The coroutines stopped here include
            // pending effect and target-task waits, so effects still showing are hidden here and
            // no longer counted as playing.
            MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId = -1;

            StopAllCoroutines();

            // Only active effects are decremented, matching the single increment made when
            // ShowBombEffect showed them; inactive ones were already counted down when they were
            // hidden.
            foreach (var effect in bbEffectDict.Values)
            {
                if (effect != null && effect.activeSelf)
                {
                    playingEffectCount--;
                    effect.SetActive(false);
                }
            }
        }

        #region 换皮

        /// <summary>
        /// Setting the skin alone does not refresh attachments already on slots, so the slots are
        /// reset to setup pose to show the new skin's parts. ShowBombEffect calls this for the
        /// hand-out prefab before choosing its animation.
        /// </summary>
        public void ChangeSkin(SkeletonGraphic skeleton)
        {
            skeleton.Skeleton.SetSkin("02_paodan");
            skeleton.Skeleton.SetSlotsToSetupPose();
        }

        #endregion

        #region DDZ_zhahongyan_paizhuo_jiqiren

        /// <summary>
        /// 隐藏/显示 DDZ_zhahongyan_paizhuo_jiqiren
        /// </summary>
        /// <param name="multi">当前倍数</param>
        /// <param name="isFapaiFinish">是否发牌完成</param>
        public void SetEyeState(long multi, bool isFapaiFinish)
        {
            // When the eye config is missing or open is not 1, the robot is hidden. Otherwise it
            // is shown and exactly one animation plays, because the multiplier checks below cover
            // every value.
            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye != null &&
                MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.open == 1
               ) // 开关打开，无论多少倍额都显示
            {
                eyeAnimator.gameObject.SetActiveEx(true);

                //动画放完才播放参数变化的动画
                if (isFapaiFinish)
                {
                    eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_01_start", 0, 0f);
                    return;
                }

                // With red 10 and fire 20: a multi of 5 plays the 00 loop, or the 01 loop on
                // reconnect; 15 plays 02_start; 20 or more plays 03_start.
                if (multi < MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.red)
                {
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_01_loop", 0, 0f);
                        return;
                    }

                    eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0f);
                    return;
                }

                if (multi >= MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.red &&
                    multi < MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.fire)
                {
                    eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_02_start", 0, 0f);
                    return;
                }

                if (multi >= MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.fire)
                {
                    eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_03_start", 0, 0f);
                    return;
                }
            }
            else
            {
                eyeAnimator.gameObject.SetActiveEx(false);
            }
        }

        #endregion

        private void ShowTargetTask()
        {
            if (!shouldShowTargetTask)
            {
                return;
            }

            // StartCoroutine runs the coroutine up to its first yield right away, and that part
            // reads targetTaskResult. Clearing the result after the call therefore does not break
            // it, but clearing it first would make those reads fail.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                StartCoroutine(IEShowTargetTask());
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            }
        }


        /// <summary>
        /// Shows the node, writes the first reward's count, and loads that reward's chest sprite
        /// from dicChest by itemId. After aniTime seconds it hides the node. Only the first reward
        /// is used.
        /// </summary>
        private IEnumerator IEShowTargetTask()
        {
            targetTask?.SetActiveEx(true);
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text num = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();

            if (num != null)
            {
                // A first reward with a count of 50 shows as "+50".
                num.text = string.Format($"+{Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count}");
            }

            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.dicChest[
                    Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId], typeof(Sprite),
                (obj) =>
                {
                    Sprite sp = obj as Sprite;
                    if (box != null)
                    {
                        box.sprite = sp;
                    }
                }, true, false));

            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
            targetTask?.SetActiveEx(false);
        }

        /// <summary>
        /// During a replay the recorded player's id is returned instead of the logged-in user's id.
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
        /// 检查是否弹起破产弹窗
        /// </summary>
        private void ShowBankruptWindow()
        {
            // With no pending result nothing is shown.
            if (MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult == null)
            {
                return;
            }

            bool hasStartupFund = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.haveStartupFund;
            bool hasBankruptWindow = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.bankruptWindow;

            //优先弹起启动资金弹窗
            if (hasStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            //没有启动资金推送才弹起破产推送
            else if (hasBankruptWindow)
            {
                GameCommon.ColorDebug($"jdoe say 打开破产推送界面");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
            }

            // The result is cleared only when something was shown; a result with both flags false
            // stays set.
            if (hasStartupFund || hasBankruptWindow)
            {
                MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult = null;
            }
        }

        /// <summary>
        /// 特效
        /// </summary>
        /// <param name="cardNum">出牌人</param>
        public IEnumerator ShowBombEffect(
            string name,
            Transform parentTrans,
            Vector3 localPosition,
            bool isLast,
            int cardNum = 0,
            float time = 1.5f,
            bool isfanzhuan = false,
            float delay = 0.0f)
        {
            // The effect must already be pooled under this exact name; otherwise only an error is
            // logged.
            if (bbEffectDict.ContainsKey(name))
            {
                var go = bbEffectDict[name];
                var trans = go.transform;
                // A repeat request for an effect that is still showing hides it. The arrow then
                // replays from the start, while any other effect stops here without replaying.
                // Either way the counter drops to match the earlier increment.
                if (go.activeSelf)
                {
                    if (name == UITableGDY_XL.BOMB_ARROW_PREFAB)
                    {
                        playingEffectCount--;
                        go.SetActive(false);
                    }
                    else
                    {
                        playingEffectCount--;
                        go.SetActive(false);
                        yield break;
                    }
                }

                // These five prefabs override the passed time with their own durations. The match
                // is by substring, so a longer path containing one of them also gets its duration.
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
                    time = 3.0f;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.8f;
                }

                // The upstairs tip shows only when the manager has non-empty text for it.
                if (name.Contains(UITableGDY_XL.SHANG_LOU_PREFAB))
                {
                    if (!string.IsNullOrEmpty(GDYManager_XL.Instance.upStairsTip))
                    {
                        shanglouTip.SetActiveEx(true);
                        shanglouTipText.text = GDYManager_XL.Instance.upStairsTip;
                    }
                    else
                    {
                        shanglouTip.SetActiveEx(false);
                    }
                }

                trans = go.transform;
                // SetParent keeps world position by default, so placing the object at
                // localPosition in parentTrans's space and then moving it under effectPoolTrans
                // leaves it at that spot while it stays in the pool.
                if (parentTrans != null)
                {
                    trans.SetParent(parentTrans);
                    trans.localPosition = localPosition;
                    trans.SetParent(effectPoolTrans);
                }

                // As the last sibling it draws above the other pool children.
                if (isLast)
                {
                    trans.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);

                //注意播放方法及播放时间
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    var anim = go.GetComponent<UnityEngine.Animation>();
                    if (cardNum == 0)
                    {
                        anim.clip = anim.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        anim.clip = anim.GetClip("zhadanBlast");
                    }
                }

                // Pooled objects keep their last scale, so the non-mirrored branch has to restore
                // a positive x after an earlier mirrored use.
                if (isfanzhuan)
                {
                    trans.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    trans.localScale = new Vector3(Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
                }

                // This runs after the mirroring, so these prefabs always end at 1.6, 1.6, 1 and
                // never mirror.
                if (GuanMenPrefabNames.Contains(name))
                {
                    trans.localScale = new Vector3(1.6f, 1.6f, 1.0f);
                }

                // This is the one increment for this showing; every path that hides an active
                // effect decrements once.
                playingEffectCount++;
                go.SetActive(true);

                var skele = go.GetComponent<SkeletonGraphic>();
                if (skele != null)
                {
                    if (name == UITableGDY_XL.N_XING_ZHA_PREFAB)
                    {
                        // For example, a cardNum of 5 plays "5xing". Values outside 3 to 10 set no
                        // animation, so whatever the skeleton already holds plays.
                        if (cardNum >= 3 && cardNum <= 10)
                        {
                            string starName = $"{cardNum}xing";
                            skele.AnimationState.SetAnimation(0, starName, false);
                        }
                    }
                    else if (GuanMenPrefabNames.Contains(name))
                    {
                        string animName;
                        // A cardNum of 3 plays quanguan; every other value, including 0, plays
                        // guanmen.
                        if (cardNum == 3)
                        {
                            animName = "quanguan"; //全关
                        }
                        else
                        {
                            animName = "guanmen"; //关门上家
                        }

                        skele.AnimationState.SetAnimation(0, animName, false);
                    }
                    else if (QiaoZhuoZiPrefabNames.Contains(name))
                    {
                        string animName;
                        // A cardNum of 1 gives xia, 2 gives you and 3 gives shang; every other
                        // value, including 0 and 4, gives zuo.
                        if (cardNum == 1)
                        {
                            animName = "xia";
                        }
                        else if (cardNum == 2)
                        {
                            animName = "you";
                        }
                        else if (cardNum == 3)
                        {
                            animName = "shang";
                        }
                        else
                        {
                            animName = "zuo";
                        }

                        skele.AnimationState.SetAnimation(0, animName, false);
                    }
                    else if (name == SHOU_CHU_PREFAB)
                    {
                        // The skin is swapped before the animation is set, so the first frame
                        // already uses the new attachments.
                        ChangeSkin(skele);

                        string animName;
                        if (cardNum == 1)
                        {
                            animName = "bottom";
                        }
                        else if (cardNum == 2)
                        {
                            animName = "right";
                        }
                        else if (cardNum == 3)
                        {
                            animName = "top";
                        }
                        else
                        {
                            animName = "left";
                        }

                        skele.AnimationState.SetAnimation(0, animName, false);
                    }
                    else if (name == BOMB_ARROW_PREFAB)
                    {
                        string animName;
                        if (cardNum == 1)
                        {
                            animName = "arrow_bottom";
                        }
                        else if (cardNum == 2)
                        {
                            animName = "arrow_right";
                        }
                        else if (cardNum == 3)
                        {
                            animName = "arrow_top";
                        }
                        else
                        {
                            animName = "arrow_left";
                        }

                        // Only the arrow loops, and because it is never hidden after the wait it
                        // keeps playing until asked for again.
                        skele.AnimationState.SetAnimation(0, animName, true);
                    }
                    else if (GameCommon.IsPadScreen() && name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                    {
                        skele.AnimationState.SetAnimation(0, skele.SkeletonData.Animations.Items[1], false);
                    }
                    else
                    {
                        skele.AnimationState.SetAnimation(0, skele.SkeletonData.Animations.Items[0], false);
                    }
                }
                else
                {
                    var ske = go.GetComponent<Spine.Unity.SkeletonAnimation>();
                    if (ske != null)
                    {
                        // This branch resets localPosition to zero, discarding the position placed
                        // above.
                        go.transform.localPosition = Vector3.zero;
                        Spine.ExposedList<Spine.Animation> animationsList = ske.skeleton.Data.Animations;
                        // A single animation plays directly. Otherwise the first animation whose
                        // name contains "pad" is chosen on pad screens, and the first without it
                        // on phones; if none matches, nothing is set.
                        if (animationsList.Count == 1)
                        {
                            string animationName = "";
                            foreach (Spine.Animation animation in animationsList)
                            {
                                animationName = animation.Name;
                            }

                            ske.state.SetAnimation(0, animationName, false);
                        }
                        else
                        {
                            // 获取当前版本（当前为平板版本还是手机版本）
                            string versionLabel = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";

                            // 遍历动画列表，找到符合条件的动画
                            foreach (Spine.Animation animation in animationsList)
                            {
                                // 获取动画名、当前版本的标签
                                string animationName = animation.Name;
                                string nameLabel;

                                // 是pad后缀的动画
                                if (animationName.Contains("pad"))
                                { 
                                    nameLabel = "pad_ani";
                                } 
                                // 是Normal后缀的动画
                                else
                                {
                                    nameLabel = "normal_ani";
                                }

                                // 如果当前动画是和平板/手机相匹配的版本，则播放
                                if (nameLabel.Equals(versionLabel))
                                {
                                    ske.state.SetAnimation(0, animationName, false);
                                    break;
                                }
                            }
                        }
                    }
                }

                // The effect stays visible for time seconds, after any override above.
                yield return new WaitForSeconds(time);

                // The arrow is not hidden after the wait; it stays until this method is called
                // again with its name. If a repeat request already hid the effect, that request
                // has already done the decrement.
                if (name != UITableGDY_XL.BOMB_ARROW_PREFAB && go.activeSelf)
                {
                    playingEffectCount--;
                    go.SetActive(false);

                    // The upstairs tip is hidden when any non-arrow effect ends, not only the
                    // upstairs one.
                    if (shanglouTip.activeSelf)
                    {
                        shanglouTip.SetActiveEx(false);
                    }
                }

                go = null;
                trans = null;
                yield break;
            }

            // Reached only when the name is not a key of bbEffectDict.
            Debug.LogError("no effect!");
        }
    }
}
