/*
 * Drives the Bajie turntable feature through request/reply pairs on the "dizhu" channel.
 * SendBaseReq fetches base info, which opens or refreshes UIBajieTurnTableView. SendReqGacha plays
 * a draw. SendReqCaishenZengli claims a gift, whose reply is either shown at once or leads to a
 * "stop" draw. Each reply is stored in a property before its callback runs, so callbacks and later
 * requests read the latest stored reply rather than a parameter. The draw callback writes
 * collectState into the base reply, so base info must have arrived before any successful draw
 * reply. ClearData drops all three cached replies.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class BajieTurnTableMgr : MonoSingleton<BajieTurnTableMgr>
    {
        /// <summary>
        /// Latest acBaJieZP reply. It is null when the body is missing or is not a
        /// BajieTurnTableBasePackage. Replies with a nonzero code are stored too, so readers must
        /// check code.
        /// </summary>
        public BajieTurnTableBasePackageResult BajieTurnTableBasePackageResult { get; private set; }
        /// <summary>
        /// Latest acPlayBaJieZP reply. It stays set after its callback because SendReqCaishenZengli
        /// reads collectEvent.eventParam.rewardId from it and CaishenResultServerCallback reads its
        /// method.
        /// </summary>
        public BajieTurnTableGachaGetPackageResult BajieTurnTableGachaGetPackageResult { get; private set; }

        /// <summary>
        /// Holds a gift reply only until it is merged into a stop draw's rewards or shown, then
        /// it is set back to null.
        /// </summary>
        private CaishenZengliGetPackageResult  CaishenZengliGetPackageResult { get; set; }
        
        public Vector3 tipsPos { get; set; }
        
        public BajieTurnTableRewards TipsItemIdInfo { get; set; }
        
        /// <summary>
        /// 注册消息
        /// </summary>
        protected override void RegisterMsg()
        {
            // Both channels route to ReceiveMsg, but ReceiveMsg only acts when Name is "dizhu", so
            // "product" messages reach it and fall through.
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
            QMsgService.Instance.RegisterMsg("product", ReceiveMsg);
        }
        
        /// <summary>
        /// 注销消息
        /// </summary>
        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
            QMsgService.Instance.UnregisterMsg("product", ReceiveMsg);
        }

        public void SendBaseReq()
        {
            var req = QMessageTools.GetBaseSendPackage("dizhu", "acBaJieZP");

            QMsgService.Instance.SendMsg(req);
        }
        
        /// <summary>
        /// 消息回调
        /// </summary>
        private void ReceiveMsg(TMsgBody netpackage)
        {
            // Replies without a decoded body are dropped before any cached reply is overwritten.
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "acBaJieZP":
                        // The as-cast plus ?. turns a body of the wrong type into a null result,
                        // which BaseInfoServerCallback reports as a network error tip.
                        var bajieTableBasePackageResult = (netpackage.registerObj as BajieTurnTableBasePackage)?.result;
                        BajieTurnTableBasePackageResult = bajieTableBasePackageResult;
                        BaseInfoServerCallback();
                        break;
                    case "acPlayBaJieZP":
                        var bajieTableGachaGetPackageResult = (netpackage.registerObj as BajieTurnTableGachaGetPackage)?.result;
                        BajieTurnTableGachaGetPackageResult = bajieTableGachaGetPackageResult;
                        GachaResultServerCallback();
                        break;
                    case "wealthGodGame":
                        var caishenZengliGetPackageResult = (netpackage.registerObj as CaishenZengliGetPackage)?.result;
                        CaishenZengliGetPackageResult = caishenZengliGetPackageResult;
                        CaishenResultServerCallback();
                        break;
                }
            }
        }
        
        /// <summary>
        /// 基础数据服务端回调
        /// </summary>
        private void BaseInfoServerCallback()
        {
            if (BajieTurnTableBasePackageResult == null)
            {
                GameCommon.ShowTips("网络异常，请稍后再试~");
                return;
            }
            if (BajieTurnTableBasePackageResult.code != 0)
            {
                GameCommon.ShowTips(BajieTurnTableBasePackageResult.errMsg);
                return;
            }
            // The first successful reply opens the view. Later ones only raise the update event,
            // so the open view rereads BajieTurnTableBasePackageResult.
            if (!DDZUIMgr.Instance.GetWindowActive<UIBajieTurnTableView>())
            {
                DDZUIMgr.Instance.OpenWindow<UIBajieTurnTableView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventID.BajieTurnTable_Update);
            }
        }
        

        /// <summary>
        /// 抽奖结果服务端回调
        /// </summary>
        private void GachaResultServerCallback()
        {
            if (BajieTurnTableGachaGetPackageResult == null || BajieTurnTableGachaGetPackageResult.code != 0)
            {
                // Code 2 opens the purchase window, prefilled with 10 and the product from the
                // base reply, instead of a tip. Any other failure shows errMsg when present. Both
                // paths raise the fail event and skip the state updates below.
                if (BajieTurnTableGachaGetPackageResult?.code == 2)
                {
                    var _viewData = new UIFestivalZPBuyViewData
                    {
                        initialVal = 10,
                        product = BajieTurnTableBasePackageResult?.productInfo,
                    };
                    DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, _viewData); 
                }
                else if (!string.IsNullOrEmpty(BajieTurnTableGachaGetPackageResult?.errMsg))
                {
                    GameCommon.ShowTips(BajieTurnTableGachaGetPackageResult.errMsg);
                }
                EventCenter.Instance.SendEvent(EventID.BajieTurnTable_PlayGacha_Fail);
                return;
            }

            // Non-stop draws carry the new raffle coin balance. A stop draw is the one sent from
            // CaishenResultServerCallback, so a pending gift reply is folded into its rewards
            // here, before the success event lets the view show them.
            if (BajieTurnTableGachaGetPackageResult.method != "stop")
            {
                UserData.Instance.raffleCoin = BajieTurnTableGachaGetPackageResult.raffleCoinCount;
            }
            else
            {
                if (CaishenZengliGetPackageResult != null)
                {
                    MergeRewards();
                }
            }
            
            // Needs BajieTurnTableBasePackageResult to be set; this keeps the base info's collect
            // state in step with each successful draw.
            BajieTurnTableBasePackageResult.collectState = BajieTurnTableGachaGetPackageResult.collectState;

            EventCenter.Instance.SendEvent(EventID.BajieTurnTable_PlayGacha_Success);
        }

        /// <summary>
        /// 合并奖励
        /// </summary>
        private void MergeRewards()
        {
            // Gift rewards are added into the draw's reward list by itemId. For draw [{A,5}] and
            // gift [{A,2},{B,1}], the list becomes [{A,7},{B,1}]. If either list is null, nothing
            // is merged.
            if (BajieTurnTableGachaGetPackageResult.reward != null && CaishenZengliGetPackageResult.reward != null)
            {
                foreach (var rewardNew in CaishenZengliGetPackageResult.reward)
                {
                    var itemOld = BajieTurnTableGachaGetPackageResult.reward.Find(t => string.Equals(t.itemId, rewardNew.itemId));
                    if (itemOld != null)
                    {
                        itemOld.count += rewardNew.count;
                    }
                    else
                    {
                        BajieTurnTableGachaGetPackageResult.reward.Add(rewardNew);
                    }
                }
            }
            
            // The gift is cleared whether or not merging happened, so a later stop draw cannot
            // merge it a second time.
            CaishenZengliGetPackageResult = null;

        }

        /// <summary>
        /// 财神赠利服务端回调
        /// </summary>
        private void CaishenResultServerCallback()
        {
            if (CaishenZengliGetPackageResult != null)
            {
                // For a single draw, the gift is shown directly and base info is refreshed. For
                // any other method, a "stop" draw is requested and the gift stays cached until
                // GachaResultServerCallback merges it.
                if (string.Equals(BajieTurnTableGachaGetPackageResult.method, "single"))
                {
                    // 单抽的话刷新基础数据
                    SendBaseReq();
                    ShowRewardBajieTurnTable(CaishenZengliGetPackageResult.reward);
                    CaishenZengliGetPackageResult = null;
                }
                else
                {
                    SendReqGacha("stop");
                }
            }
        }


        /// <summary>
        /// 抽奖
        /// </summary>
        public void SendReqGacha(string method)
        {
            var callback =
                QMessageTools.GetBaseSendPackage<BajieTurnTableActionVo>("dizhu", "acPlayBaJieZP");
            var baienterInfo = callback.@params as BajieTurnTableActionVo;
            if (baienterInfo != null)
            {
                baienterInfo.method = method;
                QMsgService.Instance.SendMsg(callback);
            }
        }

        /// <summary>
        /// 财神赠利
        /// </summary>
        public void SendReqCaishenZengli()
        {
            var callback =
                QMessageTools.GetBaseSendPackage<CaishenZengliActionVo>("dizhu", "wealthGodGame");
            var baienterInfo = callback.@params as CaishenZengliActionVo;
            if (baienterInfo != null)
            {
                // Reads the reward id from the last draw reply, so a draw reply carrying a
                // collectEvent must have arrived first.
                baienterInfo.rewardId = BajieTurnTableGachaGetPackageResult.collectEvent.eventParam.rewardId;
                QMsgService.Instance.SendMsg(callback);
            }
        }

        public void ShowRewardBajieTurnTable(List<BajieTurnTableRewards> rewards)
        {
            // An empty list opens no popup.
            if (rewards.Count > 0)
            {
                // The tuple steps only carry itemId and count along; each reward ends up as
                // RewardItem(itemId, count, "").
                var items = rewards
                    .Select(data => (data, data.itemId))
                    .Select(a => (a, a.data.count))
                    .Select(a => new RewardItem(a.a.itemId, a.count, "")).ToList();

                UIRewardPopupsMgr.Instance.OpenWindowNormal(items);
            }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {
            BajieTurnTableBasePackageResult = null;
            BajieTurnTableGachaGetPackageResult = null;
            CaishenZengliGetPackageResult = null;
        }
    }
}
