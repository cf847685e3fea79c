/*
 * Keeps the client-side cache of decoration-store data and sends every "decoration" module request
 * to the server. Send methods build a package for an action name, and handlerDecoration receives
 * the replies and dispatches on the same action names. Replies fill shared state: the per-tab list
 * cache, the worn-item dictionaries, per-seat display data and the magic-expression tables. Wear
 * and buy replies only record a pending follow-up in withAction. That follow-up runs when the next
 * product or item list reply arrives, or once every needed cache is filled in the store-opening
 * case. The display helpers then read the cached worn data to build DecorationRewardData and to
 * set up images, effects and text colours.
 */
using DDZ.UI;
using DG.Tweening;
using Newtonsoft.Json;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;

namespace DDZ
{
/// <summary>
/// 装饰球优化管理器
/// </summary>
public class DecorationMgr : Singleton<DecorationMgr>
{
    //PUBLIC
    public Dictionary<int, DecorationList> decorationList = new Dictionary<int, DecorationList>();
    /// <summary>
    /// Worn decoration for the local player, keyed by the string "tab" followed by the tab id (for
    /// example "tab3"). Rebuilt from scratch on each all_wear reply.
    /// </summary>
    public Dictionary<string, WoreItemData> isWoreDecorationTabDic = new Dictionary<string, WoreItemData>();
    /// <summary>
    /// Store tab titles from the tabInfo reply. OpenDecorationStore reads element 0 to choose the
    /// first tab shown.
    /// </summary>
    public List<BagOrDecorationTabResult> decorationTypeList;

    /// <summary>
    /// Result of the last treasure reply. CheckOpenViewShow will not open the store while this is
    /// null.
    /// </summary>
    public TreasureProduct treasureProduct;
    /// <summary>
    /// Last all_wear reply, kept so DealGetAllWearReqFunc can read it after the switch assigns it.
    /// </summary>
    public DecorationAllWear decorationAllWear;
    /// <summary>
    /// Last wear or unwear reply. DealWearReqFunc reads its errorCode and errorMsg.
    /// </summary>
    public DecorationWearItem decorationWearItem;
    /// <summary>
    /// Last buy or treasureBuy reply. The WithTabRefreshBuy follow-up reads itemInfo.kindId from it
    /// later.
    /// </summary>
    public DecorationBuyItem decorationBuyItem;
    public DecorationViewNew decorationViewNew;

    /// <summary>
    /// Filled by GetMagicExpressionForUser from the items of key 5 in decorationList, skipping
    /// system-default entries.
    /// </summary>
    public Dictionary<int, int> magicExpressionForUser = new Dictionary<int, int>();//个人的魔法表情信息。key为kindid，value为拥有数量
    /// <summary>
    /// Filled by GetMagicExpressionProducts from the products of key 5 in decorationList, using
    /// each product's cost count.
    /// </summary>
    public Dictionary<int, int> magicExpressionProducts = new Dictionary<int, int>();//商城的魔法表情信息。key为kindid，value为花费数量

    public List<List<DecorationItem>> showItemInfo = new List<List<DecorationItem>>();

    /// <summary>
    /// Pending follow-up that DealGetDecorationListReqActionFunc or CheckOpenViewShow consumes.
    /// Each consumer resets it to WithNull, so one follow-up runs at most once.
    /// </summary>
    public DecorationGetListWithAction withAction;
    public int lefttabid = -1;
    public int weartab = -1;

    /// <summary>
    /// Scene entry from the last all_wear reply. JudgeDefaultSence compares against its pic, so
    /// that method needs an all_wear reply containing a scene entry first.
    /// </summary>
    public DecorationItem BackgroundPicIngame;

    /// <summary>
    /// When true, successful wear, one-key-wear and buy replies queue WithTabRefreshScene instead
    /// of the wear or buy refresh.
    /// </summary>
    public bool inSceneChooseView;

    /// <summary>
    /// Set only after an all_wear reply with a non-null list has been processed. GetLoginCurrScene
    /// falls back to scene 101 until then.
    /// </summary>
    public bool isLoginReturn;

    /// <summary>
    /// Points at the same DecorationList object stored in decorationList for the scene tab, so
    /// later in-place updates to that entry show through it.
    /// </summary>
    public DecorationList SenceInfoList;

    /// <summary>
    /// Holds the decoration list of the reply being handled. Its tabId decides which cache entry is
    /// filled and which follow-ups run.
    /// </summary>
    private DecorationList tempDecorationInfo;

    /// <summary>
    /// Display data per seat, keyed first by seat position and then by integer tab id. Key 1001
    /// holds the local player's own entry, written by SetMyDecoration.
    /// </summary>
    public Dictionary<int, Dictionary<int, WoreItemData>> DicDecorationInfo = new Dictionary<int, Dictionary<int, WoreItemData>>();

    /// <summary>
    /// kindId list from the previous all_wear reply, compared element by element with the next
    /// reply to set all_wear_change.
    /// </summary>
    public List<DecorationItem> pre_all_wear;
    public bool all_wear_change;

    /// <summary>
    /// Item id of an in-game wear click that is waiting for its reply. -1 means none is pending.
    /// DealWearReqFunc reports it to analytics on success and resets it.
    /// </summary>
    public long ClickIngameItem = -1;
    public int ClickInStoreScenceKindid = 13634;
    /// <summary>
    /// Catalogue of every decoration item keyed by itemId string, filled by the all_itemId_new
    /// reply. The wearability checks and the one-click list depend on it having arrived.
    /// </summary>
    private Dictionary<string, DecorationItemInfo> allDecorationItem = new Dictionary<string, DecorationItemInfo>();
    /// <summary>
    /// Tab the store window should open on, set by OpenDecorationStore when useListData is true.
    /// </summary>
    public int willShowTabInDecorationStore;
    /// <summary>
    /// The same dictionary object as seat 1001 in DicDecorationInfo at the last SetMyDecoration
    /// call. It is a reference, not a copy.
    /// </summary>
    public Dictionary<int, WoreItemData> myDecorationDicBeforeGuide = null;

    /// <summary>
    /// When false, the tip after the next successful wear reply is suppressed. DealWearReqFunc sets
    /// it back to true after every wear or unwear reply.
    /// </summary>
    public bool showWearTip = true;
    public void RegisterEvent()
    {
        
    }

    public void UnRegisterEvent()
    {
        
    }

    /// <summary>
    /// 网络消息注册
    /// </summary>
    public void RegisterMsg()
    {

    }

    /// <summary>
    /// 网络消息反注册
    /// </summary>
    public void UnRegisterMsg()
    {
        
    }

    protected override void Init()
    {
        RegisterEvent();
        RegisterMsg();
        // Every reply of the "decoration" module, whatever its action, arrives at
        // handlerDecoration.
        QMsgService.Instance.RegisterMsg("decoration", handlerDecoration);
    }
    /// <summary>
    /// Cleared when any item-list reply arrives. Nothing else in this class sets it.
    /// </summary>
    public bool isRefreshing = false;
    /// <summary>
    /// 将字符串解析成枚举类型
    /// </summary>
    /// <typeparam name="T">返回的枚举类别</typeparam>
    /// <param name="str">字符串</param>
    /// <returns></returns>
    public T ToEnum<T>(string str)
    {
        // Enum.Parse is case-sensitive and throws on null, unknown names or a non-enum T. Each of
        // these cases returns default(T) instead, the zero value of the enum.
        try
        {
            return (T)Enum.Parse(typeof(T), str);
        }
        catch
        {
            return default(T);
        }
    }

