/*
 * Keeps a local count of one bag item in sync with the server through the "bag" message channel,
 * and tells the UI when that count is set. Init registers ParseMsgVipBag for "bag" messages. It
 * routes each reply by action name to a handler, which unwraps the package result and passes it to
 * the matching UpdateLocalBagCountRecord overload. Callers ask for a refresh with
 * UpdateGuanYingQuan or spend one item with ConsumeGuanYingQuan. Both only send requests, so the
 * cached count changes only when a reply is handled, and HasGuanYingQuan reads 0 until then.
 */
using System.Collections.Generic;
using DDZ.UI;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// 观影券
    /// </summary>
    public class FreeAdMgr : MonoSingleton<FreeAdMgr>
    {
        /// <summary>
        /// Outgoing requests use these action names too, so a server reply comes back to the
        /// handler for the same action.
        /// </summary>
        const string BagConsumeActionName = "consume_specify";
        const string BagQueryActionName = "query_count";
        const string BagUpdateActionName = "update";

        long _guanYingQuanCount = 0;

        /// <summary>
        /// The same item in two forms: query and consume replies match the string id, and full bag
        /// updates match the integer id.
        /// </summary>
        const string ItemIdGuanYingQuan = "item:1491";
        const int ItemIdGuanYingQuanInt = 1491; //观影券的道具ID

        protected override void Init()
        {
            base.Init();
            RegisterListener();
        }

        /// <summary>
        /// 注册监听消息
        /// </summary>
        private void RegisterListener()
        {
            // Replies only reach this object once Init has run, because the handler is registered
            // here.
            QMsgService.Instance.RegisterMsg("bag", ParseMsgVipBag);
        }

        /// <summary>
        /// 解析VIP道具消息
        /// </summary>
        /// <param name="netpackage"></param>
        private void ParseMsgVipBag(TMsgBody netpackage)
        {
            string actName = netpackage.ActionName;
            // Action names other than these three are ignored.
            switch (actName)
            {
                case BagConsumeActionName:
                    BagConsumeHandler(netpackage);
                    break;
                case BagQueryActionName:
                    BagQueryHandler(netpackage);
                    break;
                case BagUpdateActionName:
                    BagUpdateHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// 专属道具回调
        /// </summary>
        /// <param name="netpackage"></param>
        private void BagConsumeHandler(TMsgBody netpackage)
        {
            VipRightConsumeResult result = (netpackage.registerObj as VipRightConsumePackage).result;
            UpdateLocalBagCountRecord(result);

            //构建loading
            UILoadingView.Instance.ShowWinLoading(1f, 0.04f);

            BagMgr.Instance.BagServerDataUpdate();
        }

        /// <summary>
        /// 查询VIP数量
        /// </summary>
        /// <param name="netpackage"></param>
        private void BagQueryHandler(TMsgBody netpackage)
        {
            VipRightQueryCountResult result = (netpackage.registerObj as VipRightQueryCountPackage).result;
            UpdateLocalBagCountRecord(result);
        }

        private void BagUpdateHandler(TMsgBody netpackage)
        {
            BagUpdateResult result = (netpackage.registerObj as BagUpdatePackage).result;
            UpdateLocalBagCountRecord(result);
        }

        //更新全部的道具表
        public void UpdateLocalBagCountRecord(BagUpdateResult bagUpdateResult)
        {
            List<BagItem> BagListData = bagUpdateResult.normal_list;
            if (BagListData != null)
            {
                // The count is zeroed before the scan. If the item is absent from the list, the
                // count stays 0 and no update event is sent.
                _guanYingQuanCount = 0;
                for (int i = 0; i < BagListData.Count; i++)
                {
                    if (BagListData[i].id == ItemIdGuanYingQuanInt)
                    {
                        _guanYingQuanCount = BagListData[i].num;
                        QDebug.Log("观影券数量更新： Query " + _guanYingQuanCount);
                        EventCenter.Instance.SendEvent(UIEventType.UI_VIP_GUAN_YING_QUAN_UPDATE);
                        // Only the first matching entry is used; later duplicates are skipped.
                        break;
                    }
                }
            }
            else
            {
                // A null list leaves the previous count unchanged.
                QDebug.LogError("VipRightQueryCountResult.itemIdList is null !!");
            }
        }

        void UpdateLocalBagCountRecord(VipRightQueryCountResult vipRightQueryCountResult)
        {
            List<VipRightQueryCountItem> queryInfo = vipRightQueryCountResult.queryInfo;
            if (queryInfo != null)
            {
                // Same reset-then-scan rule as the full bag update, but items are matched by the
                // string id.
                _guanYingQuanCount = 0;
                for (int i = 0; i < queryInfo.Count; i++)
                {
                    if (queryInfo[i].itemId == ItemIdGuanYingQuan)
                    {
                        _guanYingQuanCount = queryInfo[i].count;
                        QDebug.Log("观影券数量更新： Query " + _guanYingQuanCount);
                        EventCenter.Instance.SendEvent(UIEventType.UI_VIP_GUAN_YING_QUAN_UPDATE);
                        break;
                    }
                }
            }
            else
            {
                QDebug.LogError("VipRightQueryCountResult.itemIdList is null !!");
            }
        }

        void UpdateLocalBagCountRecord(VipRightConsumeResult vipRightConsumeResult)
        {
            string itemId = vipRightConsumeResult.itemId;
            long count = vipRightConsumeResult.count;
            // Consume replies for any other item id are ignored. The reply's count replaces the
            // cached value rather than being subtracted from it.
            if (itemId == ItemIdGuanYingQuan)
            {
                _guanYingQuanCount = count;
                QDebug.Log("观影券数量更新： Consume " + _guanYingQuanCount);
                EventCenter.Instance.SendEvent(UIEventType.UI_VIP_GUAN_YING_QUAN_UPDATE);
            }
        }

        void SendMsgQueryCountInfo()
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<VipRightQueryCountVo>("bag", BagQueryActionName);
            VipRightQueryCountVo packageParams = package.@params as VipRightQueryCountVo;
            // Asks the server about this one item only; the reply goes to BagQueryHandler.
            packageParams.itemIdList = new List<string>() { ItemIdGuanYingQuan };
            packageParams.gameId = 9999;
            QMsgService.Instance.SendMsg(package);
        }

        void SendMsgRightConsumeInfo(string itemId, int count)
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<VipRightConsumeVo>("bag", BagConsumeActionName);
            VipRightConsumeVo packageParams = package.@params as VipRightConsumeVo;
            packageParams.consumeId = itemId;
            // The item id is sent as consumeId, with the same fixed game id as the query request.
            packageParams.count = count;
            packageParams.gameId = 9999;
            QMsgService.Instance.SendMsg(package);
        }

        public long GetGuanYingQuanCount()
        {
            QDebug.Log("观影券查询 " + _guanYingQuanCount);
            return _guanYingQuanCount;
        }

        public void UpdateGuanYingQuan()
        {
            SendMsgQueryCountInfo();
        }

        public bool HasGuanYingQuan()
        {
            // True only for a positive cached count, so any value of 0 or less reads as none.
            return GetGuanYingQuanCount() > 0;
        }

        public void ConsumeGuanYingQuan()
        {
            // Always spends exactly one item.
            SendMsgRightConsumeInfo(ItemIdGuanYingQuan, 1);
            //构建loading
            UILoadingView.Instance.ShowWinLoading(1f, 0.04f);
        }
    }
}
