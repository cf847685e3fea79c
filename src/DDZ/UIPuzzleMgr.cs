/*
 * Keeps the latest puzzle-collection state received on the "dizhu" message channel and uses the
 * replies to drive the puzzle window. The three Send methods issue the info, progress-reward and
 * exchange requests, and ReciveMsg handles each reply according to its ActionName. An exchange
 * reply stores the exchanged puzzle id in exChangePuzzleId and asks for fresh info. The next info
 * reply marks that puzzle as new, resets the id to -1, and then either refreshes the open
 * UIPuzzleView through an event or opens it. A reward reply copies the new progress into the
 * stored info, raises a progress event and shows the reward popup.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
namespace DDZ
{
    public class UIPuzzleMgr : Singleton<UIPuzzleMgr>
    {
        /// <summary>
        /// Holds the last yearCollectInfo reply and is null until the first one arrives. Each info
        /// reply replaces it whole, and a reward reply overwrites only its process field.
        /// </summary>
        public PuzzleInfoResult PuzzleInfoResult;
        protected override void Init()
        {
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// Counts the entries whose isHave is true and returns 0 while no info has arrived. For
        /// example, entries with isHave true, false, true give 2.
        /// </summary>
        public int GetHavePuzzleCount()
        {
            if (PuzzleInfoResult!=null)
            {
                var maxCount = 0;
                    for (int i = 0; i < PuzzleInfoResult.puzzle.Count;i++)
                {
                    if (PuzzleInfoResult.puzzle[i].isHave)
                    {
                        maxCount += 1;
                    }
                }
                return maxCount;
            }
            return 0;
        }
        /// <summary>
        /// The listener receives every "dizhu" message, and UIRoleDetailMgr registers on the same
        /// name, so ReciveMsg has to switch on ActionName and ignore actions it does not know.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu",ReciveMsg);
        }

        /// <summary>
        /// 接收消息回调
        /// </summary>
        /// <param name="netpackage"></param>
        public void ReciveMsg(TMsgBody netpackage)
        {
            // A message with no parsed package object is dropped before any cast.
            if (netpackage.registerObj == null) return;
            if (netpackage.Name == "dizhu")
                switch (netpackage.ActionName)
                {
                    case "yearCollectInfo":
                        // The reply is stored before its msg is checked, so a reply that carries a
                        // tip still replaces the stored state.
                        PuzzleInfoResult = (netpackage.registerObj as PuzzleInfoPackage).result;
                        // A non-empty msg is shown as a tip and ends handling, which skips the
                        // new-flag marking and the window update.
                        if (!string.IsNullOrEmpty(PuzzleInfoResult.msg))
                            //提示文案为空是不弹提示
                        {
                            GameCommon.ShowTips(PuzzleInfoResult.msg);
                            return;
                        }
                        var puzzleinfoCount = PuzzleInfoResult.puzzle.Count;
                        // Marks the puzzle that was just exchanged as new. Only the first match is
                        // flagged, and resetting the id to -1 keeps later info replies from
                        // flagging it again.
                        for(int i = 0; i < puzzleinfoCount; i++)
                        {
                            if (PuzzleInfoResult.puzzle[i].id == exChangePuzzleId)
                                {
                                 PuzzleInfoResult.puzzle[i].isNew = true;
                                exChangePuzzleId = -1;
                                break;
                            }
                        }
                        // If the window is already open it is told to refresh; otherwise it is
                        // opened.
                        if (DDZUIMgr.Instance.GetWindowActive<UIPuzzleView>())
                        {
                            EventCenter.Instance.SendEvent(EventID.UPDATE_PUZZLE_INFO); ;
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UIPuzzleView>();
                        }
                        break;
                    case "yearCollectRewards":
                        var mPuzzleGetProgressInfoResult = (netpackage.registerObj as PuzzleGetProgressInfoPackage).result;
                        if (!string.IsNullOrEmpty(mPuzzleGetProgressInfoResult.msg))
                        //提示文案为空是不弹提示
                        {
                            GameCommon.ShowTips(mPuzzleGetProgressInfoResult.msg);
                            return;
                        }
                        // Only process is copied into the stored info, so an earlier
                        // yearCollectInfo reply must have set PuzzleInfoResult.
                        PuzzleInfoResult.process = mPuzzleGetProgressInfoResult.process;
                        EventCenter.Instance.SendEvent(EventID.UPDATE_PUZZLE_PROCESS);
                        // Converts each server reward (itemId, count) into a RewardItem for the
                        // shared reward popup.
                        List<RewardItem> itemNodes = new List<RewardItem>();
                        foreach (var award in mPuzzleGetProgressInfoResult.rewards)
                        {
                            var itemName = award.itemId;
                            var itemCount = award.count;
                            itemNodes.Add(new RewardItem(itemName, itemCount));
                        }
                        //弹出窗口通用奖励窗口
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(itemNodes);
                        break;
                    case "yearCollectExchange":
                        var mPuzzleExchangeInfoResult = (netpackage.registerObj as PuzzleExchangeInfoPackage).result;
                        if (!string.IsNullOrEmpty(mPuzzleExchangeInfoResult.msg))
                        //提示文案为空是不弹提示
                        {
                            GameCommon.ShowTips(mPuzzleExchangeInfoResult.msg);
                            return;
                        }
                        // Remembers which puzzle was exchanged and then re-requests info; the new
                        // flag is set when that info reply arrives.
                        exChangePuzzleId = mPuzzleExchangeInfoResult.puzzleId;
                        SendReqBaseInfo();
                        break;
                    default:
                        break;
                }
        }
        //请求拼图主界面信息
        public void SendReqBaseInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "yearCollectInfo"));
        }
        //领取拼图任务奖励
        public void SendReqGetProgressReward(int needCount)
        {
            // The package is built with typed params, which are cast back to set needCount before
            // sending.
            var sendPackage = QMessageTools.GetBaseSendPackage<PuzzleGetProcessRewardsActionVo>("dizhu", "yearCollectRewards");
            (sendPackage.@params as PuzzleGetProcessRewardsActionVo).needCount = needCount;
            QMsgService.Instance.SendMsg(sendPackage);
        }
        //请求拼图兑换
        public void SendReqExchange(int puzzleId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<PuzzleExchangeActionVo>("dizhu", "yearCollectExchange");
            (sendPackage.@params as PuzzleExchangeActionVo).puzzleId = puzzleId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// -1 means no exchange is pending. The info handler compares puzzle ids against this value
        /// and sets it back to -1 after a match.
        /// </summary>
        public int exChangePuzzleId = -1;
    }
}
