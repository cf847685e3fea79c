/*
 * Keeps the client copy of the battle pass state sent by the server, picks which of three tabs to
 * show, answers the view's queries about tiers and rewards, and sends the info, claim and icon
 * requests. Server replies arrive through ReceiveMsg on the "dizhu" channel. A successful info
 * reply sets currentTab, maxLevel and currentLevel, and the queries read them against
 * battlePassList[(int)currentTab]. Claim replies mark the claimed tiers locally, show the reward
 * popup and request the info again, so the view reloads from a fresh reply. The queries assume an
 * info reply is already stored and a real tab has been chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class AnPaiBattlePassMgr : MonoSingleton<AnPaiBattlePassMgr>
    {
        /// <summary>
        /// Last info reply, null until one arrives or after ClearData. A failed reply is stored
        /// too, but the info callback then returns before any derived field is updated.
        /// </summary>
        public AnPaiBattlePassPackageResult anPaiBattlePassPackageResult;
        /// <summary>
        /// Result of the icon request; it is stored even when it failed, and only isOk == 1 raises
        /// the icon event.
        /// </summary>
        public AnPaiBattlePassJieSuanPackageResult jiesuanIcon;

        /// <summary>
        /// chushi means no tab has been chosen yet. While it holds, the next successful info reply
        /// replaces it with the tab mapped from showBattlePassId. (int)currentTab is the index into
        /// battlePassList.
        /// </summary>
        public TabID currentTab = TabID.chushi;

        /// <summary>
        /// Maps the server's battle pass ids to tabs, and is read in reverse when claims are sent.
        /// chushi has no entry. A showBattlePassId other than these three keys makes the indexer
        /// throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, TabID> battlePassIdMap = new Dictionary<string, TabID>()
        {
            {
                "low", TabID.wushuang
            },
            {
                "middle", TabID.rongyao
            },
            {
                "high", TabID.chuanqi
            }
        };
        
        /// <summary>
        /// The numbers of the first three values are positions in battlePassList, so renumbering
        /// them changes which list entry each tab reads.
        /// </summary>
        public enum TabID
        {
            wushuang = 0,
            rongyao = 1,
            chuanqi = 2,
            chushi = 3,
        }

        public string atlasPrefix = "UI/Atlas/AnPaiBattlePass318/";

        /// <summary>
        /// Number of reward tiers on the current tab, taken from rewards.Count. Loops over tiers
        /// stop at this count.
        /// </summary>
        private int maxLevel = 0; //最大档位     
        private int maxGameCount = -1; //有奖励时候初始值大于等于0
        private int currentLevel = 0; //当前等级


        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
        }


        /// <summary>
        /// Handles every action on the shared channel and ignores the ones not listed, since the
        /// other managers here also listen on "dizhu".
        /// </summary>
        public void ReceiveMsg(TMsgBody netpackage)
        {
            // Replies with no parsed body are dropped before any action name is looked at.
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "gameManualInfo":
                        // The as cast with ?. leaves the stored result null when the body has
                        // another type, and the callback then treats null as a failed reply.
                        anPaiBattlePassPackageResult = (netpackage.registerObj as AnPaiBattlePassPackage)?.result;
                        AnPaiBattlePassInfoServerCallback();
                        break;
                    case "gameManualGetSingleReward":
                        AnPaiBattlePassGetSingleRewardPackageResult AnPaiResult = (netpackage.registerObj as AnPaiBattlePassGetSingleRewardPackage)?.result;
                        GetSingleRewardServerCallback(AnPaiResult);
                        break;
                    case "gameManualGetAllReward":
                        AnPaiBattlePassGetAllRewardPackageResult result = (netpackage.registerObj as AnPaiBattlePassGetAllRewardPackage)?.result;
                        GetAllRewardServerCallback(result);
                        break;
                    case "gameManualIcon":
                        jiesuanIcon = (netpackage.registerObj as AnPaiBattlePassJieSuanPackage)?.result;

                        if (jiesuanIcon?.isOk == 1)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_ANPAI_BATTLEPASS_JIESUANCIN);
                        }

                        break;
                }
            }
        }

        private void AnPaiBattlePassInfoServerCallback()
        {
            // A null or failed reply closes the view if it is open. currentTab, maxLevel and
            // currentLevel keep their earlier values.
            if (anPaiBattlePassPackageResult == null || anPaiBattlePassPackageResult.isOk != 1)
            {
                //获取失败或者关闭当前游戏，界面关闭
                if (DDZUIMgr.Instance.GetWindowActive<AnPaiBattlePassView>())
                {
                    DDZUIMgr.Instance.CloseWindow<AnPaiBattlePassView>();
                }

                return;
            }


            // The server's suggested tab is used only while currentTab is chushi. Once it holds a
            // real tab, later replies keep that tab until ClearData resets it.
            if (currentTab == TabID.chushi) //初师档位
            {
                currentTab = battlePassIdMap[anPaiBattlePassPackageResult.showBattlePassId];
            }

            // These values must be computed after currentTab is settled, because they read that
            // tab's rewards.
            maxGameCount = GetMaxGameCount();
            //最大奖励档位
            maxLevel = anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards.Count;
            currentLevel = anPaiBattlePassPackageResult.level;

            // The view is opened or refreshed only for the four period ids listed. For any other
            // id the fields above are still updated, but no window opens and no refresh event is
            // sent.
            switch (anPaiBattlePassPackageResult.periodId)
            {
                case "240701":
                case "240708":
                case "240715":
                case "240722":
                    // An open view is not reopened; it reloads through the refresh event instead.
                    if (!DDZUIMgr.Instance.GetWindowActive<AnPaiBattlePassView>())
                    {
                        DDZUIMgr.Instance.OpenWindow<AnPaiBattlePassView>();                  
                    }
                    else
                    {
                        //刷新
                        EventCenter.Instance.SendEvent(UIEventType.UI_ANPAI_REFRESHBATTLEPASS);
                    }
             
                    break;
            }
        }


        //通行证页面获取当前等级
        public int GetCurrentLevel()
        {
            return currentLevel;
        }

        //获取最大等级
        public int GetMaxLevel()
        {
            return maxLevel;
        }

        public int GetMaxGameCount()
        {
            // Takes the largest rewards[].level on the current tab, starting again from -1 for each
            // reply. For levels 5, 10, 20, the result is 20.
            maxGameCount = -1;
            // An empty rewards list leaves the result at -1.
            foreach (var AnPaiBattlePass in anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards)
            {
                maxGameCount = Math.Max(maxGameCount, AnPaiBattlePass.level);
            }

            return maxGameCount;
        }

        /// <summary>
        /// 根据索引号获取到对应的等级
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetRewardRequiredLevel(int index)
        {
            // index is a position in the tab's rewards list, not a level. An index at or past the
            // list length throws ArgumentOutOfRangeException.
            return anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[index].level;
        }

        //参数为当前动画播放到的等级数值根据传入的等级数值，返回应当播放的辅助动画的索引。
        public int GetRewardIndexByLevel(int level)
        {
            var rewardLevelList = anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards;
            int index = 0;
            // Returns the index just before the first tier whose required level exceeds level. For
            // tiers 5, 10, 20: level 12 passes i=0 and i=1 and stops at 20, giving 1. Level 3
            // stops at once and gives 0, the same as level 5.
            for (int i = 0; i < maxLevel; i++)
            {
                // currentLevel当前等级  level为第几档应该达到的等级  index播放到的辅助动画索引
                if (level < rewardLevelList[i].level)
                {
                    break;
                }

                index = i;
            }

            return index;
        }

        /// <summary>
        /// 获取等级奖励
        /// </summary>
        public AnPaiBattlePassLevelRewardInfo GetLevelReward(int level)
        {
            var temp = anPaiBattlePassPackageResult.battlePassList[(int)currentTab];
            // The parameter is used as an index into rewards, whatever its name. An index at or
            // past the count returns null instead of throwing.
            if (temp != null && temp.rewards != null && level < anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards.Count)
            {
                return anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[level];
            }

            return null;
        }

        /// <summary>
        /// 获取解锁状态
        /// </summary>
        /// <returns></returns>
        public bool GetUnlockState()
        {
            // The paid flag of the current tab decides whether pay-column rewards count as
            // claimable, both in HasNotGetReward and when all rewards are marked claimed.
            return anPaiBattlePassPackageResult.battlePassList[(int)currentTab].paid;
        }

        /// <summary>
        /// 是否视运领取的奖励
        /// </summary>
        /// <param name="level">当前玩家已达到的最大奖励档位，若没有可领取的奖励 档位会赋值为最新一档，仅作展示用</param>
        /// <returns></returns>
        public bool HasNotGetReward(out int level)
        {
            int showLevel = 0;
            // Walks the tiers in order while currentLevel reaches each tier's required level.
            // recvStat[0] is the free column and recvStat[1] the pay column, and 0 means not yet
            // claimed.
            for (int index = 0; index < maxLevel; index++)
            {
                if (currentLevel < anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[index].level)
                {
                    break;
                }

                AnPaiBattlePassLevelRewardInfo reward = anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[index];
                // The first unclaimed reward returns true at once, with level set one below its
                // index. An unclaimed tier at index 2 gives level 1, and one at index 0 gives -1.
                if (reward.free.Count > 0 && reward.recvStat[0] == 0)
                {
                    level = index - 1;
                    return true;
                }

                // Pay rewards count only when the tab is unlocked.
                if (reward.pay.Count > 0 && reward.recvStat[1] == 0 && GetUnlockState())
                {
                    level = index - 1;
                    return true;
                }

                showLevel = index;
            }

            // With nothing to claim, level is the index of the last tier reached. With tiers 5,
            // 10, 20 and currentLevel 12 it is 1. It stays 0 when even the first tier is not
            // reached.
            level = showLevel;
            return false;
        }

        /// <summary>
        /// 获取支持配置数据
        /// </summary>
        public void SendReqAnPaiBattlePassInfo()
        {
            // The reply comes back through ReceiveMsg to AnPaiBattlePassInfoServerCallback. It is
            // also sent again after each successful claim.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "gameManualInfo");
            QMsgService.Instance.SendMsg(package);
        }
        public void SendReqAnPaiBattlePassJieSuanInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "gameManualIcon");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// index is the tier position and colIndex the column, 0 for free and 1 for pay, matching
        /// how the reply is written into recvStat.
        /// </summary>
        public void SendReqSingleReward(int index, int colIndex)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnPaiBattlePassGetSingleRewardActionVo>("dizhu", "gameManualGetSingleReward");
            if (package.@params is AnPaiBattlePassGetSingleRewardActionVo vo)
            {
                vo.index = index;
                vo.colIndex = colIndex;
                // Finds the server id for currentTab by reverse lookup. With currentTab at chushi
                // no key matches, and battlePassId keeps whatever value the package was created
                // with.
                foreach (var kv in battlePassIdMap)
                {
                    if (kv.Value == this.currentTab)
                    {
                        vo.battlePassId = kv.Key;
                    }
                }
            }

            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqAllReward()
        {
            // Asks for every reachable reward on the current tab, which is named by the same
            // reverse lookup as in SendReqSingleReward.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnPaiBattlePassGetAllRewardActionVo>("dizhu", "gameManualGetAllReward");
            if (package.@params is AnPaiBattlePassGetAllRewardActionVo vo)
            {
                foreach (var kv in battlePassIdMap)
                {
                    if (kv.Value == this.currentTab)
                    {
                        vo.battlePassId = kv.Key;
                    }
                }
            }

            QMsgService.Instance.SendMsg(package);
        }

        private void GetSingleRewardServerCallback(AnPaiBattlePassGetSingleRewardPackageResult result)
        {
            if (result == null || result.isOk != 1)
            {
                return;
            }

            // Marks the column claimed locally before the refresh request goes out. A colIndex
            // other than 0 or 1 marks nothing, but the event, popup and refresh still follow.
            if (result.colIndex == 0)
            {
                anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[result.index].recvStat[0] = 1;
            }
            else if (result.colIndex == 1)
            {
                anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[result.index].recvStat[1] = 1;
            }

            // Listeners get the whole reply. The info request is sent last, so the view then
            // reloads from server data.
            EventCenter.Instance.SendEvent(UIEventType.UI_ANPAI_BATTLEPASS_GETSINGLEREWARD, result);
            ShowRewardAnPaiBattlePass(result.rewards);
            //成功后，直接请求获取数据，刷新界面
            SendReqAnPaiBattlePassInfo();
        }

        private void GetAllRewardServerCallback(AnPaiBattlePassGetAllRewardPackageResult result)
        {
            if (result == null || result.isOk != 1)
            {
                return;
            }

            // Every tier reached by currentLevel is marked claimed in the free column, and in the
            // pay column only when the tab is unlocked. This mirrors what HasNotGetReward counts
            // as claimable.
            bool unlock = GetUnlockState();
            // 将当前已达成的全部标记已领
            for (int i = 0; i < maxLevel; i++)
            {
                if (anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[i].level <= currentLevel)
                {
                    anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[i].recvStat[0] = 1;

                    if (unlock)
                    {
                        anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[i].recvStat[1] = 1;
                    }
                }
            }

            ShowRewardAnPaiBattlePass(result.rewards);
            SendReqAnPaiBattlePassInfo();
        }

        /// <summary>
        /// 展示奖励
        /// </summary>
        /// <param name="rewards"></param>
        private void ShowRewardAnPaiBattlePass(List<RewardItem> rewards)
        {
            // An empty list shows nothing; a null list throws here.
            if (rewards.Count <= 0)
            {
                return;
            }

            // The coin effect is started before the firework and popup windows open.
            JudgeShowCoinEff(rewards);

            //礼包爆炸特效
            DDZUIMgr.Instance.OpenWindow<DualDanRewardFireworkView>();

            //打开奖励弹窗
            DDZUIMgr.Instance.OpenWindow<UIAnPaiRewardPopups>((baseView)=>
            {
                // SetData runs in the open callback, once the popup's view exists.
                UIAnPaiRewardPopups view = baseView as UIAnPaiRewardPopups;
                if (view != null)
                {
                    view.SetData(rewards);
                }
            });
        }

        public void JudgeShowCoinEff(List<RewardItem> rewards)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                // The first item whose id contains "chip" and whose count is above 1,000,000 plays
                // the effect, and the method then returns, so at most one effect plays. A chip
                // count of exactly 1,000,000 plays none.
                if (rewards[i].itemId.Contains("chip"))
                {
                    if (rewards[i].count > 1000000L)
                    {
                        GameCommon.ShowCoinEffect(new CoinExchangeData()
                        {
                            totalCoinCount = rewards[i].count
                        });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 获取两个等级之间的奖励数据 包括值相等
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public RewardItem[] GetPopupsBetweenCost(int min, int max)
        {
            // min is a tier index, while max is a level that is turned into the last tier index
            // reached, and both ends are included. For tiers 5, 10, 20, min 0 with max 12 sums the
            // pay items of tiers 0 and 1.
            int maxNum = GetRewardIndexByLevel(max);
            // A negative min, or a min past the converted index, returns an empty array.
            if (maxNum < min || min < 0 || maxNum > this.maxLevel)
            {
                return Array.Empty<RewardItem>();
            }

            Dictionary<string, RewardItem> rewards = new Dictionary<string, RewardItem>();
            for (int i = min; i <= maxNum; i++)
            {
                List<RewardItem> pay = anPaiBattlePassPackageResult.battlePassList[(int)currentTab].rewards[i].pay;
                for (int j = 0; j < pay.Count; j++)
                {
                    RewardItem reward = pay[j];
                    // Equal itemIds are merged by adding counts into a new RewardItem, so the
                    // stored tier rewards keep their own counts.
                    if (rewards.TryGetValue(reward.itemId, out RewardItem existingReward))
                    {
                        existingReward.count += reward.count;
                    }
                    else
                    {
                        RewardItem newReward = new RewardItem
                        {
                            itemId = reward.itemId,
                            count = reward.count
                        };
                        rewards.Add(newReward.itemId, newReward);
                    }
                }
            }

            List<RewardItem> list = rewards.Values.ToList();
            SortFireBattlePassPopupsInfo(list);
            return list.ToArray();
        }

        public void SortFireBattlePassPopupsInfo(List<RewardItem> list)
        {
            string[] orderArr = new string[]
            {
                "item:1311",
                "user:chip",
                "item:6666",
            };
            // Only the three listed ids are ordered among themselves, in orderArr's order. Any
            // pair that includes another id compares as equal, and because List.Sort is not
            // stable, those items get no fixed position.
            Comparison<RewardItem> comparison = (v1, v2) =>
            {
                int index1 = Array.IndexOf(orderArr, v1.itemId);
                int index2 = Array.IndexOf(orderArr, v2.itemId);
                if (index1 >= 0 && index2 >= 0)
                {
                    return index1.CompareTo(index2);
                }

                return 0;
            };
            list.Sort(comparison);
        }

        /// <summary>
        /// Totals of the free column over all tiers of the current tab, claimed or not and reached
        /// or not.
        /// </summary>
        public List<RewardItem> GetStatisticsRewardsFree()
        {
            var rewards = GetRewardItems((int)currentTab, true);
            return rewards.Values.ToList();
        }

        private Dictionary<string, RewardItem> GetRewardItems(int index, bool isFree)
        {
            // index is a position in battlePassList. Every tier of that pass is summed into new
            // RewardItem objects keyed by itemId, with no check against currentLevel or claim
            // state.
            var rewards = anPaiBattlePassPackageResult.battlePassList[index].rewards;
            Dictionary<string, RewardItem> totalRewards = new Dictionary<string, RewardItem>();
            foreach (var levelReward in rewards)
            {
                foreach (var reward in isFree ? levelReward.free : levelReward.pay)
                {
                    if (totalRewards.TryGetValue(reward.itemId, out RewardItem existingReward))
                    {
                        existingReward.count += reward.count;
                    }
                    else
                    {
                        totalRewards.Add(reward.itemId, new RewardItem
                        {
                            itemId = reward.itemId,
                            count = reward.count
                        });
                    }
                }
            }

            return totalRewards;
        }

        /// <summary>
        /// Totals of the pay column over all tiers of the current tab, whether or not the tab is
        /// unlocked.
        /// </summary>
        public List<RewardItem> GetStatisticsRewardsAdvanced()
        {
            var rewards = GetRewardItems((int)currentTab, false);
            return rewards.Values.ToList();
        }

        public void ClearData()
        {
            // With chushi back in place, the next info reply picks the tab from showBattlePassId
            // again. maxLevel and maxGameCount keep their values until that reply.
            currentTab = TabID.chushi;
            currentLevel = 0;
            anPaiBattlePassPackageResult = null;
            jiesuanIcon = null;
        }
    }
}
