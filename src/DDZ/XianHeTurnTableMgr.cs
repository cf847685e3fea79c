/*
 * Drives a turntable activity and its linked wealth-god bonus over the "dizhu" channel.
 * SendBaseReq fetches base info, which opens or refreshes one of three turntable views chosen by
 * periodId. SendReqGacha sends a draw with a method string; the response updates keys and collect
 * state and then raises a result event. After a draw, SendReqCaishenZengli claims a bonus. For a
 * "single" draw the bonus is shown at once; otherwise a "stop" draw follows, and its response
 * merges the bonus into the draw rewards. Draw handling assumes base info has already arrived.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class XianHeTurnTableMgr : MonoSingleton<XianHeTurnTableMgr>
    {
        /// <summary>
        /// Latest base-info response; the draw callback writes collectState into it and reads its
        /// productInfo.
        /// </summary>
        public XianHeTurnTableBasePackageResult XianHeTurnTableBasePackageResult { get; private set; }
        public XianHeTurnTableGachaGetPackageResult XianHeTurnTableGachaGetPackageResult { get; private set; }
        /// <summary>
        /// Pending wealth-god bonus. It is set by a "wealthGodGame" response and cleared once it is
        /// shown or merged into a stop draw's rewards.
        /// </summary>
        CaishenZengliGetPackageResult CaishenZengliGetPackageResult { get; set; }
       
        /// <summary>
        ///  道具详情框的位置
        /// </summary>
        public Vector3 tipsPos { get; set; }
        /// <summary>
        ///  道具详情框的id
        /// </summary>
        public BajieTurnTableRewards TipsItemIdInfo { get; set; }
        /// <summary>
        ///  单个抽会返回的随机事件（收集财神系美元）
        /// </summary>
        public List<BajieTurnTableRewards> TempSingleGachaRandEventRewardsList { get; set; }


        /// <summary>
        /// Overrides of the base class hooks that add and remove ReceiveMsg on the "dizhu" channel.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
        }
        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
        }
        
        /// <summary>
        /// 发送基础信息请求
        /// </summary>
        public void SendBaseReq()
        {
            // A request with no extra params; its response arrives as "acBaJieZPV2".
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "acBaJieZPV2");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        private void ReceiveMsg(TMsgBody netpackage)
        {
            // Packages that failed to parse are dropped. The stored result can still be null if
            // the cast below fails.
            if (netpackage.registerObj == null) return;

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "acBaJieZPV2":
                        // Each case stores its result first, so the callback reads the new value
                        // from the property.
                        XianHeTurnTableBasePackageResult = (netpackage.registerObj as XianHeTurnTableBasePackage)?.result;
                        BaseInfoServerCallback();
                        break;
                    case "acPlayBaJieZPV2":
                        XianHeTurnTableGachaGetPackageResult = (netpackage.registerObj as XianHeTurnTableGachaGetPackage)?.result;
                        GachaResultServerCallback();
                        break;
                    case "wealthGodGame":
                        CaishenZengliGetPackageResult = (netpackage.registerObj as CaishenZengliGetPackage)?.result;
                        CaishenResultServerCallback();
                        break;
                }
            }
        }
        
        /// <summary>
        /// 基础信息请求返回
        /// </summary>
        void BaseInfoServerCallback()
        {
            // A null result shows a network-error tip, and a non-zero code shows the server's
            // errMsg.
            if (XianHeTurnTableBasePackageResult == null)
            {
                GameCommon.ShowTips("网络异常，请稍后再试~");
                return;
            }
            
            if (XianHeTurnTableBasePackageResult.code != 0)
            {
                GameCommon.ShowTips(XianHeTurnTableBasePackageResult.errMsg);
                return;
            }
            
            if (XianHeTurnTableBasePackageResult.periodId != null)
            {
                // Each known periodId maps to its own turntable view; an unknown or null id opens
                // nothing.
                switch (XianHeTurnTableBasePackageResult.periodId)
                {
                    case "20240515":
                        if (!DDZUIMgr.Instance.GetWindowActive<UIXianHeTurnTableView>())
                        {
                            DDZUIMgr.Instance.OpenWindow<UIXianHeTurnTableView>();
                        }
                        else
                        {
                            // When the view is already open, the refresh event CollectionDataResp
                            // is sent only if UIFestivalZPBuy is not active.
                            if (!DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>())
                            {
                                EventCenter.Instance.SendEvent(EventDefine.CollectionDataResp);
                            }
                        }
                        
                        break;
                    case "20240615":
                        if (!DDZUIMgr.Instance.GetWindowActive<UIJinLongTurnTableView>())
                        {
                            DDZUIMgr.Instance.OpenWindow<UIJinLongTurnTableView>();
                        }
                        else
                        {
                            if (!DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>())
                            {
                                EventCenter.Instance.SendEvent(EventDefine.CollectionDataResp);
                            }
                        }
                        break;
                    case "20240715":
                        if (!DDZUIMgr.Instance.GetWindowActive<UIGuanJunTurnTableView>())
                        {
                            DDZUIMgr.Instance.OpenWindow<UIGuanJunTurnTableView>();
                        }
                        else
                        {
                            if (!DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>())
                            {
                                EventCenter.Instance.SendEvent(EventDefine.CollectionDataResp);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// 抽奖结果返回
        /// </summary>
        void GachaResultServerCallback()
        {
            // Failure path. Code 2 opens the buy window, prefilled with an initial value of 10 and
            // the base result's product, while other failures show errMsg if there is one. Both
            // cases end by sending BajieTurnTableGachaStopResult.
            if (XianHeTurnTableGachaGetPackageResult == null || XianHeTurnTableGachaGetPackageResult.code != 0)
            {
                if(XianHeTurnTableGachaGetPackageResult?.code == 2)
                {
                    var viewData = new DDZ.UI.UIFestivalZPBuyViewData()
                    {
                        initialVal = 10,
                        product = XianHeTurnTableBasePackageResult?.productInfo,
                    };

                    DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, viewData);
                }
                else
                {
                    if(!string.IsNullOrEmpty(XianHeTurnTableGachaGetPackageResult?.errMsg))
                        GameCommon.ShowTips(XianHeTurnTableGachaGetPackageResult.errMsg);
                }
                 EventCenter.Instance.SendEvent(EventDefine.BajieTurnTableGachaStopResult);
                return;
            }
            // Any method other than "stop" carries the new key count into UserData.raffleCoin; a
            // stop response instead merges any pending wealth-god bonus.
            if (XianHeTurnTableGachaGetPackageResult.method != "stop")
            {
                 // 钥匙数量
                UserData.Instance.raffleCoin = XianHeTurnTableGachaGetPackageResult.raffleCoinCount;
            }
            else
            {
                //判断是否有福星召来财神
                if (CaishenZengliGetPackageResult != null)
                {
                    MergeRewards(); // 将借来的财神的礼包与原本拿到的奖励进行合并
                }
            }
            // Runs on every successful response and needs a prior base-info response, since it
            // writes into XianHeTurnTableBasePackageResult.
            XianHeTurnTableBasePackageResult.collectState = XianHeTurnTableGachaGetPackageResult.collectState;
             EventCenter.Instance.SendEvent(EventDefine.BajieTurnTableGachaResult);
        }



        /// <summary>
        /// 抽奖停止后，将财神的单次奖励合并到原始奖励
        /// </summary>
        void MergeRewards()
        {
            // Merges by itemId. A matching draw reward gets its count increased, and an unmatched
            // bonus item is appended. For example, draw rewards {a:3} and bonus {a:2, b:1} give
            // {a:5, b:1}.
            if (XianHeTurnTableGachaGetPackageResult.reward != null && CaishenZengliGetPackageResult.reward != null)
            {
                foreach (var item in CaishenZengliGetPackageResult.reward)
                {
                    var result = XianHeTurnTableGachaGetPackageResult.reward.Find(t => string.Equals(t.itemId, item.itemId));
                    if (result != null)
                    {
                        result.count += item.count;
                    }
                    else
                    {
                        XianHeTurnTableGachaGetPackageResult.reward.Add(item);
                    }
                }
            }
            // Cleared even when either list was null, so the bonus is merged at most once.
            CaishenZengliGetPackageResult = null;
        }

        /// <summary>
        /// 财神赠礼返回
        /// </summary>
        void CaishenResultServerCallback()
        {
            // The branch depends on the method of the last draw response, which must be present
            // here.
            if (CaishenZengliGetPackageResult != null)
            {
                if (string.Equals(XianHeTurnTableGachaGetPackageResult.method, "single"))
                {
                    //抽奖结束后,显示奖励弹窗
                    SendBaseReq();
                    ShowRewardXianHeTurnTable(CaishenZengliGetPackageResult.reward);
                    CaishenZengliGetPackageResult = null;
                }
                else
                {
                    //发抽奖停止请求
                    SendReqGacha("stop");
                }
            }
        }

        /// <summary>
        /// 发送转盘抽奖请求
        /// </summary>
        public void SendReqGacha(string method)
        {
            // The method string is sent as given, e.g. "single" or "stop"; nothing is sent if
            // params are not an XianHeTurnTableActionVo.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<XianHeTurnTableActionVo>("dizhu", "acPlayBaJieZPV2");
            var actionVo = baseNetSendPackage.@params as XianHeTurnTableActionVo;
            if (actionVo != null)
            {
                actionVo.method = method;
                QMsgService.Instance.SendMsg(baseNetSendPackage);
            }
        }

        /// <summary>
        /// 转盘抽取到卡片，发送赠送请求
        /// </summary>
        public void SendReqCaishenZengli()
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<CaishenZengliActionVo>("dizhu", "wealthGodGame");
            var actionVo = baseNetSendPackage.@params as CaishenZengliActionVo;
            if (actionVo != null)
            {
                // Reads the reward id from the last draw response's collect event, so a draw
                // response carrying that event must have arrived first.
                actionVo.rewardId = XianHeTurnTableGachaGetPackageResult.collectEvent.eventParam.rewardId;
                QMsgService.Instance.SendMsg(baseNetSendPackage); 
            }
        }

        /// <summary>
        /// 显示获得物品描述
        /// </summary>
        /// <param name="rewards"></param>
        public void ShowRewardXianHeTurnTable(List<BajieTurnTableRewards> rewards)
        {
            // An empty list shows nothing; the list itself must not be null.
            if (rewards.Count > 0)
            {
                // Each reward becomes a RewardItem built only from its itemId and count.
                var rewardItemList = rewards
                    .Select(data => new { data, data.itemId }) // 映射转换
                    .Select(a => new { a, count = a.data.count })
                    .Select(a => new RewardItem(a.a.data.itemId, a.count))
                    .ToList();
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList);
                EventCenter.Instance.SendEvent(EventDefine.contPolarStarGetRewardResult);
            }
           
        }
        
        public void ClearData()
        {
            XianHeTurnTableBasePackageResult = null;
            XianHeTurnTableGachaGetPackageResult = null;
            CaishenZengliGetPackageResult = null;
            // Clear empties the list for any other holder of the same reference before the
            // property is dropped.
            TempSingleGachaRandEventRewardsList?.Clear();
            TempSingleGachaRandEventRewardsList = null;
        }
    }
}