    /// <summary>
    /// Merges one catalogue item into a one-click wear list, keeping at most one item per tab and
    /// preferring the higher level. For example, if the list holds a tab-3 item at a lower level
    /// and itemId is a tab-3 item at a higher level, the old one is removed and the new one
    /// appended. An equal or higher existing level keeps the old entry. Ids missing from
    /// allDecorationItem and items of tab 5 are ignored.
    /// </summary>
    public void AddOneClickWearList(List<DecorationItemInfo> list, string itemId)
    {
        DecorationItemInfo tempInfo = null;
        if (allDecorationItem.TryGetValue(itemId, out tempInfo))
        {
            if (tempInfo != null)
            {
                if (tempInfo.tabId != 5)
                {
                    if (list.Count > 0)
                    {
                        bool sameTab = false;
                        // The scan runs backwards, so the removal plus the append at the end does
                        // not shift any index still to be visited.
                        for (int i = list.Count - 1; i >= 0; i--)
                        {
                            DecorationItemInfo curItem = list[i];
                            if (curItem.tabId == tempInfo.tabId)
                            {
                                sameTab = true;
                                if (curItem.level < tempInfo.level)
                                {
                                    list.Remove(curItem);
                                    list.Add(tempInfo);
                                }
                            }
                        }
                        // No entry of the same tab exists yet, so the item is simply appended.
                        if (!sameTab)
                        {
                            list.Add(tempInfo);
                        }
                    }
                    else 
                    {
                        list.Add(tempInfo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only for an item present in the catalogue whose tab is not 5, which is the same tab
    /// that AddOneClickWearList skips. Unknown ids give false.
    /// </summary>
    public bool IsCanWearItem(string itemId)
    {
        DecorationItemInfo tempInfo = null;
        if (allDecorationItem.TryGetValue(itemId, out tempInfo))
        {
            if (tempInfo != null)
            {
                if (tempInfo.tabId != 5)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when the catalogue entry's tab is 13. Unknown ids give false.
    /// </summary>
    public bool IsRoleItem(string itemId)
    {
        DecorationItemInfo tempInfo = null;
        if (allDecorationItem.TryGetValue(itemId, out tempInfo))
        {
            if (tempInfo != null)
            {
                if (tempInfo.tabId == 13)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when the catalogue entry's tab is 1. Unknown ids give false.
    /// </summary>
    public bool IsSceneItem(string itemId)
    {
        DecorationItemInfo tempInfo;
        if (allDecorationItem.TryGetValue(itemId, out tempInfo))
        {
            if (tempInfo != null)
            {
                if (tempInfo.tabId == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sends all collected kind ids in one one_key_wear request, then empties the list even when
    /// nothing was sent. The caller can then start a new selection with the same list object.
    /// </summary>
    public void OneClickWear(List<DecorationItemInfo> list)
    {
        int count = list.Count;
        if (count > 0)
        {
            int[] kindIds = new int[count];
            for (int i = 0; i < count; i++)
            {
                DecorationItemInfo curItem = list[i];
                kindIds[i] = curItem.kindId;
            }
            SetDecorationWearByKindIDs(kindIds);
        }
        list.Clear();
        list.TrimExcess();
    }

    #region 请求装饰球
    /// <summary>
    /// 请求装饰球装扮页面分类标题
    /// </summary>
    public void GetDecorationTypeList()
    {
        // The reply is handled in the tabInfo case of handlerDecoration.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("decoration", "tabInfo");
        QMsgService.Instance.SendMsg(package);
    }
  

    /// <summary>
    /// 请求装饰页面夺宝信息
    /// </summary>
    public void GetDecorationTreasure()
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("decoration", "treasure");
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 请求装饰页商品列表
    /// </summary>
    /// <param name="type">类型，默认0</param>
    public void GetDecorationListByType(int type)
    {
        // One request per tab. Each product reply is merged into decorationList under its own
        // tabId.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationTabVo>("decoration", "oneKindProductInfo");
        (package.@params as DecorationTabVo).tabId = type;
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 请求装饰页外观列表
    /// </summary>
    public void GetDecorationList()
    {
        // Sends 12 separate requests (tabs 1 to 13 except 7), and each reply is handled on its own
        // as it arrives.
        for (int i = 1; i <= 13; i++)
        {
            if (i != 7)
            {
                GetDecorationListByType(i);
                
            }
        }
          
    }
    /// <summary>
    /// 请求装饰页外观商品列表
    /// </summary>
    /// <param name="type">类型，默认0</param>
    public void GetDecorationItemsByType(int type)
    {
        // One request per tab. Each item reply fills or replaces only the items of that tab's
        // cache entry.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationTabVo>("decoration", "oneKindItemInfo");
        (package.@params as DecorationTabVo).tabId = type;
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 请求装饰页外观列表
    /// </summary>
    public void GetDecorationItems()
    {
        // Sends 10 requests (tabs 1 to 11 except 7).
        for (int i = 1; i <= 11 ; i++)
        {
            if (i != 7)
                GetDecorationItemsByType(i);
        }
    }
    /// <summary>
    /// 获取玩家装扮
    /// </summary>
    public void GetDecorationAllWear()
    {
        // The reply rebuilds isWoreDecorationTabDic and seat 1001 through DealGetAllWearReqFunc.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("decoration", "all_wear");
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// No case named spec_wear appears in handlerDecoration, so a reply under that action name
    /// reaches no branch of the switch.
    /// </summary>
    public void GetDecorationSpecWear(int searchTabId)
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationSpecWearActionVo>("decoration", "spec_wear");
        (package.@params as DecorationSpecWearActionVo).tabId = searchTabId;
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 根据Item使用/卸下装扮
    /// </summary>
    public void SetDecorationWearByItemID(long itemId)
    {
        // Sends only itemId, leaving kindId unset. The room id is read from AnchorCompetitionMgr
        // at send time.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationWearItemActionVo>("decoration", "wear");
        DecorationWearItemActionVo vo = package.@params as DecorationWearItemActionVo;
        vo.itemId = itemId;
        vo.roomId = AnchorCompetitionMgr.Instance.curRoomId;
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 根据kind使用/卸下装扮
    /// </summary>
    public void SetDecorationWearByKindID(int kindId)
    {
        // Same wear action as the item-id version, but identifies the decoration by kindId.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationWearItemActionVo>("decoration", "wear");
        DecorationWearItemActionVo vo = package.@params as DecorationWearItemActionVo;
        vo.kindId = kindId;
        vo.roomId = AnchorCompetitionMgr.Instance.curRoomId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 根据Itemids使用/卸下装扮
    /// </summary>
    public void SetDecorationWearByItemIDs(long[] itemIds)
    {
        // Both this and the kind-id variant use one_key_wear. Whichever array is set identifies
        // the items.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationWearItemsActionVo>("decoration", "one_key_wear");
        DecorationWearItemsActionVo vo = package.@params as DecorationWearItemsActionVo;
        vo.itemIds = itemIds;
        vo.roomId = AnchorCompetitionMgr.Instance.curRoomId;
        QMsgService.Instance.SendMsg(package);
    }
    /// <summary>
    /// 一键使用/卸下装扮
    /// </summary>
    public void SetDecorationWearByKindIDs(int[] kindIds)
    {
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationWearItemsActionVo>("decoration", "one_key_wear");
        DecorationWearItemsActionVo vo = package.@params as DecorationWearItemsActionVo;
        vo.kindIds = kindIds;
        vo.roomId = AnchorCompetitionMgr.Instance.curRoomId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 卸下装扮
    /// </summary>
    public void SetDecorationUnWear(long searchItemId)
    {
        // Uses the unwear action and sets only itemId. No room id is set, unlike the wear
        // requests. The reply goes through the same DealWearReqFunc as wear.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationWearItemActionVo>("decoration", "unwear");
        DecorationWearItemActionVo vo = package.@params as DecorationWearItemActionVo;
        vo.itemId = searchItemId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 购买装扮
    /// </summary>
    public void BuyDecorationItem(string searchProductId, int count, string spendId)
    {
        //GA打点 玩家选择装扮进行兑换
        MonoSingleton<GAHelper>.Instance.GAExchange(searchProductId, count.ToString(), "1", spendId);
        // count and spendId only feed the analytics call above. The server request carries just
        // productId.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationBuyProductActionVo>("decoration", "buy");
        DecorationBuyProductActionVo vo = package.@params as DecorationBuyProductActionVo;
        vo.productId = searchProductId;
        QMsgService.Instance.SendMsg(package);
    }


    /// <summary>
    /// 购买夺宝
    /// </summary>
    public void BuyDecorationTreasureItem(string searchProductId, int count)
    {
        //GA打点 夺宝购买装扮
        MonoSingleton<GAHelper>.Instance.GAExchange(searchProductId, count.ToString(), "1", "item:6666");

        // Analytics always records the spend id "item:6666" for treasure purchases. The request
        // itself carries only productId.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationBuyProductActionVo>("decoration", "treasureBuy");
        DecorationBuyProductActionVo vo = package.@params as DecorationBuyProductActionVo;
        vo.productId = searchProductId;
        QMsgService.Instance.SendMsg(package);
    }



    /// <summary>
    /// 处理last_viewed_id 用于去红点
    /// </summary>
    public void DecorationItemViewNew(int searchTabId,int searchKindId)
    {
        // A reply whose result is true triggers a red-point refresh for "decoration".
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DecorationViewNewActionVo>("decoration", "view_new");
        DecorationViewNewActionVo vo = package.@params as DecorationViewNewActionVo;
        vo.tabId = searchTabId;
        vo.kindId = searchKindId;
        QMsgService.Instance.SendMsg(package);
    }

    /// <summary>
    /// 发送Req 获取全部Item的表 用于判断最大等级
    /// </summary>
    public void SendReqAllDecorationItem()
    {
        // The reply replaces allDecorationItem, which the one-click and wearability checks need.
        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("decoration", "all_itemId_new");
        QMsgService.Instance.SendMsg(package);
    }
    #endregion

    #region 处理装饰球网络回包
    /// <summary>
    /// Dispatches every decoration reply by action name. List replies also run the pending
    /// withAction follow-up, while wear and buy replies only queue one. A reply with a null
    /// registerObj is dropped before any state changes.
    /// </summary>
    public void handlerDecoration(TMsgBody netpackage)
    {
        if (netpackage.registerObj == null)
            return;
        switch (netpackage.ActionName)
        {
            //装饰球请求装饰球分类标题
            case "tabInfo":
                DecorationTypeListPackage tlp = netpackage.registerObj as DecorationTypeListPackage;
                DecorationTypeList tlr = tlp.result;
                decorationTypeList = tlr.tabInfo;
                GameCommon.ColorDebug("devtester say tab 收到协议：" + decorationTypeList?.ToString());
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_UPDATE_LEFTTAB);
                break;
            //装饰球请求装饰球页面夺宝信息
            case "treasure":
                var treasure = netpackage.registerObj as DecorationTreasurePackage;
                var result1 = treasure.result;

                treasureProduct = result1.info;
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_TREASURE_DATAPUSH);
				break;
            //装饰球请求装饰球商品列表
            case "oneKindProductInfo":
                var decorationListPackage = netpackage.registerObj as DecorationListPackage;
                var decorationListResult = decorationListPackage.result;
                tempDecorationInfo = decorationListResult.decorationInfo;
                // The first reply for a tab stores the whole list object. Later product replies
                // overwrite only products, so items loaded by oneKindItemInfo survive.
                if (!decorationList.ContainsKey(tempDecorationInfo.tabId))
                {
                    decorationList.Add(tempDecorationInfo.tabId, tempDecorationInfo);
                }
                else
                {
                    decorationList[tempDecorationInfo.tabId].products = tempDecorationInfo.products;
                }

                if (tempDecorationInfo.tabId == (int)DecorationType.Scene)
                {
                    this.setSenceinfoList();
                }
                if (tempDecorationInfo.tabId == (int)DecorationType.Emoji)
                {
                    GetMagicExpressionProducts();
                }
                // Runs a pending follow-up, if any, now that fresh list data exists.
                // CheckOpenViewShow then checks whether enough is cached to open the store.
                DealGetDecorationListReqActionFunc();
                CheckOpenViewShow();
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_UPDATEDATA, tempDecorationInfo.tabId);
                break;
            //装饰球请求装饰球外观列表
            case "oneKindItemInfo":
                var decorationListPackage1 = netpackage.registerObj as DecorationListPackage;
                var decorationListResult1 = decorationListPackage1.result;
                tempDecorationInfo = decorationListResult1.decorationInfo;
                // Mirror of the product branch: later item replies replace only items, keeping
                // previously cached products.
                if (!decorationList.ContainsKey(tempDecorationInfo.tabId))
                {
                    decorationList.Add(tempDecorationInfo.tabId, tempDecorationInfo);
                }
                else
                {
                    decorationList[tempDecorationInfo.tabId].items = tempDecorationInfo.items;
                }
                // After the head tab's items arrive, the currently worn head picture is pushed to
                // UserData.
                if (tempDecorationInfo.tabId == (int)DecorationType.UserHead)
                {
                    this.GetCurrentHead();
                }
                if (tempDecorationInfo.tabId == (int)DecorationType.Scene)
                {
                    this.setSenceinfoList();
                }
                if (tempDecorationInfo.tabId == (int)DecorationType.Emoji)
                {
                    GetMagicExpressionForUser();
                }
                DealGetDecorationListReqActionFunc();
                EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_DATAPUSH, tempDecorationInfo.tabId);
                if (isRefreshing)
                {
                    isRefreshing = false;
                }
                break;
            //装饰球获取玩家装扮
            case "all_wear":
                // A null result leaves the previous worn dictionaries untouched.
                var decorationAllWearPackage = netpackage.registerObj as DecorationAllWearPackage;
                decorationAllWear = decorationAllWearPackage.result;
                if (decorationAllWear != null)
                {
                    DealGetAllWearReqFunc();
                }
                break;
            //wear请求返回包
            case "wear":
                var package = netpackage.registerObj as DecorationWearItemPackage;
                decorationWearItem = package.result;
                if (decorationWearItem != null)
                {
                    DealWearReqFunc();
                }
                break;
            // The server reply is not inspected here. The follow-up is queued and user info is
            // re-requested. The tab refresh itself fires when the next list reply arrives.
            case "one_key_wear":
                if (inSceneChooseView)
                {
                    withAction = DecorationGetListWithAction.WithTabRefreshScene;
                }
                else
                {
                    withAction = DecorationGetListWithAction.WithTabRefreshWear;
                }
                GameCommon.ShowTips("装扮状态更改成功！");
                Singleton<UpdateUserData>.Instance.SendMsg_UserInfo();
                break;
            case "unwear":
                var package2 = netpackage.registerObj as DecorationWearItemPackage;
                decorationWearItem = package2.result;
                if (decorationWearItem != null)
                {
                    DealWearReqFunc();
                }
                break;
            case "buy":
                var decorationBuyItemPackage = netpackage.registerObj as DecorationBuyItemPackage;
                decorationBuyItem = decorationBuyItemPackage.result;
                DealBuyReqFunc();
                break;
            case "treasureBuy":
                var decorationBuyItemPackage2 = netpackage.registerObj as DecorationBuyItemPackage;
                decorationBuyItem = decorationBuyItemPackage2.result;
                DealBuyReqFunc();
                break;
            case "view_new":
                var decorationViewNewPackage = netpackage.registerObj as DecorationViewNewPackage;
                decorationViewNew = decorationViewNewPackage.result;
                // This dereferences the reply result directly, so a reply must carry a result
                // object.
                if (decorationViewNew.result == true)
                {
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("decoration");
                }
                break;
            // Rebuilds the catalogue from scratch. Each itemId is split on ':' and the part after
            // the first colon becomes kindId, so "item:42" gives 42. An id with no colon logs an
            // error and keeps its previous kindId. A duplicate itemId keeps the first entry seen.
            case "all_itemId_new":      
                AllDecorationItemPackageResult ap = (netpackage.registerObj as AllDecorationItemPackage).result;
                allDecorationItem.Clear();
                int itemTabLength = ap.decorations.Count;
                for (int i = 0; i < itemTabLength; i++)
                {
                    DecorationItemTabInfo tab = ap.decorations[i];
                    int itemCount = tab.items.Count;
                    for (int j = 0; j < itemCount; j++)
                    {
                        DecorationItemInfo nowitem = tab.items[j];
                        string[] itemStr = nowitem.itemId.Split(':');
                        nowitem.tabId = tab.tabId;
                        // An unrecognised levelType string becomes the zero DecorationLevelType
                        // through ToEnum, which affects the level comparison in
                        // AddOneClickWearList.
                        nowitem.level = ToEnum<DecorationLevelType>(nowitem.levelType);
                        if (itemStr.Length >= 2)
                        {
                            nowitem.kindId = int.Parse(itemStr[1]);
                        }
                        else
                        {
                            Debug.LogError("all_itemId_new 包中 itemI的返回格式不正确");
                        }
                        if (!allDecorationItem.ContainsKey(nowitem.itemId))
                        {
                            allDecorationItem.Add(nowitem.itemId, nowitem);
                        }
                    }
                }
                break;

        }
    }

	/// <summary>
	/// Runs the follow-up queued by a wear, buy or outside caller once a list reply arrives. Every
	/// branch clears withAction first, so a second list reply (several arrive after
	/// GetDecorationList) does not repeat the action.
	/// </summary>
	private void DealGetDecorationListReqActionFunc()
    {
        if (withAction == DecorationGetListWithAction.WithNull)
        {
            return;
        }
        switch (withAction)
        {
            case DecorationGetListWithAction.WithTabRefreshBuy:
                {
                    withAction = DecorationGetListWithAction.WithNull;
                    // Depends on decorationBuyItem from the last buy reply, which DealBuyReqFunc
                    // only queues this branch for when itemInfo was non-null.
                    EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_CURRENT_TAB_BUY_END, decorationBuyItem.itemInfo.kindId);
                    if (DDZUIMgr.Instance.GetWindowActive<UISenceProductShowView>())
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_SCENCE_ITEM_BUY);
                    }
                }
                break;
            case DecorationGetListWithAction.WithTabRefreshWear:
                withAction = DecorationGetListWithAction.WithNull;
                EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_CURRENT_TAB_WEAR_END);

                break;
            case DecorationGetListWithAction.WithOpenPersonalInfoWin:
                withAction = DecorationGetListWithAction.WithNull;
                Singleton<PersonalInfoMgr>.Instance.PersonalInfoDataRefresh();
                break;
            case DecorationGetListWithAction.WithOpenDescorationInGame:
                withAction = DecorationGetListWithAction.WithNull;
                DDZUIMgr.Instance.OpenWindow<UIDecorationInGameView>();
                //GA埋点 整合装扮打点
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.zbdressupclick);
                break;
            case DecorationGetListWithAction.WithOpenPersonalInHall:
                withAction = DecorationGetListWithAction.WithNull;
                Singleton<PersonalInfoMgr>.Instance.OnDecorationReqBack();
                break;
            case DecorationGetListWithAction.WithTabRefreshScene:
                withAction = DecorationGetListWithAction.WithNull;
                EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_SCENE_TAB);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Opens the store only after a WithViewShow request once the cached products look complete.
    /// Each enum value not skipped in the switch is checked only if its integer is below the cache
    /// count and present as a key. A tab that is absent or outside that range does not block
    /// opening. treasureProduct must also be non-null.
    /// </summary>
    public void CheckOpenViewShow()
    {
        if (withAction == DecorationGetListWithAction.WithViewShow)
        {
            bool cachesComplete = true;
            foreach (DecorationType decorationType in Enum.GetValues(typeof(DecorationType)))
            {
                switch (decorationType)
                {
                    case DecorationType.Designation:
                        break;
                    case DecorationType.Treasure:
                        break;
                    case DecorationType.RoleBlindBox:
                        break;
                    default:
                        {
                            if (decorationType != DecorationType.SupremeBlindBox && decorationType != DecorationType.Scene3d)
                            {
                                if ((int)decorationType < decorationList.Count && decorationList.ContainsKey((int)decorationType))
                                {
                                    if (decorationList[(int)decorationType]?.products == null)
                                    {
                                        cachesComplete = false;
                                        // This break leaves only the switch, so the loop goes on
                                        // to the remaining enum values, but cachesComplete stays
                                        // false.
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            cachesComplete = cachesComplete && treasureProduct != null;

            if (cachesComplete)
            {
                // Cleared before opening so later list replies do not reopen the store.
                withAction = DecorationGetListWithAction.WithNull;
                OpenDecorationStore(true);
            }
        }
    }


    /// <summary>
    /// A successful purchase (non-null itemInfo) only queues a refresh follow-up, choosing the
    /// scene refresh while the scene chooser is active. A failure shows the server's errorMsg.
    /// </summary>
    private void DealBuyReqFunc()
    {
        if (decorationBuyItem.itemInfo != null)
        {
            if (inSceneChooseView)
            {
                withAction = DecorationGetListWithAction.WithTabRefreshScene;
                return;
            }
            withAction = DecorationGetListWithAction.WithTabRefreshBuy;
        }
        else
        {
            GameCommon.ShowTips(decorationBuyItem.errorMsg);
        }
    }

    /// <summary>
    /// errorCode 0 counts as success. The queued refresh runs on the next list reply, and the
    /// server's message is shown as the tip unless a caller cleared showWearTip. A pending in-game
    /// click id is reported once and reset. On failure, analytics is told with item id 0.
    /// </summary>
    private void DealWearReqFunc()
    {
        if (decorationWearItem.errorCode == 0)
        {
            if (inSceneChooseView)
            {
                withAction = DecorationGetListWithAction.WithTabRefreshScene;
            }
            else
            {
                withAction = DecorationGetListWithAction.WithTabRefreshWear;
            }
            if (showWearTip) {
                GameCommon.ShowTips(decorationWearItem.errorMsg);
            }

            if (ClickIngameItem != -1) {
                //GA埋点  整合装扮点击
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationSuccess(GAHelper.GAEventName.zbdressupclick, ClickIngameItem);
                ClickIngameItem = -1;
            }
        }
        else
        {
            //GA埋点  整合装扮点击
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationFailure(GAHelper.GAEventName.zbdressupclick, 0);
        }
        // Reset on both success and failure, so turning the tip off lasts for only one reply.
        showWearTip = true;
    }

    /// <summary>
    /// Rebuilds the local player's worn data from the all_wear reply, then mirrors it into seat
    /// 1001 and updates the head-frame fields through SetSelfDecorationShow(3). It also records
    /// whether the worn set changed. When all_wear is null the dictionary is left empty and none of
    /// the later steps, including isLoginReturn, run.
    /// </summary>
    private void DealGetAllWearReqFunc()
    {
        isWoreDecorationTabDic.Clear();
        if (decorationAllWear.all_wear == null)
        {
            return;
        }
        for (int i = 0; i < decorationAllWear.all_wear.Count; i++)
        {
            // Tab ids not defined in DecorationType still get an entry, but it carries only kindId
            // with no pictures or colour.
            string key = $"tab{decorationAllWear.all_wear[i].tabId}";
            WoreItemData _itemData = new WoreItemData();
            _itemData.kindId = decorationAllWear.all_wear[i].kindId;
            //判断当前tab是否为装扮装缺
            if (Enum.IsDefined(typeof(DecorationType), decorationAllWear.all_wear[i].tabId))
            {
                //气泡挂件加载图像和加载动态时，使用pic_yuan
                if (decorationAllWear.all_wear[i].tabId == (int)DecorationType.Bubble)
                {
                    _itemData.webPic = decorationAllWear.all_wear[i].pic_yuan;
                }
                else
                {
                    _itemData.webPic = decorationAllWear.all_wear[i].pic;
                }
                _itemData.pic_dynamic_v2 = decorationAllWear.all_wear[i].pic_dynamic_v2;
                _itemData.textColor = decorationAllWear.all_wear[i].textColor;
            }
            isWoreDecorationTabDic[key] = _itemData;

            if (decorationAllWear.all_wear[i].tabId == (int)DecorationType.Scene)
            {
                this.BackgroundPicIngame = decorationAllWear.all_wear[i];
            }
        }
        //装扮数据成功返回之后，才显示监听值
        SetMyDecoration();
        isLoginReturn = true;

        DecorationRewardData headFrameReward;
        SetSelfDecorationShow(3, out headFrameReward);
        // The first reply always counts as a change. A list of a different length also counts as a change.
        // Otherwise the kindIds are compared position by position. For example, a previous list of
        // [3, 5] and a new list of [3, 6] compare unequal at index 1, so the wear counts as
        // changed.
        if (pre_all_wear == null)
        {
            pre_all_wear = decorationAllWear.all_wear;
            all_wear_change = true;
        }
        else
        {
            //长度不同，直接判定为装扮发生变化
            if (pre_all_wear.Count != decorationAllWear.all_wear.Count)
            {
                pre_all_wear = decorationAllWear.all_wear;
                all_wear_change = true;
            }
            else
            {
                //内容不同，也判定为装扮发生变化
                all_wear_change = false;
                for(int i = 0; i < decorationAllWear.all_wear.Count; i++)
                {
                    if (pre_all_wear[i].kindId != decorationAllWear.all_wear[i].kindId)
                    {
                        all_wear_change = true;
                    }
                }
                pre_all_wear = decorationAllWear.all_wear;
            }
        }
        EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH);

    }

    /// <summary>
    /// On a non-null cache, cancels any pending follow-up and notifies listeners. Otherwise shows a
    /// one-button tip whose both callbacks return to the lobby.
    /// </summary>
    public void GetDataRefreshDecorationView()
    {
        if (decorationList != null)
        {
            withAction = DecorationGetListWithAction.WithNull;
            EventCenter.Instance.SendEvent(UIEventType.UI_DATA_GET_DECORATION_SCENE);
        }
        else
        {
            UINoticeTip.Instance.ShowOneButtonTip("提示", "加载失败，请稍后再试！", "确定", () =>
            {
                LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }, () => {
                LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }, true);
        }
    }

    

    /// <summary>
    /// Only the first worn head found is used. Nothing changes if the head tab is uncached or no
    /// item has isWore 1.
    /// </summary>
    private void GetCurrentHead()
    {
        if (decorationList.ContainsKey((int)DecorationType.UserHead))
        {
            foreach (var item in decorationList[(int)DecorationType.UserHead].items)
            {
                if (item.isWore == 1)
                {
                    UserData.Instance.purl = item.pic;
                    EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_CHANGE_HEAD);
                    return;
                }
            }
        }
    }
    //收集魔法表情的商城数据
    private void GetMagicExpressionProducts()
    {
        // Reads key 5 of decorationList directly, so it must run after that tab's product reply
        // has been cached. Products listing the same kindId twice keep the last cost.
        if (decorationList[5].products == null)
            return;
        magicExpressionProducts.Clear();
        for (int i = 0; i < decorationList[5].products.Count; i++)
        {
            int kindId = decorationList[5].products[i].kindId;
            int count = decorationList[5].products[i].cost.count;
            magicExpressionProducts[kindId] = count;
        }

        EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_TABLE_MAGIC);
    }
    //收集魔法表情的个人拥有数据
    private void GetMagicExpressionForUser()
    {
        // System-default items are left out, so they never appear in the owned counts.
        if (decorationList[5].items == null)
            return;
        magicExpressionForUser.Clear();
        for (int i = 0; i < decorationList[5].items.Count; i++)
        {
            if (decorationList[5].items[i].isSystemDefault == 1)
                continue;
            int kindId = decorationList[5].items[i].kindId;
            // The count field is cast to int here.
            int count = (int)decorationList[5].items[i].count;
            magicExpressionForUser[kindId] = count;
        }
        EventCenter.Instance.SendEvent(UIEventType.UI_DECORATION_REFRESH_TABLE_MAGIC);
    }

    //magicExpressionForUser里更新数据（同时更新表情和缓存里的数据）
    public void UpDateMagicExpressionForUser(int kindId,int count)
    {
        // Keeps the owned-count table and the cached item list in step. Only kind ids already
        // tracked are touched. A count of 0 removes the entry from both, and any other count
        // overwrites both.
        if (magicExpressionForUser.ContainsKey(kindId))
        {
            if (count == 0)
            {
                magicExpressionForUser.Remove(kindId);
                DecorationItem decorationItem = decorationList[5].items.Find((DecorationItem x) => x.kindId == kindId);
                decorationList[5].items.Remove(decorationItem);
            }
            else
            {
                magicExpressionForUser[kindId] = count;
                decorationList[5].items.Find((DecorationItem x) => x.kindId == kindId).count = count;
            }
            
        }
    }
    #endregion


    #region 工具方法
    /// <summary>
    /// 设置场景自适应
    /// </summary>
    public void SetSceneRawImageSize(RawImage rawImage)
    {
        // Scales the image uniformly by the larger of the parent-to-image width and height ratios,
        // so it covers the whole parent and may overflow one axis. For example, a 1920x1080 parent
        // and a 1280x1080 image give xscale 1.5 and yscale 1, so the scale is 1.5.
        float yHight = rawImage.transform.parent.GetComponent<RectTransform>().rect.height;
        float xWidth = rawImage.transform.parent.GetComponent<RectTransform>().rect.width;
        float originYHight = rawImage.GetComponent<RectTransform>().rect.height;
        float originXWidth = rawImage.GetComponent<RectTransform>().rect.width;
        float yscale = Mathf.Abs(yHight / originYHight);
        float xscale = Mathf.Abs(xWidth / originXWidth);
        rawImage.transform.localScale = xscale > yscale ? new Vector3(xscale, xscale, 1f) : new Vector3(yscale, yscale, 1f);
    }

    public void SetText(Text txt, string str)
    {
        txt.text = str;
    }

    /// <summary>
    /// 数量的展示(满万以万为单位)
    /// </summary>
    /// <param name="countNum">数量</param>
    public string DecorationCountShow(int countNum)
    {
        // Counts of 10000 or more are shown in units of ten thousand with integer division, so
        // 123456 becomes "12万". The shown number is capped at 99999.
        string countCtr = "";
        if (countNum >= 10000)
        {
            int divAmount = countNum / 10000;

            if (divAmount > 99999)
            {
                divAmount = 99999;
            }
            countCtr = $"{divAmount}万";
        }
        else
        {
            countCtr = $"{countNum}";
        }

        return countCtr;
    }

    /// <summary>
    /// 过期时间展示
    /// </summary>
    /// <param name="expires">过期时间</param>
    public string DecorationTimeLimitGet(int expires)
    {
        // Remaining time is expires minus the current Unix time in seconds. Only the largest unit
        // is shown: 90000 s gives 1 day, 5000 s gives 1 hour, and more than 99 days gives a fixed
        // text. An expiry already past makes leftTime negative, and truncating division then lands
        // in the minutes branch with zero or a negative number.
        string aveLimit = "";
        TimeSpan span = DateTime.UtcNow - new DateTime(1970, 1, 1);
        int leftTime = expires - (int)span.TotalSeconds;
        int dayLimitTemp = leftTime / (24 * 3600);
        int lefttimeTemp = leftTime % (24 * 3600);
        int hourLimitTemp = lefttimeTemp / 3600;
        int lefttimeTemp1 = lefttimeTemp % 3600;
        int minuteLimitTemp = lefttimeTemp1 / 60;
        int secondLimitTemp = lefttimeTemp1 % 60;

        if (dayLimitTemp > 99)
        {
            aveLimit = "99天以上";
        }
        else if (dayLimitTemp >= 1)
        {
            aveLimit = string.Format("剩{0}天", dayLimitTemp);
        }
        else if (hourLimitTemp >= 1)
        {
            aveLimit = string.Format("剩{0}小时", hourLimitTemp);
        }
        else
        {
            aveLimit = string.Format("剩{0}分钟", minuteLimitTemp);
        }

        return aveLimit;
    }

    /// <summary>
    /// 游戏中的装扮剩余时间
    /// </summary>
    /// <param name="expires">过期时间</param>
    public string DecorationInGameTimeLimitGet(int expires)
    {
        // Same countdown rules as DecorationTimeLimitGet, with the same largest-unit-only output.
        string aveLimit = "";
        TimeSpan span = DateTime.UtcNow - new DateTime(1970, 1, 1);
        int leftTime = expires - (int)span.TotalSeconds;
        int dayLimitTemp = leftTime / (24 * 3600);
        int lefttimeTemp = leftTime % (24 * 3600);
        int hourLimitTemp = lefttimeTemp / 3600;
        int lefttimeTemp1 = lefttimeTemp % 3600;
        int minuteLimitTemp = lefttimeTemp1 / 60;
        if (dayLimitTemp > 99)
        {
            aveLimit = "99天以上";
        }
        else if (dayLimitTemp >= 1)
        {
            aveLimit = string.Format("剩{0}天", dayLimitTemp);

        }
        else if (hourLimitTemp >= 1)
        {
            aveLimit = string.Format("剩{0}小时", hourLimitTemp);
        }
        else
        {
            aveLimit = string.Format("剩{0}分钟", minuteLimitTemp);
        }

        return aveLimit;
    }

    /// <summary>
    /// 设置存储数据key,目前仅用于头像框和气泡
    /// </summary>
    /// <param name="decorationItems"></param>
    public void SetDecorationInfoDic(List<DecorationItem> decorationItems, Dictionary<string, WoreItemData> setDic)
    {
        // Same mapping as the all_wear rebuild, but written into the caller's dictionary. A later
        // item on the same tab overwrites an earlier one, and existing keys for other tabs are
        // kept.
        for (int i = 0; i < decorationItems.Count; i++)
        {
            DecorationItem decorationItem = decorationItems[i];
            string key = $"tab{decorationItem.tabId}";
            WoreItemData woreItemData = new WoreItemData();
            woreItemData.kindId = decorationItem.kindId;

            if (Enum.IsDefined(typeof(DecorationType), decorationItem.tabId))
            {
                //气泡挂件，使用原图地址
                if (decorationItem.tabId == (int)DecorationType.Bubble)
                {
                    woreItemData.webPic = decorationItem.pic_yuan;
                }
                else
                {
                    woreItemData.webPic = decorationItem.pic;
                }
                woreItemData.pic_dynamic_v2 = decorationItem.pic_dynamic_v2;
                woreItemData.textColor = decorationItem.textColor;
            }

            setDic[$"{key}"] = woreItemData;
        }
    }

    //通过当前皮肤kindId获取当前背景场景id
    public int GetCurrScene(int currKindId)
    {
        // Linear search of the configured picture list. The first entry with a matching kindId
        // gives its toScene, and no match gives scene 101.
        int sceneId = 101;
        for (int i = 0; i < PlayerConfigDataMgr.Instance.decorationPiclist.Count; i++)
        {
            if (currKindId == PlayerConfigDataMgr.Instance.decorationPiclist[i].kindId)
            {
                sceneId = PlayerConfigDataMgr.Instance.decorationPiclist[i].toScene;
                break;
            }
        }
        return sceneId;
    }

    //返回登录时的场景
    public int GetLoginCurrScene()
    {
        // Uses the worn "tab1" entry only after an all_wear reply has been processed.
        int sceneId = 101;
        if (isLoginReturn && isWoreDecorationTabDic.ContainsKey("tab1"))
        {            
            sceneId = GetCurrScene(isWoreDecorationTabDic["tab1"].kindId);
        }
        return sceneId;
    }
#endregion

    #region 显示装饰（供多处使用）
    /// <summary>
    /// 设置自己的装饰
    /// </summary>
    public void SetSelfDecorationShow(int decorationId, out DecorationRewardData decorationReward)
    {
        // Builds display data from the local player's worn entry for this tab and always returns a
        // non-null object. When there is no entry, or the entry has no local path, no web picture
        // and no item config, ResetWebPathNullToNormalKindId substitutes a fallback kindId for
        // tabs 2 and 3. For other tabs the kindId is left unset.
        string checkStr = $"tab{decorationId}";
        DecorationRewardData rewardData = new DecorationRewardData();
        if (isWoreDecorationTabDic.ContainsKey(checkStr))
        {
            rewardData.kindId = isWoreDecorationTabDic[checkStr].kindId.ToString();
            rewardData.picUrl = isWoreDecorationTabDic[checkStr].webPic;
            rewardData.pic_dynamic_v2 = isWoreDecorationTabDic[checkStr].pic_dynamic_v2;
            rewardData.textColor = isWoreDecorationTabDic[checkStr].textColor;

            string configItem = "item:" + rewardData.kindId;
            string resourcePath = PlayerConfigDataMgr.Instance.GetLocalPicPath(rewardData.kindId, 1);  
            if (resourcePath == "" && isWoreDecorationTabDic[checkStr].webPic == "" && (!Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item, configItem)))
            {
                //如果本地路径和线上路径都为空，且没有配置表内容，1335的情况是默认配置的头像框时使用
                //1336的情况是默认配置的气泡
                ResetWebPathNullToNormalKindId(decorationId, rewardData);
            }
        }
        else
        {
            ResetWebPathNullToNormalKindId(decorationId, rewardData);
            Debug.LogError("isWoreDecorationTabDic字典内没有数据，tabId=" + checkStr);
        }

        decorationReward = rewardData;

        //个人头像框兼容动态图
        if (decorationId == 3)
        {
            // Both head-frame fields are cleared first, so exactly one of them is set afterwards.
            // A local picture path wins over the web URL.
            UserData.Instance.headFrameLocalPath = "";
            UserData.Instance.headFrameUrl = "";
            string picPath = PlayerConfigDataMgr.Instance.GetLocalPicPath(decorationReward.kindId, 1);
            if (!string.IsNullOrWhiteSpace(picPath))
            {
                UserData.Instance.headFrameLocalPath = picPath;
            }
            else
            {
                UserData.Instance.headFrameUrl = decorationReward.picUrl;
            }
        }
    }

    /// <summary>
    /// Shows the pendant in one of three ways, in priority order: a configured prefab shown as an
    /// effect, a configured local image, or the web picture URL. The image object is hidden when no
    /// pendant is worn.
    /// </summary>
    public void SetSelfGuajianShow(URLRawImage GuajianImg)
    {
        if (isWoreDecorationTabDic.ContainsKey($"tab{(int)DecorationType.Pendant}"))
        {
            GuajianImg.gameObject.SetActive(true);

            SetSelfDecorationShow((int)DecorationType.Pendant, out DecorationRewardData decorationReward);

            if (decorationReward == null)
            {
                GuajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);

                return;
            }

            var effectRoot = GuajianImg.transform;
            // Any earlier pendant effect under this transform is cleared so that switching
            // pendants does not stack effects.
            DecorationEffectManager.Instance.ClearEffect(effectRoot);
            int sld = GuajianImg.gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
            var effectCanvas = effectRoot.gameObject.TryAddComponent<Canvas>();
            effectRoot.gameObject.SetActiveEx(true);
            effectCanvas.pixelPerfect = false;
            effectCanvas.overrideSorting = true;
            // Puts the effect 4 above the enclosing canvas layer, so a layer at order 10 draws the
            // pendant at 14.
            effectCanvas.sortingOrder = sld + 4;

            string specItemPath = $"item:{decorationReward.kindId}";

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, new string[] { specItemPath, "prefabPath" }))
            {
                // The raw image is hidden and made transparent so that only the prefab effect is
                // visible.
                GuajianImg.enabled = false;
                GuajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                DecorationEffectManager.Instance.SetEffectShow(sld, effectRoot, Convert.ToInt32(decorationReward.kindId), prefabPath, false);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imgPath, new string[] { specItemPath, "imagePath" }))
            {
                GuajianImg.ClearImgUrl();
                GameCommon.LoadRawImage(GuajianImg.GetComponent<RawImage>(), imgPath, ImageSizeType.NativeSize);
            }
            else
            {
                GuajianImg.enabled = true;
                GuajianImg.ImgUrl = decorationReward?.picUrl;
                GuajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }
        else
        {
            GuajianImg.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Same lookup and fallback as SetSelfDecorationShow, but reads the caller's dictionary and
    /// leaves the UserData head-frame fields alone.
    /// </summary>
    public void SetOtherDecorationShow(Dictionary<string, WoreItemData> woreDic, int decorationId, out DecorationRewardData decorationReward)
    {
        string checkStr = $"tab{decorationId}";
        DecorationRewardData rewardData = new DecorationRewardData();
        if (woreDic.ContainsKey(checkStr))
        {
            rewardData.kindId = woreDic[checkStr].kindId.ToString();
            rewardData.picUrl = woreDic[checkStr].webPic;
            rewardData.pic_dynamic_v2 = woreDic[checkStr].pic_dynamic_v2;
            rewardData.textColor = woreDic[checkStr].textColor;

            string configItem = "item:" + rewardData.kindId;
            string resourcePath = PlayerConfigDataMgr.Instance.GetLocalPicPath(rewardData.kindId, 1);
            if (resourcePath == "" && woreDic[checkStr].webPic == "" && (!Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item, configItem)))
            {
                //如果本地路径和线上路径都为空，且没有配置表内容，1335的情况是默认配置的头像框时使用
                //1336的情况是默认配置的气泡
                ResetWebPathNullToNormalKindId(decorationId, rewardData);
            }
        }
        else
        {            
            ResetWebPathNullToNormalKindId(decorationId, rewardData);
            Debug.LogError("isWoreDecorationTabDic字典内没有数据，tabId=" + checkStr);
        }

        decorationReward = rewardData;
    }


    /// <summary>
    /// Only decorationId 2 and 3 receive a replacement kindId. Any other id leaves the reward data
    /// unchanged.
    /// </summary>
    private void ResetWebPathNullToNormalKindId(int decorationId,DecorationRewardData decorationRewardData)
    {
        switch (decorationId)
        {
            case 2:
                //这个case是，当装扮的kindId，装扮类型为气泡时，且什么都为空时对应的默认表格
                //效果是，某些场景的气泡没有数据，可以关联到默认气泡，给予相关字段为空的气泡售卖
                decorationRewardData.kindId = "13635";
                break;
            case 3:
                //这个case是，当装扮的kindId，装扮类型为头像框时，且什么都为空时对应的头像框的默认表格
                decorationRewardData.kindId = "13636";
                break;
        }
    }

    /// <summary>
    /// An explicit textColor always wins. Otherwise the text is coloured from the first config
    /// list, and falls back to black when nothing matches or the match has an empty colour.
    /// </summary>
    public void DealWithSpecifyBubbleAndClockText(Text txt, string textColor, int currKindId)
    {
        if (!string.IsNullOrEmpty(textColor))
        {
            ColorUtility.TryParseHtmlString(textColor, out Color color);
            txt.color = color;
            return;
        }

        if (PlayerConfigDataMgr.Instance.decorationPiclist == null || txt == null)
            return;
        bool recolored = false;
        string checkID = currKindId.ToString();
        // Default-table decorations are looked up under the clock item id from TableManager
        // instead of their own kindId, when that id is non-empty.
        if (TableManager.Instance.IsDefaultTableDecoration(currKindId))
        {
            string id = TableManager.Instance.GetDefaultClockItemId();
            if (!string.IsNullOrEmpty(id))
            {
                checkID = id;
            }                
        }

        for (int i = 0; i < PlayerConfigDataMgr.Instance.decorationPiclist.Count; i++)
        {
            // This is a substring test, not an equality test, so checkID "12345" also matches a
            // configured kindId 234. Every matching entry is applied, so the last match decides
            // the colour.
            if (checkID.Contains(PlayerConfigDataMgr.Instance.decorationPiclist[i].kindId.ToString()))
            {
                recolored = true;
                if (PlayerConfigDataMgr.Instance.decorationPiclist[i].txtColor != "")
                {
                    ColorUtility.TryParseHtmlString(PlayerConfigDataMgr.Instance.decorationPiclist[i].txtColor, out Color color);
                    txt.color = color;
                }
                else
                {
                    txt.color = Color.black;
                }
            }
        }
        if (!recolored)
        {
            txt.color = Color.black;
        }

    }

    /// <summary>
    /// 设置座位的装扮信息
    /// </summary>
    /// <param name="seatPosition"></param>
    /// <param name="list"></param>
    public void SetDecorationDic(int seatPosition, List<DecorationItem> list)
    {
        // A null or empty list gives the seat an empty dictionary rather than removing it, so
        // GetWoreItemData returns null per tab instead of treating the seat as unknown.
        if (list == null || list.Count == 0)
        {
            DicDecorationInfo[seatPosition] = new Dictionary<int, WoreItemData>();
            return;
        }
        Dictionary<int, WoreItemData> setDic = new Dictionary<int, WoreItemData>();
      
        for (int i = 0; i<list.Count;i++)
        {
            DecorationItem decorationItem = list[i];
            WoreItemData itemData = new WoreItemData();
            itemData.kindId = decorationItem.kindId;
            if (Enum.IsDefined(typeof(DecorationType), decorationItem.tabId))
            {
                int decorationTabId = decorationItem.tabId;
                // The entry is stored before its fields are filled. That still works because the
                // dictionary holds the same object that is then filled in below.
                setDic[decorationTabId] = itemData;
                //处理气泡挂件，使用原图
                if (decorationItem.tabId == (int)DecorationType.Bubble)
                {
                    itemData.webPic = decorationItem.pic_yuan;
                }
                else
                {
                    itemData.webPic = decorationItem.pic;
                }
                itemData.pic_dynamic_v2 = decorationItem.pic_dynamic_v2;

                //装扮根据变量传动态气泡挂见你颜色
                itemData.textColor = decorationItem.textColor;
            }
            else
            {
                QDebug.Log(CATEGORY.UI, $" SetDecorationDic ERROR, decorationTabId is NOT in Enum.DecorationType  decorationTabId = " + decorationItem.tabId.ToString());
            }
        }

        DicDecorationInfo[seatPosition] = setDic;
    }
    /// <summary>
    /// 切换装扮设置自己的装扮信息
    /// </summary>
    public void SetMyDecoration()
    {
        // Copies the worn entries into seat 1001 without clearing it first, so a tab no longer
        // worn keeps its old entry there. Each "tab" key is turned back into an integer key with
        // CommonTools.GetIntFromStringEnding.
        if (!DicDecorationInfo.ContainsKey(1001))
        {
            DicDecorationInfo[1001] = new Dictionary<int, WoreItemData>();
        }

        foreach (var k in isWoreDecorationTabDic.Keys)
        {
            WoreItemData item = isWoreDecorationTabDic[k];
            int tabToInt = CommonTools.GetIntFromStringEnding(k);
            DicDecorationInfo[1001][tabToInt] = item;
        }
        // Keeps a reference to the seat-1001 dictionary. Later in-place changes to that dictionary
        // also appear in this saved value.
        myDecorationDicBeforeGuide = DicDecorationInfo[1001];
    }

    public void ResetMyDecorationAfterGuide()
    {
        // Puts the saved dictionary object back at seat 1001, replacing whatever object was stored
        // there during the guide.
        DicDecorationInfo[1001] = myDecorationDicBeforeGuide;
    }

    /// <summary>
    /// 获取对应位置的装扮信息
    /// </summary>
    /// <param name="seatPosition">座位id</param>
    /// <param name="decorationType">装扮类型</param>
    /// <returns></returns>
    public WoreItemData GetWoreItemData(int seatPosition, DecorationType decorationType)
    {
        // Returns null when either the seat or the tab has no entry.
        if (!DicDecorationInfo.ContainsKey(seatPosition))
        {
            return null;
        }
        Dictionary<int, WoreItemData> decorationDic = DicDecorationInfo[seatPosition];
        if (decorationDic.ContainsKey((int)decorationType))
        {
            return decorationDic[(int)decorationType];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 将WoreItemData转换为显示设置类
    /// </summary>
    /// <param name="woreItemData"></param>
    /// <returns></returns>
    public void WoreItemDataToDecorationRewardData(WoreItemData woreItemData, out DecorationRewardData rewardData)
    {
        // Copies kindId and both pictures. textColor is not carried over and stays at its default.
        rewardData = new DecorationRewardData();
        rewardData.kindId = woreItemData.kindId.ToString();
        rewardData.picUrl = woreItemData.webPic;
        rewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
    }

    private void setSenceinfoList()
    {
        // Called only after that tab's entry has been added to the cache in the same reply, so the
        // key exists.
        SenceInfoList = decorationList[(int)DecorationType.Scene];
    }

    /// <summary>
    /// 打开装饰球商店
    /// </summary>
    public void OpenStoreDecorationView()
    {
        // The store opens at once from cached data. WithViewShow stays pending until
        // CheckOpenViewShow finds the caches complete, and then OpenDecorationStore runs again,
        // guarded by the window-active check.
        withAction = DecorationGetListWithAction.WithViewShow;

        OpenDecorationStore();
    }

    #endregion

    /// <summary>
    /// Returns the first worn 3D-scene item's kindId. The indexer requires that tab to be cached
    /// already.
    /// </summary>
    public int GetCurKindId_Scene3d()
    {
        foreach (var item in decorationList[(int)DecorationType.Scene3d].items)
        {
            if (item.isWore == 1)
            {
                return item.kindId;
            }
        }
        return 14263;　//默认门店
    }

    /// <summary>
    /// Wears the first item named "默认场景" that is not already worn, and records its tab and click id
    /// so the wear reply is reported to analytics. If it is already worn or missing, nothing is
    /// sent.
    /// </summary>
    public void SetDefaultSence()
    {
        foreach (var item in decorationList[(int)DecorationType.Scene].items)
        {
            if (string.Equals(item.displayName, "默认场景", StringComparison.Ordinal) && item.isWore == 0)
            {

                weartab = item.tabId;
                //GA埋点  整合装扮点击
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.zbdressupclick, item.id);
                ClickIngameItem = item.id;
                SetDecorationWearByItemID(item.id);

                return;
            }
        }
    }

    /// <summary>
    /// True when the item named "默认场景" has the same pic as the scene from the last all_wear reply,
    /// using an ordinal comparison.
    /// </summary>
    public bool JudgeDefaultSence()
    {
        foreach (var item in decorationList[(int)DecorationType.Scene].items)
        {
            if (string.Equals(item.displayName, "默认场景", StringComparison.Ordinal) && string.Equals(item.pic, BackgroundPicIngame.pic, StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// With useListData, the opening tab is the first tab entry's defaultChildTabId, or 15 when tab
    /// titles have not arrived. With false, the previously chosen tab is kept. The window is opened
    /// only if it is not already active.
    /// </summary>
    public void OpenDecorationStore(bool useListData=true)
    {
        if (useListData)
        {
            //这里为了可以共用后台配置的装饰球索引,可以让策划通过调整列表第一个分类的默认子分类，
            //让从道具进入和从王冠进入的装饰球显示首页不同
            if (decorationTypeList == null)
            {
                willShowTabInDecorationStore = 15;
            }
            else
            {
                willShowTabInDecorationStore = decorationTypeList[0].defaultChildTabId;
            }
           
        }

        if (!DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>())
            DDZUIMgr.Instance.OpenWindow<UIStoreDecoration>();
    }
}
}
