/*
 * Keeps the client state for the monster-attack feature and routes its server traffic. Requests go
 * out through the Send methods as "dizhu" packages named by action. Replies come back through
 * ReciveMsg, which switches on the same action names, stores each result in the matching public
 * field and then opens a window or raises a UI event. The base-info reply must arrive first: every
 * other reply is dropped unless stored base info exists with resourceId "sport". Attack and
 * task-reward replies patch that stored base info in place rather than replacing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ.UI
{
    public class JiangJiangXQCMgr : Singleton<JiangJiangXQCMgr>
    {
        /// <summary>
        /// Set only by a successful acStlInfo reply. Later attack and reward replies update its
        /// itemCount, task, boss and rewardsPool entries in place.
        /// </summary>
        public MonsterBaseInfo JianJiangBaseInfo;
        public MonsterTaskInfo JianJiangTaskInfo;
        public MonsterAttackResult JianJiangAttackResult;
        public MonsterItemInfo JianJiangItemInfo;
        public MonsterRankInfo JianJiangRankInfo;
        /// <summary>
        /// 是否重新创建Monster
        /// </summary>
        public bool isReborn;
        /// <summary>
        /// 是否有进行中的攻击操作
        /// </summary>
        public bool isAttacking;
        /// <summary>
        /// 开关 0-无提示 1-次数不足引导开关
        /// </summary>
        public int zhandanNotEnough;
        protected override void Init()
        {
            base.Init();
        }

        protected override void RegisterMsg()
        {
            // UIMonsterMgr is started before subscribing, so every "dizhu" message from then on
            // reaches ReciveMsg.
            Singleton<UIMonsterMgr>.Instance.Startup();
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            // Packages without a payload are ignored. Each case below expects registerObj to be
            // the package type that matches its action.
            if (null == netpackage.registerObj) return;
            if ("dizhu" == netpackage.Name)
            {
                switch (netpackage.ActionName)
                {
                    case "acStlInfo":
                        {
                            isAttacking = false;
                            MonsterBaseInfo info = (netpackage.registerObj as MonsterBaseInfoPackage).result;
                            // A non-empty msg is shown as a tip and nothing is stored; the same
                            // pattern repeats in every case.
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            // Only the "sport" resource is handled here. Other replies leave the
                            // stored info unchanged, which also keeps the later cases gated.
                            if (!"sport".Equals(info.resourceId)) return;
                            if (null == info.boss)
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            JianJiangBaseInfo = info;
                            // If the main window is already open it is refreshed through the
                            // event; otherwise opening it shows the newly stored info.
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<JianJiangXQCMain>())
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_MonsterBaseInfo);
                            }
                            else
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<JianJiangXQCMain>();
                            }
                            break;
                        }
                    case "acStlTaskInfo":
                        {
                            // Task info is accepted only after a "sport" base-info reply has been
                            // stored. Every case below uses the same gate.
                            if (null == JianJiangBaseInfo || !"sport".Equals(JianJiangBaseInfo.resourceId)) return;
                            MonsterTaskInfo info = (netpackage.registerObj as MonsterTaskInfoPackage).result;
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            if (null == info.task)
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            JianJiangTaskInfo = info;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<JianJiangXQCTask>();
                            break;
                        }
                    case "acStlTaskRewardAll":
                        {
                            if (null == JianJiangBaseInfo || !"sport".Equals(JianJiangBaseInfo.resourceId)) return;
                            MonsterGetCurrTaskRewardInfo info = (netpackage.registerObj as MonsterGetCurrTaskRewardPackage).result;
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            // A missing or empty reward list ends handling, so the stored item
                            // count and task stay unchanged.
                            if (null == info.rewards || info.rewards.Count <= 0)
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            // Each server reward is copied field by field into a RewardItem for
                            // the popup.
                            List<RewardItem> rewardItems = new List<RewardItem>();
                            foreach (MonsterRewardInfo reward in info.rewards)
                            {
                                string itemId = reward.itemId;
                                string itemIconUrl = reward.pic;
                                string itemName = reward.desc;
                                long count = reward.count;
                                rewardItems.Add(new RewardItem(itemId, itemIconUrl, itemName, count));
                            }
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems);
                            // Only itemCount and task are written back into the base info, and
                            // listeners of UI_MonsterGetCurrTaskInfo read them from there.
                            JianJiangBaseInfo.itemCount = info.itemCount;
                            JianJiangBaseInfo.task = info.task;
                            EventCenter.Instance.SendEvent(UIEventType.UI_MonsterGetCurrTaskInfo);
                            break;
                        }
                    case "acStlAttack":
                        {
                            if (null == JianJiangBaseInfo || !"sport".Equals(JianJiangBaseInfo.resourceId)) return;
                            MonsterAttackResult info = (netpackage.registerObj as MonsterAttackPackage).result;
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                isAttacking = false;
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            if (null == info.attackInfo)
                            {
                                isAttacking = false;
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            // Left true after a successful result. This class clears it only on
                            // the next base-info reply or a failed attack.
                            isAttacking = true;
                            JianJiangAttackResult = info;

                            JianJiangBaseInfo.itemCount = JianJiangAttackResult.itemCount;
                            JianJiangBaseInfo.boss = JianJiangAttackResult.boss;
                            JianJiangBaseInfo.task = JianJiangAttackResult.task;
                            if (null != JianJiangAttackResult.boxRewards)
                            {
                                // Every pool box whose boxIndex matches an opened box gets state
                                // 2. With 2 opened boxes and a pool of 8, this makes 16
                                // comparisons, and every matching entry is marked, duplicates
                                // included.
                                for (int i = 0; i < JianJiangAttackResult.boxRewards.Count; i++)
                                {
                                    for (int j = 0; j < JianJiangBaseInfo.rewardsPool.Count; j++)
                                    {
                                        if (JianJiangAttackResult.boxRewards[i].boxIndex == JianJiangBaseInfo.rewardsPool[j].boxIndex)
                                        {
                                            JianJiangBaseInfo.rewardsPool[j].state = 2;
                                        }
                                    }
                                }
                            }
                            EventCenter.Instance.SendEvent(UIEventType.UI_MonsterAttackResult);
                            break;
                        }
                    case "acStlItemSource":
                        {
                            if (null == JianJiangBaseInfo || !"sport".Equals(JianJiangBaseInfo.resourceId)) return;
                            MonsterItemInfo info = (netpackage.registerObj as MonsterItemPackage).result;
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            if (null == info.product)
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            JianJiangItemInfo = info;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<JianJiangXQCShop>();
                            break;
                        }
                    case "acStlRank":
                        {
                            // Unlike the other cases, the rank reply has no payload field checked
                            // before it is stored and the window is opened.
                            if (null == JianJiangBaseInfo || !"sport".Equals(JianJiangBaseInfo.resourceId)) return;
                            MonsterRankInfo info = (netpackage.registerObj as MonsterRankPackage).result;
                            if (!string.IsNullOrEmpty(info.msg))
                            {
                                GameCommon.ShowTips(info.msg);
                                return;
                            }
                            JianJiangRankInfo = info;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<JianJiangXQCRank>();
                            break;
                        }
                }

            }
        }

        public void SendReqMonsterBaseInfo()
        {
            // Each of these requests carries only the module and the action name. The reply
            // arrives later in ReciveMsg under the same action.
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlInfo"));
        }

        public void SendReqMonsterTaskInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlTaskInfo"));
        }

        public void SendReqMonsterGetTaskReward()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlTaskRewardAll"));
        }

        public void SendReqMonsterItemInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlItemSource"));
        }

        public void SendReqMonsterRankInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlRank"));
        }

        public void SendReqMonsterAttack(int attackCount)
        {
            // The flag is set before sending so it is already on while the reply is pending.
            // attackCount is written into the typed params object the package was built with.
            this.isAttacking = true;
            BaseNetSendPackage send = QMessageTools.GetBaseSendPackage<MonsterAttackActionVo>("dizhu", "acStlAttack");
            (send.@params as MonsterAttackActionVo).attackCount = attackCount;
            QMsgService.Instance.SendMsg(send);
        }
    }
}
