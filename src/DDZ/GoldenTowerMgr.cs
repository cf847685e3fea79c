/*
 * Handles the golden tower activity over the "dizhu" message channel. The request methods send an
 * info query or a wipe at a floor, row and column. Replies come back asynchronously through
 * OnReceiveMsg, which dispatches by action name. A successful info reply replaces towerInfo,
 * rebuilds rewardDic and opens the tower window, while a successful wipe reply stores towerWipe
 * and raises an event. The remaining classes are the shapes of the request and reply payloads.
 */
namespace DDZ
{
    using System.Collections.Generic;
    using DDZ;
    using DDZ.UI;
    using DG.Tweening;
    using QFramework;
    using UnityEngine;

    public class GoldenTowerMgr : Singleton<GoldenTowerMgr>
    {
        /// <summary>
        /// Replaced only by a successful info reply; a failed reply keeps the previous value.
        /// </summary>
        public AcGoldenTowerInfoResult towerInfo;

        /// <summary>
        /// Stored before the wipe-end event is sent, so listeners can read it.
        /// </summary>
        public AcGoldenTowerWipeResult towerWipe;

        protected override void RegisterMsg()
        {
            base.RegisterMsg();
            QMsgService.Instance.RegisterMsg (
                "dizhu",
                new QMsgService.MsgHandler (this.OnReceiveMsg));
        }

        protected override void UnRegisterMsg()
        {
            base.UnRegisterMsg();
            QMsgService.Instance.UnregisterMsg (
                "dizhu",
                new QMsgService.MsgHandler (this.OnReceiveMsg));
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            var msg = netpackage.ActionName;

            // Any other action name on this channel is ignored.
            switch (msg)
            {
                case "acGoldenTowerInfo":
                    this.AcGoldenTowerInfoHandler(netpackage);
                    break;
                case "acGoldenTowerWipe":
                    this.AcGoldenTowerWipeHandler(netpackage);
                    break;
            }
        }

        /// <summary>
        /// Maps each reward entry's id to the first item of its rewards list, and is rebuilt from
        /// scratch on each successful info reply.
        /// </summary>
        public Dictionary<string, RewardItem> rewardDic = new Dictionary<string, RewardItem>();
        private void AcGoldenTowerInfoHandler(TMsgBody netpackage)
        {
            // If registerObj is not this package type, the as cast gives null and reading result
            // throws.
            var res = (netpackage.registerObj as AcGoldenTowerInfoPackage).result;
            // A code of 0 means success; any other code only shows errMsg as a tip and leaves the
            // stored state alone.
            if (res.code == 0)
            {
                this.towerInfo = res;

                rewardDic.Clear();
                // A duplicate id makes Add throw, and an empty rewards list makes rewards[0]
                // throw; either leaves rewardDic partly filled after towerInfo was already
                // replaced, and the window is not opened.
                foreach (var item in towerInfo.rewardsId)
                {
                    rewardDic.Add(item.id, item.rewards[0]);
                }

                // The window is opened only if it is not already active, so a repeat reply updates
                // the data without reopening it.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGoldenTowerView>() == false)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoldenTowerView>();
                }
            }
            else
            {
                GameCommon.ShowTips(res.errMsg);
            }
        }

        private void AcGoldenTowerWipeHandler(TMsgBody netpackage)
        {
            var res = (netpackage.registerObj as AcGoldenTowerWipePackage).result;
            if (res.code == 0)
            {
                this.towerWipe = res;
                // The event carries no data; handlers read towerWipe from this manager.
                EventCenter.Instance.SendEvent(EventCenterKey.AcGoldenTowerWipeEnd);
            }
            else
            {
                GameCommon.ShowTips(res.errMsg);
            }
        }

