/*
 * Holds the crush board state and runs its requests and replies on the dizhu channel. An info
 * reply sets CrushResultInfo and opens or refreshes UICrushView; a click reply copies item count,
 * board and rewards into that same object so UICrushBlock reads current data. isPlaying is set
 * when a click is sent and cleared here only when a click reply reports an error; isLianxu is sent
 * with each click and cleared on that same error. Collect and item replies are stored and
 * announced by event when they carry no msg and, for item, a product.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class UICrushMgr : Singleton<UICrushMgr>
    {
        public CrushResultInfo CrushResultInfo = null;
        public CrushCollectInfo CrushCollectInfo = null;
        public CrushItemInfo CrushItemInfo = null;
        public CrushClickResultInfo CrushClickResultInfo = null;
        /// <summary>
        /// Sent with every click; while true, UICrushBlock refuses clicks with a tip.
        /// </summary>
        public bool isLianxu = false;
        /// <summary>
        /// Set by SendReqClick; while true, UICrushBlock ignores clicks.
        /// </summary>
        public bool isPlaying = false;

        /// <summary>
        /// Board read by UICrushBlock.SetData as currPlayInfo[row][column]; a null or empty list
        /// makes SetData do nothing.
        /// </summary>
        public List<List<int>> currPlayInfo;
        /// <summary>
        /// UICrushBlock plays its dibanIcon_obj effect and raises OnCrushBlockChange only when this
        /// is 0.
        /// </summary>
        public int currPlayInfoIndex = 0;
        
        protected override void Init()
        {
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        /// <summary>
        /// True as soon as any cell is below 6, false when every cell is 6 or more. Example:
        /// [[6,6],[6,3]] returns true at the 3; [[6,6],[6,6]] returns false.
        /// </summary>
        public bool CanClickUp()
        {
            for (int i = 0; i < this.CrushResultInfo.playInfo.Count; i++)
            {
                List<int> crushRows = this.CrushResultInfo.playInfo[i];
                for (int j = 0; j < crushRows.Count; j++)
                {
                    if (crushRows[j] < 6)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if (netpackage.Name == "dizhu")
                {
                    switch (netpackage.ActionName)
                    {
                        case "acWestRoadInfo":
                            {
                                // Stored before the msg check, so an error reply still replaces
                                // the held info.
                                CrushResultInfo = (netpackage.registerObj as CrushPackage).result;
                                if (!string.IsNullOrEmpty(CrushResultInfo.msg))
                                {
                                    GameCommon.ShowTips(CrushResultInfo.msg);
                                    return;
                                }
                                if (DDZUIMgr.Instance.GetWindowActive<UICrushView>())
                                {
                                    EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveCrushWestRoadInfo);
                                }
                                else
                                {
                                    DDZUIMgr.Instance.OpenWindow<UICrushView>();
                                }
                                break;
                            }
                        case "acWestRoadClick":
                            {
                                CrushClickResultInfo crushClickRsultInfo = (netpackage.registerObj as CrushClickPackage).result;
                                // On error both flags are cleared so blocks accept clicks again,
                                // and ReceiveCrushWestRoadClickNoITemCount is raised.
                                if (!string.IsNullOrEmpty(crushClickRsultInfo.msg))
                                {
                                    isLianxu = false;
                                    isPlaying = false;
                                    GameCommon.ShowTips(crushClickRsultInfo.msg);
                                    EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveCrushWestRoadClickNoITemCount);
                                    return;
                                }
                                // Any successful click sets the UICrushView_guide preference to 1.
                                UnityEngine.PlayerPrefs.SetInt("UICrushView_guide", 1);
                                this.CrushClickResultInfo = crushClickRsultInfo;
                                // Copying into CrushResultInfo keeps UICrushBlock's itemCount
                                // check and reward lookup in step with the reply; isPlaying stays
                                // set on this path.
                                this.CrushResultInfo.itemCount = this.CrushClickResultInfo.itemCount;
                                this.CrushResultInfo.playInfo = this.CrushClickResultInfo.playInfo;
                                this.CrushResultInfo.rewards = this.CrushClickResultInfo.rewards;
                                // The 0 argument is passed with the event on every successful
                                // click.
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveCrushWestRoadClick, 0);
                                break;
                            }
                        case "acWestRoadCollect":
                            {
                                CrushCollectInfo crushClickRsultInfo = (netpackage.registerObj as CrushCollectPackage).result;
                                if (!string.IsNullOrEmpty(crushClickRsultInfo.msg))
                                {
                                    GameCommon.ShowTips(crushClickRsultInfo.msg);
                                    return;
                                }
                                this.CrushCollectInfo = crushClickRsultInfo;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveCrushWestRoadCollect);
                                break;
                            }
                        case "acWestRoadItem":
                            {
                                CrushItemInfo crushClickRsultInfo = (netpackage.registerObj as CrushItemPackage).result;
                                // A missing product counts as failure even with an empty msg; the
                                // previous CrushItemInfo is kept.
                                if (!string.IsNullOrEmpty(crushClickRsultInfo.msg) || crushClickRsultInfo.product == null)
                                {
                                    GameCommon.ShowTips(crushClickRsultInfo.msg);
                                    return;
                                }
                                this.CrushItemInfo = crushClickRsultInfo;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveCrushWestRoadItem);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Its reply opens UICrushView if it is not already shown.
        /// </summary>
        public void SendReqBaseInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "acWestRoadInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqClick(int x, int y,int count)
        {
            // Set before sending so further block clicks are ignored until the flag is cleared.
            isPlaying = true;
            var sendPackage = QMessageTools.GetBaseSendPackage<CrushClickActionVo>("dizhu", "acWestRoadClick");
            CrushClickActionVo vo = sendPackage.@params as CrushClickActionVo;
            vo.row = x;
            vo.column = y;
            vo.count = count;
            vo.isLianxu = isLianxu;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqCollectInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "acWestRoadCollect");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Called by UICrushBlock when itemCount is below 1; its reply fills CrushItemInfo.
        /// </summary>
        public void SendReqItemInfo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "acWestRoadItem");
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }

}
