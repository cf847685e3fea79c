/*
 * Restores the GDY table view from a TableInfo snapshot and animates dealt cards. TableinfoHandler
 * is a coroutine that runs in stages over several frames. It wraps the non-null seats for the
 * match view and fills the seat heads, sniper displays, wild-card state and card counts, then
 * hides every hand card. For the play-phase states it rebuilds my hand, the seat panels, the
 * robot, bankrupt, payment, chip-heap and finish-rank displays, and it sets canNext 0.2 seconds
 * after it ends. The card helpers keep mycardslist in sorted order and reuse inactive children of
 * myCardsTran, and the flight coroutines move a shared fly object between the deal point and a
 * card slot or counter.
 */
using UnityEngine;  
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;
using DDZ.Table;
using Cinemachine;
using QFramework;
using Spine;

namespace DDZ.UI {

    public partial class UITableGDY_XL : UITableBaseView 
    {
        #region 协程发牌

        /// <summary>
        /// Reads from both the passed _tableInfo and GDYManager_XL.Instance.tableInfo. It indexes
        /// tableseatDict directly with mySeatId, leftSeatId, rightSeatId and oppositeSeatId, so all
        /// four keys must already exist in that dictionary before this coroutine starts.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Only non-null seats are wrapped, so the array's indices need not match seat numbers.
            // For example, with only seat1 and seat3 present, ShowMatchView receives two entries
            // in that order.
            var sit = new List<XLSitInfo>();
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo aa = new XLSitInfo();
                aa.playerInfo = _tableInfo.seat1;
                sit.Add(aa);
            }
            if (_tableInfo.seat2 != null)
            {
                XLSitInfo aa = new XLSitInfo();
                aa.playerInfo = _tableInfo.seat2;
                sit.Add(aa);
            }
            if (_tableInfo.seat3 != null)
            {
                XLSitInfo aa = new XLSitInfo();
                aa.playerInfo = _tableInfo.seat3;
                sit.Add(aa);
            }
            if (_tableInfo.seat4 != null)
            {
                XLSitInfo aa = new XLSitInfo();
                aa.playerInfo = _tableInfo.seat4;
                sit.Add(aa);
            }
            //玩家信息处理
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sit.ToArray());

            //通知二人斗地主界面获或不获得消息数据的准备好了
            EventCenter.Instance.SendEvent(EventIdTypeEx.TABLE_CALL_SCORE_DATA_PREPARED);
           
            //复盘显示桌面玩家信息 
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                // In replay mode my own head is forced visible before it is filled in below.
                myPlayerHead.gameObject.SetActiveEx(true);
            }

            //座位处理
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId],myPlayerHead.transform.parent,myPlayerHead.transform.localPosition);
            // An opponent head is filled only when that seat's uid is positive. A seat with uid 0
            // or less leaves its head untouched, while my own head is always filled just above.
            if(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].uid>0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId],rightPlayerHead.transform.parent,rightPlayerHead.transform.localPosition,false);
            }
            if(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].uid>0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId],leftPlayerHead.transform.parent,leftPlayerHead.transform.localPosition,false);
            }
            if(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].uid>0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId],oppositePlayerHead.transform.parent,oppositePlayerHead.transform.localPosition,false);
            }
            // _anchorId is used twice: first for the match-result sniper, then it is overwritten
            // by the table sniper result further down.
            int _anchorId = 0;
            //桌子狙击手信息显示处理
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                // Only result values 1 and 2 show the hunters for the match result's streamer. Any
                // other value, or a null matchResult, shows nothing here.
                if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 ||
                    Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
                {

                    _anchorId = Singleton<SniperAnchorMgr>.Instance.matchResult != null
                            ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
                    ShowSniperHunters(_anchorId);
                }
            }

            //桌子狙击手清空特效
            EventCenter.Instance.SendEvent(EventIdType.TABLE_CLEAN_SNIPER_EFFECT);
            // When sniperTableResult is null, isSnipeing becomes false and the anchor becomes 0,
            // so nothing more is shown. When both results are active, ShowSniperHunters runs
            // twice, once per result.
            bool isSnipeing = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null
                                    ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;

            _anchorId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null
                    ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
            if (isSnipeing)
            {
                
                ShowSniperHunters(_anchorId);

                ShowSniperStreamEffect(_anchorId);
            }

            //变赖子后先记录全场赖子数据
            MonoSingleton<GDYManager_XL>.Instance.allWildSet = new HashSet<int>(_tableInfo.stat.allWildSet);

            // Read from the manager's tableInfo rather than _tableInfo. In the play states, a
            // positive value starts the bomb chip heap and any other value stops it.
            var cutTrickBomberUid = MonoSingleton<GDYManager_XL>.Instance.tableInfo.curTrickBombNumber;

            // The two state tests are complementary, so exactly one of them runs. Past CALL, the
            // wild card is taken and the remaining count is shown; at CALL or earlier, the count
            // is hidden.
            if (_tableInfo.stat.state > (int)GDYStateType.CALL)
            {
                MonoSingleton<GDYManager_XL>.Instance.wildCard = _tableInfo.stat.wildcard;
                //显示牌数量
                ShowCardNum(_tableInfo.tileRemainingCount);
            }

            if (_tableInfo.stat.state <= (int)GDYStateType.CALL)
            {
                CloseCardNum();
            }

            // 发送获取任务信息
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            
            // UI对炸弹积分内部数据的处理，并显示计分牌内容
            OnDealRefund(_tableInfo);
            
            //断线重连时隐藏孤注一掷特效
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            
            //所有牌关闭
            for(int i = 0; i<myCardsTran.childCount; i++)
            {
                // Every hand card is hidden and its bomb marker cleared, and mycardslist is
                // emptied just below. The children are kept and reused later through
                // GetOneUnActiveCard, so the rebuild starts from an empty list.
                myCardsTran.GetChild(i).gameObject.SetActive(false);
                myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetZhaShow(false);
            }
            //牌列表删除
            mycardslist.Clear();
            MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.dizhuCard;

            // Waits one frame after the resets before the per-state restore.
            yield return null;
            
            // The switch uses the manager's stored state. BALANCE and any state not listed skip
            // straight to the shared tail after the switch.
            switch (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state)
            {
                //抢操作
                case (int)GDYStateType.CALL:
                    //显示 button 和 头像抢倍数显示
                    topCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    // In CALL only the top, bottom and tip components are updated. The seat panels
                    // and my hand stay hidden and empty.
                    bottomCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    break;

                //加倍操作
                case (int)GDYStateType.CHIP_BEAT:
                // These four states share the full restore path: hand, panels, robot flags,
                // counts, hints, multipliers, landlord hat, bankruptcy, payment, chip heap and
                // finish ranks.
                case (int)GDYStateType.BEAT:
                case (int)GDYStateType.COUNTDOWN:
                case (int)GDYStateType.PLAY:
                    //进入出牌界面
                    MonoSingleton<GDYManager_XL>.Instance.inGame = true;
                    //记牌器的记录
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<GDYManager_XL>.Instance.tableInfo.myCardNote;
                    MonoSingleton<GDYManager_XL>.Instance.topCardTypeId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<GDYManager_XL>.Instance.topBombTypeId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.topBombTypeId;
                    MonoSingleton<GDYManager_XL>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.dizhu;
                    MonoSingleton<GDYManager_XL>.Instance.isNewRound = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.isNewTrick;
                    // Sent after the top card, landlord seat and new-trick flag have been copied
                    // into the manager.
                    EventCenter.Instance.SendEvent(EventIdTypeEx.TABLE_SANDBOX_RESTORE);
                    // Only on reconnect, the card recorder is set to auto-show and the card maker
                    // is reset.
                    if(MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow=true;
                        topCom.cardMakerCom.ResetCardMaker();
                    }
                    //显示 button 和 头像抢倍数显示
                    myoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    leftoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    rightoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    oppositeoperaCom.UpdateState((int)GDYStateType.COUNTDOWN);
                    topCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state);
                    bottomCom.SetImgCantAffordState(false);


                    // My hand is rebuilt from my seat's card numbers. Each number is wrapped in a
                    // CardInfo and laid out under myCardsTran by SetCardList, which fills
                    // mycardslist.
                    mycards = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].card;
                    List<CardInfo> mycardslistinfo = new List<CardInfo>();
                    for(int i = 0; i<mycards.Count; i++)
                    {
                        mycardslistinfo.Add(new CardInfo(mycards[i]));
                    }
                    SetCardList(mycardslistinfo, myCardsTran, mycardslist);

                    //重连后计算自己排序后手里牌的炸弹组合
                    mycardZhaDict = GDYCardHelper.FindZhadanList(mycards);
                    //变换赖子后令自己手里的牌重新排序，一棵子树
                    ResetMyCards(myCardsTran);
                    // Waits three frames after ResetMyCards before refreshing the bomb standby
                    // effect.
                    yield return null;
                    yield return null;
                    yield return null;
                    // 刷新一下炸弹见证
                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false);
                    MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    
                    //显示我自己头像

                    myoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId],MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state,_cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId],MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state,_cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId], MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state,_cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId], MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.state,_cardPrefab_M);
                    yield return null;
                    bool state;
                    // A robot value of exactly 1 counts as managed. My seat goes through SetRobot,
                    // while the other three only switch the AI icon on their heads.
                    state = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].robot == 1;
                    SetRobot(state);
                    state = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].robot == 1;
                    leftPlayerHead.ChangeAiHeadShow(state);
                    state = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].robot == 1;
                    rightPlayerHead.ChangeAiHeadShow(state);
                    state = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].robot == 1;
                    oppositePlayerHead.ChangeAiHeadShow(state);

                    //剩余手牌数记录
                    tipCom.leftSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].card.Count;

                    // The opponents' remaining card counts are cached on tipCom first, and the
                    // panels display those cached values.
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);//显示当前玩家剩余牌数
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);//显示当前玩家剩余牌数
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);//显示当前玩家剩余牌数

                    yield return null;
                    //显示所有的提示数据
                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.mySeatId && MonoSingleton<GDYManager_XL>.Instance.isNewRound == false)
                    {
                        // Hints are loaded only when it is my turn and the trick is not new.
                        // Resetting tipIndex to 0 makes the next hint request start from the first
                        // entry.
                        tipCard = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.gdyTipCard;//tips组label数组
                        tipIndex = 0;//当前操作tips置零
                    }

                    if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.nowop == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        // ccrc is copied only on my turn; on anyone else's turn the manager keeps
                        // its previous value.
                        MonoSingleton<GDYManager_XL>.Instance.ccrc = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.ccrc;
                    }
                    
                    //倍数显示
                    bottomCom.RefreshRoomMulti(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal);
                    // The doubling values are refreshed only when the landlord seat id is
                    // positive, so a 0 seat skips them.
                    if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId > 0)
                    {
                        //断线重连时刷新显示加倍数值
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<GDYManager_XL>.Instance.tableseatDict);
                    }


                    

                    //地主帽的隐藏与显示
                    if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        // The landlord hat goes to whichever head's seat id equals dizhuSeatId. If
                        // none matches, for example when dizhuSeatId is 0, no hat is shown.
                        dizhuMaoFlyCom.SetAnDizhumaoShow(myPlayerHead._dizhuMao);               
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(leftPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(rightPlayerHead._dizhuMao);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        dizhuMaoFlyCom.SetAnDizhumaoShow(oppositePlayerHead._dizhuMao);
                    }
                    //破产
                    List<int> tableBankrupt = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bankruptSeatIds;
                    // The bankrupt seat ids from the manager's tableInfo are passed on unchanged.
                    SetPlayerBankrupt(tableBankrupt);
                    //支付中（救济）
                    List<int> paymenting = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.revivingSeat;
                    // revivingSeat is indexed 0 to 3 for seats 1 to 4 and must hold at least four
                    // entries. A positive entry is the paying player's uid, so [0, 57, 0, 0] marks
                    // seat 2 as paying for uid 57.
                    for(int i =0; i<4; i++)
                    {
                        int a = paymenting[i];//对应玩家的uid
                        if(a >0)//大于零的就是正在支付的玩家设置支付中状态显示
                        {
                            SetPlayerZhifuzhong(i + 1, a);
                        }
                    }
                    // The pool amount and the bomber's seat id feed the chip heap: the seat id
                    // picks the bag position and is also passed to StartChipHeap.
                    long aChipsPool = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombChipPool;
                    int bombuid = MonoSingleton<GDYManager_XL>.Instance.tableInfo.curBombSenderSeatId;
                    
                    if (cutTrickBomberUid > 0)
                    {
                        // The heap is started as its own coroutine, so this handler does not wait
                        // for it to finish.
                        StartCoroutine(_chipBagCom.StartChipHeap(cutTrickBomberUid, aChipsPool,bombuid,null,GetChipBagPosition(bombuid), null, null));
                        
                    }
                    else
                    {
                        // Without a current trick bomber, all chip-heap activity is stopped.
                        _chipBagCom.StopAll();
                    }

                    // Checks this player's own robot flag, not the last seat checked above.
                    if (MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].robot == 1)
                    {
                        //如果是系统托管，显示出牌数据
                        myoperaCom.ShowOp(null);
                    }

                    //已经出完牌的玩家显示名次
                    if (_tableInfo.winSeqDict != null)
                    {
                        // winSeqDict is keyed by the seat id as a string, for example "3". If my
                        // seat has finished, my table state is cleared, managed mode is turned
                        // off, my panel moves to BALANCE, and my finish rank is shown.
                        int winSeq;
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString()))
                        {
                            ClearWinds();
                            TuoguanStateSet(false);
                            myoperaCom.UpdateState((int)GDYStateType.BALANCE);
                            bottomCom.UpdateState(200);
                            topCom.UpdateState(200);
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString(), out winSeq);
                            myoperaCom.DisplayYouPic(winSeq);
                        }
                        // Each opponent that has finished only gets its rank image; the rest of
                        // its state is left as it was.
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString()))
                        {
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.leftSeatId.ToString(), out winSeq);
                            leftoperaCom.DisplayYouPic(winSeq);
                        }
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString()))
                        {
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.rightSeatId.ToString(), out winSeq);
                            rightoperaCom.DisplayYouPic(winSeq);
                        }
                        if (_tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString()))
                        {
                            _tableInfo.winSeqDict.TryGetValue(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId.ToString(), out winSeq);
                            oppositeoperaCom.DisplayYouPic(winSeq);
                        }
                    }
                    break;
                //结算
                case (int)GDYStateType.BALANCE:
                    // BALANCE restores nothing inside the switch, and the shared tail below still
                    // runs.
                    break;
            }
            //显示加倍组件与广播
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat,MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal);
            //显示眼睛状态
            SetEyeState(MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal,false);

            // The bomb settle data is refreshed only when a bomb history exists and is non-empty.
            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombInfo != null && MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombInfo.bombHistory.Count>0)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.tableBombSettle == null)
                {
                    // The settle object is created on first use; otherwise its fields are reset
                    // before being reassigned.
                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = new TableCallBombSettle();
                }
                else
                {
                    //清空数据，有副本存在就先将数据置空
                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo = new BombInfo();
                    MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber = 0;
                }

                // The settle object then takes the snapshot's bomb info and bomb number, and
                // TABLE_RECEIVE_BOMB_INFO is raised afterwards.
                MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombInfo;
                MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber = MonoSingleton<GDYManager_XL>.Instance.tableInfo.bombNumber;
                EventCenter.Instance.SendEvent(EventIdTypeEx.TABLE_RECEIVE_BOMB_INFO);
            }
            //0.2秒之后，开始移动牌 第一次进来 初始化结束
            GameCommon.DelayExecute(0.2f, (object[] obj) =>
            {
                // canNext turns true 0.2 seconds after the handler ends, not at the moment it
                // finishes.
                canNext = true;
            });
        }

        #endregion

        /// <summary>
        /// Returns the insertion slot for serverNum: the first index whose card compares at or
        /// below it under the current wild card. For example, comparisons of +1, +1 and -1 give 2.
        /// If every card compares above, or the list is empty, it returns Count, so the card is
        /// appended.
        /// </summary>
        public int GetCardPosition(int serverNum)
        {
            int index = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (GDYCardAnalyser.CmpHandCardPoint(mycardslist[i].cardnum, serverNum,MonoSingleton<GDYManager_XL>.Instance.wildCard) <= 0)
                {
                    break;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Reuses the first inactive child of myCardsTran, or creates a new card if every child is
        /// active. Selection, gray and bomb marker are cleared so a reused card keeps no old state.
        /// The card is not activated here; the caller does that.
        /// </summary>
        public GDYCardEndgameClickable GetOneUnActiveCard()
        {
            GDYCardEndgameClickable mycardgrid = null;
            for(int i=0; i<myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (!card.transform.gameObject.activeSelf)
                {
                    mycardgrid = card;
                    break;
                }
            }
            if (mycardgrid == null)
            {
                mycardgrid = CreateHandCard(myCardsTran);
            }
            mycardgrid.SetSelected(false);
            mycardgrid.SetCardGray(false);
            mycardgrid.SetZhaShow(false);
            return mycardgrid;
        }

        /// <summary>
        /// Counts active children in order and returns that count as soon as it reaches index. Each
        /// child visited before that point logs an error. Example: active, inactive, active with
        /// index 2 logs twice and returns 2. Index 0 or less returns 0 at the first child, and if
        /// the count is never reached the result is childCount.
        /// </summary>
        public int GetRealIndex(int index)
        {
            int activeCount = 0;
            int i = 0;
            for (; i < myCardsTran.childCount; i++)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    activeCount++;
                }
                if (activeCount >= index)
                {
                    return activeCount;
                }else
                {
                    Debug.LogError($"childCount {myCardsTran.childCount} i {i} activeNum {activeCount} index {index}");
                }
            }
            return i;
        }

        /// <summary>
        /// With isInitShow set, the wild tag is always hidden. Otherwise it shows only when the
        /// card's point equals WILD_3_POINT or WILD_4_POINT.
        /// </summary>
        void SetWildTag(GDYCardEndgameClickable cardComponent, bool isInitShow = false)
        {
            if (!isInitShow)
            {
                if (cardComponent.cardPoint == GDYCardAnalyser.WILD_3_POINT || cardComponent.cardPoint == GDYCardAnalyser.WILD_4_POINT)
                {
                    cardComponent.SetWildTagShow(true);
                }
                else
                {
                    cardComponent.SetWildTagShow(false);
                }
            }
            else
            {
                cardComponent.SetWildTagShow(false);
            }
        }


        #region 发牌

        //还有的其他玩家已经出牌的牌，那个牌的缩放比例
        Vector3 flyCardScale => new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// After waitSecs, flies the shared object from sendCardPosition to the counter over
        /// flyInsertTime. It rotates 180 degrees and scales from 0.3 up to 0.5 and then to 0.31 by
        /// 0.29, each scale step taking half the time. On completion the counter shows nowCardNum,
        /// and positions 1, 2 and 3 (right, opposite, left) update their warning light and set
        /// their turn flag; any other position only updates the text.
        /// </summary>
        IEnumerator SendOtherCard(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int nowCardNum, int position)
        {
            yield return new WaitForSeconds(waitSecs);
            var parentTrans = displayTrans;
            Vector3 target = cardCountTrans.position;

            Transform flyTrans = flyObjOther.transform;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            // Reparenting keeps the world position, so the flight starts at the deal point inside
            // the target display.
            flyTrans.SetParent(parentTrans,true);
            flyTrans.DOMove(target, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(sendCardTrans,false);
                flyTrans.DOKill(false);
                // The fly object is parked far off-screen under sendCardTrans instead of being
                // deactivated, so it can be reused for the next flight.
                flyTrans.position = new Vector3(10000,10000,0);
                //更新显示
                cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = nowCardNum.ToString();
                if (position == 1)
                {
                    rightoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Right = true;//整个动画播放结束之后才可以进行头像的翻转
                }
                else if (position == 2)
                {
                    oppositeoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Opp = true;
                }
                else if (position == 3)
                {
                    leftoperaCom.UpdateJingshideng(nowCardNum);
                    turnFaPai_Left = true;
                }
            });

            flyTrans.DORotate(new Vector3(0, 0, 180.0f), flyInsertTime);
            var rect = flyTrans.GetComponent<RectTransform>();
            rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyInsertTime / 2).onComplete = () =>
            {
                rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyInsertTime / 2);
            };
        }
        /// <summary>
        /// Repeats one flight per card, cardNum times, each flyTime apart, so the counter counts up
        /// 1, 2 and onward to cardNum. Unlike SendOtherCard it touches no warning light or turn
        /// flag. With cardNum of 0 or less it only waits.
        /// </summary>
        IEnumerator SendOtherCardStart(GameObject flyObjOther, Transform displayTrans, Transform cardCountTrans, float waitSecs, int cardNum)
        {
            yield return new WaitForSeconds(waitSecs);
            for (int i = 0; i < cardNum; i++) {
                // A for-loop variable is shared across iterations, so this per-iteration copy
                // gives each completion callback its own count to display.
                int cardCount = i + 1;
                var parentTrans = displayTrans;
                Vector3 target = cardCountTrans.position;

                Transform flyTrans = flyObjOther.transform;
                flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                flyTrans.position = sendCardPosition;
                flyTrans.localRotation = Quaternion.identity;
                flyTrans.SetParent(parentTrans, true);
                flyTrans.DOMove(target, flyTime).OnComplete(() =>
                {
                    flyTrans.SetParent(sendCardTrans, false);
                    flyTrans.DOKill(false);
                    flyTrans.position = new Vector3(10000, 10000, 0);
                    //更新显示
                    cardCountTrans.Find("Text").gameObject.GetComponent<Text>().text = cardCount.ToString();
                });

                flyTrans.DORotate(new Vector3(0, 0, 180.0f), flyTime);
                var rect = flyTrans.GetComponent<RectTransform>();
                rect.DOScale(new Vector3(0.5f, 0.5f, 0.5f), flyTime / 2).onComplete = () =>
                {
                    rect.DOScale(new Vector3(0.31f, 0.29f, 0.5f), flyTime / 2);
                };
                // Waiting the full flyTime lets each move finish before the same object is sent
                // off again.
                yield return new WaitForSeconds(flyTime);
            }
        }
        /// <summary>
        /// Inserts one of my cards at its sorted slot and animates it in. The same index is used
        /// for both mycardslist and the sibling order, and it is taken before any activation, so
        /// the list and the transforms stay in step. handCards sets the final spacing and scale,
        /// not mycardslist.
        /// </summary>
        IEnumerator DealCentralCard(List<int> handCards, int cardServerNum,float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);

            //重置所有牌未选中状态
            foreach (var card in mycardslist)
            {
                card.SetSelected(false,true);
                
            }

            var index = GetCardPosition(cardServerNum);
            var myCardComponent = GetOneUnActiveCard();
        
            var realIndex = index;
            myCardComponent.gameObject.SetActive(true);
            
            // The real card's Panel stays hidden until the flight lands, which is when it is
            // shown.
            myCardComponent.SetBackShow(false);
            myCardComponent.transform.Find("Panel").SetTransActive(false);
            myCardComponent.SetCardInfoByNum(cardServerNum);
            SetWildTag(myCardComponent);
            mycardslist.Insert(index,myCardComponent);
            myCardComponent.transform.SetSiblingIndex(realIndex);
            //等当前Canvas计算位置之后去计算数据   重点有
            yield return null;
            yield return null;
            yield return null;
            //第二张牌必定展开排序
            float s = 1.0f;
            float p = -100.0f;
            // Spacing and scale depend on hand size: below 17 cards 1.0 and -100; 17 to 27, 0.8
            // and -114; 28 to 32, 0.745 and -120. From 33 up the spacing tightens by one per extra
            // card, so 35 cards give -123.
            if (handCards.Count >= 17 && handCards.Count <= 27)
            {
                s = 0.8f;
                p = -114f;
            }
            else if (handCards.Count >= 28 && handCards.Count <= 32)
            {
                s = 0.745f;
                p = -120f;
            }
            else if (handCards.Count >= 33)
            {
                s = 0.745f;
                p = -120 - (handCards.Count - 32);
            }
            // The shared flyObj is given this component when needed and shows the same card
            // number, back face first.
            var flyCard = flyObj.TryAddComponent<GDYCardEndgameClickable>();
            flyCard.SetCardInfoByNum(cardServerNum);
            SetWildTag(flyCard);
            flyCard.SetBackShow(true);
            flyCard.transform.Find("Panel").SetTransActive(true);
            var handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            Transform flyTrans = flyCard.transform;
            // The fly card is placed on the new hand card's transform, so a local target of zero
            // lands exactly on that slot.
            flyTrans.SetParent(myCardComponent.transform,true);
            flyTrans.position = myCardComponent.transform.position;
            flyTrans.localScale = Vector3.one;
            flyTrans.localRotation = Quaternion.identity;
            var flyPanelTrans = flyTrans.Find("Panel");
            var flyFrontTrans = flyTrans.Find("Panel/Front");
            
            // Only the Front node moves. It is detached from Panel and starts at the deal point at
            // 0.3 scale. On landing it is put back under Panel, flyObj is parked off-screen, the
            // real card's Panel is shown, the grid is re-enabled, and turnFaPai_My is set.
            flyFrontTrans.SetParent(flyTrans);
            flyFrontTrans.localScale = Vector3.one * 0.3f;
            flyFrontTrans.position = sendCardPosition;
            //播放音效
            SoundMgr.Instance.PlayVoice("click_cards");
            flyFrontTrans.DOLocalMove(Vector3.zero, flyInsertTime).OnComplete(() =>
            {
                flyFrontTrans.DOKill(false);
                flyFrontTrans.SetParent(flyPanelTrans,false);
                flyFrontTrans.localPosition = Vector3.zero;
                flyFrontTrans.localScale = Vector3.one;
                flyTrans.SetParent(sendCardTrans,false);
                flyTrans.position = new Vector3(10000, 10000, 0);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                handCardsgrid.enabled = true;
                turnFaPai_My = true;
            });
            // The front grows during the first third of the flight, then the back face is hidden
            // so the face is revealed. It scales to full size over the remaining two thirds.
            flyFrontTrans.DOScale(new Vector3(0.4f, 0.4f, flyInsertTime), flyInsertTime * 1f / 3f).onComplete = () =>
            {
                flyCard.SetBackShow(false);
                flyFrontTrans.DOScale(Vector3.one, flyInsertTime * 2f / 3f).onComplete = () =>
                {
                    // Once full size is reached, the front is given its fixed 166 by 214 size.
                    flyFrontTrans.GetComponent<RectTransform>().SetSizeDeltaWidth(166);
                    flyFrontTrans.GetComponent<RectTransform>().SetSizeDeltaHeight(214);
                };
            };
            //第二张牌必定展开排序
            float constantOffset = handCardsgrid.spacing.x;
            // Grid spacing is tweened from its current x value to p over the flight time, with y
            // held at 0 on every step.
            DOTween.To(value =>
            {
                handCardsgrid.spacing = new Vector2(value, 0);
            }, constantOffset, p, flyInsertTime);
            // The cell size switches to wideSpace at once, while the spacing above is still
            // tweening.
            handCardsgrid.cellSize  = wideSpace;
            //设置XY轴缩放 缩放需要打破布局
            myCardsTran.DOScale(Vector3.one * s, flyInsertTime*2.0f/3);
        }
        #endregion
    }
}