        /// <summary>
        /// 请求活动信息
        /// </summary>
        public void ReqAcGoldenTowerInfo()
    {
        // The info query carries only the channel and the action name.
        BaseNetSendPackage msg =
            QMessageTools.GetBaseSendPackage("dizhu", "acGoldenTowerInfo");
        QMsgService.Instance.SendMsg(msg);
    }
        /// <summary>
        /// 请求擦开格子
        /// </summary>
        public void ReqAcGoldenTowerWipe(int floor,int row,int column)
    {
        // The generic overload builds params as an AcGoldenTowerWipeVo, which the next line casts
        // back to fill in; floor, row and column are sent as given, with no range check.
        var msg = QMessageTools.GetBaseSendPackage<AcGoldenTowerWipeVo>("dizhu", "acGoldenTowerWipe");
        var body = msg.@params as AcGoldenTowerWipeVo;
        body.floor = floor;
        body.row = row;
        body.column = column;
        QMsgService.Instance.SendMsg(msg);
    }

    }

    public class AcGoldenTowerInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The new keyword hides the base result so the reply is read as the tower info type.
        /// </summary>
        public new AcGoldenTowerInfoResult result {
            get;
            set;
        }
    }
    public class AcGoldenTowerInfoResult
    { 
        public int code {
            get;
            set;
        }
        public string errMsg {
            get;
            set;
        }
        public long endTime {
            get;
            set;
        }

        public long raffle {
            get;
            set;
        }

        /// <summary>
        /// The source of rewardDic: each entry's id becomes a key for its first reward.
        /// </summary>
        public List<AcGoldenTowerReward> rewardsId
        {
            get;
            set;
        }

        public int currentFloor
        {
            get;
            set;
        }

        public int totalFloor
        {
            get;
            set;
        }
        public List<List<string>> currentMap
        {
            get;
            set;
        }

        public List<RewardItem> floorRewards
        {
            get;
            set;
        }

        public List<RewardItem> towerRewards
        {
            get;
            set;
        }

        public int herbCount
        {
            get;
            set;
        }

        public int herbTarget
        {
            get;
            set;
        }

        public List<RewardItem> herbRewards
        {
            get;
            set;
        }
        public DualDanTurntableProduct productInfo
        {
            get;
            set;
        }
    }

    public class AcGoldenTowerReward
    {
        public string id
        {
            get;
            set;
        }
        public List<RewardItem> rewards
        {
            get;
            set;
        }
    }

    public class AcGoldenTowerWipeVo : BaseSendActionVo
    {
        public int floor
        {
            get;
            set;
        }
        public int row
        {
            get;
            set;
        }
        public int column
        {
            get;
            set;
        }
    }

    public class AcGoldenTowerWipePackage : BaseNetReadPackage
    {
        /// <summary>
        /// The new keyword hides the base result so the reply is read as the wipe result type.
        /// </summary>
        public new AcGoldenTowerWipeResult result {
            get;
            set;
        }
    }

    public class AcGoldenTowerWipeResult
    { 
        public int code {
            get;
            set;
        }
        public string errMsg {
            get;
            set;
        }

        public int floor
        {
            get;
            set;
        }
        public int row
        {
            get;
            set;
        }
        public int column
        {
            get;
            set;
        }
        public int raffle
        {
            get;
            set;
        }
        public string reward
        {
            get;
            set;
        }

        public int isFloorClear
        {
            get;
            set;
        }
        public List<RewardItem> floorRewards
        {
            get;
            set;
        }

        public List<RewardItem> nextFloorRewards
        {
            get;
            set;
        }
        public List<AcGoldenTowerReward> nextRewardsId
        {
            get;
            set;
        }

        public int isTowerClear
        {
            get;
            set;
        }
        public List<RewardItem> towerRewards
        {
            get;
            set;
        }

        public List<RewardItem> nextTowerRewards
        {
            get;
            set;
        }

        public int isHerbReward
        {
            get;
            set;
        }
        public List<RewardItem> herbRewards
        {
            get;
            set;
        }

        public int nextHerbTarget
        {
            get;
            set;
        }
        public List<RewardItem> nextHerbRewards
        {
            get;
            set;
        }
        public int herbCount
        {
            get;
            set;
        }
    }
}
