/*
 * Keeps the client-side state of the cumulative recharge event for three gift box tiers and talks
 * to the server about them on the "dizhu" message channel. The Send methods build packages with
 * QMessageTools and send them through QMsgService. ReciveMsg routes each reply by its action name
 * to a private callback, which caches the result in the field for that tier and then raises an
 * EventCenter event, opens a popup or window, or sends follow-up requests. The list-info reply
 * builds the GiftBoxes map that the free gift, gacha and reset requests depend on, so SendBaseReq
 * or SendBaseReqWithParam has to succeed before those requests send anything. A gacha runs in two
 * steps: the server reply patches the cached box and starts the animation, and
 * GetGachaServerCallbackAfterAnimation later shows the reward and refreshes the data.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;

namespace DDZ
{
/// <summary>
/// A single shared instance through MonoSingleton; the UI reads and writes its public fields
/// directly, so they hold the live event state.
/// </summary>
public class CumulativeRechargeMgr : MonoSingleton<CumulativeRechargeMgr>
{
    /// <summary>
    /// Tiers as used on the client; the switches below map the server ids "low", "high" and
    /// "very_high" to Fortune, Luxury and Ultra, and no server id maps to None.
    /// </summary>
    public enum CumulativeRechargeType
    {
        None = 0,
        Fortune = 1,
        Luxury = 2,
        Ultra = 3,
    }

    #region 字段
    /// <summary>
    /// The tier the free gift, gacha and reset requests act on. BaseInfoServerCallback sets it from
    /// the server's showGiftBox only when the view is not already open.
    /// </summary>
    public CumulativeRechargeType cumulativeRechargeType = CumulativeRechargeType.Fortune;

    /// <summary>
    /// Stays null until the first successful list-info reply. After that it holds one entry for
    /// each recognised tier id in the reply.
    /// </summary>
    public Dictionary<CumulativeRechargeType, CumulativeRechargeGiftBoxPackage> GiftBoxes = null;
    /// <summary>
    /// Latest box-info reply for each tier. Each reply replaces the whole object, and the gacha and
    /// free gift callbacks also change fields on it in place.
    /// </summary>
    public CumulativeRechargeBoxInfoResult cumulativeRechargeFortuneBoxInfoResult = null;
    public CumulativeRechargeBoxInfoResult cumulativeRechargeLuxuryBoxInfoResult = null;
    public CumulativeRechargeBoxInfoResult cumulativeRechargeUltraBoxInfoResult = null;
    /// <summary>
    /// Latest shop-info reply for each tier, filled by GetShopServerCallback.
    /// </summary>
    public CumulativeRechargeShopInfoResult cumulativeRechargeFortuneShopInfoResult = null;
    public CumulativeRechargeShopInfoResult cumulativeRechargeLuxuryShopInfoResult = null;
    public CumulativeRechargeShopInfoResult cumulativeRechargeUltraShopInfoResult = null;
    /// <summary>
    /// Latest successful gacha reply, kept so that the step after the animation can show its reward
    /// and refresh its tier.
    /// </summary>
    public CumulativeRechargeGachaResult cumulativeRechargeGachaResult = null;
    public bool canGacha = false;
    public bool isDrawing = false; // 是否正在抽中奖
    /// <summary>
    /// Gates for the box-info event: when a tier's flag is false, its next box-info reply is cached
    /// without raising GETBOXINFO and the flag goes back to true. Every SendGiftBoxItemReq sets all
    /// three flags to true, and ClearData sets Low and High to false.
    /// </summary>
    public bool canRefreshBoxInfoLow = true;
    public bool canRefreshBoxInfoHigh = true;
    public bool canRefreshBoxInfoUltra = true;
    public List<CumulativeRechargeShopItemInfo> shopItemList=null;
    public int curListCount;
    public string tableItemId;

    /// <summary>
    /// Latest list-info reply. It is stored before BaseInfoServerCallback runs, and a null value
    /// there shows the "event ended" tip.
    /// </summary>
    private CumulativeRechargeBasePackageResult cumulativeRechargeBasePackageResult;
    #endregion


    #region 协议以及服务器回调
    /// <summary>
    /// Subscribes to the network channel and to the recharge-success UI event. OnDestroy removes
    /// both.
    /// </summary>
    protected override void Init()
    {
        RegisterMsg();
        RegisterEvent();
    }

    protected override void OnDestroy()
    {
        UnRegisterMsg();
        UnRegisterEvent();
    }

    /// <summary>
    /// Every "dizhu" message reaches ReciveMsg, which filters by action name, so other features on
    /// this channel pass through untouched.
    /// </summary>
    protected override void RegisterMsg()
    {
        QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
    }

    protected override void UnRegisterMsg()
    {
        QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
    }

    private void RegisterEvent()
    {
        // After a successful recharge, RefreshState asks again for the list and box data so the
        // tiers show the new progress.
        EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_RECHARGESUCCESS, RefreshState);
    }

    private void UnRegisterEvent()
    {
        EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_RECHARGESUCCESS, RefreshState);
    }

    /// <summary>
    /// Always sends the list request. If GiftBoxes is already built, it also asks for each known
    /// tier by its server id, so the open view gets box events too.
    /// </summary>
    private void RefreshState()
    {
        SendBaseReq();
        if (GiftBoxes == null)
            return;
        foreach (var item in GiftBoxes)
        {
            SendGiftBoxItemReq(item.Value.id);
        }
    }

    /// <summary>
    /// 基础礼包服务器回调
    /// </summary>
    private void BaseInfoServerCallback()
    {
        // Only isOk == 1 counts as success; any other value falls through to the tip below.
        if (cumulativeRechargeBasePackageResult != null && cumulativeRechargeBasePackageResult.isOk == 1)
        {
            // The first reply fills a new map with Add, which throws if the same tier id appears
            // twice in one reply. Later replies take the else branch and overwrite through the
            // indexer.
            if (GiftBoxes == null)
            {
                GiftBoxes = new Dictionary<CumulativeRechargeType, CumulativeRechargeGiftBoxPackage>();
                for (int i = 0; i < cumulativeRechargeBasePackageResult.giftBoxes.Count; i++)
                {
                    // Ids other than "low", "high" and "very_high" are skipped, so a reply holding
                    // only "low" leaves the map with just the Fortune entry.
                    switch (cumulativeRechargeBasePackageResult.giftBoxes[i].id)
                    {
                        case "low":
                            GiftBoxes.Add(CumulativeRechargeType.Fortune, cumulativeRechargeBasePackageResult.giftBoxes[i]);
                            break;
                        case "high":
                            GiftBoxes.Add(CumulativeRechargeType.Luxury, cumulativeRechargeBasePackageResult.giftBoxes[i]);
                            break;
                        case "very_high":
                            GiftBoxes.Add(CumulativeRechargeType.Ultra, cumulativeRechargeBasePackageResult.giftBoxes[i]);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // A tier that is missing from a later reply keeps its earlier entry, because only
                // the ids that are present get overwritten.
                for (int i = 0; i < cumulativeRechargeBasePackageResult.giftBoxes.Count; i++)
                {
                    switch (cumulativeRechargeBasePackageResult.giftBoxes[i].id)
                    {
                        case "low":
                            GiftBoxes[CumulativeRechargeType.Fortune] = cumulativeRechargeBasePackageResult.giftBoxes[i];
                            break;
                        case "high":
                            GiftBoxes[CumulativeRechargeType.Luxury] = cumulativeRechargeBasePackageResult.giftBoxes[i];
                            break;
                        case "very_high":
                            GiftBoxes[CumulativeRechargeType.Ultra] = cumulativeRechargeBasePackageResult.giftBoxes[i];
                            break;
                        default:
                            break;
                    }
                }
            }

            // With the view open, only the red points are refreshed and the selected tier stays as
            // it is. With it closed, the tier is chosen from showGiftBox before the window opens;
            // for example "very_high" selects Ultra, and an unknown value keeps the previous tier.
            if (DDZUIMgr.Instance.GetWindowActive<UICumulativeRechargeView>())
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHREDPOINT);
            }
            else
            {
                switch (cumulativeRechargeBasePackageResult.showGiftBox)
                {
                    case "low":
                        cumulativeRechargeType = CumulativeRechargeType.Fortune;
                        break;

                    case "high":
                        cumulativeRechargeType = CumulativeRechargeType.Luxury;
                        break;

                    case "very_high":
                        cumulativeRechargeType = CumulativeRechargeType.Ultra;
                        break;

                    default:
                        break;
                }
                DDZUIMgr.Instance.OpenWindow<UICumulativeRechargeView>();
            }
        }
        else
        {
            // A null result shows a fixed "this period has ended" message, and a failed result
            // shows the server's own tip text.
            string tips = cumulativeRechargeBasePackageResult == null ? "本期累充礼包已结束" :cumulativeRechargeBasePackageResult.tip;      
            GameCommon.ShowTips(tips);
        }
    }

    /// <summary>
    /// Handles every "dizhu" message. A package with no registerObj is dropped before the name
    /// check, and each action casts registerObj to its own package type to get the result.
    /// </summary>
    public void ReciveMsg(TMsgBody netpackage)
    {
        if (netpackage.registerObj == null)        
            return;

        if (netpackage.Name == "dizhu")
        {
                switch (netpackage.ActionName)
                {
                    case "cumulative_recharge_list_info":
                        // The field is set first because BaseInfoServerCallback reads the field
                        // rather than taking a parameter.
                        CumulativeRechargeBasePackageResult _data = (netpackage.registerObj as CumulativeRechargeBasePackage).result;
                        cumulativeRechargeBasePackageResult = _data;
                        BaseInfoServerCallback();
                        break;
                    case "cumulative_recharge_get_free":
                        CumulativeRechargeFreeGiftInfoResult cumulativeRechargeFreeGiftInfoResult = (netpackage.registerObj as CumulativeRechargeFreeGiftInfoPackage).result;
                        GetFreeGiftServerCallback(cumulativeRechargeFreeGiftInfoResult);
                        break;
                    case "cumulative_recharge_gift_box_info":
                        CumulativeRechargeBoxInfoResult cumulativeRechargeBoxInfoResult = (netpackage.registerObj as CumulativeRechargeGiftBoxInfoPackage).result;
                        GetGiftBoxServerCallback(cumulativeRechargeBoxInfoResult);
                        break;
                    case "cumulative_recharge_draw_reward":
                        CumulativeRechargeGachaResult cumulativeRechargeGachaResult = (netpackage.registerObj as CumulativeRechargeGachaInfoPackage).result;
                        GetGachaServerCallback(cumulativeRechargeGachaResult);
                        break;
                    case "cumulative_recharge_reset_pool":
                        CumulativeRechargeResetInfoResult cumulativeRechargeResetInfoResult = (netpackage.registerObj as CumulativeRechargeResetInfoInfoPackage).result;
                        GetResetPoolServerCallback(cumulativeRechargeResetInfoResult);
                        break;
                    case "cumulative_recharge_exchange_shop_info":
                        CumulativeRechargeShopInfoResult cumulativeRechargeShopInfoResult = (netpackage.registerObj as CumulativeRechargeShopInfoInfoPackage).result;
                        GetShopServerCallback(cumulativeRechargeShopInfoResult);
                        break;
                    case "cumulative_recharge_exchange_item":
                        CumulativeRechargeShopExchangeResult cumulativeRechargeShopExchangeResult = (netpackage.registerObj as CumulativeRechargeShopExchangeInfoPackage).result;
                        GetShopExchangeServerCallback(cumulativeRechargeShopExchangeResult);
                        break;
                    default:
                        break;
                }
        }
    }

    /// <summary>
    /// 基础信息请求
    /// </summary>
    public void SendBaseReq()
    {
        // Asks for the list with no parameters. If the view is closed, it also asks for all three
        // boxes, so their data is being fetched while the list reply opens the window.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "cumulative_recharge_list_info");
        QMsgService.Instance.SendMsg(package);
        if (!DDZUIMgr.Instance.GetWindowActive<UICumulativeRechargeView>())
        {
            SendGiftBoxItemReq("low");
            SendGiftBoxItemReq("high");
            SendGiftBoxItemReq("very_high");
        }
    }

    /// <summary>
    /// 传参带子界面tog
    /// </summary>
    /// <param name="showGiftBox"></param>
    public void SendBaseReqWithParam(string showGiftBox)
    {
        // Same as SendBaseReq, but the query carries the tab id the caller wants to show. If the
        // params object is not the expected type, the request is still sent without it.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeQueryShowActionVo>("dizhu", "cumulative_recharge_list_info");
        CumulativeRechargeQueryShowActionVo vo = package.@params as CumulativeRechargeQueryShowActionVo;
        if (vo != null)
        {
            vo.queryShowGiftBox = showGiftBox;
        }
        QMsgService.Instance.SendMsg(package);
        if (!DDZUIMgr.Instance.GetWindowActive<UICumulativeRechargeView>())
        {
            SendGiftBoxItemReq("low");
            SendGiftBoxItemReq("high");
            SendGiftBoxItemReq("very_high");
        }
    }

    /// <summary>
    /// 领取免费礼包
    /// </summary>
    public void SendFreeGiftReq()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeActionVo>("dizhu", "cumulative_recharge_get_free");
        CumulativeRechargeActionVo vo = package.@params as CumulativeRechargeActionVo;
        // The package is built first, but it is sent only when the selected tier has a non-null
        // entry in GiftBoxes; otherwise the method returns without any message or tip.
        if (GiftBoxes != null && GiftBoxes.ContainsKey(cumulativeRechargeType) && GiftBoxes[cumulativeRechargeType] != null)
        {
            vo!.giftBoxId = GiftBoxes[cumulativeRechargeType].id;
            QMsgService.Instance.SendMsg(package);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 每日累计抽奖
    /// </summary>
    public void SendGachaReq()
    {
        // Same guard as SendFreeGiftReq: the box id comes from the selected tier, and nothing is
        // sent until GiftBoxes holds that tier.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeActionVo>("dizhu", "cumulative_recharge_draw_reward");
        CumulativeRechargeActionVo vo = package.@params as CumulativeRechargeActionVo;
        if (GiftBoxes != null && GiftBoxes.ContainsKey(cumulativeRechargeType) && GiftBoxes[cumulativeRechargeType]!=null)
        {
            vo!.giftBoxId = GiftBoxes[cumulativeRechargeType].id;
            QMsgService.Instance.SendMsg(package);
        }
        else
        {
            return;
        }
        
    }

    /// <summary>
    /// 请求宝箱数据
    /// </summary>
    /// <param name="id">low、high、very_high</param>
    public void SendGiftBoxItemReq(string id)
    {
        // Takes the server id directly, so it works before GiftBoxes exists; SendBaseReq uses it
        // that way.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeActionVo>("dizhu", "cumulative_recharge_gift_box_info");
        (package.@params as CumulativeRechargeActionVo).giftBoxId = id;
        // Opening all three gates makes this request's reply raise GETBOXINFO, even if ClearData
        // had closed them before.
        canRefreshBoxInfoHigh = true;
        canRefreshBoxInfoLow = true;
        canRefreshBoxInfoUltra = true;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 重置奖池
    /// </summary>
    public void SendResetPoolReq()
    {
        // Same guard as the gacha request. On success, GetResetPoolServerCallback refreshes the
        // list and the tier named in the reply.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeActionVo>("dizhu", "cumulative_recharge_reset_pool");
        CumulativeRechargeActionVo vo = package.@params as CumulativeRechargeActionVo;
        if (GiftBoxes != null && GiftBoxes.ContainsKey(cumulativeRechargeType) && GiftBoxes[cumulativeRechargeType] != null)
        {
            vo!.giftBoxId = GiftBoxes[cumulativeRechargeType].id;
            QMsgService.Instance.SendMsg(package);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 请求宝箱商店（奖池展示）数据
    /// </summary>
    /// <param name="boxId">low、high、very_high</param>
    public void SendShopInfoReq(string boxId)
    {
        // Shop data for one tier, identified by its server id. The reply is cached by
        // GetShopServerCallback.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeActionVo>("dizhu", "cumulative_recharge_exchange_shop_info");
        (package.@params as CumulativeRechargeActionVo).giftBoxId = boxId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 兑换请求
    /// </summary>
    public void SendRequestTreasureBoxShopExchange(int id, string boxId)
    {
        // id is the exchange entry to redeem and boxId is the tier's server id. Both are set with
        // no check before sending.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<CumulativeRechargeExchangeActionVo>("dizhu", "cumulative_recharge_exchange_item");
        CumulativeRechargeExchangeActionVo vo = package.@params as CumulativeRechargeExchangeActionVo;
        vo.exchangeId = id;
        vo.giftBoxId = boxId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 免费领取服务器回调
    /// </summary>
    private void GetFreeGiftServerCallback(CumulativeRechargeFreeGiftInfoResult cumulativeRechargeFreeGiftInfo)
    {
        // A null reply shows a generic failure tip. isOk == 0 is taken as "already claimed today",
        // and any other value counts as success.
        if (cumulativeRechargeFreeGiftInfo != null)
        {
            if (cumulativeRechargeFreeGiftInfo.isOk == 0)
            {
                GameCommon.ShowTips("您今日已领取免费奖励，请明日再来");
                return;
            }
            else
            {
                // Turns the server's reward entries into RewardItem objects for the standard
                // reward popup, keeping their order.
                List<RewardItem> rewards = new List<RewardItem>();
                foreach (CumulativeRechargeFreeGiftRewardItem item in cumulativeRechargeFreeGiftInfo.freeRewards)
                {
                    rewards.Add(new RewardItem(item.itemId, item.count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards);
                EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_GETFREEGIFT);

                // The red point to clear and the box to refresh come from the reply's giftBoxId,
                // not from the selected tier. The red point is cleared on the cached box at once,
                // and the fresh list and box data follow.
                switch (cumulativeRechargeFreeGiftInfo.giftBoxId)
                {
                    case "low":
                        cumulativeRechargeFortuneBoxInfoResult.freeRewardsRedPoint = false;
                        SendBaseReq();
                        SendGiftBoxItemReq("low");
                        break;
                    case "high":
                        cumulativeRechargeLuxuryBoxInfoResult.freeRewardsRedPoint = false;
                        SendBaseReq();
                        SendGiftBoxItemReq("high");
                        break;
                    case "very_high":
                        cumulativeRechargeUltraBoxInfoResult.freeRewardsRedPoint = false;
                        SendBaseReq();
                        SendGiftBoxItemReq("very_high");
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            GameCommon.ShowTips("领取失败，请稍后再试");
        }
    }

    /// <summary>
    /// 礼包服务器回调
    /// </summary>
    private void GetGiftBoxServerCallback(CumulativeRechargeBoxInfoResult cumulativeRechargeBoxInfo)
    {
        // Failed or null replies are ignored with no tip, so the view keeps its last cached box
        // for that tier.
        if (cumulativeRechargeBoxInfo != null && cumulativeRechargeBoxInfo.isOk == 1)
        {
            switch (cumulativeRechargeBoxInfo.giftBoxId)
            {
                case "low":
                    cumulativeRechargeFortuneBoxInfoResult = cumulativeRechargeBoxInfo;
                    // Example: after ClearData, canRefreshBoxInfoLow is false, so the next "low"
                    // reply is cached and the flag set to true with no event. The reply after that
                    // raises GETBOXINFO.
                    if (!canRefreshBoxInfoLow)
                    {
                        canRefreshBoxInfoLow = true;
                        return;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_GETBOXINFO, cumulativeRechargeBoxInfo.giftBoxId);
                    break;

                case "high":
                    cumulativeRechargeLuxuryBoxInfoResult = cumulativeRechargeBoxInfo;
                    if (!canRefreshBoxInfoHigh)
                    {
                        canRefreshBoxInfoHigh = true;
                        return;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_GETBOXINFO, cumulativeRechargeBoxInfo.giftBoxId);
                    break;

                case "very_high":
                    cumulativeRechargeUltraBoxInfoResult = cumulativeRechargeBoxInfo;
                    if (!canRefreshBoxInfoUltra)
                    {
                        canRefreshBoxInfoUltra = true;
                        return;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_GETBOXINFO, cumulativeRechargeBoxInfo.giftBoxId);
                    break;

                default:
                    break;
            }
        }
        else
        {
            return;
        
        }
    }

    /// <summary>
    /// 抽奖服务器回调
    /// </summary>
    private void GetGachaServerCallback(CumulativeRechargeGachaResult cumulativeRechargeGachaInfo)
    {
        // On success the reply is stored first, so the step after the animation can read it even
        // though this method does not show the reward.
        if (cumulativeRechargeGachaInfo!=null && cumulativeRechargeGachaInfo.isOk == 1)
        {
            cumulativeRechargeGachaResult = cumulativeRechargeGachaInfo;
            CumulativeRechargeBoxInfoResult currentBox=null;
            switch (cumulativeRechargeGachaInfo.giftBoxId)
            {               
                case "low":
                    currentBox = cumulativeRechargeFortuneBoxInfoResult;
                    break;
                case "high":
                    currentBox = cumulativeRechargeLuxuryBoxInfoResult;                   
                    break;
                case "very_high":
                    currentBox = cumulativeRechargeUltraBoxInfoResult;                  
                    break;
                default:
                    break;
            }
            // Patches the cached box right away: the draw count comes from the server, and the
            // drawn slot at rewardIndex is marked exist = 0. If no box is cached for that tier,
            // the patch is skipped but the animation event is still sent.
            if (currentBox != null) 
            {
                currentBox.drawCount = cumulativeRechargeGachaInfo.drawChanceCount;
                currentBox.poolRewards[cumulativeRechargeGachaInfo.rewardIndex].exist = 0;         
            }            
            // Reward display and data refresh wait for GetGachaServerCallbackAfterAnimation, which
            // reads the stored result.
            EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_GACHAANIMATION);
        }
        else 
        {
            GameCommon.ShowTips("网络错误，请稍后再试");
        }      
    }


    /// <summary>
    /// 抽中中奖动画后的回调
    /// </summary>
    public void GetGachaServerCallbackAfterAnimation()
    {
        // Does nothing until a gacha has succeeded. The refresh requests go out before the popup
        // opens.
        if (cumulativeRechargeGachaResult != null)
        {
            // 更新界面
            SendBaseReq();
            SendGiftBoxItemReq(cumulativeRechargeGachaResult.giftBoxId);

            List<RewardItem> rewards = new List<RewardItem>()
            {
                new RewardItem(cumulativeRechargeGachaResult.reward.itemId,cumulativeRechargeGachaResult.reward.count)
            };
            // A big reward gets a second "go exchange" button, which raises OPENSHOP and closes
            // the popup. Other rewards get only the confirm button.
            if (cumulativeRechargeGachaResult.isBigReward)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, null, "确定", () =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_OPENSHOP);
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                }, anBtnDesc: "去兑换");
            }
            else
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, null, "确定");
            }
        }
    }

    /// <summary>
    /// 重置奖池
    /// </summary>
    private void GetResetPoolServerCallback(CumulativeRechargeResetInfoResult cumulativeRechargeResetInfoResult)
    {
        // On success, only the list and the reset tier are fetched again. The pool contents come
        // back through the normal box-info path.
        if (cumulativeRechargeResetInfoResult != null && cumulativeRechargeResetInfoResult.isOk == 1)
        {
            SendBaseReq();
            SendGiftBoxItemReq(cumulativeRechargeResetInfoResult.giftBoxId);
        }
        else
        {
            GameCommon.ShowTips("网络错误，请稍后再试");
        }

    }

    /// <summary>
    /// 请求宝箱商店（奖池展示）服务器回调
    /// </summary>
    private void GetShopServerCallback(CumulativeRechargeShopInfoResult cumulativeRechargeShopInfo)
    {
        // Caches the shop for the tier in the reply. REFRESHSHOP is sent even when the id is not
        // recognised and nothing was stored.
        if (cumulativeRechargeShopInfo != null && cumulativeRechargeShopInfo.isOk == 1)
        {
            switch (cumulativeRechargeShopInfo.giftBoxId)
            {
                case "low":
                    cumulativeRechargeFortuneShopInfoResult = cumulativeRechargeShopInfo;
                    break;
                case "high":
                    cumulativeRechargeLuxuryShopInfoResult = cumulativeRechargeShopInfo;
                    break;
                case "very_high":
                    cumulativeRechargeUltraShopInfoResult = cumulativeRechargeShopInfo;
                    break;
                default:
                    break;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHSHOP);
        }
        else 
        {
            GameCommon.ShowTips("网络错误，请稍后再试");
        }      
    }

    /// <summary>
    /// 兑换物品服务器回调
    /// </summary>
    private void GetShopExchangeServerCallback(CumulativeRechargeShopExchangeResult cumulativeRechargeShopExchangeInfo)
    {
        // isOk == 0 shows the server's tip, or a fixed failure text when the tip is null or empty.
        // Success refreshes the list, that tier's shop and its box, then shows the exchanged
        // items.
        if (cumulativeRechargeShopExchangeInfo != null)
        {
            if (cumulativeRechargeShopExchangeInfo.isOk == 0)
            {
                GameCommon.ShowTips(string.IsNullOrEmpty(cumulativeRechargeShopExchangeInfo.tip) ? "领取失败，请稍后再试": cumulativeRechargeShopExchangeInfo.tip);
                return;
            }
            else
            {
                SendBaseReq();
                SendShopInfoReq(cumulativeRechargeShopExchangeInfo.giftBoxId);
                SendGiftBoxItemReq(cumulativeRechargeShopExchangeInfo.giftBoxId);
                List<RewardItem> rewards = new List<RewardItem>();
                foreach (CumulativeRechargeBigRewardItem item in cumulativeRechargeShopExchangeInfo.rewards)
                {
                    rewards.Add(new RewardItem(item.itemId, item.count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards);
            }
        }
        else
        {
            GameCommon.ShowTips("网络错误，请稍后再试");
            return;
        }
    }
    #endregion

    /// <summary>
    /// Drops all cached replies and GiftBoxes, so the free gift, gacha and reset requests send
    /// nothing until a new list-info reply arrives. It also closes the Low and High gates, so their
    /// next box replies are cached without raising GETBOXINFO.
    /// </summary>
    public void ClearData()
    {
        cumulativeRechargeFortuneBoxInfoResult = null;
        cumulativeRechargeLuxuryBoxInfoResult = null;
        cumulativeRechargeUltraBoxInfoResult = null;
        cumulativeRechargeFortuneShopInfoResult = null;
        cumulativeRechargeLuxuryShopInfoResult = null;
        cumulativeRechargeUltraShopInfoResult = null;
        cumulativeRechargeGachaResult = null;
        cumulativeRechargeBasePackageResult = null;
        shopItemList?.Clear();
        shopItemList = null;
        GiftBoxes?.Clear();
        GiftBoxes = null;
        canRefreshBoxInfoHigh= false;
        canRefreshBoxInfoLow= false;
    }

}
}
