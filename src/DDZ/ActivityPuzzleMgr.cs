/*
 * Runs the client side of the puzzle sign-in activity. When the singleton initializes, it
 * subscribes to the dizhu message channel and routes each reply by action name to a handler. It
 * keeps the latest activity data in public fields and updates puzzleInfo in place after claims
 * instead of fetching it again. Handlers open or close windows chosen by periodId and raise
 * EventCenter events so views can refresh. The info reply has to arrive first, because the piece,
 * unlock and reward-claim handlers use puzzleInfo and the unlock handlers switch on periodId.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class ActivityPuzzleMgr : Singleton<ActivityPuzzleMgr>
    {
        /// <summary>
        /// Set only from a successful info reply. The piece, unlock and reward handlers then change
        /// this same object.
        /// </summary>
        public AcSignInInfo puzzleInfo;          //全活动数据
        public AcSignInUnlockInfo puzzleUnlockInfo;       //解锁弹框信息
        public AcSignInTurntableInfo turntableInfo;    //转盘信息
        public AcSignInTurntableReward turntableReward;  //转盘奖励
        /// <summary>
        /// Copied from puzzleInfo so the unlock handlers can open and close the matching windows.
        /// Until an info reply arrives it is null, and their switches fall to default.
        /// </summary>
        private string periodId;        //活动期号

        /// <summary>
        /// Subscribing here ties message handling to the creation of the singleton. UnRegisterMsg
        /// is the matching call that removes the handler.
        /// </summary>
        protected override void Init()
        {
            base.Init();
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

        /// <summary>
        /// Every reply on the channel passes through here. Action names this manager does not list
        /// fall to default and are ignored.
        /// </summary>
        private void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "acSignInInfo":
                    AcSignInInfoHandler(netpackage);
                    break;
                case "acSignInPieceReward":
                    AcSignInPieceRewardHandler(netpackage);
                    break;
                case "acSignInUnlockInfo":
                    AcSignInUnlockInfoHandler(netpackage);
                    break;
                case "acSignInUnlock":
                    AcSignInUnlockHandler(netpackage);
                    break;
                case "acSignInTurntableInfo":
                    AcSignInTurntableInfoHandler(netpackage);
                    break;
                case "acSignInTurntableReward":
                    AcSignInTurntableRewardHandler(netpackage);
                    break;
                case "acSignInBigReward":
                    AcSignInBigRewardHandler(netpackage);
                    break;
                case "acSignInSmallReward":
                    AcSignInSmallRewardHandler(netpackage);
                    break;
                default:
                    break;
            }
        }

        #region  拼图消息处理

        /// <summary>
        /// On success, stores the data, opens or refreshes the view for the current period, and
        /// then looks for pieces with a waiting turntable chance. A failed reply only shows its
        /// message and leaves the earlier puzzleInfo and periodId as they were.
        /// </summary>
        private void AcSignInInfoHandler(TMsgBody netpackage)
        {
            AcSignInInfo result = (netpackage.registerObj as AcSignInInfoPackage).result;
            if (result.isOk)
            {
                puzzleInfo = result;
                periodId = result.periodId;
                // Each known period id maps to its own view class. An unknown id opens nothing,
                // but the turntable check below still runs.
                switch (periodId)
                {
                    case "20240315":
                        Puzzle311Handler();
                        break;
                    case "20240415":
                        Puzzle312Handler();
                        break;
                    case "20240515":
                        Puzzle315Handler();
                        break;
                    case "20240615":
                        Puzzle316Handler();
                        break;
                    case "20240715":
                        Puzzle319Handler();
                        break;
                    default:
                        break;
                }
                // Called after the view has been opened or refreshed, so any turntable info
                // request is sent after the main window was requested.
                CheckTurntablePieces();
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }
        
        /// <summary>
        /// Opens the period's view if it is not active. Otherwise it raises
        /// UI_DUALDANPUZZLE_UPDATEINFO, so the view that is already open refreshes instead of being
        /// opened a second time.
        /// </summary>
        private void Puzzle311Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView311>())
            {
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleView311>();
            }
            else  //已经打开了界面
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
            }
        }
        
        /// <summary>
        /// Same open-or-refresh pattern as Puzzle311Handler, for UIActivityPuzzleView312.
        /// </summary>
        private void Puzzle312Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView312>())
            {
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleView312>();
            }
            else  //已经打开了界面
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
            }
        }
        
        /// <summary>
        /// Same open-or-refresh pattern as Puzzle311Handler, for UIActivityPuzzleView315.
        /// </summary>
        private void Puzzle315Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView315>())
            {
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleView315>();
            }
            else  //已经打开了界面
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
            }
        }
        
        /// <summary>
        /// Same open-or-refresh pattern as Puzzle311Handler, for UIActivityPuzzleView316.
        /// </summary>
        private void Puzzle316Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView316>())
            {
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleView316>();
            }
            else  //已经打开了界面
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
            }
        }
        
        /// <summary>
        /// Same open-or-refresh pattern as Puzzle311Handler, for UIActivityPuzzleView319.
        /// </summary>
        private void Puzzle319Handler()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView319>())
            {
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleView319>();
            }
            else  //已经打开了界面
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
            }
        }

        /// <summary>
        /// Ids of pieces whose turntable chance is waiting. The turntable reward request always
        /// spins for the first entry.
        /// </summary>
        public List<int> turntablePieces = new List<int>();
        /// 自动获得槽位
        public bool CheckTurntablePieces()
        {
            // Returns true when at least one piece has turnTableAvailable set, and in that case
            // also sends one turntable info request. For example, if the pieces with ids 3 and 7
            // are flagged, turntablePieces becomes [3, 7] and one request goes out.
            bool can = false;
            // Needs puzzleInfo to be loaded first. The list is rebuilt from puzzleInfo each
            // time this is called.
            turntablePieces.Clear();
            foreach (var meta in puzzleInfo.pieces)
            {
                if (meta.turnTableAvailable)
                {
                    turntablePieces.Add(meta.id);
                    can = true;
                }
            }

            //有转盘资格则打开界面
            if (can)
            {
                SendAcSignInTurntableInfoVo();
            }
            return can;
        }

        /// <summary>
        /// Applies a claimed piece locally: the piece becomes state 2, neighbors at 0 move to 1,
        /// and today's claim is marked as used. If the claim has rewards, a popup shows first and
        /// the next window is requested when the popup closes. If not, the next window is requested
        /// at once.
        /// </summary>
        private void AcSignInPieceRewardHandler(TMsgBody netpackage)
        {
            AcSignInPieceReward meta = (netpackage.registerObj as AcSignInPieceRewardPackage).result;
            if (meta.isOk)
            {
                //修改数据
                AcSignInPieceItem cur = puzzleInfo.pieces.Find(i => i.id == meta.pieceId);
                cur.state = 2;

                foreach (var item in cur.neighbors)
                {
                    // Neighbor ids index the list directly, so this relies on each piece's id
                    // being equal to its list position. For example, neighbors [4, 6] touch
                    // pieces[4] and pieces[6].
                    AcSignInPieceItem piece = puzzleInfo.pieces[item];
                    // Only pieces still at 0 change. A neighbor already at 1 or 2 keeps its state.
                    if (piece.state == 0) piece.state = 1;
                }

                puzzleInfo.todayCanReceive = false;    //今日不能获取拼图碎片

                // Raised before any popup, so listeners see the updated states first.
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);

                // When there are rewards, the turntable or unlock request waits inside the popup's
                // close callback.
                if (meta.rewards.Count > 0) //是否弹框
                {
                    Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(meta.rewards, () =>
                    {
                        // The callback closes the reward popup itself before deciding which window
                        // comes next.
                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                        if (meta.isTurnTable)   //是否获得转盘碎片
                        {
                            SendAcSignInTurntableInfoVo(); //去转盘弹框
                        }
                        else if(meta.unlockWindowCanPoppedUp && PlayerPrefs.GetInt("puzzleguide")!=3) //解锁弹框
                        {
                            // In the popup path, the unlock window is also skipped when the
                            // puzzleguide preference equals 3. The path without rewards below has
                            // no such check.
                            SendAcSignInUnlockInfoVo(true);
                        }

                        // Sent every time this popup closes, whichever branch ran.
                        EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEPROGRESS);
                    }, 3);
                }
                else if (meta.isTurnTable)   //是否获得转盘碎片
                {
                    SendAcSignInTurntableInfoVo(); //去转盘弹框
                }
                else if (meta.unlockWindowCanPoppedUp)  //解锁弹框
                {
                    SendAcSignInUnlockInfoVo(true);
                }

                // Uses the stored piece's isTurnTable, not the reply's flag, to queue this id for
                // SendAcSignInTurntableRewardVo.
                if(cur.isTurnTable)   //如果获得转盘碎片
                {
                    turntablePieces.Add(cur.id);
                }
            }
            else
            {
                GameCommon.ShowTips(meta.errMsg);
            }
        }

        /// <summary>
        /// Stores the unlock data and opens the unlock window that matches periodId. It does not
        /// check whether that window is already active, unlike the main view handlers.
        /// </summary>
        private void AcSignInUnlockInfoHandler(TMsgBody netpackage)
        {
            AcSignInUnlockInfo result = (netpackage.registerObj as AcSignInUnlockInfoPackage).result;
            if (result.isOk)
            {
                puzzleUnlockInfo = result;
                switch (periodId)
                {
                    case "20240315":
                        DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleUnlockView311>();
                        break;
                    case "20240415":
                        DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleUnlockView312>();
                        break;
                    case "20240515":
                        DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleUnlockView315>();
                        break;
                    case "20240615":
                        DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleUnlockView316>();
                        break;
                    case "20240715":
                        DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleUnlockView319>();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// After a purchase, turns off the pay-to-unlock option and marks every returned piece as
        /// claimed. Turntable pieces among them get a waiting chance. It then closes the period's
        /// unlock window and raises UI_DUALDANPUZZLE_UNLOCKALL with the whole reply.
        /// </summary>
        private void AcSignInUnlockHandler(TMsgBody netpackage)
        {
            AcSignInUnlock meta = (netpackage.registerObj as AcSignInUnlockPackage).result;
            if (meta.isOk)
            {
                puzzleInfo.canPayToUnlockAll = false;
                AcSignInPieceItem piece;
                foreach (var item in meta.unlockPieces)
                {
                    piece = puzzleInfo.pieces[item];
                    piece.state = 2;
                    if (piece.isTurnTable)
                    {
                        // Sets the flag that CheckTurntablePieces scans, so a later call picks
                        // these slots up. This handler neither calls that method nor adds to
                        // turntablePieces itself.
                        piece.turnTableAvailable = true;
                    }
                }

                switch (periodId)
                {
                    case "20240315":
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView311>();
                        break;
                    case "20240415":
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView312>();
                        break;
                    case "20240515":
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView315>();
                        break;
                    case "20240615":
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView316>();
                        break;
                    case "20240715":
                        DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleUnlockView319>();
                        break;
                    default:
                        break;
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UNLOCKALL, meta);
            }
            else
            {
                GameCommon.ShowTips(meta.errMsg);
            }
        }

        /// <summary>
        /// Stores the slot list and opens the turntable window. The same view class is used
        /// whatever periodId is.
        /// </summary>
        private void AcSignInTurntableInfoHandler(TMsgBody netpackage)
        {
            AcSignInTurntableInfo result = (netpackage.registerObj as AcSignInTurntableInfoPackage).result;
            if (result.isOk)
            {
                turntableInfo = result;
                DDZUIMgr.Instance.OpenWindow<UIActivityPuzzleTurnTableView311>();
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        /// <summary>
        /// Stores the spin result and passes rewardId to listeners through the play event. A reply
        /// whose success flag is false shows no message here.
        /// </summary>
        private void AcSignInTurntableRewardHandler(TMsgBody netpackage)
        {
            AcSignInTurntableReward result = (netpackage.registerObj as AcSignInTurntableRewardPackage).result;
            if (result.isOk)
            {
                turntableReward = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_TURNTABLEPLAY, result.rewardId);
            }
        }

        /// <summary>
        /// Records the bonus as claimed with state 2, raises the update event, and then shows the
        /// rewards in a popup with no close callback.
        /// </summary>
        private void AcSignInBigRewardHandler(TMsgBody netpackage)
        {
            AcSignInBigReward meta = (netpackage.registerObj as AcSignInBigRewardPackage).result;
            if (meta.isOk)
            {
                puzzleInfo.bigRewardState = 2;
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
                Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(meta.rewards, null, 3);
            }
            else
            {
                GameCommon.ShowTips(meta.errMsg);
            }
        }

        /// <summary>
        /// Same flow as the bonus claim, but it updates smallRewardState.
        /// </summary>
        private void AcSignInSmallRewardHandler(TMsgBody netpackage)
        {
            AcSignInSmallReward meta = (netpackage.registerObj as AcSignInSmallRewardPackage).result;
            if (meta.isOk)
            {
                puzzleInfo.smallRewardState = 2;
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO);
                Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(meta.rewards, null, 3);
            }
            else
            {
                GameCommon.ShowTips(meta.errMsg);
            }
        }
        #endregion

        #region  拼图请求请求
        /// <summary>
        /// Its reply goes to AcSignInInfoHandler, which loads the puzzleInfo that the piece, unlock
        /// and reward-claim handlers use.
        /// </summary>
        public void SendAcSignInInfoVo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "acSignInInfo");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// This call does not change local state; the reply does. The reply's pieceId is looked up
        /// in puzzleInfo.pieces.
        /// </summary>
        public void SendAcSignInPieceRewardVo(int pieceId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AcSignInPieceRewardSendVo>("dizhu", "acSignInPieceReward");
            (package.@params as AcSignInPieceRewardSendVo).pieceId = pieceId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The argument is sent as isPopUp. This manager passes true when the unlock window follows
        /// a piece claim.
        /// </summary>
        public void SendAcSignInUnlockInfoVo(bool isPopup)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AcSignInUnlockInfoSendVo>("dizhu", "acSignInUnlockInfo");
            (package.@params as AcSignInUnlockInfoSendVo).isPopUp = isPopup;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The given price object is placed into the request as it is.
        /// </summary>
        public void SendAcSignInUnlockVo(AcSignInPriceItem price)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AcSignInUnlockSendVo>("dizhu", "acSignInUnlock");
            (package.@params as AcSignInUnlockSendVo).price = price;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Called from CheckTurntablePieces and after piece claims. Its reply opens the turntable
        /// window.
        /// </summary>
        public void SendAcSignInTurntableInfoVo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "acSignInTurntableInfo");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Reads turntablePieces[0], so at least one queued id must exist. The entry is not removed
        /// here.
        /// </summary>
        public void SendAcSignInTurntableRewardVo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AcSignInTurntableRewardSendVo>("dizhu", "acSignInTurntableReward");
            (package.@params as AcSignInTurntableRewardSendVo).pieceId = turntablePieces[0];
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply is handled by AcSignInBigRewardHandler.
        /// </summary>
        public void SendAcSignInBigRewardVo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "acSignInBigReward");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendAcSignInSmallReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "acSignInSmallReward");
            QMsgService.Instance.SendMsg(package);
        }
        #endregion
    }
}
