/*
 * Sends the two "dizhu" requests, one for the bowl's info and one to claim its reward, and handles
 * both replies in one handler that Init registers. An info reply is stored in treasureBowlInfo and
 * announced with treasureBowlDataRsp, which the bowl window listens for. A claim reply either
 * shows its error in a tip, or closes the window, asks for a red-dot update, turns the rewards
 * into RewardItems and opens the reward popup. Replies that arrive before Init has registered the
 * handler are not handled here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace DDZ.UI
{
    public class TreasureBowlMgr : Singleton<TreasureBowlMgr>
    {
        /// <summary>
        /// Holds the latest info reply and stays null until the first one arrives, so readers check
        /// it for null first.
        /// </summary>
        public TreasureBowlInfoResult treasureBowlInfo;
        protected override void Init()
        {
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(DiZhuMsgRspHandler));
        }

        private void DiZhuMsgRspHandler(TMsgBody netpackage)
        {
            //请求聚宝盆信息
            if ("offlineIncomeInfo".Equals(netpackage.ActionName, System.StringComparison.Ordinal))
            {
                treasureBowlInfo = (netpackage.registerObj as TreasureBowlPackage).result;
                EventCenter.Instance.SendEvent(GameEvent.treasureBowlDataRsp);
            }
            else if ("offlineIncomeReward".Equals(netpackage.ActionName, System.StringComparison.Ordinal))//领取聚宝盆
            {
                var result = (netpackage.registerObj as TreasureBowlRewardPackage).result;
                // A non-empty errMsg means the claim failed, so the window stays open and no
                // reward popup is shown.
                if (!string.IsNullOrEmpty(result.errMsg))
                {
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", result.errMsg, "确定");
                    return;
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITreasureBowl>(true);
                //更新一次聚宝盆的红点状态
                EventCenter.Instance.SendEvent(EventMsg.TreasureBowlUpdateState);
                // Copies each reward's id, picture, description and count into the shape that the
                // reward popup takes.
                List<RewardItem> ls = new List<RewardItem>();
                foreach (TreasureRewardItem tmp in result.rewards) {
                    RewardItem rtmp = new RewardItem(tmp.itemId, tmp.pic, tmp.desc,tmp.count);
                    ls.Add(rtmp);
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(ls);
            }
        }

        //请求聚宝盆信息
        public void GetTreasureInfoSend()
        {
            var netPackage = QMessageTools.GetBaseSendPackage("dizhu", "offlineIncomeInfo");
            QMsgService.Instance.SendMsg(netPackage);
        }

        //领取聚宝盆金币
        public void GetTreasureRewardSend()
        {
            var netPackage = QMessageTools.GetBaseSendPackage("dizhu", "offlineIncomeReward");
            QMsgService.Instance.SendMsg(netPackage);
        }
    }
}
