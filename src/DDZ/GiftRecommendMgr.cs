/*
 * Receives gift recommendations from the server and shows them. Init subscribes HandleMsgInfo to
 * the "dizhu" channel, and Destroy must be called to unsubscribe it. A "bundleRecommend" message
 * replaces giftData. In the hall scene the popup is handed to PushWindowMgr; otherwise
 * PopRecommendGift runs at once if the secondary hall view exists. PopRecommendGift dispatches on
 * bundleId to the matching manager or window. ShowGiftTip and GetGiftTip fill a recharge tip label
 * from giftData.tip, consuming its entries as they go.
 */
using UnityEngine;
using System.Collections.Generic;
using DDZ.UI;
using System;

namespace DDZ
{
    public class GiftRecommendMgr : Singleton<GiftRecommendMgr>
    {
        /// <summary>
        /// Latest recommendation. Each "bundleRecommend" message overwrites it, even with null, and
        /// GetGiftTip removes entries from its tip list.
        /// </summary>
        private BunleRecommendInfo giftData;


        protected override void Init()
        {
            RegisterMsgHandler();
        }

        public void Destroy()
        {
            UnRegisterMsgHandler();
        }

        #region MsgHandler
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", HandleMsgInfo);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandleMsgInfo);
        }

        private void HandleMsgInfo(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            if (actionName == null)
                return;
            switch (actionName)
            {
                case "bundleRecommend":

                    // A package of another type or with no result leaves giftData null, which
                    // turns PopRecommendGift and ShowGiftTip into no-ops.
                    giftData = (netpackage.registerObj as BunleRecommendPackage)?.result;
                    if (giftData == null)
                        break;
                    bool popNow = false;
                    // Hall-scene recommendations are not popped here; PushWindowMgr gets the
                    // window key instead. In other scenes the data is kept without popping when
                    // the secondary hall view is absent, so a later PopRecommendGift call can
                    // still use it.
                    if (giftData.scene == "hall")
                    {
                        // 通知 PushWindowMgr 弹窗
                        PushWindowMgr.Instance.PushWindowFromExternal("popwnd.recommendedGift");
                    }
                    else if (DDZUIMgr.Instance.GetWindowView<DDZ.UI.UISecondaryHallView>() != null)
                    {
                        popNow = true;
                    }
                    if (popNow)
                    {
                        PopRecommendGift();
                    }
                    break;
            }
        }
        #endregion


        public void PopRecommendGift()
        {
            if (giftData == null)
                return;
            // bundleId is cast straight to GiftType. Values that match no case do nothing, and
            // MysteryShop does nothing either.
            switch ((GiftType)(giftData.bundleId))
            {
                // 月卡
                case GiftType.MonthCard:
                    YueKaMgr.Instance.SendYueKaMsg();
                    break;
                // 周一礼包
                case GiftType.MondayAutoGift:
                    DDZUIMgr.Instance.OpenWindow<DDZ.UI.ZhouYiGiftShopView>();
                    break;
                // 限购超划算
                case GiftType.FirstPay:
                    DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIFirstChargeView>();
                    break;
                // 0元购
                case GiftType.Pay0:
                    LingZuanGouMgr.Instance.SendLingZuanGouMsg();
                    break;
                // 冲角色礼包
                case GiftType.ChargeRole:
                    string resPath = "Extend/Minigame/ChargeCharacterGift312/Prefab/UIChargeCharacterGiftView312.prefab";
                    // If the prefab is not reported as local, only an async load with no callback
                    // starts and no request is sent. The info request goes out only on a later
                    // call once the prefab is local.
                    if (!ResourceMgr.Instance.HasInLocal(resPath))
                    {
                        ResourceMgr.Instance.LoadAsync(resPath, typeof(GameObject), null);
                    }
                    else
                    {
                        ChargeCharacterGiftMgr.Instance.SendBaseReqInfo();
                    }
                    break;
                //  活动通行证
                case GiftType.ActiveityPass:
                    FireBattlePassMgr.Instance.SendReqFireBattlePassInfo();
                    break;
                // 斗神通行证
                case GiftType.DouShen:
                    // The window class is found by name. For example, resourceId 2 gives
                    // "DDZ.UI.UIDoushenBuyPass_2". When Type.GetType finds no such type it returns
                    // null and no window opens.
                    Type windowType = Type.GetType("DDZ.UI." + "UIDoushenBuyPass_" + Singleton<DoushenMgr>.Instance.resourceId);
                    if (windowType != null)
                    {
                        DDZUIMgr.Instance.OpenWindow(windowType, (obj) =>
                        {
                            // 展示面板数据
                            obj.ShowViewByData(null);
                        });
                    }
                    break;
                // 幸运福蛋
                case GiftType.LuckyEgg:
                    LuckyEggManager.Instance.SendLuckyEggInfoMsg(false);
                    break;

                // 神秘商店
                case GiftType.MysteryShop:
                    break;
            }
        }

        /// <summary>
        /// 展示指定等级的充值提示
        /// </summary>
        public void ShowGiftTip(Transform tipsParent,List<int> rmbLevels,GiftType giftType)
        {
            // A tip is shown only when the stored recommendation is for the same gift type and
            // still has tip text left.
            if (giftData!=null &&giftData.bundleId == (int)giftType)
            {
                if (giftData.tip!=null && giftData.tip.Count>0)
                {
                    int level = 0;
                    if (rmbLevels != null)
                    {
                        // level ends as the index of the entry equal to giftData.rmb, or as
                        // rmbLevels.Count when none matches, or 0 when rmbLevels is null. For
                        // example, [6, 30, 68] with rmb 30 gives "CommonGiftTip1", and rmb 100
                        // gives "CommonGiftTip3".
                        for(level = 0; level < rmbLevels.Count; level++)
                        {
                            if (giftData.rmb == rmbLevels[level])
                            {
                                break;
                            }
                        }
                    }
                    var tip = tipsParent.Find($"CommonGiftTip{level}");
                    if (tip != null)
                    {
                        tip.gameObject.SetActive(true);
                        var commonGiftTip = tip.GetComponent<UICommonGiftTip>();
                        if (commonGiftTip != null)
                        {
                            // The four GetGiftTip calls run left to right and each removes the
                            // first tip, so tips [a, b, c, d] fill the four slots in order. Fewer
                            // tips leave the later slots empty. Any extra tips remain for the next
                            // call.
                            commonGiftTip.SetShowText($"现在在<color=#cd4800>{GetGiftTip()}</color>内充值<color=#cd4800>{GetGiftTip()}元</color>，前往<color=#cd4800>{GetGiftTip()}</color>中领取<color=#cd4800>{GetGiftTip()}</color>！");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取提示文字
        /// </summary>
        public string GetGiftTip()
        {
            // The caller must make sure giftData is set. Each call returns and removes the first
            // tip, and returns an empty string once the list is empty or null.
            if (giftData.tip!=null && giftData.tip.Count>0)
            {
                var tip = giftData.tip[0];
                giftData.tip.RemoveAt(0);
                return tip;
            }
            return string.Empty;
        }
    }
}
