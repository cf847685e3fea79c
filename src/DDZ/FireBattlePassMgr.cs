/*
 * Holds the battle-pass state returned by the server and turns it into levels, pending-reward
 * checks and reward totals for the views. An info reply replaces the stored result only when it
 * succeeds; otherwise the old value is restored after the error tip. On success the info reply
 * also sets _maxLevel to the number of reward nodes and, based on the period id, opens the
 * matching window or tells the open one to refresh. Claim replies mark recvStat locally, show the
 * reward popup and then ask for the info again. Most readers index the stored result directly, so
 * an info reply must be stored before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using QFramework;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class FireBattlePassMgr : MonoSingleton<FireBattlePassMgr>
    {
        /// <summary>
        /// Last successful info reply. Its rewards list holds one node per level, in order, each
        /// with an exp threshold, free and pay item lists, and recvStat. In recvStat, slot 0 is the
        /// free claim and slot 1 the paid claim, and 0 means not yet taken.
        /// </summary>
        public FireBattlePassRewardPackageResult fireBattlePassRewardPackageResult;
        public FireBattlePassBuyExpResult fireBattlePassBuyExpPackageResult;
        /// <summary>
        /// Node count from the last successful info reply. The range queries use it as their upper
        /// bound.
        /// </summary>
        private int _maxLevel;
        private int _totalExp;
        /// <summary>
        /// Overwritten as a side effect of every GetCurrentLevel call.
        /// </summary>
        public int currentLevel;
        public string expId;
        public Vector3 tipsPos = Vector3.zero;
        public FireBattlePassPopupsInfo TipsItemIdInfo;

        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
        }
        
        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
        }

        /// <summary>
        /// Rewards are taken in order with rising exp thresholds; level is the count of leading
        /// thresholds reached. Example: thresholds 100, 200, 300 and exp 250 give level 2. If none
        /// is reached the level is 0.
        /// </summary>
        public int GetCurrentLevel()
        {
            // The public field is reset before counting, so it always holds the latest result; an
            // empty rewards list leaves it at 0.
            currentLevel = 0;
            for (int i = 0; i < fireBattlePassRewardPackageResult.rewards.Count; i++)
            {
                if (fireBattlePassRewardPackageResult.exp >= fireBattlePassRewardPackageResult.rewards[i].exp)
                {
                    currentLevel = i + 1;
                }
                else
                {
                    // Counting stops at the first threshold not reached, so a later, lower
                    // threshold cannot raise the level.
                    break;
                }
            }
    
            return currentLevel;
        }

        /// <summary>
        /// Scans the reached levels from the lowest upward. It returns true with the 1-based level
        /// of the first level that has an unclaimed free item, or an unclaimed paid item when the
        /// pass is paid. Example: with level 3 reached, level 1 fully claimed and level 2's free
        /// item unclaimed, it returns true with 2. When nothing is pending, level is one past the
        /// current level, so 4 for level 3.
        /// </summary>
        public bool HasNotGetReward(out int level)
        {
            int currentLevel = GetCurrentLevel();
            for (int i = 0; i < currentLevel; i++)
            {
                var rewardInfo = fireBattlePassRewardPackageResult.rewards[i];
                if (rewardInfo.free.Count > 0 && rewardInfo.recvStat[0] == 0)
                {
                    level = i + 1;
                    return true;
                }

                rewardInfo = fireBattlePassRewardPackageResult.rewards[i];
                // Paid rewards count as pending only once the pass is unlocked.
                if (rewardInfo.pay.Count > 0 && rewardInfo.recvStat[1] == 0 && GetUnlockState())
                {
                    level = i + 1;
                    return true;
                }
            }
            
            level = currentLevel + 1;
            return false;
        }

        public bool GetUnlockState()
        {
            return fireBattlePassRewardPackageResult.paid;
        }

        public int GetExp()
        {
            return fireBattlePassRewardPackageResult.exp;
        }

        public int GetLastExp()
        {
            return fireBattlePassRewardPackageResult.lastExp;
        }

        /// <summary>
        /// Uses the same counting as GetCurrentLevel but over lastExp, and it does not touch the
        /// currentLevel field.
        /// </summary>
        public int GetLastLevel()
        {
            int lastLevel = 0;
            for (int i = 0; i < fireBattlePassRewardPackageResult.rewards.Count; i++)
            {
                if (fireBattlePassRewardPackageResult.lastExp >= fireBattlePassRewardPackageResult.rewards[i].exp)
                {
                    lastLevel = i + 1;
                }
                else
                {
                    break;
                }
            }
            
            return lastLevel;
        }

        /// <summary>
        /// The index is 0-based, unlike the 1-based levels returned by the methods above.
        /// </summary>
        public int GetNodeExp(int index)
        {
            return fireBattlePassRewardPackageResult.rewards[index].exp;
        }
        
        /// <summary>
        /// Items listed in orderArr come first, in that order, and all other items follow. Example:
        /// [item:6666, other, user:chip] sorts to user:chip, item:6666, other. List.Sort is
        /// unstable, so items outside orderArr may change places among themselves.
        /// </summary>
        public void SortFireBattlePassPopupsInfo(List<FireBattlePassPopupsInfo> list)
        {
            string[] orderArr = new[] { "item:1311", "user:chip", "item:6666" };

            Comparison<FireBattlePassPopupsInfo> comparison = (v1, v2) =>
            {
                int index1 = Array.IndexOf(orderArr, v1.itemId);
                int index2 = Array.IndexOf(orderArr, v2.itemId);

                if (index1 >= 0 && index2 >= 0) return index1.CompareTo(index2);
                if (index1 < 0 && index2 < 0) return 0;
                return index2.CompareTo(index1);
            };

            list.Sort(comparison);
        }


        /// <summary>
        /// Totals the paid items of levels min+1 through max, adding counts for equal itemIds, and
        /// returns them sorted. Example: min 2 and max 4 read rewards[2] and rewards[3]. An empty
        /// array is returned when max is not above min, min is negative or max exceeds _maxLevel.
        /// </summary>
        public FireBattlePassPopupsInfo[] GetPopupsBetweenCost(int min, int max)
        {
            if (max <= min || min < 0 || max > _maxLevel)
            {
                return Array.Empty<FireBattlePassPopupsInfo>();
            }

            Dictionary<string, FireBattlePassPopupsInfo> rewards = new Dictionary<string, FireBattlePassPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                var items = fireBattlePassRewardPackageResult.rewards[i - 1].pay;
                for (int j = 0; j < items.Count; j++)
                {
                    var item = items[j];
                    if (rewards.TryGetValue(item.itemId, out var existingItem))
                    {
                        // existingItem is the entry created below, not the server's item, so
                        // adding counts never changes the stored reply.
                        existingItem.count += item.count;
                    }
                    else
                    {
                        var newItem = new FireBattlePassPopupsInfo()
                        {
                            itemId = item.itemId,
                            count = item.count
                        };
                        rewards.Add(newItem.itemId, newItem);
                    }
                }
            }

            var rewardsList = rewards.Values.ToList();
            SortFireBattlePassPopupsInfo(rewardsList);

            return rewardsList.ToArray();
        }

        public int GetMaxLevel()
        {
            return _maxLevel;
        }

        /// <summary>
        /// Works like GetPopupsBetweenCost but adds both the free and the paid items of each level
        /// into a single total per itemId.
        /// </summary>
        public FireBattlePassPopupsInfo[] GetPopupsBetweenFreeAndCost(int min, int max)
        {
            if (max <= min || min < 0 || max > _maxLevel)
            {
                return Array.Empty<FireBattlePassPopupsInfo>();
            }

            Dictionary<string, FireBattlePassPopupsInfo> rewards = new Dictionary<string, FireBattlePassPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                var items = fireBattlePassRewardPackageResult.rewards[i - 1].free;
                for (int j = 0; j < items.Count; j++)
                {
                    var item = items[j];
                    if (rewards.TryGetValue(item.itemId, out var existingItem))
                    {
                        existingItem.count += item.count;
                    }
                    else
                    {
                        var newItem = new FireBattlePassPopupsInfo()
                        {
                            itemId = item.itemId,
                            count = item.count
                        };
                        rewards.Add(newItem.itemId, newItem);
                    }
                }

                items = fireBattlePassRewardPackageResult.rewards[i - 1].pay;
                for (int j = 0; j < items.Count; j++)
                {
                    var item = items[j];
                    if (rewards.TryGetValue(item.itemId, out var existingItem))
                    {
                        existingItem.count += item.count;
                    }
                    else
                    {
                        var newItem = new FireBattlePassPopupsInfo()
                        {
                            itemId = item.itemId,
                            count = item.count
                        };
                        rewards.Add(newItem.itemId, newItem);
                    }
                }
            }

            var rewardsList = rewards.Values.ToList();
            SortFireBattlePassPopupsInfo(rewardsList);

            return rewardsList.ToArray();
        }

        /// <summary>
        /// 获取免费奖励统计数据
        /// </summary>
        /// <returns></returns>
        public List<FireBattlePassPopupsInfo> GetStatisticsRewardsFree()
        {
            return GetRewardItems(true).Values.ToList();
        }

        /// <summary>
        /// 获取进阶奖励
        /// </summary>
        /// <returns></returns>
        public List<FireBattlePassPopupsInfo> GetStatisticsRewardsAdvanced()
        {
            return GetRewardItems(false).Values.ToList();
        }

        /// <summary>
        /// 获取奖励的集合
        /// </summary>
        /// <param name="isFree">true表示免费，false表示进阶</param>
        /// <returns></returns>
        private Dictionary<string, FireBattlePassPopupsInfo> GetRewardItems(bool isFree)
        {
            // Sums over every level, claimed or not, using only one of the two columns per call.
            // The entries are new objects, so the summed counts never feed back into the stored
            // reply.
            var allRewards = fireBattlePassRewardPackageResult.rewards;
            var rewardItems = new Dictionary<string, FireBattlePassPopupsInfo>();

            foreach (var reward in allRewards)
            {
                var items = isFree ? reward.free : reward.pay;

                foreach (var item in items)
                {
                    // Update the dictionary with the item and its count
                    if (rewardItems.TryGetValue(item.itemId, out var existingItem))
                    {
                        existingItem.count += item.count;
                    }
                    else
                    {
                        rewardItems.Add(item.itemId, new FireBattlePassPopupsInfo
                        {
                            itemId = item.itemId,
                            count = item.count
                        });
                    }
                }
            }

            return rewardItems;
        }


        public void ReceiveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "acBattlePassInfo":
                        FireBattlePassRewardPackage battlePassInfo = (netpackage.registerObj as FireBattlePassRewardPackage);
                        // The previous result is kept so a failed reply can be rolled back. The
                        // callback still runs first and reads the new, failed value to show its
                        // error.
                        FireBattlePassRewardPackageResult previousInfo = fireBattlePassRewardPackageResult;
                        fireBattlePassRewardPackageResult = battlePassInfo?.result;
                        FireBattlePassInfoServerCallback();
                        if (fireBattlePassRewardPackageResult == null || fireBattlePassRewardPackageResult.code != 0)
                        {
                            fireBattlePassRewardPackageResult = previousInfo;
                        }
                        break;
                    case "acBattlePassGetSingleReward":
                        FireBattlePassGetSingleRewardPackage getSingleRewardPackage = (netpackage.registerObj as FireBattlePassGetSingleRewardPackage);
                        FireBattlePassGetSingleRewardPackageResult getSingleRewardResult = getSingleRewardPackage?.result;
                        GetSingleRewardServerCallback(getSingleRewardResult);
                        break;
                    case "acBattlePassGetAllReward":
                        FireBattlePassGetAllRewardPackage getAllRewardPackage = (netpackage.registerObj as FireBattlePassGetAllRewardPackage);
                        FireBattlePassGetAllRewardPackageResult getAllRewardResult = getAllRewardPackage?.result;
                        GetAllRewardServerCallback(getAllRewardResult);
                        break;
                    case "acBattlePassBuyExp":
                        FireBattlePassBuyExpPackage buyExpPackage = (netpackage.registerObj as FireBattlePassBuyExpPackage);
                        FireBattlePassBuyExpResult buyExpResult = buyExpPackage?.result;
                        BuyExpServerCallback(buyExpResult);
                        break;
                }
            }
        }

        private void FireBattlePassInfoServerCallback()
        {
            if (fireBattlePassRewardPackageResult == null || fireBattlePassRewardPackageResult.code != 0)
            {
                if (fireBattlePassRewardPackageResult != null && !string.IsNullOrEmpty(fireBattlePassRewardPackageResult.errMsg))
                {
                    GameCommon.ShowTips(fireBattlePassRewardPackageResult.errMsg);
                }

                return;
            }

            // The level count equals the node count, and the range queries reject any max above
            // it.
            _maxLevel = fireBattlePassRewardPackageResult.rewards.Count;
            
            // Each listed period id maps to its own view. If that view is open, it is told to
            // refresh through UI_DUALDANPEACH_OPENBATTLEPASS. Otherwise one other period's view is
            // closed and this one is opened. A period id not listed here opens nothing.
            switch (fireBattlePassRewardPackageResult.periodId)
            {
                //仙蛋
                case "20240415":
                    //在显示
                    if (DDZUIMgr.Instance.GetWindowActive<UIXiandanBattlePassView312>())//仙蛋
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
                    }
                    //没显示
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<ZhouNianBattlePassView316>();//周年周蛋
                        DDZUIMgr.Instance.OpenWindow<UIXiandanBattlePassView312>();//仙蛋
                    }

                    break;
                //加煞
                case "20240515":
                    if (DDZUIMgr.Instance.GetWindowActive<UIJiaShaBattlePassView315>())//加沙
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIXiandanBattlePassView312>();//仙蛋
                        DDZUIMgr.Instance.OpenWindow<UIJiaShaBattlePassView315>();//加沙
                    }

                    break;
                //周年周蛋
                case "20240615":
                    if (DDZUIMgr.Instance.GetWindowActive<ZhouNianBattlePassView316>())//周年周蛋 
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiaShaBattlePassView315>();//加沙
                        DDZUIMgr.Instance.OpenWindow<ZhouNianBattlePassView316>();//周年周蛋
                    }

                    break;
                //金牌
                case "20240715":
                    if (DDZUIMgr.Instance.GetWindowActive<JinPaiBattlePassView319>())//金牌 
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<ZhouNianBattlePassView316>();//周年周蛋
                        DDZUIMgr.Instance.OpenWindow<JinPaiBattlePassView319>();//金牌
                    }

                    break;
            }
        }

        private void GetSingleRewardServerCallback(FireBattlePassGetSingleRewardPackageResult result)
        {
            if (result.code != 0)
            {
                if (!string.IsNullOrEmpty(result.errMsg))
                {
                    GameCommon.ShowTips(result.errMsg);
                }

                return;
            }

            // colIndex 0 marks the free claim and 1 the paid claim at the 0-based index. Any other
            // value marks nothing, but rewards are still shown and the info refreshed.
            if (result.colIndex == 0)
            {
                fireBattlePassRewardPackageResult.rewards[result.index].recvStat[0] = 1;
            }
            else if (result.colIndex == 1)
            {
                fireBattlePassRewardPackageResult.rewards[result.index].recvStat[1] = 1;
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_GETSINGLEREWARD, result);
            ShowRewardFireBattlePass(result.rewards);
            // The local marks give the UI the new state at once; the follow-up info reply then
            // replaces them with the server's state when it arrives.
            SendReqFireBattlePassInfo();
        }

        private void GetAllRewardServerCallback(FireBattlePassGetAllRewardPackageResult result)
        {
            if (result.code != 0)
            {
                if (!string.IsNullOrEmpty(result.errMsg))
                {
                    GameCommon.ShowTips(result.errMsg);
                }

                return;
            }

            // Every reached level gets its free mark, and its paid mark too when the pass is
            // unlocked, which is what HasNotGetReward checks. GetCurrentLevel is evaluated again
            // on each loop test, but exp does not change here, so the bound stays the same.
            for (int i = 0; i < GetCurrentLevel(); i++)
            {
                fireBattlePassRewardPackageResult.rewards[i].recvStat[0] = 1;
            }

            if (GetUnlockState())
            {
                for (int i = 0; i < GetCurrentLevel(); i++)
                {
                    fireBattlePassRewardPackageResult.rewards[i].recvStat[1] = 1;
                }
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_GETALLREWARD);
            //===============ga统计一键领取行为==============
            var array = new[] { "card1", "battle_pass", "card2", "all_prize" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "activity_collection", array);
            ShowRewardFireBattlePass(result.rewards);
            SendReqFireBattlePassInfo();
        }

        /// <summary>
        /// An empty list shows nothing. Otherwise a coin effect may play first, then the firework
        /// window opens, followed by the popup, which receives the list once it is open.
        /// </summary>
        private void ShowRewardFireBattlePass(List<FireBattlePassPopupsInfo> rewards)
        {
            if (rewards.Count <= 0)
            {
                return;
            }

            JudgeShowCoinEff(rewards);

            DDZUIMgr.Instance.OpenWindow<DualDanRewardFireworkView>();
            DDZUIMgr.Instance.OpenWindow<UIFireBattlePassRewardPopups>(baseView =>
            {
                UIFireBattlePassRewardPopups view = baseView as UIFireBattlePassRewardPopups;
                if (view != null)
                {
                    view.SetData(rewards);
                }
            });
        }

        /// <summary>
        /// Plays one coin effect for the first item whose itemId contains "chip" and whose count is
        /// above 1,000,000. For example, 1,500,000 triggers it but exactly 1,000,000 does not.
        /// </summary>
        public void JudgeShowCoinEff(List<FireBattlePassPopupsInfo> rewards)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].itemId.Contains("chip") && rewards[i].count > 1000000)
                {
                    var coinData = new CoinExchangeData()
                    {
                        totalCoinCount = rewards[i].count
                    };
                    GameCommon.ShowCoinEffect(coinData);
                    break;
                }
            }
        }

        //新接口获取粉蛋活动信息
        public void SendReqFireBattlePassInfo()
        {
            // Its reply, "acBattlePassInfo", stores the new state only on success, and it is the
            // reply that the claim and buy handlers trigger again.
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage("dizhu", "acBattlePassInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        //领取单个粉蛋奖励
        public void SendReqSingleReward(int index, int colIndex)
        {
            // The index and column are written only when params is a
            // FireBattlePassGetSingleRewardActionVo, but the package is sent either way.
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage<FireBattlePassGetSingleRewardActionVo>("dizhu", "acBattlePassGetSingleReward");
            FireBattlePassGetSingleRewardActionVo actionVo = baseNetSendPackage.@params as FireBattlePassGetSingleRewardActionVo;
            if (null != actionVo)
            {
                actionVo.index = index;
                actionVo.colIndex = colIndex;
            }

            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        //领取X位粉蛋所有可领取的奖励
        public void SendReqAllReward()
        {
            // The server decides which rewards are claimable; the reply handler then marks every
            // reached level locally.
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage("dizhu", "acBattlePassGetAllReward");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        //购买经验
        public void SendReqBuyExp(int countExp, int countDaimond)
        {
            // The exp and diamond counts are written only when params is a
            // FireBattlePassBuyExpActionVo, but the package is sent either way.
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage<FireBattlePassBuyExpActionVo>("dizhu", "acBattlePassBuyExp");
            FireBattlePassBuyExpActionVo actionVo = baseNetSendPackage.@params as FireBattlePassBuyExpActionVo;
            if (null != actionVo)
            {
                actionVo.expCount = countExp;
                actionVo.diamondCount = countDaimond;
            }

            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        /// <summary>
        /// The level is 1-based, so level 1 returns rewards[0]. It returns null when no data is
        /// stored or when level exceeds the node count.
        /// </summary>
        public FireBattlePassLevelRewardInfo GetFreeLevelReward(int level)
        {
            if (fireBattlePassRewardPackageResult != null && fireBattlePassRewardPackageResult.rewards != null && level <= fireBattlePassRewardPackageResult.rewards.Count)
            {
                return fireBattlePassRewardPackageResult.rewards[level - 1];
            }

            return null;
        }

        /// <summary>
        /// On success the total exp is written both to the stored info and to DualDanTaskMgr's
        /// fireworkCount. The views are then refreshed and fresh info and task data are requested.
        /// Any nonzero code shows a fixed failure tip instead of errMsg.
        /// </summary>
        private void BuyExpServerCallback(FireBattlePassBuyExpResult result)
        {
            if (result.code == 0)
            {
                fireBattlePassBuyExpPackageResult = result;
                Singleton<DualDanTaskMgr>.Instance.fireworkCount = result.totalExp;
                fireBattlePassRewardPackageResult.exp = result.totalExp;
                UserData.Instance.diamond = result.diamond;
                UserData.Instance.chip = result.chip;
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_BUYEXP, result);
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
                SendReqFireBattlePassInfo();
                Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
                
                // Closes the buy window that matches the period; any period not listed here closes
                // UIPeachBuyProducts.
                switch (fireBattlePassRewardPackageResult.periodId)
                {
                    //周年周蛋
                    case "20240615":
                        DDZUIMgr.Instance.CloseWindow<UIZhouNianBattlePassBuyProducts>();
                        break;
                    //金牌赛
                    case "20240715":
                        DDZUIMgr.Instance.CloseWindow<UIJinPaiBattlePassBuyProducts>();
                        break;
                    default:
                        DDZUIMgr.Instance.CloseWindow<UIPeachBuyProducts>();
                        break;
                }
            }
            else
            {
                GameCommon.ShowTips("购买失败，请稍后再试~");
            }
        }

        /// <summary>
        /// _maxLevel keeps its old value. Readers other than GetFreeLevelReward need a new info
        /// reply after this call.
        /// </summary>
        public void ClearData()
        {
            currentLevel = 0;
            fireBattlePassRewardPackageResult = null;
            fireBattlePassBuyExpPackageResult = null;
        }

        /// <summary>
        /// 隔绝网络请求刷新弹窗
        /// </summary>
        /// <returns></returns>
        public bool IsPopMode()
        {
            // True only when neither the activity collection view nor the amusement park view is
            // active.
            return !DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>()
                   && !DDZUIMgr.Instance.GetWindowActive<UIAmusementParkView>();
        }
    }
}
