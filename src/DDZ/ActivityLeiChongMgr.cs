/*
 * Fetches and shows accumulated-pay reward tiers over the "dizhu" message channel. OpenView stores
 * an optional item id in a shared view-data object and requests the activity info. The
 * "accumulatePayInfo" reply caches the result and opens UIActivityLeiChongView with that same
 * object. ReqAccumulatePayRewards claims a tier, and a reply with no error message is rebroadcast
 * as an activity_LeiChong_update event. The classes after the manager are the request and reply
 * shapes for those two actions.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class ActivityLeiChongMgr : Singleton<ActivityLeiChongMgr>
    {
        /// <summary>
        /// Latest "accumulatePayInfo" reply. It is null until the first reply arrives and is
        /// replaced whole by each later one.
        /// </summary>
        public AccumulatePayInfo accumulatePayInfo;

        /// <summary>
        /// One instance is reused for every open, so the window receives whatever itemId OpenView
        /// last stored.
        /// </summary>
        private UI.UIActivityLeiChongView.ViewData viewData = new UI.UIActivityLeiChongView.ViewData();

        protected override void Init()
        {
            base.Init();
            // The handler stays subscribed for the singleton's lifetime unless UnRegisterMsg is
            // called.
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "accumulatePayInfo":
                    // Every info reply opens the window, whether the request came from OpenView or
                    // from a direct ReqAccumulatePayInfo call.
                    accumulatePayInfo = (netpackage.registerObj as AccumulatePayInfoPackage).result;
                    DDZUIMgr.Instance.OpenWindow<UI.UIActivityLeiChongView>(null,viewData);
                    break;
                case "accumulatePayRewards":
                    var imp = netpackage.registerObj as AccumulatePayRewardsPackage;
                    AccumulatePayRewards accumulatePayRewards = imp.result;
                    // A reply carrying an error message is dropped: no event and no tip.
                    if (string.IsNullOrEmpty(accumulatePayRewards.errMsg))
                    {
                        EventCenter.Instance.SendEvent(GameEvent.activity_LeiChong_update, accumulatePayRewards);
                    }
                    break;
            }
        }

        public void ReqAccumulatePayInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "accumulatePayInfo");
            QMsgService.Instance.SendMsg(package);
        }

        public void ReqAccumulatePayRewards(int rewardId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AccumulatePayRewardsVo>("dizhu", "accumulatePayRewards");
            AccumulatePayRewardsVo vo = package.@params as AccumulatePayRewardsVo;
            vo.rewardId = rewardId;
            QMsgService.Instance.SendMsg(package);
        }

        public void OpenView(string itemId = null)
        {
            // Set before the request so the window opened by the reply sees it. Calling with no
            // argument clears an earlier item id.
            viewData.itemId = itemId;
            ReqAccumulatePayInfo();
        }
    }


    public class AccumulatePayInfoPackage : BaseNetReadPackage
    {
        public new AccumulatePayInfo result { get; set; }
    }

    public class AccumulatePayInfo
    {
        public float nowPay { get; set; }
        public List<AccumulatePayRewardInfo> rewardsInfo { get; set; }
        public int totalValue { get; set; }
        public string rewardDesc1 { get; set; }//累计活动描述1
        public string rewardDesc2 { get; set; }//累计活动描述2
    }

    public class AccumulatePayRewardInfo
    {
        public int id { get; set; }
        public int state { get; set; } // 1:未达成 2:领取
        public int needPay { get; set; }
        public List<UI.RewardItem> rewards { get; set; }
    }


    public class AccumulatePayRewardsVo : BaseSendActionVo
    {
        public int rewardId { get; set; }
    }

    public class AccumulatePayRewardsPackage : BaseNetReadPackage
    {
        public new AccumulatePayRewards result { get; set; }
    }

    public class AccumulatePayRewards
    {
        public int rewardId { get; set; }
        public int nextId { get; set; }
        public List<UI.RewardItem> rewards { get; set; }
        public string errMsg { get; set; }
    }
}
