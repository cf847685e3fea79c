/*
 * Keeps the client-side state of the board-game activity and carries all of its traffic on the
 * "dizhu" message channel. The Send methods build requests whose action names match the cases in
 * DaFuWengMsgRspHandler. That handler routes each reply to a method that stores the result in a
 * public field and raises an EventCenter event, so views can read the field. dfwMapInfoResult acts
 * as the shared hub: task, dice, turntable and grid replies patch it in place, so a map info reply
 * must already be stored before those arrive. Several handlers end by requesting red point info
 * again; that reply only stores data and raises an event, so no request loop forms.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DDZ.UI
{
    public class DaFuWengMgr : MonoSingleton<DaFuWengMgr>
    {
        public int blockCount = 36;
        public string curMapType;
        public int curRoleLoc;
        public int magnetValue = 0;
        public bool isRewardsDouble;
        public bool isDiceNumDouble;
        public DFWRedPointInfoResult dfwRedPointInfoResult;
        public DFWMapInfoResult dfwMapInfoResult;
        public DFWUseDiceInfoResult dfwUseDiceInfoResult;
        public DFWDiceProductInfoResult dfwDiceProductInfoResult;
        public List<EventInfo> diceEventList;
        public DFWTaskDetailInfoResult dfwTaskDetailInfoResult;
        public DFWUseTurnTableInfoResult dfwUseTurnTableInfoResult;
        /// <summary>
        /// Registers the channel handler when the singleton initializes, and Destroy undoes it in
        /// reverse order.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }
        #region 消息相关
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", DaFuWengMsgRspHandler);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DaFuWengMsgRspHandler);
        }

        public void RegisterEvent()
        {
        }

        public void UnRegisterEvent()
        {
        }

        private void DaFuWengMsgRspHandler(TMsgBody netpackage)
        {
            // Replies without a deserialized body are dropped before routing. Unknown action names
            // fall through the switch and are ignored.
            if (netpackage.registerObj == null)
            {
                return;
            }
            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case "acMonopolyInfo":
                    RedPointInfoHandler(netpackage);
                    break;
                case "acMonopolyMapInfo":
                    MapInfoHandler(netpackage);
                    break;
                case "acMonopolyTaskInfo":
                    TaskDetailHandler(netpackage);
                    break;
                case "acMonopolyTaskRewardAll":
                    TaskRewardAllHandler(netpackage);
                    break;
                case "acMonopolyUseDice":
                    UseDiceHandler(netpackage);
                    break;
                case "acMonopolyBuyDiceProductInfo":
                    DiceProductHandler(netpackage);
                    break;
                case "acMonopolyUseTurntable":
                    TurnTableHandler(netpackage);
                    break;
            }
        }

        private void RedPointInfoHandler(TMsgBody netpackage)
        {
            DFWRedPointInfoPackage package = netpackage.registerObj as DFWRedPointInfoPackage;
            DFWRedPointInfoResult result = package.result;
            if (result == null)
            {
                return;
            }
            // A failed red point reply is ignored silently, and the previous dfwRedPointInfoResult
            // stays in place.
            if (result.isOk == false)
            {
                return;
            }
            dfwRedPointInfoResult = result;
            //刷新大富翁红点
            EventCenter.Instance.SendEvent(DaFuWengEvent.RedPointUpdate);
        }

        private void MapInfoHandler(TMsgBody netpackage)
        {
            DFWMapInfoPackage package = netpackage.registerObj as DFWMapInfoPackage;
            DFWMapInfoResult mapInfoResult = package.result;
            if (mapInfoResult == null)
            {
                return;
            }
            // On failure the error text is shown and none of the cached map state changes.
            if (mapInfoResult.isOk == false)
            {
                GameCommon.ShowTips(mapInfoResult.errMsg);
                return;
            }
            dfwMapInfoResult = mapInfoResult;
            curMapType = mapInfoResult.mapType;
            curRoleLoc = mapInfoResult.location;
            magnetValue = mapInfoResult.magnet;
            // Only the value 1 turns on doubled dice points; any other value turns it off.
            isDiceNumDouble = mapInfoResult.pointDouble == 1;
            // The first map reply opens the main view. Later replies raise MapRefresh instead of
            // opening it again.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDFWMainView>() == false)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDFWMainView>();
            }
            else
            {
                //刷新大富翁主View显示
                EventCenter.Instance.SendEvent(DaFuWengEvent.MapRefresh);
            }
            // 更新大富翁红点
            SendRedPointInfo();
        }

        private void TaskDetailHandler(TMsgBody netpackage)
        {
            DFWTaskDetailInfoPackage package = netpackage.registerObj as DFWTaskDetailInfoPackage;
            DFWTaskDetailInfoResult taskDetailInfoResult = package.result;
            if (taskDetailInfoResult == null)
            {
                return;
            }
            // Here a non-empty msg marks failure: it is shown as a tip and the stored task detail
            // is kept.
            if (string.IsNullOrEmpty(taskDetailInfoResult.msg) == false)
            {
                GameCommon.ShowTips(taskDetailInfoResult.msg);
                return;
            }
            dfwTaskDetailInfoResult = taskDetailInfoResult;
            //刷新大富翁任务详情显示
            EventCenter.Instance.SendEvent(DaFuWengEvent.TaskDetailRefresh);
        }

        private void TaskRewardAllHandler(TMsgBody netpackage)
        {
            DFWTaskRewardAllPackage package = netpackage.registerObj as DFWTaskRewardAllPackage;
            DFWTaskRewardAllResult result = package.result;
            if (result == null)
                return;
            // Depends on dfwMapInfoResult from an earlier map reply, because its task and dice
            // count are overwritten below.
            List<DFWRewardItem> rewards = result.rewards;
            List<RewardItem> _rewardList = new List<RewardItem>();
            long diceCount = 0;
            // Every reward becomes a popup entry, but only the two listed item ids add to
            // diceCount. For example, 3 and 2 under those ids plus 5 of another item give
            // diceCount 5.
            for (int i = 0; i < rewards.Count; i++)
            {
                RewardItem reward = new RewardItem(rewards[i].itemId, rewards[i].count, "", 0);
                _rewardList.Add(reward);
                if (rewards[i].itemId == "item:19416" || rewards[i].itemId == "item:19417")
                {
                    diceCount += rewards[i].count;
                }
            }
            //打开奖励弹窗
            UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewardList);
            //更新地图信息中的任务信息
            dfwMapInfoResult.task = result.task;
            //刷新任务列表
            EventCenter.Instance.SendEvent(DaFuWengEvent.TaskListRefreh);
            // Dice rewards add straight to the cached count, for example 10 + 5 = 15.
            // DiceCountUpdate fires only when the rewards included any of those ids.
            if (diceCount > 0)
            {
                dfwMapInfoResult.diceCount = dfwMapInfoResult.diceCount + diceCount;
                //刷新骰子数量
                EventCenter.Instance.SendEvent(DaFuWengEvent.DiceCountUpdate);
            }
            //更新我的企业钥匙红点
            SendRedPointInfo();
        }

        private void UseDiceHandler(TMsgBody netpackage)
        {
            DFWUseDiceInfoPackage package = netpackage.registerObj as DFWUseDiceInfoPackage;
            DFWUseDiceInfoResult result = package.result;
            if (result == null)
            {
                return;
            }
            // A failed roll shows the error and sends UserOperateState with 1 so the board view
            // accepts input again. No cached state changes.
            if (result.isOk == false)
            {
                GameCommon.ShowTips(result.errMsg);
                //让视图回到可用状态
                EventCenter.Instance.SendEvent(DaFuWengEvent.UserOperateState, 1);
                return;
            }
            // The result and its event list are stored before SomeOneRollFinish is raised, so any
            // listener reading them sees this roll.
            dfwUseDiceInfoResult = result;
            diceEventList = dfwUseDiceInfoResult.events;
            // The dice type decides the bookkeeping: "ctrlDice" sets ctrlDiceCount to 0 and asks
            // for red point info, and "dice" takes one from diceCount through RefreshDiceCount.
            // Any other type leaves both counts alone.
            if (result.diceType == "ctrlDice")
            {
                dfwMapInfoResult.ctrlDiceCount = 0;
                //更新羡慕大佬骰子是否可用
                SendRedPointInfo();
            }
            else if (result.diceType == "dice")
            {
                RefreshDiceCount(-1);
            }
            //刷新大富翁
            EventCenter.Instance.SendEvent(DaFuWengEvent.SomeOneRollFinish);
            //刷新任务列表
            dfwMapInfoResult.task = result.task;
            EventCenter.Instance.SendEvent(DaFuWengEvent.TaskListRefreh);
        }

        //行动结束后同步解锁新地皮
        public void UpdateMapGridData()
        {
            // Copies the grid lists of the last roll onto the map cache, and does nothing unless
            // both a roll and a map reply are stored. The lists are assigned by reference, not
            // merged.
            if (dfwUseDiceInfoResult == null || dfwMapInfoResult == null)
            {
                return;
            }
            dfwMapInfoResult.gridTypeList = dfwUseDiceInfoResult.newGridList;
            dfwMapInfoResult.gridValueList = dfwUseDiceInfoResult.newValueList;
            //更新我的企业钥匙红点
            SendRedPointInfo();
        }

        private void DiceProductHandler(TMsgBody netpackage)
        {
            DFWDiceProductInfoPackage package = netpackage.registerObj as DFWDiceProductInfoPackage;
            DFWDiceProductInfoResult result = package.result;
            if (result == null)
                return;
            // Any non-null result replaces the cached product info and raises DiceShopOpen.
            dfwDiceProductInfoResult = result;
            //打开骰子商店界面
            EventCenter.Instance.SendEvent(DaFuWengEvent.DiceShopOpen);
        }

        private void TurnTableHandler(TMsgBody netpackage)
        {
            DFWUseTurnTableInfoPackage package = netpackage.registerObj as DFWUseTurnTableInfoPackage;
            DFWUseTurnTableInfoResult result = package.result;
            if (result == null)
                return;
            // Failure sends TurnTableUserOperateState with 1, which TurntableView uses to unlock
            // its lottery button.
            if (result.isOk == false)
            {
                GameCommon.ShowTips(result.errMsg);
                //让视图回到可用状态
                EventCenter.Instance.SendEvent(DaFuWengEvent.TurnTableUserOperateState, 1);
                return;
            }
            // The result must be stored before TurntableLottery fires, because
            // TurntableView.StartLottery reads dfwUseTurnTableInfoResult and returns early when it
            // is null.
            dfwUseTurnTableInfoResult = result;
            //刷新大富翁
            dfwMapInfoResult.turntableRewards = result.turntableRewards;
            dfwMapInfoResult.turntableTimes = result.turntableTimes;
            //播放轮盘動畫
            EventCenter.Instance.SendEvent(DaFuWengEvent.TurntableLottery);
            DFWRewardItem reward = result.reward;
            long diceCount = 0;
            // Uses the same dice rule as the task rewards: the single won reward adds its count
            // only when its id is one of the two listed ids.
            if (reward.itemId == "item:19416" || reward.itemId == "item:19417")
            {
                diceCount += reward.count;
            }

            if (diceCount > 0)
            {
                dfwMapInfoResult.diceCount = dfwMapInfoResult.diceCount + diceCount;
                //刷新骰子数量
                EventCenter.Instance.SendEvent(DaFuWengEvent.DiceCountUpdate);
            }
            // 更新红点
            SendRedPointInfo();
        }

        //刷新骰子的数量
        public void RefreshDiceCount(long count)
        {
            if (dfwMapInfoResult == null)
            {
                return;
            }
            // count is a delta, and the total is clamped at zero. For example, 0 + (-1) gives -1,
            // which is stored as 0. Without a map reply nothing changes and no event fires.
            dfwMapInfoResult.diceCount += count;
            if (dfwMapInfoResult.diceCount < 0)
            {
                dfwMapInfoResult.diceCount = 0;
            }
            EventCenter.Instance.SendEvent(DaFuWengEvent.DiceCountUpdate);
            SendRedPointInfo();
        }
        #endregion
        #region 消息请求
        //红点刷新协议
        public void SendRedPointInfo()
        {
            // Sends a request with no parameters; its reply lands in RedPointInfoHandler.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage("dizhu", "acMonopolyInfo");
            QMsgService.Instance.SendMsg(pkg);
        }

        //进入地图，获取地图信息
        public void SendMapInfo(string mapType)
        {
            // The reply goes to MapInfoHandler, which opens or refreshes the main view.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWMapInfoActionVo>("dizhu", "acMonopolyMapInfo");
            (pkg.@params as DFWMapInfoActionVo).mapType = mapType;
            QMsgService.Instance.SendMsg(pkg);
        }

        //获取任务详情
        public void SendTaskDetailInfo(string mapType, int round)
        {
            // The reply goes to TaskDetailHandler.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWTaskInfoActionVo>("dizhu", "acMonopolyTaskInfo");
            DFWTaskInfoActionVo actionVo = pkg.@params as DFWTaskInfoActionVo;
            actionVo.mapType = mapType;
            actionVo.round = round;
            QMsgService.Instance.SendMsg(pkg);
        }

        //一键领取任务奖励
        public void SendTaskRewardAllInfo(string mapType)
        {
            // The reply goes to TaskRewardAllHandler, which shows the reward popup.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWTTaskRewardAllActionVo>("dizhu", "acMonopolyTaskRewardAll");
            (pkg.@params as DFWTTaskRewardAllActionVo).mapType = mapType;
            QMsgService.Instance.SendMsg(pkg);
        }

        //销骰子
        public void SendUseDiceInfo(string mapType, string diceType, int dicePoint = 1)
        {
            // dicePoint defaults to 1 when the caller gives none. The reply goes to
            // UseDiceHandler.
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWUseDiceActionVo>("dizhu", "acMonopolyUseDice");
            DFWUseDiceActionVo actionVo = pkg.@params as DFWUseDiceActionVo;
            actionVo.mapType = mapType;
            actionVo.diceType = diceType;
            actionVo.dicePoint = dicePoint;
            QMsgService.Instance.SendMsg(pkg);
        }

        //今日骰子
        public void SendDiceProductInfo(string mapType)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWDiceProductActionVo>("dizhu", "acMonopolyBuyDiceProductInfo");
            (pkg.@params as DFWDiceProductActionVo).mapType = mapType;
            QMsgService.Instance.SendMsg(pkg);
        }

        //转盘
        public void SendUseTurnTableInfo(string mapType)
        {
            BaseNetSendPackage pkg = QMessageTools.GetBaseSendPackage<DFWUseTurnTableActionVo>("dizhu", "acMonopolyUseTurntable");
            (pkg.@params as DFWUseTurnTableActionVo).mapType = mapType;
            QMsgService.Instance.SendMsg(pkg);
        }
        #endregion
    }
}
