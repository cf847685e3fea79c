/*
 * Settlement window for this table mode, built on UIJiesuanBase. It answers the base class hooks
 * with seat, table and result data from UIJiesuanMgr and handles the result buttons. The return,
 * continue, sniper-again and open-hand start buttons each close this window and
 * UISniperAnchorPopView. They then notify the table through EventCenter, restart a game through
 * LWDManager, or request a quick start. GaFinishGame assembles the end-of-game analytics record
 * from LWDManager state, sends it, clears the collected game statistics and opens the sniper
 * popups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using LitJson;
using DDZ.Table;

namespace DDZ.UI
{
    public class UIJiesuanLWD : UIJiesuanBase
    {
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        void returnFunc()
        {
            // The return-to-table event is sent before the windows close, then the phone-switch
            // event with argument 1. Unlike ContinueFunc, no new game is started.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);

            //界面跳转
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanLWD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        protected override void BankruptToLobby()
        {
            // Only closes the two windows; no events are sent on this path.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanLWD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected override void OnClickReportBtn(Button btn)
        {
             Singleton<ReportMgr>.Instance.tableType = 13;
             MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }
        protected void ContinueFunc()
        {
            // Windows close first, then the two events are sent, then StartGame(false) runs.
            // matchResult is cleared last, so a later sniper-again click finds no stream to
            // rejoin.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanLWD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            MonoSingleton<LWDManager>.Instance.StartGame(false);
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // This method only ever sets the flag to true; it never resets it.
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanLWD>();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);

            // Read before matchResult is cleared at the end. When it is null, no tracking or
            // quick-start request is sent, but the windows are still closed and the quick-start
            // flag is still set.
            var data = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (data != null)
            {
                string[] clickInfo = { "card1", data.streamerId.ToString() };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ClickQujujiButoon", clickInfo);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(data.streamerId);
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }      

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            // Passes true to StartGame and, unlike the other buttons, sends no table events.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanLWD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<LWDManager>.Instance.StartGame(true);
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
            // delta stays 0 when playModeCountList is null. Otherwise it is the entry at the
            // position of this user's id in playUserIds.
            var delta = 0;
            if (gameWin.playModeCountList != null)
            {
                var userIndex = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                delta = gameWin.playModeCountList[userIndex];
            }

            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;

            string cou1 = "";
            
            // Roles listed as self, right, left; for example, if the right seat is the landlord
            // the string is farmer_dizhu_farmer. If no seat matches the landlord, it stays empty.
            if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
            {
                cou1 = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<LWDManager>.Instance.rightSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
            {
                cou1 = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<LWDManager>.Instance.leftSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
            {
                cou1 = "farmer_farmer_dizhu";
            }

            // Seat ids minus 1 index the per-seat data, so seat 1 maps to index 0.
            var selfCard = MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<LWDManager>.Instance.mySeatId - 1);
            var rightCard = MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<LWDManager>.Instance.rightSeatId - 1);
            var leftCard = MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<LWDManager>.Instance.leftSeatId - 1);
            // Joined in self_right_left order, the same order used for cou1 and lastCardStr.
            var timeStr = $"{selfCard}_{rightCard}_{leftCard}";
            
            var selfCardJson = JsonMapper.ToJson(MonoSingleton<LWDManager>.Instance.gameWinData.cards[MonoSingleton<LWDManager>.Instance.mySeatId - 1]);
            var rightCardJson = JsonMapper.ToJson(MonoSingleton<LWDManager>.Instance.gameWinData.cards[MonoSingleton<LWDManager>.Instance.rightSeatId - 1]);
            var leftCardJson = JsonMapper.ToJson(MonoSingleton<LWDManager>.Instance.gameWinData.cards[MonoSingleton<LWDManager>.Instance.leftSeatId - 1]);
            var lastCardStr = selfCardJson + "_" + rightCardJson + "_" + leftCardJson;

            // When isCombo is false, card13 is sent as an empty string.
            bool isCombo = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" ||
                           MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            var sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            // The session defaults to the room's mixId; for combo_bomb or bomb the room id is used
            // instead.
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }

            // Flat array of alternating keys and values, passed to track as is.
            string[] gaInfo =
            {
                "product", "battling",
                "coreplay",MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,
                "session", sessionId,
                "session_round", delta.ToString(),
                "result", MonoSingleton<LWDJiesuanMgr>.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf?"0":"1",
                "card1", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<LWDManager>.Instance.mySeatId - 1),
                "card2", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<LWDManager>.Instance.rightSeatId - 1),
                "card3", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<LWDManager>.Instance.leftSeatId - 1),
                "card4", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetBombNum(),
                "card5", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetPlanNum(),
                "card6", JsonMapper.ToJson(MonoSingleton<LWDManager>.Instance.gameWinData.stat.basecard),
                "card7", cou1,
                "card8", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetMultiNum(),
                "card9", MonoSingleton<LWDManager>.Instance.multi.ToString(),
                "card10", timeStr,
                "card11", lastCardStr,
                "card12", MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetPassNum(),
                "card13", isCombo ? MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.GetGogogoBombNum() : "",
                "param01", gameWin.refundCardInfo[MonoSingleton<LWDManager>.Instance.mySeatId - 1].ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "finishGame", gaInfo);
            // Cleared only after track has read the statistics into gaInfo.
            MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.ClearData();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo();
        }
        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set on LWDJiesuanMgr before the base handling runs.
            MonoSingleton<LWDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<LWDJiesuanMgr>.Instance.isWin = true;

            base.KeepWinStreakSuccess();
        }
        protected override void PaySuccessForKeepWinStreak()
        {
            // The base handling runs first; then the pay flag is cleared and the keep-streak
            // request is sent.
            base.PaySuccessForKeepWinStreak();
            MonoSingleton<LWDJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }
        protected override bool IsSelfWin()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.IsWin();
        }
        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return UIJiesuanMgr.Instance.gameWinData;
        }
        protected override void ShowTargetTaskRewards()
        {
            // Clears the small target on the result data instead of showing task rewards.
            gameWin.smallTarget = null;
        }

        protected override int GetMySeatId()
        {
            // The seat, table and item getters read UIJiesuanMgr; only GetVideoRankData reads
            // LWDManager.
            return UIJiesuanMgr.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return UIJiesuanMgr.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return UIJiesuanMgr.Instance.rightSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return UIJiesuanMgr.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return UIJiesuanMgr.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return UIJiesuanMgr.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return UIJiesuanMgr.Instance.GetGuajianItemData(seatId);
        }

        protected override DDZ.Table.TableInfo GetTableInfo()
        {
            return UIJiesuanMgr.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            return LWDManager.Instance.videoRankData;
        }
    }


}
