/*
 * Runs the table screen of a four-seat card game by pulling queued server messages and turning
 * each one into shared game state, seat mapping, player-head updates and effects. Update calls
 * HandleMessage every frame once initialisation has finished. HandleMessage dequeues at most one
 * message per call, and only while canNext is true. Each handler sets canNext to false and then
 * reopens it in one of three ways: straight away, after a fixed delay through
 * GameCommon.DelayExecute, or not at all in this method after starting a coroutine. The table_info
 * handler fills the seat ids (my, left, right, opposite) that later handlers use to route per-seat
 * data. LoadEffectFromPool is a coroutine that reuses a pooled effect object by name, positions
 * and plays it, then hides it, keeping playingEffectCount in step with activations.
 */
using DG.Tweening;
using DDZ.Table;
using QFramework;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using Animation = UnityEngine.Animation;
using UnityEngine.UI;
using AnimationState = Spine.AnimationState;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public partial class UITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Must be run with StartCoroutine. It waits delay seconds, shows the pooled object for
        /// name and plays an animation picked from name and cardNum. After time seconds it hides
        /// the object, except for the looping bomb arrow. parentTrans only supplies the anchor for
        /// localPosition, isLast moves the object to the end of its siblings, and isfanzhuan
        /// mirrors it.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3, Transform parentTrans = null, float delay = 0, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            // Only names already registered in bbEffectDict can play; any other name just logs an
            // error and the coroutine ends.
            if (bbEffectDict.ContainsKey(name))
            {
                var obj = bbEffectDict[name];
                // For a name that is already showing, every path decrements playingEffectCount
                // once when hiding the object, so the counter only counts active effects started
                // here. The bomb arrow is hidden and then replayed below. Any other effect is only
                // switched off, so a second request while it runs stops it rather than restarting
                // it.
                if (obj.activeSelf)
                {
                    if (name == BOMB_ARROW_PREFAB) {
                        playingEffectCount--;
                        obj.SetActive(false);
                    } else
                    {
                        playingEffectCount--;
                        obj.SetActive(false);
                        yield break;
                    }
                }
                // Briefly parenting to parentTrans makes localPosition relative to that anchor.
                // SetParent keeps the world position by default, so moving back under
                // effectPoolTrans leaves the object where the anchor placed it. For example, the
                // default zero vector puts the effect at the anchor's origin.
                var tran = obj.transform;
                if (parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                // In a UI hierarchy the last sibling draws on top, so isLast puts this effect
                // above the other pooled effects.
                if (isLast)
                {
                    tran.SetAsLastSibling();
                }

                // The wait happens before activation, so during the delay the object stays hidden
                // unless it was already active as a replayed bomb arrow.
                yield return new WaitForSeconds(delay);
                // Only the bomb blast prefab switches the clip on its legacy Animation component.
                // cardNum 0 selects zhadanBlast1 and any other value selects zhadanBlast; this
                // line only assigns the clip and does not call Play.
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation anotherbt = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        anotherbt.clip = anotherbt.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        anotherbt.clip = anotherbt.GetClip("zhadanBlast");
                    }
                }
                // Mirroring on the x axis flips the effect horizontally; an unmirrored play undoes
                // an earlier flip of the same object.
                if (isfanzhuan)
                {
                    // The scale is set to exactly (-1,1,1), which discards any earlier y or z
                    // scale on the object.
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    // Taking the absolute value of x removes a mirror left by an earlier flipped
                    // play and keeps the current y and z.
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }
                // This runs after the flip logic, so GuanMen prefabs always end at a 1.6 scale on
                // x and y, and any mirroring is cancelled.
                if (GuanMenPrefabNames.Contains(name))
                {
                    tran.localScale = new Vector3(1.6f, 1.6f, 1f);
                }
                // The counter rises just before activation. The matching decrement comes from the
                // timed hide, from a repeat request, or from a later replay of the arrow.
                playingEffectCount++;
                obj.SetActive(true);

                // A SkeletonGraphic (UI Spine) takes priority; a SkeletonAnimation is looked at
                // only when the object has no SkeletonGraphic.
                var skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    if (name == N_XING_ZHA_PREFAB)
                    {
                        // The animation name is built from the number, so cardNum 5 plays "5xing".
                        // A cardNum outside 3 to 10 sets no animation, and the skeleton keeps
                        // whatever state it had.
                        if (cardNum >= 3 && cardNum <= 10)
                        {
                            string actionName = cardNum + "xing";
                            skeletonGraphic.AnimationState.SetAnimation(0, actionName, false);
                        }
                    }
                    else if (QiaoZhuoZiPrefabNames.Contains(name))
                    {
                        // cardNum 1, 2 and 3 select xia, you and shang; every other value,
                        // including 0 and 4, falls through to zuo. The animation plays once on
                        // track 0.
                        string actionName = string.Empty;
                        if (cardNum == 1)
                        {
                            actionName = "xia";
                        }
                        else if (cardNum == 2)
                        {
                            actionName = "you";
                        }
                        else if (cardNum == 3)
                        {
                            actionName = "shang";
                        }
                        else
                        {
                            actionName = "zuo";
                        }
                        skeletonGraphic.AnimationState.SetAnimation(0, actionName, false);
                    }
                    else if (name.Equals(SHOU_CHU_PREFAB))
                    {
                        // This uses the same 1/2/3/else mapping as above with different animation
                        // names: 1 is bottom, 2 right, 3 top and anything else left.
                        string actionName = string.Empty;
                        if (cardNum == 1)
                        {
                            actionName = "bottom";
                        }
                        else if (cardNum == 2)
                        {
                            actionName = "right";
                        }
                        else if (cardNum == 3)
                        {
                            actionName = "top";
                        }
                        else
                        {
                            actionName = "left";
                        }
                        skeletonGraphic.AnimationState.SetAnimation(0, actionName, false);
                    }
                    else if (name.Equals(BOMB_ARROW_PREFAB))
                    {
                        // This is the only animation started with looping on. That is why the
                        // timed hide below skips the bomb arrow and why a repeat request replays
                        // it instead of only stopping it.
                        string actionName = string.Empty;
                        if (cardNum == 1)
                        {
                            actionName = "arrow_bottom";
                        }
                        else if (cardNum == 2)
                        {
                            actionName = "arrow_right";
                        }
                        else if (cardNum == 3)
                        {
                            actionName = "arrow_top";
                        }
                        else
                        {
                            actionName = "arrow_left";
                        }
                        skeletonGraphic.AnimationState.SetAnimation(0, actionName, true);
                    }
                    else if (GameCommon.IsPadScreen() && name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                    {
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[1], false);
                    }
                    else
                    {
                        // Any other SkeletonGraphic effect plays the first animation listed in its
                        // skeleton data, once.
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
                    }
                }
                else
                {
                    var skeletonAnimation = obj.GetComponent<SkeletonAnimation>();
                    if (skeletonAnimation != null)
                    {
                        // SkeletonAnimation effects are snapped to the local origin of
                        // effectPoolTrans. This overrides the anchor position worked out above.
                        obj.transform.localPosition = Vector3.zero;
                        var animations = skeletonAnimation.skeleton.Data.Animations;
                        // When there is a single animation the loop just picks up its name; the
                        // choice by device does not apply.
                        if (animations.Count == 1)
                        {
                            string animationName = string.Empty;
                            foreach (var animation in animations)
                            {
                                animationName = animation.Name;
                            }
                            skeletonAnimation.AnimationState.SetAnimation(0, animationName, false);
                        }
                        else
                        {
                            // The first animation whose name matches the device type is played. On
                            // a pad, a name containing "pad" matches; elsewhere the first name
                            // without "pad" matches. If nothing matches, no animation is set.
                            string devicePrefix = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";//pad专用动画
                            foreach (var animation in animations)
                            {
                                string animPrefix = animation.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                                if (animPrefix.Equals(devicePrefix))
                                {
                                    skeletonAnimation.AnimationState.SetAnimation(0, animation.Name, false);
                                    break;
                                }
                            }
                        }
                        
                    }
                }
                
                // Once time has passed, everything except the looping bomb arrow is hidden. If a
                // repeat request already hid it, that request has already done the decrement.
                yield return new WaitForSeconds(time);
                // The activeSelf check stops a second decrement when the object was already hidden
                // during the wait.
                if(name != BOMB_ARROW_PREFAB && obj.activeSelf)
                {
                    playingEffectCount--;
                    obj.SetActive(false);
                }
            }
            else
            {
                // Nothing was activated on this path, so playingEffectCount is not touched.
                Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// While isinitfinsh is false, queued messages just wait in actionList. Once it is true,
        /// each frame handles at most one message.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

        /// <summary>
        /// Works through the manager's actionList in order. A message that blocks (canNext false)
        /// keeps later messages queued until canNext is set true again. Messages named neither
        /// table_info nor table_call are dequeued and dropped, and canNext stays true.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.actionList.Count > 0)
            {
                // The queue is checked before the gate, but the message is only removed once
                // canNext allows it, so the order is kept while blocked.
                if (!canNext)
                {
                    return;
                }
                TMsgBody message = MonoSingleton<TALVARIOManager>.Instance.actionList.Dequeue();
                QDebug.Log("==netpackage.ActionName==" + message.ActionName);
                // table_info rebuilds the whole seat model. canNext stays false here and this
                // branch never sets it back, so processing pauses until it is set true elsewhere,
                // for example after TableinfoHandler.
                if (message.Name.Equals("table_info"))
                {
                    MonoSingleton<TALVARIOManager>.Instance.innerTable = 1;
                    canNext = false;
                    MonoSingleton<TALVARIOManager>.Instance.inQuene = false;
                    shouldShowTargetTask = true;
                    TableInfo info = (message.registerObj as TableInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, info.tableKindId);
                    // The player's own chips at this point are table chips plus wallet chips;
                    // game_ready recomputes the same sum.
                    curSelfChip = UserData.Instance.tableChip + UserData.Instance.chip;
                    MonoSingleton<TALVARIOManager>.Instance.tableInfo = info;
                    // Only a grab value of exactly 1 turns on grab call mode; any other value
                    // turns it off.
                    MonoSingleton<TALVARIOManager>.Instance.callModeGrab = info.config.grab == 1;
                    MonoSingleton<TALVARIOManager>.Instance.multi = MonoSingleton<TALVARIOManager>.Instance.tableInfo.stat.tableMultiTotal;
                    // Stops at the first jiabei entry for the local user; if there is none,
                    // myJiabeiInfo keeps its earlier value.
                    for (int i = 0; i < info.jiabeiInfo.Count; i++)
                    {
                        if (info.jiabeiInfo[i].userId == GetRealMyUserId())
                        {
                            MonoSingleton<TALVARIOManager>.Instance.myJiabeiInfo = info.jiabeiInfo[i];
                            break;
                        }
                    }
                    // A fresh dictionary is built every time, so a repeated table_info does not
                    // hit duplicate keys on Add.
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(1, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat1);
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(2, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat2);
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(3, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat3);
                    MonoSingleton<TALVARIOManager>.Instance.tableseatDict.Add(4, MonoSingleton<TALVARIOManager>.Instance.tableInfo.seat4);
                    // The relative seats follow a fixed rotation: right is my+1, opposite is my+2,
                    // left is my+3, wrapping within 1..4. For example, seat 3 gives right 4,
                    // opposite 1, left 2. If no seat holds the local user, the ids keep their
                    // earlier values.
                    if (info.seat1.uid == GetRealMyUserId())
                    {
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId = 1;
                        MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 2;
                        MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 4;
                    }
                    else if (info.seat2.uid == GetRealMyUserId())
                    {
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId = 2;
                        MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 3;
                        MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 1;
                        MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 4;
                    }
                    else if (info.seat3.uid == GetRealMyUserId())
                    {
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId = 3;
                        MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 4;
                        MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 2;
                        MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 1;
                    }
                    else if (info.seat4.uid == GetRealMyUserId())
                    {
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId = 4;
                        MonoSingleton<TALVARIOManager>.Instance.rightSeatId = 1;
                        MonoSingleton<TALVARIOManager>.Instance.leftSeatId = 3;
                        MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId = 2;
                    }
                    // Here the view codes are paired with relative seats: 1001 is mine, 1002 left,
                    // 1003 right and 1004 opposite.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId]);
                    EventCenter.Instance.SendEvent(4206);
                    // The clocks use the same codes as the seat data above, so each clock's
                    // decoration matches the player shown in that position.
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);

                    // Genders are stored by relative position so that later code can look them up
                    // without the seat dictionary.
                    MonoSingleton<TALVARIOManager>.Instance.myGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].sex;
                    MonoSingleton<TALVARIOManager>.Instance.leftGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].sex;
                    MonoSingleton<TALVARIOManager>.Instance.rightGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].sex;
                    MonoSingleton<TALVARIOManager>.Instance.oppositeGender = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId].sex;
                    //单局报警记牌器
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNote;
                    //倍数卡
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].cardNoteInfinite;
                    //设置房间描述信息
                    ShowRoomDesc();

                    //设置自己的座位信息
                    myPlayerHead.SetMySeatInfo();
                    // Each head gets the absolute seat id as well as the uid, so the heads can be
                    // matched against the seatId values in later messages.
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.mySeatId].uid, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.leftSeatId].uid, MonoSingleton<TALVARIOManager>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.rightSeatId].uid, MonoSingleton<TALVARIOManager>.Instance.rightSeatId);
                    oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<TALVARIOManager>.Instance.tableseatDict[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId].uid, MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId);
                    // The handler coroutine starts last, after every piece of shared seat state
                    // above has been filled in.
                    StartCoroutine(TableinfoHandler(info));
                }
                else if (message.Name.Equals("table_call"))
                {
                    // Every table_call action shows the table and resets its scale before the
                    // switch, so even ignored actions make the table visible.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);//打开时隐藏开始按钮
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
                    transform.localScale = Vector3.one;
                    switch (message.ActionName)
                    {
                        // game_ready resets the UI components to their pre-deal states. As with
                        // table_info, canNext is left false here and GameReadyHandler runs as a
                        // coroutine.
                        case "game_ready"://整局游戏开始前，发牌之前的广播
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            MonoSingleton<TALVARIOManager>.Instance.innerTable = 1;
                            MonoSingleton<TALVARIOManager>.Instance.inGame = true;
                            topCom.UpdateState(12);
                            bottomCom.UpdateState(12);
                            tipCom.UpdateState(12);
                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);
                            oppositeoperaCom.UpdateState(20);
                            canNext = false;
                            TableCallGameReady gameReady = (message.registerObj as TableCallGameReadyPackage).result;
                            MonoSingleton<TALVARIOManager>.Instance.gameReady = gameReady;

                            // tchip is indexed by absolute seat minus one, so seat 1 reads
                            // tchip[0] and seat 4 reads tchip[3]. Only the local head is called
                            // with the extra true flag.
                            myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1], true);
                            leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1]);
                            rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1]);
                            oppositePlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1]);
                            curSelfChip = UserData.Instance.tableChip + UserData.Instance.chip;
                            //开始牌局，隐藏baseCard提示语
                            topCom.HideBaseCardShow();
                            // The counter starts from 54 for a fresh deal; central_card later
                            // replaces it with tileRemainingCount.
                            ShowCardNum(54);
                            //关闭 托管状态
                            TuoguanStateSet(false);

                            StartCoroutine(GameReadyHandler(gameReady));
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;//没传进来isTableToTable就是false
                            break;
                        // Handled synchronously: the queue is closed and reopened within this one
                        // call.
                        case "bankrupt":
                            {
                                canNext = false;
                                XLBankruptInfo info = (message.registerObj as TableCallBankruptPackage).result;
                                MonoSingleton<TALVARIOManager>.Instance.bankruptInfo = info;
                                // The stored info is the same object, so the manager also sees the
                                // reduced value; for example a timeout of 30 is shown as 29.
                                info.bankruptTimeOut -= 1;
                                foreach (var seatId in info.bankruptSeatIds)
                                {
                                    // Every bankrupt seat listed gets the same countdown.
                                    SetPlayerChongzhizhong(seatId, info.bankruptTimeOut);
                                }
                                canNext = true;
                                break;
                            }
                        case "bankrupt_process":
                            {
                                canNext = false;
                                XLBankruptProcessPlayerInfo processInfo = (message.registerObj as TableCallBankruptProcessPackage).result.player;
                                // State 0 puts the player back to normal with new chips. State 3
                                // marks them as renshu and then bankrupt, using a one-element
                                // list. Any other state changes nothing and only reopens the
                                // queue.
                                switch (processInfo.bankruptState)
                                {
                                    case 0:
                                        SetPlayerNormal(processInfo.seatId, processInfo.userChips, processInfo.goldenBellCount);
                                        break;
                                    case 3:
                                        SetPlayerRenshu(processInfo.seatId);
                                        List<int> bankruptIds = new List<int>();
                                        bankruptIds.Add(processInfo.seatId);
                                        SetPlayerBankrupt(bankruptIds);
                                        break;
                                }
                                canNext = true;
                                break;
                            }
                        case "bankrupt_reset_time":
                            {
                                // Handled synchronously. It only restarts the payment countdown
                                // for one seat.
                                canNext = false;
                                XLBankruptResetTimeInfo info = ((message.registerObj as TableCallBankruptResetTimePackage).result);
                                SetPlayerZhifuzhong(info.seatId, info.chargingTimeOut);
                                canNext = true;
                                break;
                            }
                        // The charging and paying texts are stopped on the three other heads only;
                        // the local head is not touched.
                        case "next":
                            canNext = false;
                            leftPlayerHead.chongZhiZhongText.Stop();
                            leftPlayerHead.zhifuZhongText.Stop();
                            rightPlayerHead.chongZhiZhongText.Stop();
                            rightPlayerHead.zhifuZhongText.Stop();
                            oppositePlayerHead.chongZhiZhongText.Stop();
                            oppositePlayerHead.zhifuZhongText.Stop();


                            TableCallNext nextCardInfo = (message.registerObj as TableCallNextPackage).result;
                            // ccrc is taken only when the turn belongs to the local seat. The
                            // other turn fields below are overwritten on every next message.
                            if (nextCardInfo.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                            {
                                MonoSingleton<TALVARIOManager>.Instance.ccrc = nextCardInfo.stat.ccrc;
                            }
                            MonoSingleton<TALVARIOManager>.Instance.called = nextCardInfo.stat.call;
                            MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer = nextCardInfo.canCatchCards; //管带游
                            MonoSingleton<TALVARIOManager>.Instance.autoPass = nextCardInfo.autoPass;
                            MonoSingleton<TALVARIOManager>.Instance.isNewRound = nextCardInfo.stat.isNewTrick;
                            MonoSingleton<TALVARIOManager>.Instance.topcards = nextCardInfo.stat.topcard;
                            MonoSingleton<TALVARIOManager>.Instance.topCardPoint = nextCardInfo.stat.topCardPoint;
                            // canNext stays false here; the queue waits until it is set true
                            // outside this method.
                            StartCoroutine(NextHandler(nextCardInfo));
                            
                            break;
                        // Each key in winLoseChips is parsed as a seat id and counted as a losing
                        // seat. A key that is not numeric would make int.Parse throw. Seats are
                        // added in the dictionary's enumeration order.
                        case "qiwang_trick_settle":
                            canNext = false;
                            StartCoroutine(HideTieSpine());

                            TableCallQiWangTrickSettle qiwangTrickSettle = (message.registerObj as TableCallQiWangTrickSettlePackage).result;
                            Dictionary<string, QiWangTrickSettle> winLoseChips = qiwangTrickSettle.winLoseChips;
                            List<int> loseSeats = new List<int>();
                            for (int i = 0; i < winLoseChips.Count; i++)
                            {
                                KeyValuePair<string, QiWangTrickSettle> loseEntry = winLoseChips.ElementAt(i);
                                int loseSeatId = int.Parse(loseEntry.Key);
                                loseSeats.Add(loseSeatId);
                            }

                            Dictionary<string, QiWangTrickSettle> winLoseInfoDict = qiwangTrickSettle.winLoseChips;
                            trickSettleIsFinal = qiwangTrickSettle.isFinal;
                            // A final settle is only stored for later use and reopens the queue
                            // after 1 second. A non-final settle plays now and keeps the queue
                            // closed for 5 seconds while it shows.
                            if (qiwangTrickSettle.isFinal)
                            {
                                finalWinSeatId = qiwangTrickSettle.winSeatId;
                                finalLoseSeatIds = loseSeats;
                                finalWinLoseChips = winLoseInfoDict;
                                GameCommon.DelayExecute(1.0f, (args) =>
                                {
                                    canNext = true;//允许播放下一个广播
                                });
                            }
                            else
                            {
                                StartCoroutine(QiwangTrickSettle(qiwangTrickSettle.winSeatId, loseSeats, winLoseInfoDict));
                                GameCommon.DelayExecute(5.0f, (args) =>
                                {
                                    canNext = true;//允许播放下一个广播
                                });
                            }
                            
                            // Role effects are optional. The break here leaves the case after the
                            // canNext delay has already been scheduled, so skipping the effects
                            // still reopens the queue.
                            if (qiwangTrickSettle.roleEffects == null || string.IsNullOrEmpty(qiwangTrickSettle.roleEffects.roleId))
                            {
                                break;
                            }
                            // Both flags can be present, in which case both variants of killAct
                            // are shown; the third argument is 1 for defaultAll and 0 for default.
                            if (qiwangTrickSettle.roleEffects.effects.Contains("effects_defaultAll"))
                            {
                                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(qiwangTrickSettle.roleEffects.roleId, "killAct", 1, 1);
                            }
                            if (qiwangTrickSettle.roleEffects.effects.Contains("effects_default"))
                            {
                                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(qiwangTrickSettle.roleEffects.roleId, "killAct", 0, 1);
                            }
                            break;
                        // A played card ends the local out-turn and clears the tie highlight on
                        // every card in the local hand before the play animation starts.
                        case "card": // 出牌的广播消息
                            var outCard = (message.registerObj as TableCallCardPackage).result;
                            canNext = false;
                            MonoSingleton<TALVARIOManager>.Instance.isMyOutTurn = false;

                            bool isTrickEnd = outCard.isTrickEnd;
                            MonoSingleton<TALVARIOManager>.Instance.isNewRound = outCard.stat.isNewTrick;
                            MonoSingleton<TALVARIOManager>.Instance.multi = outCard.tableMultiTotal;

                            for (var i = 0; i < mycardslist.Count; i++)
                            {
                                mycardslist[i].ShowTieAnim(false);
                            }

                            StartCoroutine(QiwangOutCard(outCard));

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = outCard.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);


                            // The gate stays shut for 0.2 s plus 1 s of animation, plus another 1
                            // s when the play ends a trick: 1.2 s normally and 2.2 s at a trick
                            // end.
                            float delay = 0.2f;
                            if(isTrickEnd)
                            {
                                delay += 1.0f;
                            }
                            delay += 1.0f; // 动画播放延迟
                            GameCommon.DelayExecute(delay, (args) =>
                            {
                                canNext = true;
                            });
                            break;
                        // This case never changes canNext. Since canNext was true when the message
                        // was dequeued, the next message can be handled on the next frame.
                        case "round_flow":
                            XLRoundFlowInfo flowInfo = (message.registerObj as TableCallRoundFlowPackage).result;
                            MonoSingleton<TALVARIOManager>.Instance.scoreString = flowInfo.roundFlow; // 连续赢
                            MonoSingleton<TALVARIOManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(flowInfo.totalDeltaChip);
                            EventCenter.Instance.SendEvent(UIEventType.TALVARIO_UPDATE_RECORD);
                            // Only the newest entry in the flow list is tracked, and only when it
                            // has exactly four fields.
                            if (MonoSingleton<TALVARIOManager>.Instance.scoreString.Count > 0)
                            {
                                int index = MonoSingleton<TALVARIOManager>.Instance.scoreString.Count - 1;
                                string[] singleData = MonoSingleton<TALVARIOManager>.Instance.scoreString[index];
                                if (singleData.Length == 4) {
                                    string card1 = singleData[0];
                                    string card2 = singleData[1];
                                    string card3 = "data_is_null";
                                    string card99 = "data_is_null";

                                    // The out parameters must be assigned by GetFlowReasonAndType,
                                    // so the "data_is_null" initialisers never reach the tracking
                                    // call.
                                    GetFlowReasonAndType(card1, out card3, out card99);
                                    // An empty field falls back to the whole entry joined with
                                    // commas; for example, ["a","","b","c"] sends "a,,b,c".
                                    if (card2.IsNullOrEmpty())
                                    {
                                        card2 = string.Join(",", singleData);
                                    }

                                    if (card3.IsNullOrEmpty())
                                    {
                                        card3 = string.Join(",", singleData);
                                    }

                                    if (card99.IsNullOrEmpty())
                                    {
                                        card99 = string.Join(",", singleData);
                                    }

                                    // The array alternates a label and a value, and the room id is
                                    // sent under card11.
                                    string[] args = new[]
                                        {"card1", card2, "card2", card3, "card3", card99,
                                            "card11",
                                            MonoSingleton<RoomMgr>.Instance.curRoomId.ToString()};
                                    GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "QWMatchCoin", args);
                                }
                            }
                            break;
                       
                        // game_win closes the queue and resets per-game state. GameWinHandler runs
                        // as a coroutine, and canNext is not reopened in this method.
                        case "game_win":   // 某局牌赢了，广播给坐下来的玩家
                            shouldShowTargetTask = false;
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            _chipBagCom.StopAll();
                            SniperEnd();
                            TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
                            TALVARIOJiesuanMgr.Instance.isKeepWin = false;
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            var data = (message.registerObj as TableCallGameWinPackage).result;
                            MonoSingleton<TALVARIOManager>.Instance.gameWinData = data;
                            HideTargetTask();
                            StartCoroutine(HideTieSpine());
                            List<List<object>> all = new List<List<object>>();
                            MonoSingleton<TALVARIOManager>.Instance.finalWinLoseChip = new List<long>();
                            all.Add(data.seat1);
                            all.Add(data.seat2);
                            all.Add(data.seat3);
                            all.Add(data.seat4);
                            for (int i = 0; i < all.Count; i++)
                            {
                                // Each seat list is read at index 3 and converted to long, giving
                                // finalWinLoseChip in absolute seat order 1 to 4. A seat list with
                                // fewer than four items would throw.
                                MonoSingleton<TALVARIOManager>.Instance.finalWinLoseChip.Add(Convert.ToInt64(all[i][3]));
                            }

                            myPlayerHead.JiesuanUpdateTitle(data.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(2109);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            oppositePlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.chongZhiZhongText.Stop();
                            leftPlayerHead.zhifuZhongText.Stop();
                            rightPlayerHead.chongZhiZhongText.Stop();
                            rightPlayerHead.zhifuZhongText.Stop();
                            oppositePlayerHead.chongZhiZhongText.Stop();
                            oppositePlayerHead.zhifuZhongText.Stop();
                            // Index 1 of each seat list holds the coin shown on the head. The
                            // switch picks the list matching each opponent's absolute seat, and
                            // the local head is not reset here.
                            switch (MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat3[1]));
                                    break;
                                case 4:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat4[1]));
                                    break;
                            }
                            switch (MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat3[1]));
                                    break;
                                case 4:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat4[1]));
                                    break;
                            }
                            switch (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                            {
                                case 1:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat1[1]));
                                    break;
                                case 2:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat2[1]));
                                    break;
                                case 3:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat3[1]));
                                    break;
                                case 4:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(data.seat4[1]));
                                    break;
                            }

                            StartCoroutine(GameWinHandler());

                            // The jiabei multipliers return to 1 for every position so that the
                            // next game starts unmultiplied.
                            MonoSingleton<TALVARIOManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<TALVARIOManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<TALVARIOManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<TALVARIOManager>.Instance.rightSeatJiabei = 1;
                            MonoSingleton<TALVARIOManager>.Instance.oppositeSeatJiabei = 1;

                            // The fire frame effect is closed only while playingEffectCount shows
                            // at least one active pooled effect.
                            if (playingEffectCount > 0)
                            {
                                CloseEffect(FIRE_BIANKUANG_EFFECT);
                            }
                            break;
                        // Robot mode for the local seat goes through SetRobot; for the other seats
                        // only the head icon changes. A seat id that matches no position is
                        // ignored, and the queue reopens at once.
                        case "rb": // 有人进入人机托管
                            canNext = false;
                            TableCallRobot robot = (message.registerObj as TableCallRbPackage).result;
                            int seatIndex = robot.seatId;
                            bool isRb = robot.tuoGuan;
                            if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == seatIndex)
                            {
                                SetRobot(isRb);
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == seatIndex)
                            {
                                leftPlayerHead.ChangeAiHeadShow(isRb);
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == seatIndex)
                            {
                                rightPlayerHead.ChangeAiHeadShow(isRb);
                            }
                            else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == seatIndex)
                            {
                                oppositePlayerHead.ChangeAiHeadShow(isRb);
                            }
                            canNext = true;
                            break;
                        // The emoji is routed to the head whose absolute seat matches. Playback
                        // runs as a coroutine, so the queue reopens without waiting for it to
                        // finish.
                        case "emoji":
                            {
                                canNext = false;
                                TableCallEmoji emojiInfo = (message.registerObj as TableCallEmojiPackage).result;
                                int seatId = emojiInfo.seatId;
                                string name = emojiInfo.emojiName;
                                if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == seatId)
                                {
                                    StartCoroutine(myPlayerHead.PlayEmoji(name));
                                }
                                else if (MonoSingleton<TALVARIOManager>.Instance.leftSeatId == seatId)
                                {
                                    StartCoroutine(leftPlayerHead.PlayEmoji(name));
                                }
                                else if (MonoSingleton<TALVARIOManager>.Instance.rightSeatId == seatId)
                                {
                                    StartCoroutine(rightPlayerHead.PlayEmoji(name));
                                }
                                else if (MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId == seatId)
                                {
                                    StartCoroutine(oppositePlayerHead.PlayEmoji(name));
                                }
                                canNext = true;
                                break;
                            }
                        case "central_card": // 发牌阶段中置底牌
                            canNext = false;
                            TableCallCentralCard centralCardInfo = (message.registerObj as TableCallCentralCardPackage).result;
                            List<int> centralCard = centralCardInfo.cardList;
                            bool noPlayTip = centralCardInfo.noPlayTip;
                            List<int> sendOrder = centralCardInfo.drawSequence;
                            List<int> myCards = centralCardInfo.handCards;

                            // The cards played on all four positions are cleared before the new
                            // central cards are dealt.
                            rightoperaCom.ClearOutCards();
                            leftoperaCom.ClearOutCards();
                            oppositeoperaCom.ClearOutCards();
                            myoperaCom.ClearOutCards();

                            // 处理剩余牌
                            ShowCardNum(centralCardInfo.tileRemainingCount);
                            StartCoroutine(CentralCard(centralCard, sendOrder, myCards));
                            // When the remaining count reaches zero or below, the background track
                            // switches.
                            if (centralCardInfo.tileRemainingCount <= 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                            }

                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = centralCardInfo.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                            // The wait scales with the deal order: 0.9 s plus 0.2 s for each card
                            // after the first, so 4 cards wait 1.5 s and an empty list waits 0.7
                            // s. The no-play tip appears just before the queue reopens.
                            GameCommon.DelayExecute(0.9f + (sendOrder.Count - 1) * 0.2f, args =>
                            {
                                if (noPlayTip)
                                {
                                    bottomCom.ShowNoPlayTip(string.Empty);
                                }
                                canNext = true;
                            });
                            break;
                        // Unknown table_call actions reopen the queue at once and only leave the
                        // table shown.
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }
        
    }
}
