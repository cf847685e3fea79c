/*
 * Keeps collection data for UICollectionView and exchanges it with the server over the dizhu
 * channel. A collectionInfo reply sets CollectionResult, the tab list with red points, and opens
 * or refreshes the view; a tab reply (doushenCollectListInfo, doushenRewardCollectInfo or
 * roleCollectInfo) is held whole in CurrCollectionInfoPackage, with its action name in
 * CurrCollectionInfoTab, so only one tab's data is held at a time. A single-reward reply edits
 * that held package in place when its type matches, recomputes red points in CollectionResult from
 * an earlier collectionInfo reply, and shows the rewards.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class UICollectionMgr : Singleton<UICollectionMgr>
    {
        /// <summary>
        /// Set only from a collectionInfo reply that is ok and has at least one tab; failed replies
        /// keep the old value.
        /// </summary>
        public CollectionResult CollectionResult = null;
        /// <summary>
        /// Holds the action name of the last tab reply that succeeded, or empty after a failed tab
        /// reply.
        /// </summary>
        public string CurrCollectionInfoTab;
        /// <summary>
        /// The whole reply package for that tab; the single-reward handlers cast it back to the
        /// expected package type and skip their edit on a mismatch.
        /// </summary>
        public BaseNetReadPackage CurrCollectionInfoPackage = null;
        
        protected override void Init()
        {
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void RegisterMsg()
        {
            // Subscribed to the shared dizhu channel; the switch below picks out this manager's
            // action names and ignores the others.
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if (netpackage.Name == "dizhu")
                {
                    switch (netpackage.ActionName)
                    {
                        case "collectionInfo":
                            {
                                CollectionResult result = ((netpackage.registerObj) as CollectionPackage).result;
                                // A failed reply closes the view and shows the server's errMsg,
                                // leaving CollectionResult untouched.
                                if (!result.isOk)
                                {
                                    DDZUIMgr.Instance.CloseWindow<UICollectionView>(true);
                                    GameCommon.ShowTips(result.errMsg);
                                    return;
                                }
                                // A reply with no tabs is handled like a failure but with a fixed
                                // tip.
                                if (result.tabs == null || result.tabs.Count <= 0)
                                {
                                    DDZUIMgr.Instance.CloseWindow<UICollectionView>(true);
                                    GameCommon.ShowTips("收集系统维护中...");
                                    return;
                                }
                                this.CollectionResult = result;
                                // An open view only needs the refresh event; a closed one is
                                // opened and gets the same event from the open callback, after the
                                // window exists.
                                if (DDZUIMgr.Instance.GetWindowActive<UICollectionView>())
                                {
                                    EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollection);
                                    return;
                                }
                                else
                                {
                                    DDZUIMgr.Instance.OpenWindow<UICollectionView>((viewController) =>
                                    {
                                        EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollection);
                                    });
                                    return;
                                }
                            }
                        case "doushenCollectListInfo":
                            {
                                DoushenCollectionResult result = ((netpackage.registerObj) as DoushenCollectionPackage).result;
                                // On failure both current-tab fields are cleared so later
                                // single-reward edits do not touch stale data, and errMsg is
                                // shown.
                                if (!result.isOk)
                                {
                                    CurrCollectionInfoTab = "";
                                    CurrCollectionInfoPackage = null;
                                    GameCommon.ShowTips(result.errMsg);
                                    return;
                                }
                                // The tab name mirrors the action name, so the held package type
                                // can be told from it.
                                CurrCollectionInfoTab = "doushenCollectListInfo";
                                CurrCollectionInfoPackage = netpackage.registerObj;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollectionTabInfo);
                                return;
                            }
                        case "doushenRewardCollectInfo":
                            {
                                DoushenRewardCollectionResult result = ((netpackage.registerObj) as DoushenRewardCollectionPackage).result;
                                // Same as the list info above, except a failure clears the fields
                                // without showing a tip.
                                if (!result.isOk)
                                {
                                    CurrCollectionInfoTab = "";
                                    CurrCollectionInfoPackage = null;
                                    return;
                                }
                                CurrCollectionInfoTab = "doushenRewardCollectInfo";
                                CurrCollectionInfoPackage = netpackage.registerObj;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollectionTabInfo);
                                return;
                            }
                        case "doushenRewardCollectSingleReward":
                            {
                                DoushenRewardCollectSingleRewardResult result = ((netpackage.registerObj) as DoushenRewardCollectSingleRewardPackage).result;
                                // A failed claim does nothing here: no tip, no cache edit and no
                                // popup.
                                if (result.isOk)
                                {
                                    string queryShelfId = result.queryShelfId;
                                    int queryRewardId = result.queryRewardId;
                                    // The cached tab is edited only when it is the reward
                                    // collection package; after another tab was loaded, only the
                                    // popup below runs.
                                    if ((CurrCollectionInfoPackage as DoushenRewardCollectionPackage)?.result != null)
                                    {
                                        //删除，然后计算红点，更新Tab红点数据，发送更新Tab数据消息
                                        DoushenRewardCollectionResult currResult = (CurrCollectionInfoPackage as DoushenRewardCollectionPackage)?.result;
                                        // Removes the first sub-target in the claimed shelf whose
                                        // rewardId matches, so the cached list reflects the claim
                                        // without a new request; the break leaves any later entry
                                        // with the same id.
                                        if (currResult != null && currResult.shelves != null && currResult.shelves.Count > 0)
                                        {
                                            // TryGetValue skips the removal when the shelf id is
                                            // not in targets.
                                            if (currResult.targets.TryGetValue(queryShelfId, out List<DoushenRewardCollectionSubTarget> subTargets))
                                            {
                                                if (subTargets != null)
                                                {
                                                    for (int i = 0; i < subTargets.Count; i++)
                                                    {
                                                        if (subTargets[i].rewardId == queryRewardId)
                                                        {
                                                            subTargets.RemoveAt(i);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Red point is 1 when any remaining sub-target in any
                                        // shelf has redPoint above 0; the break only leaves the
                                        // inner loop, but a found 1 is never reset. Example:
                                        // shelves with redPoints [0,0] and [0,2] give 1; after
                                        // removing the only flagged entry they give 0.
                                        int redPoint = 0;
                                        foreach (var item in currResult.targets)
                                        {
                                            for (int j = 0; j < item.Value.Count; j++)
                                            {
                                                if (item.Value[j].redPoint > 0)
                                                {
                                                    redPoint = 1;
                                                    break;
                                                }
                                            }
                                        }
                                        // Writes that value to the dou_shen_reward_collect sub-tab
                                        // under the dou_shen tab in CollectionResult, which must
                                        // already hold tabs from a collectionInfo reply.
                                        TabInfo redPointTabInfo = null;
                                        for (int j = 0; j < this.CollectionResult.tabs.Count; j++)
                                        {
                                            if (this.CollectionResult.tabs[j].tabId == "dou_shen")
                                            {
                                                redPointTabInfo = this.CollectionResult.tabs[j];
                                                if (redPointTabInfo.subTabs != null)
                                                {
                                                    for (int k = 0; k < redPointTabInfo.subTabs.Count; k++)
                                                    {
                                                        if (redPointTabInfo.subTabs[k].tabId == "dou_shen_reward_collect")
                                                        {
                                                            redPointTabInfo.subTabs[k].redPoint = redPoint;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // The parent tab's red point is 1 when any of its sub-tabs
                                        // has one. Example: sub-tab red points [0,1] give 1; with
                                        // the reward sub-tab just set to 0 and the other at 0, the
                                        // parent becomes 0.
                                        if (redPointTabInfo != null)
                                        {
                                            redPoint = 0;
                                            for (int j = 0; j < redPointTabInfo.subTabs.Count; j++)
                                            {
                                                if (redPointTabInfo.subTabs[j].redPoint > 0)
                                                {
                                                    redPoint = 1;
                                                    break;
                                                }
                                            }
                                            redPointTabInfo.redPoint = redPoint;
                                        }
                                        // Raises the same event as a collectionInfo reply, after
                                        // the red points are updated.
                                        EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollection);
                                    }
                                    // The popup runs whenever the claim succeeded with rewards,
                                    // whether or not the cache was edited.
                                    if (result.rewards != null && result.rewards.Count > 0)
                                    {
                                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList: result.rewards);
                                    }
                                }
                                return;
                            }
                        case "roleCollectInfo":
                            {
                                RoleCollectionResult result = ((netpackage.registerObj) as RoleCollectionPackage).result;
                                // Failure clears the current-tab fields silently, as for the
                                // Doushen reward info.
                                if (!result.isOk)
                                {
                                    CurrCollectionInfoTab = "";
                                    CurrCollectionInfoPackage = null;
                                    return;
                                }
                                CurrCollectionInfoTab = "roleCollectInfo";
                                CurrCollectionInfoPackage = netpackage.registerObj;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollectionTabInfo);
                                return;
                            }
                        case "roleCollectSingleReward":
                            {
                                RoleCollectSingleRewardResult result = ((netpackage.registerObj) as RoleCollectSingleRewardPackage).result;
                                if (result.isOk)
                                {
                                    string queryShelfId = result.queryShelfId;
                                    int queryRewardId = result.queryRewardId;
                                    // Same cache edit as the Doushen reward claim, but only when
                                    // the held package is the role collection one.
                                    if ((CurrCollectionInfoPackage as RoleCollectionPackage)?.result != null)
                                    {
                                        //删除，然后计算红点，更新Tab红点数据，发送更新Tab数据消息
                                        RoleCollectionResult currResult = (CurrCollectionInfoPackage as RoleCollectionPackage)?.result;
                                        if (currResult != null && currResult.shelves != null && currResult.shelves.Count > 0)
                                        {
                                            if (currResult.targets.TryGetValue(queryShelfId, out List<RoleCollectionSubTarget> subTargets))
                                            {
                                                if (subTargets != null)
                                                {
                                                    for (int i = 0; i < subTargets.Count; i++)
                                                    {
                                                        if (subTargets[i].rewardId == queryRewardId)
                                                        {
                                                            subTargets.RemoveAt(i);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Any remaining flagged sub-target in any shelf sets the
                                        // red point to 1.
                                        int redPoint = 0;
                                        foreach (var item in currResult.targets)
                                        {
                                            for (int j = 0; j < item.Value.Count; j++)
                                            {
                                                if (item.Value[j].redPoint > 0)
                                                {
                                                    redPoint = 1;
                                                    break;
                                                }
                                            }
                                        }
                                        // Role collection has no sub-tab step: the value goes
                                        // straight onto the first top-level tab with id
                                        // role_collect.
                                        for (int j = 0; j < this.CollectionResult.tabs.Count; j++)
                                        {
                                            if (this.CollectionResult.tabs[j].tabId == "role_collect")
                                            {
                                                this.CollectionResult.tabs[j].redPoint = redPoint;
                                                break;
                                            }
                                        }
                                        EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveAcUCollection);
                                    }
                                    // Stays empty when the claim returned no rewards; otherwise it
                                    // holds the first reward's item id for tracking.
                                    string RewardItemId = "";
                                    if (result.rewards != null && result.rewards.Count > 0)
                                    {
                                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList: result.rewards);
                                        RewardItemId = result.rewards[0].itemId;
                                    }
                                    // Alternating key and value pairs: shelf id, reward id and
                                    // item id. Example: shelf "s1", reward 3 and item "i7" give
                                    // {card1, s1, card2, 3, card3, i7}.
                                    string[] gaPara = new string[] { "card1", queryShelfId, "card2", queryRewardId.ToString(), "card3", RewardItemId };
                                    // Tracked only for successful claims, whether or not the cache
                                    // was edited.
                                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "rolesCollect", gaPara);
                                }
                                return;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the flow: its reply fills CollectionResult and opens or refreshes
        /// UICollectionView.
        /// </summary>
        public void SendReqBaseInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "collectionInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Tab requests like this one each get a reply that replaces the single held tab package.
        /// </summary>
        public void SendReqDoushenInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "doushenCollectListInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqDoushenRewardInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "doushenRewardCollectInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The handler reads the shelf and reward ids back from the reply's queryShelfId and
        /// queryRewardId, not from these arguments.
        /// </summary>
        public void SendReqDoushenSingleReward(string queryShelfId, int queryRewardId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DoushenRewardCollectSingleRewardActionVo>("dizhu", "doushenRewardCollectSingleReward");
            DoushenRewardCollectSingleRewardActionVo vo = sendPackage.@params as DoushenRewardCollectSingleRewardActionVo;
            vo.queryShelfId = queryShelfId;
            vo.queryRewardId = queryRewardId;

            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqRoleInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "roleCollectInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Works as SendReqDoushenSingleReward; the reply also feeds the rolesCollect tracking
        /// event.
        /// </summary>
        public void SendReqRoleSingleReward(string queryShelfId, int queryRewardId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<RoleCollectSingleRewardActionVo>("dizhu", "roleCollectSingleReward");
            RoleCollectSingleRewardActionVo vo = sendPackage.@params as RoleCollectSingleRewardActionVo;
            vo.queryShelfId = queryShelfId;
            vo.queryRewardId = queryRewardId;

            QMsgService.Instance.SendMsg(sendPackage);
        }
    }

}
