/*
 * Keeps the client-side state for a treasure-hunt activity and the reward track that goes with it,
 * and talks to the server on its behalf. Requests go out through UIBulletinActivityMgr or
 * QMsgService. Replies come back on three message channels, and one handler sorts them by Name and
 * ActionName, stores the results in fields, and raises EventCenter events so views can redraw. The
 * getters read those cached results without null checks, so each one needs its matching reply to
 * have arrived first; IsEnable reports only whether base info is present. Battle-pass replies are
 * filtered by battle_pass_type, and the unlock product is requested once the reward track arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    //闪耀夺宝
    public class DragonPalaceMgr : Singleton<DragonPalaceMgr>
    {

        //服务端数据
        private DragonPalaceBaseInfoResult baseInfoResult;
        /// <summary>
        /// Replaced on each "store_list" reply. shopInfoServerCallback then inserts a made-up
        /// "free" entry at index 0 of its storeList, so every reader of that list sees the entry.
        /// </summary>
        private DragonPalaceShopInfoResult shopInfoResult;
        /// <summary>
        /// Reward-track state from "battle_pass_info" replies of the matching type; null until the
        /// first such reply. CheckHaveUnreceive is the only reader here that checks for null.
        /// </summary>
        public DragonPalaceSupplyRewardPackageResult tigerInfoResult;
        /// <summary>
        /// Set only when a "product"/"info" reply's id equals tigerInfoResult.unlockCost.
        /// BuyGoldTiger buys with it, or requests it again while it is still null.
        /// </summary>
        public CommonProductInfo unlockProductInfo;
        /// <summary>
        /// Replaced on each matching task reply. SortTask reorders its dailyTasks list in place.
        /// </summary>
        public DragonPalaceSupplyTaskPackageResult tigerTaskInfoResult;
        
        private string ItemShopDragonPalace_path = "UI/Prefabs/View/DragonPalace/ItemShopDragonPalace.prefab";
        private string ItemTaskDragonPalace_path = "UI/Prefabs/View/DragonPalace/ItemTaskDragonPalace.prefab";
        
        public int levelItemDetalWith = 116;

        public bool isFirstInit = true;

        #region 初始化

        /// <summary>
        /// Registering here is what connects ReciveMsg to the three channels; no cached field is
        /// filled until this has run.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        /// <summary>
        /// Removes the same delegate from the same three names that RegisterMsg added, so later
        /// replies no longer change the cached state.
        /// </summary>
        public void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            // One handler serves all three channels; ReciveMsg tells them apart by
            // netpackage.Name.
            QMsgService.Instance.RegisterMsg("act_wx", ReciveMsg);
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
            QMsgService.Instance.RegisterMsg("product", ReciveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("act_wx", ReciveMsg);
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
            QMsgService.Instance.UnregisterMsg("product", ReciveMsg);
        }

        public void RegisterEvent()
        {
            
        }

        public void UnRegisterEvent()
        {
          
        }

        #endregion

        #region 数据相关

        /// <summary>
        /// Becomes true once an "info" reply with a non-null result has been stored, and false
        /// again if a later "info" reply carries a null result.
        /// </summary>
        public bool IsEnable()
        {
            if (baseInfoResult == null)
            {
                return false;
            }

            return true;
        }

        public DragonPalaceBaseInfoResult GetBaseInfoResult()
        {
            return baseInfoResult;
        }

        public DragonPalaceShopInfoResult GetShopInfoResult()
        {
            return shopInfoResult;
        }

        /// <summary>
        /// This getter and the ones after it dereference baseInfoResult or shopInfoResult directly
        /// and throw NullReferenceException if called before the matching reply.
        /// </summary>
        public List<DragonPalacePopupsInfo> GetBaseInfoPoolReward()
        {
            return baseInfoResult.poolRewards;
        }

        public List<DragonPalaceProductInfo> GetShopProductInfoList()
        {
            return shopInfoResult.storeList;
        }

        public bool GetHasBigReward()
        {
            return baseInfoResult.hasBigReward;
        }

        /// <summary>
        /// Linear scan that returns the first pool reward flagged bigReward == 1, or null when no
        /// entry has the flag.
        /// </summary>
        public DragonPalacePopupsInfo GetBigReward()
        {
            for (int i = 0; i < baseInfoResult.poolRewards.Count; i++)
            {
                if (baseInfoResult.poolRewards[i].bigReward == 1)
                {
                    return baseInfoResult.poolRewards[i];
                }
            }

            return null;
        }

        public int GetHitCount()
        {
            return baseInfoResult.hitCount;
        }

        public int GetMustHitCount()
        {
            return baseInfoResult.mustHitCount;
        }

        public int GetTicketCount()
        {
            return baseInfoResult.ticketCount;
        }

        /// <summary>
        /// True if any store entry still has purchases left. The made-up "free" entry counts too,
        /// so an unclaimed free ticket alone makes this true.
        /// </summary>
        public bool CanBuyProduct()
        {
            for (int i = 0; i < shopInfoResult.storeList.Count; i++)
            {
                if (shopInfoResult.storeList[i].remainBuyCount > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes into the cached base info and returns the value just assigned. The next "info"
        /// reply replaces the whole object and with it this value.
        /// </summary>
        public int SetLeftSeconds(int seconds)
        {
            return baseInfoResult.leftSeconds = seconds;
        }

        public int GetLeftSeconds()
        {
            return baseInfoResult.leftSeconds;
        }

        public string GetOpenTimeDesc()
        {
            return baseInfoResult.openTimeDesc;
        }

        public string GetRuleURL()
        {
            return baseInfoResult.rule;
        }

        /// <summary>
        /// Needs both shop and task results. HasFreeTicket is checked first and the ||
        /// short-circuits, so the task list is read only when there is no free ticket.
        /// </summary>
        public bool ShowLobbyViewBtnPoint()
        {
            if (HasFreeTicket() || HasNotGetTask())
            {
                return true;
            }

            return false;
        }

        public bool HasFreeTicket()
        {
            return shopInfoResult.hasFree;
        }

        /// <summary>
        /// State 1 marks a task as claimable: SortTask places it first, and claiming moves it to
        /// state 2.
        /// </summary>
        public bool HasNotGetTask()
        {
            for (int i = 0; i < tigerTaskInfoResult.dailyTasks.Count; i++)
            {
                if (tigerTaskInfoResult.dailyTasks[i].state == 1)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Reads the same hasFree flag as HasFreeTicket; getFreeTicketServerCallback clears it
        /// after a successful claim.
        /// </summary>
        public bool HasShopFree()
        {
            return shopInfoResult.hasFree;
        }

        #endregion

        #region 逻辑、显示相关

        /// <summary>
        /// Exact ordinal match against the three listed ids; any other id, including null, returns
        /// false.
        /// </summary>
        public bool IsCoinOrDiamondOrXingdou(string itemId)
        {
            if (itemId == "user:chip" || itemId == "item:1311" || itemId == "item:6666")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Orders tasks by where their state sits in {1, 0, 2}: state 1 first, then 0, then 2. For
        /// example, states [2, 0, 1] sort to [1, 0, 2]. A state not in the array gets IndexOf −1
        /// and sorts before all others. List.Sort is unstable, so tasks with equal state may swap
        /// places.
        /// </summary>
        public void SortTask()
        {
            int[] orderArr = { 1, 0, 2 };
            Comparison<DragonPalaceSupplyTaskInfo> comparison = (v1, v2) =>
            {
                int x = System.Array.IndexOf(orderArr, v1.state);
                int y = System.Array.IndexOf(orderArr, v2.state);
                return x.CompareTo(y);
            };
            tigerTaskInfoResult.dailyTasks.Sort(comparison);
        }

        /// <summary>
        /// Merges rewards by itemId and sums their counts, keeping the pic and desc of the first
        /// occurrence and the order of first appearance. For example, [A×3, B×1, A×2] becomes [A×5,
        /// B×1]. It then opens the standard reward popup once.
        /// </summary>
        public void ShowRewardCommon(List<DragonPalacePopupsInfo> rewards)
        {
            // An empty list opens no popup.
            if (rewards.Count <= 0)
            {
                return;
            }

            //记录结果
            List<RewardItem> rwList = new List<RewardItem>();
            foreach (DragonPalacePopupsInfo info in rewards)
            {
                bool isSame = false;
                for (int i = 0; i < rwList.Count; i++)
                {
                    if (rwList[i].itemId == info.itemId)
                    {
                        isSame = true;
                        rwList[i].count = rwList[i].count + info.count;
                        break;
                    }
                }

                if (isSame)
                {
                    continue;
                }

                rwList.Add(new RewardItem(info.itemId, info.pic, info.desc, info.count));
            }

            //弹窗
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rwList);
        }

        #endregion

        #region 网络相关

        /// <summary>
        /// Dispatches on channel name, then on action. Each branch casts registerObj to the package
        /// type expected for that action. Packages without a registerObj are dropped before any
        /// cast.
        /// </summary>
        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }

            switch (netpackage.Name)
            {
                case "act_wx":
                    switch (netpackage.ActionName)
                    {
                        case "info":
                            // Replaces base info as a whole. The nested result may be null, and
                            // baseInfoServerCallback treats that as the end of the activity.
                            baseInfoResult = ((DragonPalaceBaseInfoPackage) netpackage.registerObj).result.result;
                            baseInfoServerCallback();
                            break;
                        case "store_list":
                            // Stored before the callback runs, because the callback inserts the
                            // free entry into this object's storeList.
                            shopInfoResult = ((DragonPalaceShopInfoPackage) netpackage.registerObj).result.result;
                            shopInfoServerCallback();
                            break;
                        case "lottery_draw":
                            DragonPalaceHuntResult huntResult = ((DragonPalaceHuntPackage) netpackage.registerObj).result.result;
                            huntServerCallback(huntResult);
                            break;
                        case "free_ticket":
                            DragonPalaceGetFreeTicketResult freeTicketResult = ((DragonPalaceGetFreeTicketPackage) netpackage.registerObj).result.result;
                            getFreeTicketServerCallback(freeTicketResult);
                            break;
                    }

                    break;
                case "dizhu":
                    switch (netpackage.ActionName)
                    {
                        case "battle_pass_info":
                            // Every "dizhu" branch checks battle_pass_type first. A reply of
                            // another type hits return, which leaves the whole handler with no
                            // state changed.
                            DragonPalaceSupplyRewardPackageResult tigerBaseInfoResult = ((DragonPalaceSupplyRewardPackage) netpackage.registerObj).result;
                            if(!tigerBaseInfoResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            tigerInfoResult = tigerBaseInfoResult;
                            // After the track arrives, the unlock product is requested so the
                            // "product" branch can match its id against unlockCost.
                            SendReqProductInfo(tigerInfoResult.unlockCost);
                            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceSupplyCommonBaseInfoResult);
                            break;
                        case "battle_pass_task_info":
                            DragonPalaceSupplyTaskPackageResult taskInfoResult = ((DragonPalaceSupplyTaskPackage) netpackage.registerObj).result;
                            if(!taskInfoResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            tigerTaskInfoResult = taskInfoResult;
                            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceSupplyTaskBaseInfoResult);
                            break;
                        case "battle_pass_get_single_reward":
                            DragonPalaceSupplyGetSingleRewardPackageResult specailResult = ((DragonPalaceSupplyGetSingleRewardPackage) netpackage.registerObj).result;
                            if(!specailResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            // After one track reward is claimed, track and base info are both
                            // requested again and the popup shows what was granted.
                            SendReqTigerInfo();
                            SendReqBaseInfo();
                            showRewardDragon(specailResult.rewards);
                            break;
                        case "battle_pass_get_all_reward":
                            DragonPalaceSupplyGetAllRewardPackageResult allResult = ((DragonPalaceSupplyGetAllRewardPackage) netpackage.registerObj).result;
                            if(!allResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            // Same refresh as the single-claim branch, with the popup opened
                            // before the two requests go out.
                            showRewardDragon(allResult.rewards);
                            SendReqTigerInfo();
                            SendReqBaseInfo();
                            break;
                        case "battle_pass_task_get_single_reward":
                            DragonPalaceSupplyGetTaskSingleRewardPackageResult singleTaskResult = ((DragonPalaceSupplyGetTaskSingleRewardPackage) netpackage.registerObj)?.result;
                            if(!singleTaskResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            // A task claim shows a tip with the summed count, then refreshes the
                            // task list and the track, because the track's level state comes from
                            // the track reply.
                            ShowReceiveTigerCount(singleTaskResult.rewards);
                            SendReqTaskInfo();
                            SendReqTigerInfo();
                            break;
                        case "battle_pass_task_get_all_reward":
                            DragonPalaceSupplyGetTaskAllRewardPackageResult allTaskResult = ((DragonPalaceSupplyGetTaskAllRewardPackage) netpackage.registerObj).result;
                            if(!allTaskResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                return;
                            }
                            ShowReceiveTigerCount(allTaskResult.rewards);
                            SendReqTaskInfo();
                            SendReqTigerInfo();
                            break;
                        case "battle_pass_buy_product":
                            DragonPalaceSupplyBuyProductPackageResult buyResult = ((DragonPalaceSupplyBuyProductPackage) netpackage.registerObj).result;
                            if(buyResult.battle_pass_type.Equals("treasure_battle_pass", StringComparison.OrdinalIgnoreCase))
                            {
                                // On success, unlockState is copied at once so CheckHaveUnreceive
                                // and GetScrollLevel include cost rewards before fresh track info
                                // arrives. Then all track rewards are claimed, the purchase is
                                // recorded with GAHelper, and a tip is shown. On failure the
                                // server's errMsg is shown.
                                if (buyResult.isOk == 1)
                                {
                                    tigerInfoResult.unlockState = buyResult.unlockState;
                                    SendReqTigerAllReward();
                                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("hufu", buyResult.productId, buyResult.price);
                                    GameCommon.ShowTips("恭喜您成功解锁黄金虎符！");
                                }
                                else
                                {
                                    GameCommon.ShowTips(buyResult.errMsg);
                                }
                                break;    
                            }
                            break;
                    }

                    break;
                case "product":
                    switch (netpackage.ActionName)
                    {
                        case "info":
                            CommonProductInfoPackageResult result = ((CommonProductInfoPackage) netpackage.registerObj).result;

                            // Product replies are stored only when the track is known and the id
                            // equals its unlockCost; any other product reply is ignored.
                            if (tigerInfoResult != null)
                            {
                                if (result.product.id == tigerInfoResult.unlockCost)
                                {
                                    unlockProductInfo = result.product;
                                }
                            }
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Sums counts across all rewards whatever their itemId. For example, counts 5 and 3 give a
        /// tip showing +8; an empty list shows +0.
        /// </summary>
        private void ShowReceiveTigerCount(List<DragonPalaceSupplyPopupsInfo> rewards)
        {
            long tigerCount = 0;
            foreach (var rw in rewards)
            {
                tigerCount += rw.count;
            }
            GameCommon.ShowTips($"领取成功!虎符碎片+{tigerCount}");
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise it checks the coin effect first, then opens
        /// the popup and hands it the list in the open callback.
        /// </summary>
        public void showRewardDragon(List<DragonPalaceSupplyPopupsInfo> rewards)
        {
            if (rewards.Count <= 0)
            {
                return;
            }

            JudgeShowCoinEff(rewards);
            
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceSupplyRewardPopups>(
                (baseView) =>
                {
                    var rewardView = baseView as UIDragonPalaceSupplyRewardPopups;
                    rewardView.SetDataDragon(rewards);
                });
        }

        /// <summary>
        /// A null result while the main view is open shows an end-of-activity tip and closes that
        /// view. In that case no event is sent, so listeners see only non-null base info.
        /// </summary>
        private void baseInfoServerCallback()
        {
            if (baseInfoResult == null)
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowOpened<UIDragonPalaceView>())
                {
                    GameCommon.ShowTips("本期都城探宝已结束");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceView>();
                }

                return;
            }
            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceBaseInfoResult);
        }

        /// <summary>
        /// Runs after each "store_list" reply. It inserts a made-up product with id "free" and
        /// price "0" at index 0, with one purchase left when hasFree is set and none otherwise.
        /// getFreeTicketServerCallback later finds this entry by its id.
        /// </summary>
        private void shopInfoServerCallback()
        {
            if (shopInfoResult == null)
            {
                return;
            }

            List<DragonPalaceProductInfo> productInfos = GetShopProductInfoList();

            DragonPalaceProductInfo info = new DragonPalaceProductInfo();
            info.id = "free";
            info.name = "免费探宝券";
            info.price_diamond = "0";
            if (HasShopFree())
            {
                info.remainBuyCount = 1;
            }
            else
            {
                info.remainBuyCount = 0;
            }

            productInfos.Insert(0, info);
            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceShopInfoResult);
        }

        /// <summary>
        /// Failed draws (isOK != 1) change nothing and raise no event. On success the ticket count
        /// is updated, and each itemId in specialRewards marks the first matching pool entry with
        /// special == 1 as received.
        /// </summary>
        private void huntServerCallback(DragonPalaceHuntResult result)
        {
            if (result.isOK != 1)
            {
                return;
            }

            baseInfoResult.ticketCount = result.ticketCount;

            for (var i = 0; i < result.specialRewards.Length; i++)
            {
                var t = result.specialRewards[i];
                for (int j = 0; j < GetBaseInfoPoolReward().Count; j++)
                {
                    var aa = GetBaseInfoPoolReward()[j];
                    if (t == aa.itemId && aa.special == 1)
                    {
                        aa.received = 1;
                        break;
                    }
                }
            }

            //发送抽奖结果事件
            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceHunt, result);
            // 发送GA统计
            if (result.rewards.Count == 1)
            {
                string[] gaParams = {"card1", "1", "card2", result.rewards[0].itemId, "card3", result.rewards[0].count.ToString()};
                GAManager.Instance.track(GAManager.EventType.game, "DragonPalaceDraw", gaParams);
            }
            else
            {
                for (int j = 0; j < result.rewards.Count; j++)
                {
                    string[] gaParams = {"card1", "2", "card2", result.rewards[j].itemId, "card3", result.rewards[j].count.ToString()};
                    GAManager.Instance.track(GAManager.EventType.game, "DragonPalaceDraw", gaParams);
                }
            }
        }

        private void getTaskSingleRewardServerCallback(DragonPalaceGetTaskSingleRewardResult result)
        {
            // 一键领取，任务已刷新
            if (result.isOK != 1)
            {
                GameCommon.ShowTips("任务已刷新");
                //主动发消息刷新任务
                SendReqTaskInfo();
                return;
            }

            baseInfoResult.ticketCount = result.ticketCount;
            for (int i = 0; i < tigerTaskInfoResult.dailyTasks.Count; i++)
            {
                if (tigerTaskInfoResult.dailyTasks[i].taskId == result.taskId)
                {
                    tigerTaskInfoResult.dailyTasks[i].state = 2;
                    break;
                }
            }
            SortTask();

            //显示奖励
            ShowRewardCommon(result.rewards);
            //发送领取单个事件
            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceTaskSingleReward, result.taskId);
            //本地统计
            string[] gaParams = {"card1", result.taskId.ToString(), "card2", result.rewards[0].itemId, "card3", result.rewards[0].count.ToString()};
            GAManager.Instance.track(GAManager.EventType.game, "DragonPalaceMission", gaParams);
        }

        private void getTaskAllRewardServerCallback(DragonPalaceGetTaskAllRewardResult result)
        {
            if (result.isOK != 1)
            {
                GameCommon.ShowTips("任务已刷新");
                //主动发消息刷新任务
                SendReqTaskInfo();
                return;
            }

            baseInfoResult.ticketCount = result.ticketCount;

            List<DragonPalaceSupplyTaskInfo> normalTaskList = new List<DragonPalaceSupplyTaskInfo>();
            for (int i = 0; i < tigerTaskInfoResult.dailyTasks.Count; i++)
            {
                if (tigerTaskInfoResult.dailyTasks[i].state == 1)
                {
                    tigerTaskInfoResult.dailyTasks[i].state = 2;
                    normalTaskList.Add(tigerTaskInfoResult.dailyTasks[i]);
                }
            }

            SortTask();

            //显示奖励
            ShowRewardCommon(result.rewards);
            //发送领取全部事件
            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceTaskAllReward);
            // 发送GA统计
            for (int i = 0; i < normalTaskList.Count; i++)
            {
                string[] gaParams = {"card1", normalTaskList[i].taskId.ToString(), "card2", normalTaskList[i].rewards[0].itemId, "card3", normalTaskList[i].rewards[0].count.ToString()};
                GAManager.Instance.track(GAManager.EventType.game, "DragonPalaceMission", gaParams);
            }
        }

        /// <summary>
        /// Failure is ignored. On success the ticket count is updated and hasFree is cleared, and
        /// the "free" entry's remaining count is set to 0, so HasFreeTicket, HasShopFree and
        /// CanBuyProduct all agree before the event is sent and the popup opens.
        /// </summary>
        private void getFreeTicketServerCallback(DragonPalaceGetFreeTicketResult result)
        {
            if (result.isOK != 1)
            {
                return;
            }

            baseInfoResult.ticketCount = result.ticketCount;
            shopInfoResult.hasFree = false;

            List<DragonPalaceProductInfo> productInfos = GetShopProductInfoList();
            for (int i = 0; i < productInfos.Count; i++)
            {
                if (productInfos[i].id == "free")
                {
                    productInfos[i].remainBuyCount = 0;
                    break;
                }
            }

            EventCenter.Instance.SendEvent(GameEvent.OnDragonPalaceGetFreeTicket);
            ShowRewardCommon(result.rewards);
        }

        //发送获取基础信息
        public void SendReqBaseInfo()
        {
            // The reply arrives as "act_wx"/"info" and replaces baseInfoResult.
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "info");
        }

        //发送获取任务信息
        public void SendReqTaskInfo()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "battle_pass_task");
        }

        //发送获取商铺信息
        public void SendReqShopInfo()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "store_list");
        }

        public void SendReqTigerInfo()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "battle_pass_info");
        }

        public void SendReqTaskSingleReward(int taskId, int subTaskId)
        {
            // Built by hand instead of through SendMsgActWxWithActId because the action carries
            // taskId and subTaskId besides actId.
            var package = QMessageTools.GetBaseSendPackage<DragonPalaceGetTaskSingleRewardActionVo>(
                "act_wx", "battle_pass_task_reward");
            var authAction = package.@params as DragonPalaceGetTaskSingleRewardActionVo;
            authAction.actId = "treasure";
            authAction.taskId = taskId;
            authAction.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqTaskAllReward()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "battle_pass_task_reward_all");
        }

        public void SendReqSingleReward(int level, string flag)
        {
            // Claims the track reward at the given level; flag is passed to the server unchanged.
            var package = QMessageTools.GetBaseSendPackage<DragonPalaceSupplyGetSingleRewardActionVo>(
                "act_wx", "battle_pass_reward");
            var authAction = package.@params as DragonPalaceSupplyGetSingleRewardActionVo;
            authAction.level = level;
            authAction.flag = flag;
            authAction.actId = "treasure";
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqTigerAllReward()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "battle_pass_reward_all");
        }
        
        /// <summary>
        /// Uses price_diamond as the price and a quantity of "1".
        /// </summary>
        public void SendReqBuyProduct(DragonPalaceProductInfo info)
        {
            MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price_diamond, info.name, "1");
        }
        

        public void SendReqHunt(int num)
        {
            // drawCount is the number of draws requested. The "lottery_draw" reply goes to
            // huntServerCallback.
            var package = QMessageTools.GetBaseSendPackage<DragonPalaceHuntActionVo>("act_wx", "lottery_draw");
            var authAction = package.@params as DragonPalaceHuntActionVo;
            authAction.actId = "treasure";
            authAction.drawCount = num;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqGetFreeTicket()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("treasure", "free_ticket");
        }
        #endregion

        /// <summary>
        /// Walks freeRewards in list order. It returns the current level if the entry for that
        /// level is still unclaimed (state 0), or level + 1 at the first entry for the next level,
        /// or Count if neither is found. For example, at level 3 with level 3 claimed, it returns 4
        /// from the level-4 entry; at the last level with that entry claimed, it returns Count.
        /// </summary>
        public int CheckHightLightLevel()
        {
            for (int i = 0; i < tigerInfoResult.freeRewards.Count; i++)
            {
                if (tigerInfoResult.level == tigerInfoResult.freeRewards[i].level && tigerInfoResult.freeRewards[i].state == 0)
                {
                    return tigerInfoResult.level;
                }
                else if (tigerInfoResult.level + 1 == tigerInfoResult.freeRewards[i].level)
                {
                    return tigerInfoResult.level + 1;    
                }
                else
                {
                    continue;
                }
            }
            return tigerInfoResult.freeRewards.Count;
        }

        /// <summary>
        /// For entries at or below the current level, returns the first one whose free rewards are
        /// non-empty and unclaimed, or, once unlocked, whose costRewards entry at the same index is
        /// unclaimed. That relies on costRewards being indexed in parallel with freeRewards.
        /// Failing that, it returns level + 1 at the next level's entry, else Count.
        /// </summary>
        public int GetScrollLevel()
        {
            for (int i = 0; i < tigerInfoResult.freeRewards.Count; i++)
            {
                if (tigerInfoResult.level >=  tigerInfoResult.freeRewards[i].level)
                {
                    if ((tigerInfoResult.freeRewards[i].rewards.Count > 0 && tigerInfoResult.freeRewards[i].state == 0) || (tigerInfoResult.unlockState == 1 && tigerInfoResult.costRewards[i].state == 0))
                    {
                        return tigerInfoResult.freeRewards[i].level;
                    }
                }    
                else if (tigerInfoResult.level + 1 == tigerInfoResult.freeRewards[i].level)
                {
                    return tigerInfoResult.level + 1;    
                }
                else
                {
                    continue;
                }
            }
            return tigerInfoResult.freeRewards.Count;
        }

        //检查有没有未领取的奖励
        public bool CheckHaveUnreceive()
        {
            // Returns false when no track has been received, so it is safe to call before the
            // first reply.
            if (tigerInfoResult == null || tigerInfoResult.freeRewards == null)
            {
                return false;
            }
            foreach (var freeReward in tigerInfoResult.freeRewards)
            {
                if (freeReward.level <= tigerInfoResult.level && freeReward.state == 0 && freeReward.rewards.Count > 0)
                {
                    return true;
                }
            }
            // Cost rewards count only after unlocking. In both loops, entries above the current
            // level, already claimed, or with empty reward lists are skipped.
            if (tigerInfoResult.unlockState == 1)
            {
                foreach (var unlockReward in tigerInfoResult.costRewards)
                {
                    if (unlockReward.level <= tigerInfoResult.level && unlockReward.state == 0 && unlockReward.rewards.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //升级自动领取奖励时收到金币奖励大于100w提示金币增加动效
        public void JudgeShowCoinEff(List<DragonPalaceSupplyPopupsInfo> rewards)
        {
            // Sums counts of rewards whose itemId contains "chip" anywhere. The effect plays only
            // when the sum is strictly above 1,000,000; for example, 600,000 + 500,000 plays it,
            // while exactly 1,000,000 does not.
            long coinCount = 0;
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].itemId.Contains("chip"))
                {
                    coinCount += rewards[i].count;
                }
            }
            if (coinCount > 1000000)
            {
                GameCommon.ShowCoinEffect(new CoinExchangeData{totalCoinCount = coinCount});
            }
        }

        //用于展示某个等级区间内的奖励
        public DragonPalaceSupplyPopupsInfo[] GetPopupsBetweenCost(int min,int max)
        {
            // Accepts only 0 ≤ min < max ≤ freeRewards.Count; anything else returns an empty
            // array.
            if (max <= min || min < 0 || max > tigerInfoResult.freeRewards.Count)
            {
                return new DragonPalaceSupplyPopupsInfo[0];
            }

            Dictionary<string, DragonPalaceSupplyPopupsInfo> combinedRewards = new Dictionary<string, DragonPalaceSupplyPopupsInfo>();
            // i runs from min + 1 to max and reads costRewards[i − 1], so indexes min through max
            // − 1 are covered. For example, min 0 and max 2 read entries 0 and 1.
            for (int i = min+1; i <= max; i++)
            {
                List<DragonPalaceSupplyPopupsInfo> special = tigerInfoResult.costRewards[i-1].rewards;
                for (int j = 0; j < special.Count; j++)
                {
                    var v = special[j];
                    if (combinedRewards.TryGetValue(v.itemId, out var find))
                    {
                        // find is the copy already stored in the dictionary, so adding to it
                        // updates the merged total without touching costRewards.
                        find.count += v.count;
                    }
                    else
                    {
                        // A new object is built for the first sighting of each itemId, so later
                        // additions never change the source entries.
                        var rw = new DragonPalaceSupplyPopupsInfo
                        {
                            itemId = v.itemId,
                            count = v.count,
                            desc = v.desc,
                            pic = v.pic,
                            isBig = v.isBig,
                            type = v.type
                        };
                        combinedRewards.Add(rw.itemId, rw);
                    }
                }
            }

            var list = combinedRewards.Values.ToList();
            SortDragonPalaceSupplyPopupsInfo(list);
            return list.ToArray();
        }

        //争取显示的顺序
        public void SortDragonPalaceSupplyPopupsInfo(List<DragonPalaceSupplyPopupsInfo> list)
        {
            // Only pairs where both ids are in the array are ordered, following the array's order;
            // every other pair compares equal.
            string[] orderArr = { "item:1311", "user:chip" ,"item:6666" };
            Comparison<DragonPalaceSupplyPopupsInfo> comparison = (v1, v2) =>
            {
                int x = System.Array.IndexOf(orderArr, v1.itemId);
                int y = System.Array.IndexOf(orderArr, v2.itemId);
                if (x >= 0 && y >= 0)
                {
                    return x.CompareTo(y);
                }

                return 0;
            };
            list.Sort(comparison);
        }

        //购买金虎符
        public void BuyGoldTiger()
        {
            // With cached product info, the click is recorded and the purchase starts. Without it,
            // only the product-info request is sent and nothing is bought; a later call after the
            // reply buys. That path dereferences tigerInfoResult.
            CommonProductInfo info = unlockProductInfo;
            if (info != null)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("hufu", info.id,info.price);
                MonoSingleton<StoreMgr>.Instance.BuyProduct(info.buy_type, info.id, info.price, info.name, "1");
            }
            else
            {
                SendReqProductInfo(tigerInfoResult.unlockCost);
            }
        }

        public void SendReqProductInfo(string productId)
        {
            // The reply comes back as "product"/"info" and is kept only if its id matches
            // tigerInfoResult.unlockCost.
            var package = QMessageTools.GetBaseSendPackage<DragonPalaceSupplyProductInfoVo>("product", "info");
            var authAction = package.@params as DragonPalaceSupplyProductInfoVo;
            authAction.productId = productId;
            QMsgService.Instance.SendMsg(package);
        }
    }
}
