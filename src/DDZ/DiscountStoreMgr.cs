/*
 * Keeps the latest discount-store data received from the server and turns replies into events and
 * window openings. Init registers handlerTableBuyItemsInfo for the dizhu channel, and the Send
 * methods post getTableBuyItemsInfo and gp_tehui_info requests. The handler dispatches each reply
 * by action name: it caches the result, then raises EventCenter events or opens windows. The
 * getters return the cached results, which stay null until the first matching reply arrives, so
 * callers get null or -1 before then. storeCurPage is set to 4 before UIDiscountStoreView opens
 * and is read back through GetStoreCurPageIndex.
 */
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class DiscountStoreMgr : Singleton<DiscountStoreMgr>
    {
        /// <summary>
        /// Null until a getTableBuyItemsInfo reply is handled; each later reply replaces it
        /// wholesale.
        /// </summary>
        private TableBuyItemsInfoResult tableBuyItemsInfo;
        private TeHuiInfoResult teHuiInfo;

        /// <summary>
        /// Set from game_rule_update replies; it can be null when the reply's result is null.
        /// </summary>
        public GameRuleUpDateInfo GameRuleUpDateData;


        public void RegisterEvent()
        {
        }

        

        public void UnRegisterEvent()
        {

        }

        public void RegisterMsg()
        {
            // One handler serves every dizhu action; its switch picks the case by ActionName, and
            // any other action name is ignored.
            QMsgService.Instance.RegisterMsg("dizhu", handlerTableBuyItemsInfo);
        }

        public void UnRegisterMsg(TMsgBody netpackage)
        {
        }

        /// <summary>
        /// RegisterEvent has an empty body, so the message registration is all Init sets up.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        public void ResetData()
        {
        }
        /// <summary>
        /// needProduct defaults to 0 and is copied into the request's params; the reply arrives
        /// under the getTableBuyItemsInfo action.
        /// </summary>
        public void SendGetTableBuyItemsInfo(int needProduct = 0){
            var msg = QMessageTools.GetBaseSendPackage<DizhuGetTableBuyItemsInfoActionVo>("dizhu", "getTableBuyItemsInfo");
            ((msg.@params as DizhuGetTableBuyItemsInfoActionVo)).needProduct = needProduct;
            QMsgService.Instance.SendMsg(msg);
        }

        /// <summary>
        /// The reply echoes firstShow, and a value of "refundCard" makes the handler open the
        /// refund page.
        /// </summary>
        public void SendTeHuiInfo(string firstShow = "cardMarker"){
            var msg = QMessageTools.GetBaseSendPackage<DizhuTeHuiInfoActionVo>("dizhu", "gp_tehui_info");
            ((msg.@params as DizhuTeHuiInfoActionVo)).firstShow = firstShow;
            QMsgService.Instance.SendMsg(msg);
        }


        public void handlerTableBuyItemsInfo(TMsgBody netpackage)
        {
            // Replies without a registered object are dropped, so nothing is cached and no events
            // fire.
            if(netpackage.registerObj == null)
                return;

            switch (netpackage.ActionName){
                case "getTableBuyItemsInfo":
                    tableBuyItemsInfo = (netpackage.registerObj as TableBuyItemsInfoPackage).result;
                    // The three events are sent in this order after the cache is updated, so
                    // listeners already read the new data.
                    EventCenter.Instance.SendEvent(EventType.DiscountStoreTableGetInfoDone);
                    EventCenter.Instance.SendEvent(EventType.OnFakeProductVisibleChange);
                    EventCenter.Instance.SendEvent(EventType.OnDiscountStoreTableRefresh);
                    break;
                case "gp_tehui_info":
                    teHuiInfo = (netpackage.registerObj as TeHuiInfoPackage).result;
                    // Only "refundCard" opens a window; any other value just stores the result.
                    if(teHuiInfo.firstShow == "refundCard"){
                        OpenDiscountStoreRefund();
                        break;
                    }
                    break;
                case "game_rule_update":
                    GameRuleUpDateData = (netpackage.registerObj as GameRuleUpDatePackage).result;
                    // The tip window opens only for a non-null result whose status is 1 or more; a
                    // status of 0 or below only stores the data.
                    if (GameRuleUpDateData != null && GameRuleUpDateData.status > 0)
                    {
                        DDZUIMgr.Instance.OpenWindow<UIPlayModeUpdateTip>();
                    }
                        
                    break;
            }
        }

        public TableBuyItemsInfo GetTableBuyItemsInfo(){
            if(tableBuyItemsInfo != null){
                return tableBuyItemsInfo.tableBuyItemsInfo;
            }
            return null;
        }

        /// <summary>
        /// For example, this returns -1 before the first table reply, and 2 after a reply whose
        /// showBaseCard.count is 2.
        /// </summary>
        public int GetTableKDPCount(){
            if(tableBuyItemsInfo != null){
                return tableBuyItemsInfo.tableBuyItemsInfo.showBaseCard.count;
            }else{
                return -1;
            }
        }

        public int GetStoreCurPageIndex(){
            return storeCurPage;
        }

        /// <summary>
        /// Starts at 4 and is set back to 4 by OpenDiscountStoreRefund; because it is public, other
        /// code can change it in between.
        /// </summary>
        public int storeCurPage = 4;

        /// <summary>
        /// Returns teHuiInfo as stored, which is null until a gp_tehui_info reply has been handled.
        /// </summary>
        public TeHuiInfoResult GetTeHuiInfo()
        {

            if (teHuiInfo != null)
            {
                return teHuiInfo;
            }
            return null;

        }

        public void OpenDiscountStoreRefund(){
            // The page is set before the window opens, so anything that reads GetStoreCurPageIndex
            // while the window is opening gets 4.
            storeCurPage = 4;
            DDZUIMgr.Instance.OpenWindow<UIDiscountStoreView>();
        }
    }
}
