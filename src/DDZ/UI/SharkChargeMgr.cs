/*
 * Singleton that holds the shake-charge state received from the server and routes the UI around
 * it. Init registers one handler on the "dizhu" message channel. That handler dispatches on the
 * action name to fill iconInfo for the hall icon, viewInfo for the window (and then fires the
 * icon-update and UI-back events), or rewardInfo, which opens the reward popup. The window request
 * is tagged with ChargeScene, which OnClickShakeBtn sets. Window choice depends on the DOUYINZB
 * channel check and IsPrivilege, and the gift views read viewInfo directly.
 */
using System;
using System.Collections.Generic;
using QFramework;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    public class SharkChargeMgr : MonoSingleton<SharkChargeMgr>
    {
        /// <summary>
        /// Action names used both when sending requests and when dispatching replies, so each must
        /// match the server's name.
        /// </summary>
        public const string HALL_INFO = "dyd_info";
        public const string WINDOW_INFO = "dyd_ui";
        public const string REWARD_INFO = "dyd_reward";
        // The shake button prefab that the settlement windows load, as UIJiesuanMatchNode names it.
        public const string btn_prefab_path = "Prefab/SharkButton";
        
        /// <summary>
        /// Each is replaced whole when its message arrives. viewInfo and iconInfo keep their last
        /// good value if a reply carries no result.
        /// </summary>
        public SharkChargeIconInfo iconInfo;
        public SharkChargeViewInfo viewInfo;
        public SharkChargeRewardInfo rewardInfo;
        /// <summary>
        /// 1 is hall, 2 is table and 3 is jiesuan, as mapped in GetCurSceneStrForGA. The value is
        /// sent with the window request.
        /// </summary>
        public int ChargeScene { get; set; }
        public bool ShowSharkChargeIcon { get; set;}
        /// <summary>
        /// Gates OnClickShakeBtn: zero or less shows EmptyTip instead of opening a window.
        /// </summary>
        public int LeftSharkCount { get; set;}
        public string SharkCountString { get; set;}
        public string EmptyTip { get; set; }
        /// <summary>
        /// Set only from hall info, and it picks the vip window variants in OpenSharkWindow.
        /// </summary>
        public bool IsPrivilege { get; set; }
        /// <summary>True once the hall icon info has arrived.</summary>
        public bool IsInit { get; private set; }
        public bool CanReceiveSharkPriviliage { get; set; }
        public bool NeedAddPriviliageToday { get; set; }
        /// <summary>The shake button the settlement views put up.</summary>
        public string SharkChargeBtnPrefabPath => "UI/Prefabs/UI/ShouCang/SharkChargeBtn.prefab";

        protected override void Init()
        {
            RegisterMsgHandler();
        }
        
        /// <summary>
        /// 注册消息
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgSharkChargeHandler);
        }
        /// <summary>
        /// A missing or wrongly typed result leaves state unchanged. Unknown action names are
        /// ignored.
        /// </summary>
        private void MsgSharkChargeHandler(TMsgBody netpackage)
        {
            var actionName = netpackage.ActionName;
            switch (actionName)
            {
                case HALL_INFO:
                    QDebug.Log("[dyd charge]:receive icon info msg");
                    iconInfo = (netpackage.registerObj as SharkChargeIconInfoPackage)?.result;
                    if (iconInfo != null)
                    {
                        // The icon shows only when it is enabled and the privilege level is at
                        // most 6, so level 7 hides it.
                        ShowSharkChargeIcon = iconInfo.enable == 1 &&
                                              MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel <= 6;
                        LeftSharkCount = iconInfo.count;
                        SharkCountString = iconInfo.tip;
                        EmptyTip = iconInfo.emptyTip;
                        IsPrivilege = iconInfo.isPrivilege == 1;
                        // Set only by a successful hall reply and never cleared in this class.
                        IsInit = true;
                    }
                    break;
                case WINDOW_INFO:
                    QDebug.Log("[dyd charge]:receive window info msg");
                    var newViewInfo = (netpackage.registerObj as SharkChargeViewInfoPackage)?.result;
                    if (newViewInfo != null)
                    {
                        // A window reply also refreshes the icon flag, count and EmptyTip (from
                        // bannerTip rather than emptyTip). It leaves SharkCountString and
                        // IsPrivilege untouched.
                        viewInfo = newViewInfo;
                        ShowSharkChargeIcon = viewInfo.enable == 1 &&
                                              MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel <= 6;
                        LeftSharkCount = viewInfo.count;
                        EmptyTip = viewInfo.bannerTip;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SHARKICON_UPDATE);
                        EventCenter.Instance.SendEvent(UIEventType.UI_SHARK_UI_MSG_BACK);
                    }
                    break;
                case REWARD_INFO:
                    QDebug.Log("[dyd charge]:receive reward info msg");
                    // Replaced even when the result is null, but the popup opens only for a
                    // non-null result.
                    rewardInfo = (netpackage.registerObj as SharkChargeRewardInfoPackage)?.result;
                    if (rewardInfo != null)
                    {
                        OpenRewardWindow();
                    }
                    break;
            }
        }
        
        /// <summary>
        /// 向服务端请求摇一摇大厅icon信息
        /// </summary> （切换到大厅调用一次）
        public void SendMsgForHallIconInfo()
        {
            var sendPkg = QMessageTools.GetBaseSendPackage("dizhu", HALL_INFO);
            QMsgService.Instance.SendMsg(sendPkg);
        }

        /// <summary>
        /// 向服务端请求摇一摇窗口信息
        /// </summary>（注册红点模块调用时触发）
        public void SendMsgForWindowInfo()
        {
            // The scene is written onto the request params, so ChargeScene must be set before
            // calling this.
            var sendPkg = QMessageTools.GetBaseSendPackage<DizhuSharkChargeUIInfoActionVo>("dizhu", WINDOW_INFO);
            (sendPkg.@params as DizhuSharkChargeUIInfoActionVo).scene = ChargeScene;
            QMsgService.Instance.SendMsg(sendPkg);
        }

        /// <summary>
        /// 获取奖励金币数量
        /// </summary>
        public long GetRewardCoinCount()
        {
            var rewardList = viewInfo.product.rewards;
            if (rewardList == null)
            {
                return 0;
            }
            foreach (var item in rewardList)
            {
                if (item.itemId.Equals("user:chip", StringComparison.Ordinal))
                {
                    return item.count;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same lookup as GetRewardCoinCount, run over privilegeRewards for privileged offers.
        /// </summary>
        public long GetRewardVipCoinCount()
        {
            var vipRewardList = viewInfo.product.privilegeRewards;
            if (vipRewardList == null)
            {
                return 0;
            }
            foreach (var item in vipRewardList)
            {
                if (item.itemId.Equals("user:chip", StringComparison.Ordinal))
                {
                    return item.count;
                }
            }

            return 0;
        }
        
        /// <summary>
        /// 点击摇一摇按钮
        /// </summary>
        public void OnClickShakeBtn(int sceneId)
        {
            //点击摇一摇按钮
            ChargeScene = sceneId;
            if (LeftSharkCount > 0)
            {
                OpenSharkWindow();
            }
            else
            {
                GameCommon.ShowTips(EmptyTip);
            }
            //GA:摇一摇按钮点击
            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("icon", GetCurSceneStrForGA(), LeftSharkCount);
        }
        
        /// <summary>
        /// 打开摇一摇窗口界面
        /// </summary>
        public void OpenSharkWindow()
        {
            if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                if (IsPrivilege)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeDyVipView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeViewDy>();
                }
            }
            else
            {
                if (IsPrivilege)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeCommonVipView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeViewCommon>();
                }
            }
        }

        /// <summary>
        /// 打开摇一摇礼包界面
        /// </summary>
        public void OpenGiftWindow()
        {
            if (viewInfo == null || viewInfo.product == null)
            {
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_SHARK_CHARGE_HIDE_CIRCLE);
            if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeGiftViewDy>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<SharkChargeGiftViewCommon>();
            }
        }

        /// <summary>
        /// 打开摇一摇奖励窗口界面
        /// </summary>
        public void OpenRewardWindow()
        {
            QDebug.Log("[dyd charge]:打开恭喜获得弹窗。");
            if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewDy>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewCommon>();
            }
            
            var rewardReceiveList = new List<RewardItem>();
            rewardReceiveList.Clear();
            foreach (var item in rewardInfo.rewards)
            {
                rewardReceiveList.Add(new RewardItem(
                    item.itemId, 
                    item.pic,
                    item.desc,
                    item.count,
                    0
                ));
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardReceiveList, () =>
            {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                EventCenter.Instance.SendEvent(UIEventType.UI_SHARK_CHARGE_SHOW_CIRCLE);
            }, "确定");
            
            var product = viewInfo.product;
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("shake_gift", product.productId, product.price, new List<string>() { "param01", product.discount });
            MonoSingleton<GAHelper>.Instance.GAShakeCharge(MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), product.discount, product.price);
        }

        /// <summary>
        /// 获取触发场景
        /// </summary>
        public string GetCurSceneStrForGA()
        {
            var currentSceneName = "";
            switch (ChargeScene)
            {
                case 1:
                    currentSceneName = "hall";
                    break;
                case 2:
                    currentSceneName = "table";
                    break;
                case 3:
                    currentSceneName = "jiesuan";
                    break;
            }
            return currentSceneName;
        }
    }
}
