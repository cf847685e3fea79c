/*
 * Keeps the latest boss-event state from the server and passes it on to the UI. Each Send method
 * builds a "dizhu" package with an action name, and ReciveMsg handles the reply by switching on
 * that same action name. Each reply's result is checked, stored in a public field or merged into
 * MonsterBaseInfo, and then announced through an EventCenter event so that open views refresh.
 * Every reply other than "acStlInfo" reads MonsterBaseInfo.resourceId, so those replies depend on
 * a base-info reply having been stored first. isAttacking is raised when an attack is sent and is
 * settled by the replies.
 */
using System;
using System.Collections.Generic;
using QFramework;
using DDZ.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Singleton that owns both ends of the "dizhu" channel: the outgoing requests and the handling
    /// of incoming replies.
    /// </summary>
    public class UIMonsterMgr : Singleton<UIMonsterMgr>
    {
        /// <summary>
        /// Replaced whole by each accepted "acStlInfo" reply, and patched field by field by the
        /// task-reward and attack replies.
        /// </summary>
        public MonsterBaseInfo MonsterBaseInfo;
        /// <summary>
        /// Set only by an accepted "acStlTaskInfo" reply, one whose task is not null.
        /// </summary>
        public MonsterTaskInfo MonsterTaskInfo;
        /// <summary>
        /// Holds the last successful attack result, kept alongside the copies merged into
        /// MonsterBaseInfo.
        /// </summary>
        public MonsterAttackResult MonsterAttackResult;
        public MonsterItemInfo MonsterItemInfo;
        public MonsterRankInfo MonsterRankInfo;

        public bool isReborn = false;
        /// <summary>
        /// True from SendReqMonsterAttack until a failed attack reply or the next "acStlInfo"
        /// reply; a successful attack reply leaves it true.
        /// </summary>
        public bool isAttacking = false;

        protected override void Init()
        {
            base.Init();
        }

        protected override void RegisterMsg()
        {
            // Subscribes ReciveMsg to the "dizhu" channel, and UnRegisterMsg must pass the same
            // name and delegate to detach it.
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }


        public void ReciveMsg(TMsgBody netpackage)
        {
            // A package with no decoded payload is dropped before any state or flag changes.
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {

                switch (netpackage.ActionName)
                {
                    case "acStlInfo":   //基础信息
                        {
                            // The flag is cleared before validation, so even a rejected base-info
                            // reply ends the attacking state.
                            isAttacking = false;
                            MonsterBaseInfo monsterBaseInfo = (netpackage.registerObj as MonsterBaseInfoPackage).result;


                            Type sendType;
                            // A non-empty msg carries the server's error text; it is shown as a
                            // tip and the stored base info is left as it was.
                            if (!string.IsNullOrEmpty(monsterBaseInfo.msg))
                            {
                                GameCommon.ShowTips(monsterBaseInfo.msg);
                                return;
                            }
                            else if (monsterBaseInfo.boss == null)
                            {
                                // A reply without boss data is also rejected, keeping the previous
                                // MonsterBaseInfo.
                                GameCommon.ShowTips(monsterBaseInfo.msg);
                                return;
                            }
                            else
                            {


                                // The view type is resolved from resourceId; for example,
                                // resourceId 3 gives "DDZ.UI.UIMonsterView_3". Type.GetType
                                // returns null when no such type exists, and then no window is
                                // opened.
                                MonsterBaseInfo = monsterBaseInfo;
                                //根据服务器返回的resourceId去对应对应面板打开,如果没有resourceId对应的窗口就不打开
                                sendType = Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId);
                            }

                            if (sendType != null)
                            {
                                // An open view only gets the refresh event, while a closed one is
                                // opened and receives the event in the open callback, once the
                                // window exists.
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive(sendType))
                                {
                                    EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_BASE_REFRESH);
                                }
                                else
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow(sendType, (v) => { EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_BASE_REFRESH); });
                                }
                            }


                        }
                        break;
                    case "acStlTaskInfo":       //任务信息
                        {
                            // Replies are ignored when the current resourceId has no matching view
                            // type, and this same guard opens each of the following cases.
                            if (Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId) == null) return;

                            MonsterTaskInfo monsterTaskInfo = (netpackage.registerObj as MonsterTaskInfoPackage).result;
                            if (!string.IsNullOrEmpty(monsterTaskInfo.msg))
                            {
                                GameCommon.ShowTips(monsterTaskInfo.msg);
                                return;
                            }
                            else if (monsterTaskInfo.task == null)
                            {
                                // A reply with a null task is rejected like an error reply, and
                                // MonsterTaskInfo keeps its earlier value.
                                GameCommon.ShowTips(monsterTaskInfo.msg);
                                return;
                            }
                            else
                            {
                                MonsterTaskInfo = monsterTaskInfo;
                            }
                            EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_TASK_REFRESH);
                        }
                        break;
                    case "acStlTaskRewardAll":      //任务完成，获取奖励
                        {
                            if (Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId) == null) return;

                            MonsterGetCurrTaskRewardInfo monsterOpenTaskBoxResult = (netpackage.registerObj as MonsterGetCurrTaskRewardPackage).result;

                            // A reward reply counts as successful only with an empty msg and at
                            // least one reward; otherwise it shows a tip and changes nothing.
                            if (!string.IsNullOrEmpty(monsterOpenTaskBoxResult.msg))
                            {
                                GameCommon.ShowTips(monsterOpenTaskBoxResult.msg);
                                return;
                            }
                            else if (monsterOpenTaskBoxResult.rewards == null || monsterOpenTaskBoxResult.rewards.Count <= 0)
                            {
                                GameCommon.ShowTips(monsterOpenTaskBoxResult.msg);
                                return;
                            }
                            else
                            {
                                // Each server reward is copied into a RewardItem, one for one and
                                // in the same order, for the reward popup.
                                List<RewardItem> itemInfos = new List<RewardItem>();
                                foreach (var item in monsterOpenTaskBoxResult.rewards)
                                {
                                    RewardItem itemInfo = new RewardItem(item.itemId, item.pic, item.desc, item.count);
                                    itemInfos.Add(itemInfo);
                                }

                                //展示打开宝箱获得物品的奖励弹窗
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(itemInfos);

                                // Only itemCount and task are merged into the base info, so the
                                // boss data and the reward pool stay untouched.
                                MonsterBaseInfo.itemCount = monsterOpenTaskBoxResult.itemCount;
                                MonsterBaseInfo.task = monsterOpenTaskBoxResult.task;

                                EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_TASK_REWARD_REFRESH);
                            }

                        }
                        break;
                    case "acStlAttack":     //打boss
                        {
                            if (Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId) == null) return;

                            MonsterAttackResult monsterAttackResult = (netpackage.registerObj as MonsterAttackPackage).result;

                            // On either failure path isAttacking is reset so that another attack
                            // can be sent, and no attack event is raised.
                            if (!string.IsNullOrEmpty(monsterAttackResult.msg))
                            {
                                isAttacking = false;
                                GameCommon.ShowTips(monsterAttackResult.msg);
                                return;
                            }
                            else if (monsterAttackResult.attackInfo == null)
                            {
                                isAttacking = false;
                                GameCommon.ShowTips(monsterAttackResult.msg);
                                return;
                            }
                            else
                            {
                                // On success the flag stays true, and the result is kept before it
                                // is merged into the base info.
                                isAttacking = true;
                                MonsterAttackResult = monsterAttackResult;


                                // Item count, boss and task are copied over so that views reading
                                // MonsterBaseInfo show the state after the attack.
                                MonsterBaseInfo.itemCount = MonsterAttackResult.itemCount;
                                MonsterBaseInfo.boss = MonsterAttackResult.boss;
                                MonsterBaseInfo.task = MonsterAttackResult.task;

                                //宝箱奖励
                                if (MonsterAttackResult.boxRewards != null)
                                {
                                    // Every reward-pool entry whose boxIndex matches any returned
                                    // box reward is set to state 2. For example, box rewards with
                                    // indexes 1 and 3 mark the pool entries with indexes 1 and 3
                                    // and leave the rest unchanged. A null boxRewards list skips
                                    // the marking.
                                    for (int i = 0; i < MonsterAttackResult.boxRewards.Count; i++)
                                    {
                                        for (int j = 0; j < MonsterBaseInfo.rewardsPool.Count; j++)
                                        {
                                            if (MonsterAttackResult.boxRewards[i].boxIndex == MonsterBaseInfo.rewardsPool[j].boxIndex)
                                            {
                                                MonsterBaseInfo.rewardsPool[j].state = 2;
                                            }
                                        }
                                    }

                                }
                            }
                            // Reached only on success, because both failure branches return before
                            // this point.
                            EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_ATTACK);
                        }
                        break;
                    case "acStlItemSource":     //材料来源
                        {
                            if (Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId) == null) return;
                            // The item-source reply follows the same pattern: an error or a null
                            // product is rejected, and otherwise the reply is stored and
                            // announced.
                            MonsterItemInfo monsterItemInfo = (netpackage.registerObj as MonsterItemPackage).result;
                            if (!string.IsNullOrEmpty(monsterItemInfo.msg))
                            {
                                GameCommon.ShowTips(monsterItemInfo.msg);
                                return;
                            }
                            else if (monsterItemInfo.product == null)
                            {
                                GameCommon.ShowTips(monsterItemInfo.msg);
                                return;
                            }
                            else
                            {
                                MonsterItemInfo = monsterItemInfo;
                            }
                            EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_ITEM_REFRESH);
                        }
                        break;
                    case "acStlRank":   // 排行榜
                        {
                            if (Type.GetType("DDZ.UI.UIMonsterView_" + MonsterBaseInfo.resourceId) == null) return;

                            MonsterRankInfo monsterRankInfo = (netpackage.registerObj as MonsterRankPackage).result;

                            // Rank replies are checked only for an error msg; any other reply is
                            // stored as it is.
                            if (!string.IsNullOrEmpty(monsterRankInfo.msg))
                            {
                                GameCommon.ShowTips(monsterRankInfo.msg);
                                return;
                            }
                            else
                            {
                                MonsterRankInfo = monsterRankInfo;
                            }
                            EventCenter.Instance.SendEvent(QUANONORMessageName.UI_ACTION_MONSTER_RANK);
                        }
                        break;

                }
            }


        }

        // 获取Boss基础信息
        public void SendReqMonsterBaseInfo()
        {
            // Sends a payload-free request, and the reply arrives later through ReciveMsg as
            // "acStlInfo". The sends below follow the same pattern with their own action names.
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlInfo"));
        }


        // 获取任务信息
        public void SendReqMonsterTaskInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlTaskInfo"));
        }


        // 领取任务奖励
        public void SendReqMonsterGetTaskReward()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlTaskRewardAll"));
        }


        // 获取材料来源信息
        public void SendReqMonsterItemInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlItemSource"));
        }

        // 获取排行榜信息
        public void SendReqMonsterRankInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "acStlRank"));
        }

        // 打Boss
        public void SendReqMonsterAttack(int attackCount)
        {
            // Set before sending, so the flag is already raised while the request is in flight.
            isAttacking = true;
            // The generic overload creates params as a MonsterAttackActionVo, which lets the cast
            // below fill in attackCount before the package is sent.
            BaseNetSendPackage sendMsg = QMessageTools.GetBaseSendPackage<MonsterAttackActionVo>("dizhu", "acStlAttack");

            (sendMsg.@params as MonsterAttackActionVo).attackCount = attackCount;

            QMsgService.Instance.SendMsg(sendMsg);
        }
    }
}
