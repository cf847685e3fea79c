/*
 * Bridges the server's "dizhu" and "room" message channels to the GoFast game flow: Init registers
 * both handlers and Destroy removes them. Room-channel actions are not parsed here but queued on
 * the actionList of GoFastManager or GoFastChipManager, chosen by the current room's type.
 * Dizhu-channel messages are handled directly: bdk_subhall caches lobby data, game_teaching opens
 * a guide, bdk_room either shows a pop or request or enters the table, and bdk_start records
 * GRRoomId. The Send methods build the matching requests, and the chip-table ones read GRRoomId,
 * which within this class only a successful bdk_start sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DDZ.UI;
using Newtonsoft.Json;
using DDZ;

namespace DDZ
{
    public class GoFastContrlMgr : Singleton<GoFastContrlMgr>
    {
        public const string TypeJueSheng = "juesheng";
        public const string TypeXueLiu = "xueliu";
	
        /// <summary>
        /// 赌怡红当前选择的模式
        /// </summary>
        public string curMatchType = "";

        /// <summary>
        /// Last bdk_subhall result; it is replaced on every such message and set to null by
        /// ClearnData.
        /// </summary>
        public GoFastMainResult goFastMainResult;
        /// <summary>
        /// Last bdk_room result; its isOk, roomType and bundleType pick the branch taken in
        /// RecvMsg_DiZhu_Handler.
        /// </summary>
        public GoFastEnterRoomResult goFastEnterRoomResult;
        /// <summary>
        /// Read by ClearBankruptWindowInfo, which only resets flags on its bankruptChipState and
        /// never replaces the object.
        /// </summary>
        public GoFastGameEndResult goFastGameEndResult;
        public GoFastMatchStartResult goFastMatchStartResult;
        public GoFastMatchSpinWheelResult goFastMatchSpinWheelResult;
        public GoFastMatchRoundStartResult goFastMatchRoundStartResult;
        public GoFastMatchRoundEndResult goFastMatchRoundEndResult;
        public GoFastReviveInfo GoFastMatchReviveInfo;//复活相关数据
        public GoFastReviveChargingResult goFastReviveChargingResult;
        public List<GoFastPlayerInfo> PlayerInfos;//玩家信息  bdk_match_end


        public int curRound;//当前是第几轮
        public long curJackpot;//当前奖金池
        public int selectModeId;
        public long curRoundScore;//桌子的总赛分
        public int MyReviveCountDown;//我的复活倒计时

        /// <summary>
        /// Refreshed from the lobby mode list on each bdk_subhall message; if no mode has roomType
        /// "feichi" the previous value stays.
        /// </summary>
        public long chipModeMinChip;//赌怡红筹码场最小筹码
        public long bloodModeMinChip;//赌怡红血流场最小筹码
        public long multiplelimit;//赌怡红倍率限制
        
        /// <summary>
        /// Room id from the last successful bdk_start message; the chip continue, chip revive
        /// give-up and chip revive charging requests and their tracking parameters send this value,
        /// and it starts at 0.
        /// </summary>
        public int GRRoomId = 0;//房间ID
        
        //赌怡红绝胜版本是否获取后续随从
        public bool needShowDesignation = false;

        //是否断线处于复活阶段
        public bool isReconnectRevive = false;

        /// <summary>
        /// 赌怡红复活礼包倒计时（使用本地时间）
        /// </summary>
        public float GoFastResurgenceGiftEndTime;
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // Handlers stay registered with QMsgService from here until UnRegisterMsg runs through
            // Destroy.
            this.RegisterMsg();
        }
        public void Destroy()
        {
            this.UnRegisterMsg();
        }
        //初始化消息----------------------
        public void RegisterMsg()
        {
            // UnRegisterMsg passes the same method groups on the same instance, which compare
            // equal as delegates, so removal can find these registrations.
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.RegisterMsg("room", RecvMsg_Room_Handler);
        }
        public void UnRegisterMsg()
        {
            // Calling Destroy is the shown way to stop this manager from receiving further dizhu
            // and room messages.
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
            QMsgService.Instance.UnregisterMsg("room", RecvMsg_Room_Handler);
        }
        //从room中解析消息
        private void RecvMsg_Room_Handler(TMsgBody netpackage)
        {
            //通用部分
            if (netpackage.ActionName.Equals("bdk_match_end", System.StringComparison.Ordinal))
            {
                // bdk_match_end goes to the standard manager's queue whatever the current room
                // type; there is no return here, but no later check matches this name, so nothing
                // else runs for it.
                MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
            }

            //chip模式下，监听到ws消息，如果走完后端下发的流程未弹窗结算，会有不显示招安的情况
            if(netpackage.ActionName.Equals("chip_bdk_match_end", System.StringComparison.Ordinal))
            {
                // chip_bdk_match_end always goes to the chip manager, without checking the current
                // room, and needShowDesignation is cleared each time one arrives.
                MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                needShowDesignation = false;
                return;
            }

            //赌怡红处理----
            //赌怡红信息同步
            if (netpackage.ActionName.Equals("bdk_match_info", System.StringComparison.Ordinal))
            {
                // Routing used by every branch from here on: a standard GoFast room is checked
                // first and wins, a chip room comes second, and if the current room id is neither,
                // the message is dropped without being queued.
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                // Returning ends the chain, so no later comparison runs once an action has
                // matched.
                return;
            }
            //bdk接收开始比赛
            if (netpackage.ActionName.Equals("bdk_match_start", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk接收抽奖消息
            if (netpackage.ActionName.Equals("bdk_match_spin_wheel", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk通知回合开始
            if (netpackage.ActionName.Equals("bdk_match_round_start", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk通知回合结束
            if (netpackage.ActionName.Equals("bdk_match_round_end", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk-桌子内对局复活状态
            if (netpackage.ActionName.Equals("bdk_revive_charging", System.StringComparison.Ordinal))
            {
                // This is the same action name that SendGoFastReviveChargingReq and
                // SendGoFastChipReviveChargingReq send on the room channel, so messages carrying
                // it come in through this branch.
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
               return;
            }
            //bdk-赌怡红比赛复活返回
            if (netpackage.ActionName.Equals("bdk_revive_res", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk-赌怡红比赛复活检查玩家是否在线
            if (netpackage.ActionName.Equals("check_online", System.StringComparison.Ordinal))
            {
                // check_online is also the action SendGoFastCheckOnlineReq sends on this channel;
                // incoming messages with that name are routed like the other revive messages.
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //bdk-复活等待时间异常处理（取消等待）
            if (netpackage.ActionName.Equals("bdk_revive_reset_time", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            //赌怡红进入后台开始计时
            if (netpackage.ActionName.Equals("round_flow", System.StringComparison.Ordinal))
            {
                // round_flow is routed like the match messages, by the current room type alone.
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            // bdk_continue matches the action SendGoFastChipContinue sends; an incoming message
            // with that name is still routed by room type, so a standard GoFast room would receive
            // it as well.
            if (netpackage.ActionName.Equals("bdk_continue", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }
            // bomb_charge_result is the last name checked; actions that match none of these checks
            // fall through and are ignored.
            if (netpackage.ActionName.Equals("bomb_charge_result", System.StringComparison.Ordinal))
            {
                if (RoomMgr.Instance.isGoFastRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastManager>.Instance.actionList.Enqueue(netpackage);
                }
                else if (RoomMgr.Instance.isGoFastChipRoom(RoomMgr.Instance.curRoomId))
                {
                    MonoSingleton<GoFastChipManager>.Instance.actionList.Enqueue(netpackage);
                }
                return;
            }

            //赌怡红处理----
        }

        //从dizhu中解析消息
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            // The branches here are separate ifs; bdk_subhall and game_teaching have no return,
            // but the action names are distinct, so at most one branch runs per message.
            if (netpackage.ActionName.Equals("bdk_subhall", System.StringComparison.Ordinal))
            {
                // The as cast expects registerObj to be a GoFastMainPackage for this action.
                GoFastMainPackage t = netpackage.registerObj as GoFastMainPackage;
                this.goFastMainResult = t.result;

                // Lobby views get the update event right after goFastMainResult is replaced and
                // before chipModeMinChip is recomputed below.
                EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_UPDATE_MAINDATA);
                //获取筹码场最小筹码
                if (goFastMainResult != null && goFastMainResult.modeList != null)
                {
                    for (int i = 0; i < goFastMainResult.modeList.Count; i++)
                    {
                        GoFastMode mode = goFastMainResult.modeList[i];
                        // Compares roomType by value; the loop has no break, so the last matching
                        // mode wins. Example: feichi modes with minChip 100 and then 500 leave
                        // chipModeMinChip at 500.
                        if(mode.roomType == "feichi")
                        {
                            chipModeMinChip = mode.minChip;
                        }
                    }
                }
            }

            //赌对局场教学
            if (netpackage.ActionName.Equals("game_teaching", System.StringComparison.Ordinal))
            {
                GameTeachingDataPackage t = netpackage.registerObj as GameTeachingDataPackage;
                var result = t.result;
                // Nothing is shown when the result is null or isShow is false.
                if (result != null && result.isShow == true)
                {
                    // fromWhere 3 and isShowCheck true are fixed for this path; modeId and the
                    // picture list come from the server result.
                    var viewData = new TableXLGuideViewSeverData();
                    viewData.fromWhere = 3;
                    viewData.modeId = result.modeId;
                    viewData.isShowCheck = true;
                    viewData.picArr = result.imgGuidePic;
                    // viewData reaches the guide window only through the refresh event fired in
                    // the callback passed to OpenWindow.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableXLGuide2View>((view) =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_XL_GUIDE_VIEW_REFRESH, viewData);
                    }, null);
                }
            }

            if (netpackage.ActionName.Equals("bdk_room", System.StringComparison.Ordinal))
            {
                // guideRoom is cleared on every bdk_room message, before the result is checked.
                LobbyMgr.Instance.guideRoom = null;
                GoFastEnterRoomPackage t = netpackage.registerObj as GoFastEnterRoomPackage;
                this.goFastEnterRoomResult = t.result;
                //这里先判断进入房间时是否会出弹窗，有的话先弹出
                if (this.goFastEnterRoomResult.isOk == 0)
                {
                    //赌怡红筹码场点击进行特有处理
                    if (goFastEnterRoomResult.roomType == "feichi")
                    {
                        // For feichi rooms an entry ticket bundle takes precedence over
                        // bundleType; bundleType 3 asks for the startup fund, and any other case
                        // only shows the server's tips text.
                        if (goFastEnterRoomResult.entryTicketBundle != null)
                        {
                            RuChangKaMgr.Instance.entryTicketGiftBundle = goFastEnterRoomResult.entryTicketBundle;
                            DDZUIMgr.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>();
                        }
                        else if (goFastEnterRoomResult.bundleType == 3)
                        {
                            MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();//发送开局基金请求
                        }
                        else
                        {
                            GameCommon.ShowTips(goFastEnterRoomResult.tips);
                        }
                    }
                    else
                    {
                        // Non-feichi rooms dispatch on bundleType 0 to 4; other values show
                        // nothing, and bundleType 4 without an entry ticket bundle shows nothing
                        // either.
                        if (goFastEnterRoomResult.bundleType == 0)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuGoFastView>();
                        }
                        else if (goFastEnterRoomResult.bundleType == 1)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIResurgenceGiftCViewGoFast>();
                        }
                        else if (goFastEnterRoomResult.bundleType == 2)
                        {
                            // The quick-start bundle is copied into both UIQuickStartGiftMgr and
                            // PochanMgr, then added to the pop list under type "quickstartBundle"
                            // rather than opened as a window directly.
                            MonoSingleton<UIQuickStartGiftMgr>.Instance.quickStartBundle = goFastEnterRoomResult.quickstartBundle;
                            PochanMgr.Instance.quickStartBundle = goFastEnterRoomResult.quickstartBundle;
                            PopWindData popData = new PopWindData();
                            popData.type = "quickstartBundle";
                            MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(popData);
                        }
                        else if (goFastEnterRoomResult.bundleType == 3)
                        {
                            MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();                  //发送开局基金请求
                        }
                        else if (goFastEnterRoomResult.bundleType == 4)
                        {
                            if (goFastEnterRoomResult.entryTicketBundle != null)
                            {
                                RuChangKaMgr.Instance.entryTicketGiftBundle = goFastEnterRoomResult.entryTicketBundle;
                                DDZUIMgr.Instance.OpenWindow<UIGiftRuChangKaJinBiBuGou>();
                            }
                        }
                    }
                }
                else
                {
                    if (goFastEnterRoomResult.roomType == "feichi")
                    {
                        // The chip manager's queued room messages are dropped before a chip table
                        // is entered or refreshed; the standard branch below clears nothing.
                        MonoSingleton<GoFastChipManager>.Instance.actionList.Clear();
                        // If the chip table is already open it is kept: the coin selection is
                        // refreshed and the chip settlement window is closed instead of reopening
                        // the table.
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>() == true)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_UPDATE_SELECT_COIN);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true);
                        }
                        else
                        {
                            // The room id is handed to RoomMgr before the table opens; the
                            // room-channel routing above decides by RoomMgr.Instance.curRoomId.
                            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(goFastEnterRoomResult.roomId, "");
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGoFastChip>();
                        }
                    }
                    else
                    {
                        // Same as the feichi path but with UITableGoFast and UIJiesuanGoFast, and
                        // without clearing GoFastManager's queue.
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFast>() == true)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_UPDATE_SELECT_COIN);
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFast>(true);
                        }
                        else
                        {
                            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(goFastEnterRoomResult.roomId, "");
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGoFast>();
                        }
                    }
                }
                return;
            }

            if (netpackage.ActionName.Equals("bdk_start", System.StringComparison.Ordinal))
            {
                GoFastStartPackage t = netpackage.registerObj as GoFastStartPackage;
                GoFastStartResult result = t.result;
                // isOk 0 shows the server tips and stops, leaving GRRoomId and the match events
                // untouched.
                if (result.isOk == 0)
                {
                    GameCommon.ShowTips(result.tips);
                    return;
                }
                // GRRoomId is set before the two events are sent; the later chip requests read it.
                GRRoomId = result.roomId;
                // START_MATCH carries maxSeatN as its argument; the queue event that follows
                // carries none.
                EventCenter.Instance.SendEvent(UIEventType.START_MATCH, result.maxSeatN);
                EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_IN_MATCH_QUEUE);
            }
        }

        //退出游戏清除斗地主信息
        public void ClearnData()
        {
            // Only the lobby result is dropped; the room, match and revive fields keep their
            // values.
            goFastMainResult = null;
        }

        public void ClearBankruptWindowInfo()
        {
            // Does nothing when there is no game-end result or no bankrupt state; otherwise both
            // flags become false and the object stays in place.
            if(goFastGameEndResult != null && goFastGameEndResult.bankruptChipState != null)
            {
                goFastGameEndResult.bankruptChipState.haveStartupFund = false;
                goFastGameEndResult.bankruptChipState.bankruptWindow = false;
            }
        }

        public void GoFastEnterRevive()
        {
            // The magic view is closed even when the method then returns early.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZSendMagicView>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true);

            // An open settlement window stops the revive gift window from opening.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGoFast>())
            {
                return;
            }

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastResurgencesGiftView>();
        }

        public void GoFastChipEnterRevive()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZSendMagicView>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true);

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGoFastChip>())
            {
                return;
            }

            // Analytics parameters are key/value pairs in sequence: card1 the room id, card2 the
            // user id, card3 the chip seat id. Tracking happens only when the revive window is
            // about to open.
            string[] itheIUIShowRevpara = new string[] { "card1", GRRoomId.ToString(), "card2", UserData.Instance.userId.ToString(), "card3", MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString() };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Bdk_chip_revive_start", itheIUIShowRevpara);

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastChipResurgencesGiftView>();
        }

        //发送-Mian 获取斗地主一级界面基本数据
        public void SendMainReq()
        {
            // No parameters; a bdk_subhall message on the dizhu channel is what
            // RecvMsg_DiZhu_Handler stores in goFastMainResult.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "bdk_subhall");
            QMsgService.Instance.SendMsg(package);
        }

        //发送-进入教学房
        public void SendGameTeachingReq(int modeId)
        {
            // The type argument is the params type the next line casts to; a game_teaching message
            // with isShow set opens the guide in RecvMsg_DiZhu_Handler.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GameTeachingVo>("dizhu", "game_teaching");
            (package.@params as GameTeachingVo).modeId = modeId;
            QMsgService.Instance.SendMsg(package);
        }

        //发送-Chip received the loss outside the window 点击了继续按钮
        public void SendGoFastChipContinue(int isContinue)
        {
            // Uses GRRoomId, not a caller-supplied room id; isContinue is passed through unchanged
            // as an int.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GoFastChipContinueVo>("room", "bdk_continue");
            GoFastChipContinueVo info = package.@params as GoFastChipContinueVo;
            info.roomId = GRRoomId;
            info.isContinue = isContinue;
            QMsgService.Instance.SendMsg(package);
        }

        //发送-Enter the room
        public void SendEnterRoomReq(int _roomId, int _inRoom = 0)
        {
            // _inRoom defaults to 0; a bdk_room message on the dizhu channel drives the
            // pop-or-enter logic in RecvMsg_DiZhu_Handler.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<EnterRoomVo>("dizhu", "bdk_room");
            EnterRoomVo info = package.@params as EnterRoomVo;
            info.roomId = _roomId;
            info.inRoom = _inRoom;
            QMsgService.Instance.SendMsg(package);
        }

        //发送-Receive the game
        public void SendStartRoomReq(int _roomId,int _signInType)
        {
            // A bdk_start message on the dizhu channel sets GRRoomId when its isOk is not 0.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<StartRoomVo>("dizhu", "bdk_start");
            StartRoomVo info = package.@params as StartRoomVo;
            info.roomId = _roomId;
            info.signInType = _signInType;
            QMsgService.Instance.SendMsg(package);
        }

        //发送-赌怡红比赛复活[取消复活]
        public void SendGoFastReviveGiveUpReq()
        {
            // The standard table's room id comes from GoFastManager.tableInfo, unlike the chip
            // variant, which uses GRRoomId.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("room", "bdk_revive_give_up");
            (package.@params as ReviveGiveUpVo).roomId = MonoSingleton<GoFastManager>.Instance.tableInfo.roomId;
            QMsgService.Instance.SendMsg(package);
        }
        //发送--chip received the loss outside the window --取消复活
        public void SendGoFastChipReviveGiveUpReq()
        {
            // Chip give-up shares the bdk_revive_give_up action and ReviveGiveUpVo with the
            // standard request; only the source of the room id differs.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("room", "bdk_revive_give_up");
            (package.@params as ReviveGiveUpVo).roomId = GRRoomId;
            QMsgService.Instance.SendMsg(package);

            // Tracking follows the send, with card4 set to "Send" after the same card1 to card3
            // pairs that GoFastChipEnterRevive uses.
            string[] itheIUIShowRevpara = new string[] { "card1", GRRoomId.ToString(), "card2", UserData.Instance.userId.ToString(), "card3", MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString(), "card4", "Send" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Bdk_chip_revive_giveUp", itheIUIShowRevpara);
        }

        //发送-赌怡红比赛复活[充值]
        public void SendGoFastReviveChargingReq()
        {
            // Charging also reuses ReviveGiveUpVo, so the request carries only a room id.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("room", "bdk_revive_charging");
            (package.@params as ReviveGiveUpVo).roomId = MonoSingleton<GoFastManager>.Instance.tableInfo.roomId;
            QMsgService.Instance.SendMsg(package);
        }
        //发送--chip received the loss outside the window --[充值]
        public void SendGoFastChipReviveChargingReq()
        {
            // Chip charging takes its room id from GRRoomId.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("room", "bdk_revive_charging");
            (package.@params as ReviveGiveUpVo).roomId = GRRoomId;
            QMsgService.Instance.SendMsg(package);

            // Tracked under Bdk_chip_revive_charging with the same four pairs as the chip give-up
            // event.
            string[] itheIUIShowRevpara = new string[] { "card1", GRRoomId.ToString(), "card2", UserData.Instance.userId.ToString(), "card3", MonoSingleton<GoFastChipManager>.Instance.mySeatId.ToString(),"card4","Send" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Bdk_chip_revive_charging", itheIUIShowRevpara);
        }

        //发送-check user users online
        public void SendGoFastCheckOnlineReq(int _roomId)
        {
            // The caller supplies the room id here, unlike the other revive requests, and
            // ReviveGiveUpVo is reused as the params type.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ReviveGiveUpVo>("room", "check_online");
            (package.@params as ReviveGiveUpVo).roomId = _roomId;
            QMsgService.Instance.SendMsg(package);
        }
    }
}
