/*
 * Runs the daily gift puzzle of the DualDan event over the "dizhu" channel. An info reply caches
 * puzzleInfo and opens DualDanDailyGiftsView (hiding the hall) or refreshes it. It then collects
 * turntable-ready pieces, which triggers a turntable info request. Claiming a piece updates piece
 * states locally, shows its rewards, then chains into either the turntable or the unlock window.
 * Unlocking, turntable spins and big or small rewards each update puzzleInfo or cache their reply,
 * then raise an event for the views. Handlers act only on replies with isOk, and those that touch
 * puzzleInfo need an info reply to have arrived first.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DualDanPuzzleMgr : Singleton<DualDanPuzzleMgr>
    {
        /// <summary>
        /// Ids of pieces with a turntable available. SendDualDanPuzzleTurntableRewardVo sends the
        /// first entry, so the list must hold at least one id before that call.
        /// </summary>
        public List<int> turntablePieces = new List<int>();

        public DualDanPuzzleInfo puzzleInfo;
        public DualDanPuzzleUnlockInfo puzzleUnlockInfo;
        public DualDanPuzzleTurntableInfo turntableInfo;
        public DualDanPuzzleTurntableReward turntableReward;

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

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            // Each action name has its own handler; other actions on the channel are ignored.
            switch (netpackage.ActionName)
            {
                case "dualDanPuzzleInfo":
                    DualDanPuzzleInfoHandler(netpackage);
                    break;
                case "dualDanPuzzlePieceReward":
                    DualDanPuzzlePieceRewardHandler(netpackage);
                    break;
                case "dualDanPuzzleUnlockInfo":
                    DualDanPuzzleUnlockInfoHandler(netpackage);
                    break;
                case "dualDanPuzzleUnlock":
                    DualDanPuzzleUnlockHandler(netpackage);
                    break;
                case "dualDanPuzzleTurntableInfo":
                    DualDanPuzzleTurntableInfoHandler(netpackage);
                    break;
                case "dualDanPuzzleTurntableReward":
                    DualDanPuzzleTurntableRewardHandler(netpackage);
                    break;
                case "dualDanPuzzleBigReward":
                    DualDanPuzzleBigRewardHandler(netpackage);
                    break;
                case "dualDanPuzzleSmallReward":
                    DualDanPuzzleSmallRewardHandler(netpackage);
                    break;
            }
        }

        private void DualDanPuzzleInfoHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleInfoPackage).result;
            if (result.isOk)
            {
                puzzleInfo = result;
                // The first reply opens the view and hides the hall once it opens. Later replies
                // only raise the update event for the open view.
                if (!DDZ.UI.DDZUIMgr.Instance.GetWindowActive<DDZ.UI.DualDanDailyGiftsView>())
                {
                    DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.DualDanDailyGiftsView>(view =>
                    {
                        DualDanMainMgr.Instance.HideMainView();
                    });
                }
                else
                {
                    EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_Update);
                }

                CheckTurntablePieces();
            }
        }

        /// <summary>
        /// Scans every piece of puzzleInfo and adds each turntable-available id to turntablePieces.
        /// If any matched, it requests turntable info. The return value tells callers whether that
        /// request went out.
        /// </summary>
        public bool CheckTurntablePieces()
        {
            var hasTurntablePieces = false;
            foreach (var piece in puzzleInfo.pieces)
            {
                if (piece.turnTableAvailable)
                {
                    turntablePieces.Add(piece.id);
                    hasTurntablePieces = true;
                }
            }

            if (hasTurntablePieces)
            {
                SendDualDanPuzzleTurntableInfoVo();
            }

            return hasTurntablePieces;
        }

        private void DualDanPuzzlePieceRewardHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzlePieceRewardPackage).result;
            if (result.isOk)
            {
                // The claimed piece is found by id, but its neighbors are looked up by list index,
                // so each piece must sit at the index equal to its id.
                var piece = puzzleInfo.pieces.Find(i => i.id == result.pieceId);
                // Setting the claimed piece to state 2 and raising each neighbor from 0 to 1
                // updates puzzleInfo locally, so the update event redraws without another info
                // request.
                piece.state = 2;

                foreach (var id in piece.neighbors)
                {
                    if (puzzleInfo.pieces[id].state == 0)
                    {
                        puzzleInfo.pieces[id].state = 1;
                    }
                }

                puzzleInfo.todayCanReceive = false;

                EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_Update);

                List<DDZ.UI.RewardItem> rewards = new List<DDZ.UI.RewardItem>();
                foreach (var reward in result.rewards)
                {
                    rewards.Add(new DDZ.UI.RewardItem(reward.itemId, reward.count, "", 0));
                }

                if (rewards.Count > 0)
                {
                    // With rewards, the follow-up request waits until the popup closes, by hand or
                    // after 3. The turntable takes priority over the unlock window. Here the
                    // unlock window is skipped when the puzzleguide pref equals 3.
                    DualDanMainMgr.Instance.OpenRewardPopup(rewards, () =>
                    {
                        DDZ.UI.UIRewardPopupsMgr.Instance.CloseWindowNormal();

                        if (result.isTurnTable)
                        {
                            SendDualDanPuzzleTurntableInfoVo();
                        }
                        else if (result.unlockWindowCanPoppedUp && UnityEngine.PlayerPrefs.GetInt("puzzleguide") != 3)
                        {
                            SendDualDanPuzzleUnlockInfoVo(true);
                        }

                        EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_ShowOrHideIcon);
                    }, 3f);
                }
                else if (result.isTurnTable)
                {
                    SendDualDanPuzzleTurntableInfoVo();
                }
                else if (result.unlockWindowCanPoppedUp)
                {
                    SendDualDanPuzzleUnlockInfoVo(true);
                }

                // Records the claimed piece so a later turntable reward request can send its id.
                if (piece.isTurnTable)
                {
                    turntablePieces.Add(piece.id);
                }
            }
        }

        private void DualDanPuzzleUnlockInfoHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleUnlockInfoPackage).result;
            if (result.isOk)
            {
                puzzleUnlockInfo = result;
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.DualDanDailyGiftsUnlockView>();
            }
        }

        private void DualDanPuzzleUnlockHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleUnlockPackage).result;
            if (result.isOk)
            {
                // After a paid unlock, the pay option is turned off locally. Each unlocked piece
                // goes to state 2, and turntable pieces also become turntable-available.
                puzzleInfo.canPayToUnlockAll = false;

                foreach (var pieceId in result.unlockPieces)
                {
                    puzzleInfo.pieces[pieceId].state = 2;
                    if (puzzleInfo.pieces[pieceId].isTurnTable)
                    {
                        puzzleInfo.pieces[pieceId].turnTableAvailable = true;
                    }
                }

                // The unlock view is closed before the event carries the whole reply to listeners.
                DDZ.UI.DDZUIMgr.Instance.CloseWindow<DDZ.UI.DualDanDailyGiftsUnlockView>();

                EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_Unlock, result);
            }
        }

        private void DualDanPuzzleTurntableInfoHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleTurntableInfoPackage).result;
            if (result.isOk)
            {
                turntableInfo = result;
                // The reply is cached before the view opens, so the turntable view can read
                // turntableInfo.
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.DualDanDailyGiftsTurnTableView>();
            }
        }

        private void DualDanPuzzleTurntableRewardHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleTurntableRewardPackage).result;
            if (result.isOk)
            {
                turntableReward = result;
                // The reward id travels with the event, while the full reply stays in
                // turntableReward for later reads.
                EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_TurntableReward, result.rewardId);
            }
        }

        private void DualDanPuzzleBigRewardHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleBigRewardPackage).result;
            if (result.isOk)
            {
                // Sets the big reward state to 2 and raises the update event before the popup
                // opens. A null reward list still opens a popup, with an empty item list.
                puzzleInfo.bigRewardState = 2;

                EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_Update);

                List<DDZ.UI.RewardItem> rewards = new List<DDZ.UI.RewardItem>();
                if (result.rewards != null)
                {
                    foreach (var reward in result.rewards)
                    {
                        rewards.Add(new DDZ.UI.RewardItem(reward.itemId, reward.count, "", 0));
                    }
                }

                DualDanMainMgr.Instance.OpenRewardPopup(rewards, null);
            }
        }

        private void DualDanPuzzleSmallRewardHandler(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as DualDanPuzzleSmallRewardPackage).result;
            if (result.isOk)
            {
                // Same flow as the big reward, applied to smallRewardState.
                puzzleInfo.smallRewardState = 2;

                EventCenter.Instance.SendEvent(EventID.DualDanPuzzle_Update);

                List<DDZ.UI.RewardItem> rewards = new List<DDZ.UI.RewardItem>();
                foreach (var reward in result.rewards)
                {
                    rewards.Add(new DDZ.UI.RewardItem(reward.itemId, reward.count, "", 0));
                }

                DualDanMainMgr.Instance.OpenRewardPopup(rewards, null);
            }
        }

        public void SendDualDanPuzzleInfoVo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleInfoSendVo>("dizhu", "dualDanPuzzleInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzlePieceRewardVo(int pieceId)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzlePieceRewardSendVo>("dizhu", "dualDanPuzzlePieceReward");
            var sendData = sendPackage.@params as DualDanPuzzlePieceRewardSendVo;
            // The params object created by GetBaseSendPackage is filled in place before sending.
            sendData.pieceId = pieceId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleUnlockInfoVo(bool isPopup)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleUnlockInfoSendVo>("dizhu", "dualDanPuzzleUnlockInfo");
            var sendData = sendPackage.@params as DualDanPuzzleUnlockInfoSendVo;
            // The reply handler opens the unlock view whatever value is passed here.
            sendData.isPopUp = isPopup;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleUnlockVo(DualDanPuzzlePriceItem price)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleUnlockSendVo>("dizhu", "dualDanPuzzleUnlock");
            var sendData = sendPackage.@params as DualDanPuzzleUnlockSendVo;
            sendData.price = price;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleTurntableInfoVo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleTurntableInfoSendVo>("dizhu", "dualDanPuzzleTurntableInfo");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleTurntableRewardVo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleTurntableRewardSendVo>("dizhu", "dualDanPuzzleTurntableReward");
            var sendData = sendPackage.@params as DualDanPuzzleTurntableRewardSendVo;
            sendData.pieceId = turntablePieces[0];
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleBigRewardVo()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DualDanPuzzleBigRewardSendVo>("dizhu", "dualDanPuzzleBigReward");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendDualDanPuzzleSmallReward()
        {
            // Built without a params type, like SendBaseReq, so the request carries no fields
            // beyond the action.
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "dualDanPuzzleSmallReward");
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
}
