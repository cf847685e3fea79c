/*
 * Drives the activity collection window. OpenView records the wanted tab and sends an
 * activityCollectionInfo request on the dizhu channel, and the reply comes back through
 * OnReceiveMsg. A successful reply stores the period data, looks up its music and item id in
 * ActivityConfig, then opens the collection view or, if it is already open, sends a refresh event.
 * The periodId stored there is the key that CheckAssets and LoadAssets use, so those need a
 * successful reply first.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    //活动集合
    public class ActivityCollectionMgr : Singleton<ActivityCollectionMgr>
    {
        public string periodId; //当期活动编号
        public string bgmPath; //bgm音乐
        public string activityItemId; //道具
        public ActivityCollectionInfo collectionInfo; //活动集合信息
        public ActivityType openType; //要打开的页签

        //初始化
        protected override void Init()
        {
            base.Init();
            // The manager is made again when the card games are entered again (their singletons are cleared on leaving).
            ActivityConfig.RegisterActions();
        }

        //回调监听
        protected override void RegisterMsg()
        {
            base.RegisterMsg();
            // Unregistering passes the same method group, so the removal matches this
            // subscription.
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        //销毁回调
        protected override void UnRegisterMsg()
        {
            base.UnRegisterMsg();
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        //活动监听回调
        private void OnReceiveMsg(TMsgBody netpackage)
        {
            // Only activityCollectionInfo is handled; any other action on the channel is ignored.
            switch (netpackage.ActionName)
            {
                case "activityCollectionInfo":
                    ActivityCollectionInfoHandler(netpackage);
                    break;
            }
        }

        #region 数据处理

        //活动集合数据
        private void ActivityCollectionInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as ActivityCollectionInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // Fields are set in this order, so a period id missing from BgmDic or
                // ActivityItemIdDic makes the indexer throw KeyNotFoundException after
                // collectionInfo and periodId are already replaced, and no window is opened or
                // refreshed.
                this.collectionInfo = info;
                this.periodId = info.periodId;
                this.bgmPath = ActivityConfig.BgmDic[this.periodId];
                this.activityItemId = ActivityConfig.ActivityItemIdDic[this.periodId];
                if (DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>())
                {
                    //发送刷新事件
                    EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANHALL_UPDATEINFO);
                }
                else
                {
                    DDZUIMgr.Instance.OpenWindow<UIActivityCollectionView>();
                }
            }
            else
            {
                // On failure none of the stored fields change; only the server's message is shown.
                GameCommon.ShowTips(info.errMsg);
            }
        }

        #endregion

        #region 发送消息

        //打开界面
        public void OpenView(ActivityType type = ActivityType.None)
        {
            // The request carries no tab, so the chosen tab is kept on the manager until the reply
            // arrives.
            this.openType = type;
            ReqActivityCollectionInfo();
        }

        /// <summary>
        /// 请求活动集合数据
        /// </summary>
        public void ReqActivityCollectionInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "activityCollectionInfo");
            QMsgService.Instance.SendMsg(package);
        }

        //打开规则界面
        public void OpenRuleView(string rule)
        {
            // If the rule id has no config item, nothing opens; a missing title or content leaves
            // that field at its default.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var item, rule))
            {
                CommonRuleViewData data = new CommonRuleViewData();
                if (item.TryGetString(out string title, "title"))
                {
                    data.title = title;
                }

                if (item.TryGetString(out string content, "content"))
                {
                    data.content = content;
                }

                DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, data);
            }
        }

        //活动奖励弹窗
        public void OpenRewardPopup(List<RewardItem> rewardItems, System.Action onClose = null, float autoClose = 3.0f)
        {
            // Both closures below capture this flag, so the timer can tell whether the close
            // callback has already run.
            bool manualClose = false; // 标记是否手动关闭
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, () =>
            {
                manualClose = true; // 用户手动关闭
                OnCloseRewardView(onClose);
            });

            // At zero or below no timer is set and only the close callback ends the popup; with
            // the default 3.0 the timer closes it unless the user closed it first.
            if (autoClose > 0)
            {
                Timer.DelayCallBack(autoClose, _ =>
                {
                    // 如果用户没有手动关闭，则自动关闭
                    if (!manualClose)
                    {
                        OnCloseRewardView(onClose);
                    }
                });
            }

            //打开烟花界面
            DDZUIMgr.Instance.OpenWindow<DualDanRewardFireworkView>();
        }

        //关闭界面
        private void OnCloseRewardView(System.Action onClose = null)
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            DDZUIMgr.Instance.CloseWindow<DualDanRewardFireworkView>(true);
            onClose?.Invoke();
        }

        #endregion
        
        //检查资源是否存在
        public bool CheckAssets(ActivityType type)
        {
            // PeriodDic gives this tab's activity key for the current period, then
            // ActivityAssetDic gives its prefab path; either lookup throws on an absent key.
            // Example: in the first period Monopoly maps to monopoly, whose path is empty, so the
            // method returns true without asking ResourceMgr.
            var path = ActivityConfig.ActivityAssetDic[ActivityConfig.PeriodDic[this.periodId][type]];
            if (string.IsNullOrEmpty(path))
            {
                return true;
            }
            return MonoSingleton<ResourceMgr>.Instance.HasInLocal(path);
        }

        //加载资源
        public void LoadAssets(ActivityType type, System.Action<float> progressCallback, System.Action<Object> completedCallBack)
        {
            // Uses the same two-step path lookup as CheckAssets, then loads the prefab as a
            // GameObject, reporting progress and handing over the result through the callbacks.
            var path = ActivityConfig.ActivityAssetDic[ActivityConfig.PeriodDic[this.periodId][type]];
            MonoSingleton<ResourceMgr>.Instance.LoadAsyncWithProgress(path, typeof(GameObject), progressCallback, completedCallBack);
        }
    }
}
