/*
 * Keeps the client state for a dice-and-board event and is its only link to the server on the
 * "dizhu" channel. The Send methods build request packages whose params object carries the map
 * type and other arguments. One registered handler routes each reply by ActionName to a private
 * handler. That handler caches the result object, patches the shared map-info record and fires
 * EventCenter events so open views can refresh. The map-info result is the central record: the
 * task, dice, turntable and grid handlers write into it, so a map-info reply must arrive before
 * those replies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class ZhouNianDaFuWengMgr : MonoSingleton<ZhouNianDaFuWengMgr>
    {
        /// <summary>
        /// 6 * 6, so 36.
        /// </summary>
        public int blockCount = 6 * 6;
        public string curMapType = null;
        public int curRoleLoc = 0;
        public int magnetValue = 0;
        public bool isRewardsDouble = false;
        public bool isDiceNumDouble = false;
        public int curChoiceMultiIndex = -1;
        public int buyDiceDelta = 0;

        /// <summary>
        /// Dice count sent by the last SendUseDiceInfo. UseDiceHandler deducts it from diceCount
        /// once the server accepts the roll.
        /// </summary>
        private int curUserDiceCount;

        //周年大富翁数据信息
        public ZNDFWRedPointInfoResult zndfwRedPointInfoResult;
        /// <summary>
        /// Set only by MapInfoHandler. The task, dice and turntable handlers write into it without
        /// a null check.
        /// </summary>
        public ZNDFWMapInfoResult zndfwMapInfoResult;
        public ZNDFWUseDiceInfoResult zndfwUseDiceInfoResult;
        public ZNDFWDiceProductInfoResult zndfwDiceProductInfoResult;
        public List<ZNDFWEventInfo> zndfwDiceEventList;
        public ZNDFWTaskDetailInfoResult zndfwTaskDetailInfoResult;
        public ZNDFWUseTurnTableInfoResult zndfwUseTurnTableInfoResult;

        protected override void Init()
        {
            RegisterEvent();

            RegisterMsg();
        }

        /// <summary>
        /// A plain public method, not a Unity callback. It must be called to detach the "dizhu"
        /// handler, and it undoes Init in reverse order.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();

            UnRegisterEvent();
        }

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

        #region msgHandler
        /// <summary>
        /// Replies with no registerObj are dropped. Action names not listed in the switch are
        /// ignored, so other traffic on the same channel passes through untouched.
        /// </summary>
        private void DaFuWengMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }
            var type = netpackage.ActionName;
            switch (type)
            {
                case "acMonopolyZhounianInfo":
                    RedPointInfoHandler(netpackage);
                    break;
                case "acMonopolyZhounianMapInfo":
                    MapInfoHandler(netpackage);
                    break;
                case "acMonopolyZhounianTaskInfo":
                    TaskDetailHandler(netpackage);
                    break;
                case "acMonopolyZhounianTaskRewardAll":
                    TaskRewardAllHandler(netpackage);
                    break;
                case "acMonopolyZhounianUseDice":
                    UseDiceHandler(netpackage);
                    break;
                case "acMonopolyZhounianBuyDiceProductInfo":
                    DiceProductHandler(netpackage);
                    break;
                case "acMonopolyZhounianUseTurntable":
                    TurnTableHandler(netpackage);
                    break;
            }

        }
        /// <summary>
        /// A failed or empty reply is dropped silently, without a tip, and the cached red-point
        /// result keeps its previous value.
        /// </summary>
        private void RedPointInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWRedPointInfoPackage;
            var result = package.result;
            if (result == null) { return; };
            if (!result.isOk) { return; };

            zndfwRedPointInfoResult = result;

        }
        /// <summary>
        /// On failure it shows the server error and leaves all cached state as it was. On success
        /// it replaces the map record and copies the fields views read directly.
        /// </summary>
        private void MapInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWMapInfoPackage;

            var result = package.result;
            if (result == null) { return; }
            if (!result.isOk) { GameCommon.ShowTips(result.errMsg); return; };

            //更新信息

            zndfwMapInfoResult = result;
            curMapType = result.mapType;
            curRoleLoc = result.location;
            magnetValue = result.magnet;
            // Only a pointDouble of exactly 1 turns doubling on. 0 or any other value turns it
            // off.
            isDiceNumDouble = result.pointDouble == 1;

            // The first successful reply opens the main view. Later replies, while the view is
            // open, fire ZNDFW_INFO so the view redraws from the new fields instead of opening
            // again.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZNDFWMainView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZNDFWMainView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventID.ZNDFW_INFO);
            }

        }
        private void TaskDetailHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWTaskDetailInfoPackage;

            var result = package.result;
            if (result == null) { return; }
            // A non-empty msg marks an error. isOk is not checked on this reply.
            if (!string.IsNullOrEmpty(result.msg)) { GameCommon.ShowTips(result.msg); return; }

            //更新信息
            zndfwTaskDetailInfoResult = result;

            EventCenter.Instance.SendEvent(EventID.ZNDFW_TASK_DETAIL);

        }

        /// <summary>
        /// Shows all claimed task rewards in one popup and replaces the map record's task data. Any
        /// dice in the rewards are also added to the local dice count, so no map reload is needed.
        /// </summary>
        private void TaskRewardAllHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWTaskRewardAllPackage;
            var result = package.result;
            if (result == null) { return; }

            var rewards = result.rewards;
            List<RewardItem> rewardItem = new List<RewardItem>();
            long diceAdd = 0;
            for (int i = 0; i < rewards.Count; i++)
            {
                RewardItem tempItem = new RewardItem(rewards[i].itemId, rewards[i].count, "");
                rewardItem.Add(tempItem);

                // Counts of the two item ids checked here are summed as dice. For example, rewards
                // [item:19416 x2, item:19417 x1, another item x100] give diceAdd = 3.
                if (rewards[i].itemId == "item:19416" || rewards[i].itemId == "item:19417")
                {
                    diceAdd += rewards[i].count;
                }
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItem, null);

            //更新信息
            zndfwMapInfoResult.task = result.task;

            // The task event fires before diceCount changes. The dice event fires only when
            // diceAdd is positive.
            EventCenter.Instance.SendEvent(EventID.ZNDFW_TASK_ALL);
            if (diceAdd > 0)
            {
                zndfwMapInfoResult.diceCount += diceAdd;
                EventCenter.Instance.SendEvent(EventID.ZNDFW_PLAYER_DICE_COST);
            }

        }



        /// <summary>
        /// On failure it shows the error and sends ZNDFW_START_EVENT with 1. On success it caches
        /// the result and its event list, then adjusts the dice counts by dice type.
        /// </summary>
        private void UseDiceHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWUseDiceInfoPackage;
            var result = package.result;
            if (result == null) { return; }
            // This early return skips the reset of curUserDiceCount, which keeps its value until
            // the next SendUseDiceInfo overwrites it.
            if (!result.isOk) { GameCommon.ShowTips(result.errMsg); EventCenter.Instance.SendEvent(EventID.ZNDFW_START_EVENT, 1); return; }

            zndfwUseDiceInfoResult = result;

            zndfwDiceEventList = zndfwUseDiceInfoResult.events;

            // A "ctrlDice" roll zeroes ctrlDiceCount. A "dice" roll deducts the count recorded at
            // send time. Any other diceType leaves both counts alone.
            if (result.diceType == "ctrlDice")
            {
                zndfwMapInfoResult.ctrlDiceCount = 0;
            }
            else if (result.diceType == "dice" && curUserDiceCount != 0)
            {
                // Relative update. With diceCount 5 and curUserDiceCount 3, RefreshDiceCount(0,
                // -3) leaves 2 and fires the dice event.
                RefreshDiceCount(0, -1 * curUserDiceCount);
            }

            // Cleared after any successful roll so the same count is never deducted twice.
            curUserDiceCount = 0;

            //更新信息
            EventCenter.Instance.SendEvent(EventID.ZNDFW_USE_DICE);
            // ZNDFW_USE_DICE has already fired, so its listeners still see the old task data. The
            // grid lists are not changed here.
            zndfwMapInfoResult.task = result.task;
            EventCenter.Instance.SendEvent(EventID.ZNDFW_TASK_ALL);
        }
        /// <summary>
        /// Writes the new grid type and value lists from the last use-dice reply into the map
        /// record. This is the only place they change after a roll. It does nothing until both
        /// results exist.
        /// </summary>
        public void UpdateMapGridData()
        {
            if (zndfwUseDiceInfoResult == null || zndfwMapInfoResult == null) { return; };
            zndfwMapInfoResult.gridTypeList = zndfwUseDiceInfoResult.newGridList;
            zndfwMapInfoResult.gridValueList = zndfwUseDiceInfoResult.newValueList;
        }


        /// <summary>
        /// isOk is not checked. Any non-null result opens the buy view, and ZNDFW_PRODUCT then
        /// fires.
        /// </summary>
        private void DiceProductHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWDiceProductInfoPackage;
            var result = package.result;
            if (result == null) { return; }

            zndfwDiceProductInfoResult = result;

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZNDFWBuyView>();


            EventCenter.Instance.SendEvent(EventID.ZNDFW_PRODUCT);
        }


        /// <summary>
        /// On failure it shows the error and sends ZNDFW_TURNTABLE_START with 1. On success it
        /// stores the turntable state, fires ZNDFW_TURNTABLE, then adds any dice won.
        /// </summary>
        private void TurnTableHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ZNDFWUseTurnTableInfoPackage;

            var result = package.result;
            if (result == null) { return; }
            if (!result.isOk) { GameCommon.ShowTips(result.errMsg); EventCenter.Instance.SendEvent(EventID.ZNDFW_TURNTABLE_START, 1); return; };

            zndfwUseTurnTableInfoResult = result;

            //更新信息
            zndfwMapInfoResult.turntableRewards = result.turntableRewards;
            // Both turntable fields are replaced before ZNDFW_TURNTABLE fires, so listeners read
            // the new values.
            zndfwMapInfoResult.turntableTimes = result.turntableTimes;

            EventCenter.Instance.SendEvent(EventID.ZNDFW_TURNTABLE);

            //转盘结果
            ZNDFWRewardItem turntable = result.reward;
            long diceAdd = 0;
            // Only the single reward is checked, using the same two item ids as task rewards. A
            // reward of item:19417 with count 2 raises diceCount by 2.
            if (turntable.itemId == "item:19416" || turntable.itemId == "item:19417")
            {
                diceAdd += turntable.count;
            }
            if (diceAdd > 0)
            {
                zndfwMapInfoResult.diceCount += diceAdd;
                EventCenter.Instance.SendEvent(EventID.ZNDFW_PLAYER_DICE_COST);
            }

        }
        #endregion

        /// <summary>
        /// Sets diceCount to count when add is 0, otherwise adds add. So RefreshDiceCount(0) sets
        /// the count to zero. Without map info it does nothing and fires no event.
        /// </summary>
        public void RefreshDiceCount(long count, long add = 0)
        {
            if (zndfwMapInfoResult == null) { return; }
            if (add != 0)
            {
                zndfwMapInfoResult.diceCount += add;
            }
            else
            {
                zndfwMapInfoResult.diceCount = count;
            }
            // Clamped at zero. With diceCount 2 and add -3, the sum of -1 becomes 0.
            if (zndfwMapInfoResult.diceCount < 0)
            {
                zndfwMapInfoResult.diceCount = 0;
            }
            EventCenter.Instance.SendEvent(EventID.ZNDFW_PLAYER_DICE_COST);
        }



        #region msgSend
        public void SendRedPointInfo()
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage("dizhu", "acMonopolyZhounianInfo");
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }

        public void SendMapInfo(string mapType)
        {
            // The typed overload creates params as the given action type, and it is cast back here
            // so its fields can be filled. MapInfoHandler handles the reply.
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWMapInfoActionVo>("dizhu", "acMonopolyZhounianMapInfo");
            ZNDFWMapInfoActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWMapInfoActionVo;
            actionVo.mapType = mapType;
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }

        public void SendTaskDetailInfo(string mapType, int round)
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWTaskInfoActionVo>("dizhu", "acMonopolyZhounianTaskInfo");
            ZNDFWTaskInfoActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWTaskInfoActionVo;
            actionVo.mapType = mapType;
            actionVo.round = round;
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }

        public void SendTaskRewardAllInfo(string mapType)
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWTTaskRewardAllActionVo>("dizhu", "acMonopolyZhounianTaskRewardAll");
            ZNDFWTTaskRewardAllActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWTTaskRewardAllActionVo;
            actionVo.mapType = mapType;
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }
        public void SendUseDiceInfo(string mapType, string diceType, int useCount = 1, int dicePoint = 1)
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWUseDiceActionVo>("dizhu", "acMonopolyZhounianUseDice");
            ZNDFWUseDiceActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWUseDiceActionVo;
            actionVo.mapType = mapType;
            actionVo.diceType = diceType;
            actionVo.useCount = useCount;
            actionVo.dicePoint = dicePoint;

            // Recorded before sending so UseDiceHandler can deduct exactly this many dice when the
            // reply succeeds.
            curUserDiceCount = useCount;

            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }

        public void SendDiceProductInfo(string mapType)
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWDiceProductActionVo>("dizhu", "acMonopolyZhounianBuyDiceProductInfo");
            ZNDFWDiceProductActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWDiceProductActionVo;
            actionVo.mapType = mapType;
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }


        public void SendUseTurnTableInfo(string mapType)
        {
            BaseNetSendPackage newTodayLimitedPackage = QMessageTools.GetBaseSendPackage<ZNDFWUseTurnTableActionVo>("dizhu", "acMonopolyZhounianUseTurntable");
            ZNDFWUseTurnTableActionVo actionVo = newTodayLimitedPackage.@params as ZNDFWUseTurnTableActionVo;
            actionVo.mapType = mapType;
            QMsgService.Instance.SendMsg(newTodayLimitedPackage);
        }
        #endregion
    }



}
