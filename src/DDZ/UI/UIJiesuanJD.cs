/*
 * Settlement screen for the sniper-anchor mode, built on UIJiesuanBase. Its button handlers close
 * this window and UISniperAnchorPopView, then send main-view and POKER_SHOW_COMMON events.
 * Depending on the button, they start a next game, start a visible-card game, or send a
 * quick-start request for the streamer held in SniperAnchorMgr.matchResult. GaFinishGame reports
 * the finished game as one analytics event, clears the collected stats and opens the sniper popup
 * and barrage views. The remaining overrides give the base class seat, table and win data from
 * UIJiesuanMgr, plus video-rank data from JingdianManager.
 */
using LitJson;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击主播结算界面
    /// </summary>
    public class UIJiesuanJD : UIJiesuanBase
    {
        #region UI
        #endregion

        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        void returnFunc()
        {
            // Return and bankruptcy close the same two windows, but only this path also sends the
            // main-view and POKER_SHOW_COMMON events.
            EventCenter.Instance.SendEvent(ENUM_EVENT.SYS_SHOW_MAINVIEW);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(ENUM_EVENT.POKER_SHOW_COMMON, 1);
        }

        protected override void BankruptToLobby()
        {
            // Closes both windows without sending any event.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(ENUM_EVENT.SYS_SHOW_MAINVIEW);
            EventCenter.Instance.SendEvent(ENUM_EVENT.POKER_SHOW_COMMON, 1);
            // Passes false, whereas the visible-card start below passes true; matchResult is
            // cleared afterwards so a later sniper-again click cannot reuse it.
            MonoSingleton<JingdianManager>.Instance.StartGame(false);
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // isTableToTable is set only when leaving from a running table game.
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            EventCenter.Instance.SendEvent(ENUM_EVENT.SYS_SHOW_MAINVIEW);
            EventCenter.Instance.SendEvent(ENUM_EVENT.POKER_SHOW_COMMON, 1);
            // matchResult is read before it is cleared at the end. When it is null, no analytics
            // event or quick-start request is sent, although the windows still close.
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                // The tracking parameters form a flat key/value array; card1 carries the streamer
                // id.
                string[] param = new string[] { "card1",matchResult.streamerId.ToString()};
                MonoSingleton<GAManager>.Instance.track(GAManager .EventType .game ,"ClickQujujiButoon",param);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        /// <summary>
        ///明牌开始界面
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<JingdianManager>.Instance.StartGame(true);
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void GaFinishGame()
        {
            int playModeCount = 0;
            if (gameWin.playModeCountList != null)
            {
                // The count is taken by the real user's position in playUserIds, so the two lists
                // must be parallel. In a replay, GetRealMyUserId gives the replayed user instead
                // of the local one.
                int index = gameWin.playUserIds.IndexOf(GetRealMyUserId());
                playModeCount = gameWin.playModeCountList[index];
            }
            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            string isFirstDizhu = "";
            // The three role words are ordered my seat, right seat, left seat. For example, when
            // the right seat is the landlord the value is farmer_dizhu_farmer; if no seat matches,
            // it stays empty.
            if (MonoSingleton<JingdianManager>.Instance.mySeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
            {
                isFirstDizhu = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<JingdianManager>.Instance.rightSeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
            {
                isFirstDizhu = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<JingdianManager>.Instance.leftSeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
            {
                isFirstDizhu = "farmer_farmer_dizhu";
            }
            // Seat ids are 1-based and the per-seat arrays 0-based, hence the -1 on every lookup.
            int mySeatOutTimes = MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<JingdianManager>.Instance.mySeatId - 1);
            int rightSeatOutTimes = MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<JingdianManager>.Instance.rightSeatId - 1);
            int leftSeatOutTimes = MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<JingdianManager>.Instance.leftSeatId - 1);
            // Play counts are joined in the same my/right/left order, e.g. 5, 3 and 7 give 5_3_7.
            string outTimes = string.Format("{0}_{1}_{2}", mySeatOutTimes, rightSeatOutTimes, leftSeatOutTimes);
            // Each seat's cards are serialized to JSON and joined with underscores in the same
            // my/right/left order.
            string col11 = JsonMapper.ToJson(MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.mySeatId - 1]) + "_" + JsonMapper.ToJson(MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.rightSeatId - 1]) + "_" + JsonMapper.ToJson(MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.leftSeatId - 1]);
            bool isComboBomb = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            string roomId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            // The room id defaults to mixId, and only combo_bomb and bomb report the numeric id.
            // combo_bomb_laizi keeps mixId even though it counts as combo bomb for card13.
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                roomId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }
            // Entries alternate key then value. card13 is empty outside the two combo bomb modes,
            // and param01 is this seat's refundCardInfo entry.
            string[] param = new string[]
            {
            "product","battling","coreplay",
            MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,"session",roomId,
            "session_round",playModeCount.ToString(),"result", MonoSingleton<JDJiesuanMgr>.Instance.isWin?"win":"fail",
            "coin",deltaCoinSelf.ToString(),
            "bankruptcy",isPochanSelf?"0":"1",
            "card1",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<JingdianManager>.Instance.mySeatId-1),
            "card2",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<JingdianManager>.Instance.rightSeatId-1),
            "card3",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<JingdianManager>.Instance.leftSeatId-1),
            "card4",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetBombNum(),"card5",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetPlanNum(),
            "card6",JsonMapper.ToJson(MonoSingleton<JingdianManager>.Instance.gameWinData.stat.basecard),"card7",isFirstDizhu,
            "card8",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetMultiNum(),"card9",MonoSingleton<JingdianManager>.Instance.multi.ToString(),
            "card10",outTimes,
            "card11",col11,
            "card12",MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetPassNum(),
            "card13",isComboBomb ? MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.GetGogogoBombNum() : "",
            "param01",gameWin.refundCardInfo[MonoSingleton<JingdianManager>.Instance.mySeatId-1].ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", param);
            // Stats are cleared only after the track call has read them.
            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.ClearData();
            // Opens the sniper popup and barrage windows after reporting; the button handlers
            // above close the popup again.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // Always passes false, so the guide variant is never requested from this screen.
            base.SetPlayersInfo(false);
        }

        protected override void KeepWinStreakSuccess()
        {
            // The flags are set before the base call, so they are already true while the base
            // method runs.
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            // keepWinPay is reset after the base handling, and then the keep-streak request is
            // sent.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        #region 基类的抽象方法实现
        /// <summary>
        /// Replays report the replayed user's id; live games report the local user's.
        /// </summary>
        private int GetRealMyUserId()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            else
            {
                return UserData.Instance.userId;
            }
        }

        protected override bool IsSelfWin()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.IsWin();
        }

        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }

        protected override Table.TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Only clears smallTarget on the game-win data; this override displays nothing itself.
            gameWin.smallTarget = null;
        }

        /// <summary>
        /// These getters pass straight through to UIJiesuanMgr's current state, while GaFinishGame
        /// reads its seats from JingdianManager instead.
        /// </summary>
        protected override int GetMySeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, Table.TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
        }

        protected override Table.TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            // Among the data getters, this is the only one that reads JingdianManager rather than
            // UIJiesuanMgr.
            return MonoSingleton<JingdianManager>.Instance.videoRankData;
        }
        #endregion
    }
}
