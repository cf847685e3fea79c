/*
 * Drives the buttons and data hooks of the window shown after a WuWangZha game ends, on top of
 * UIJiesuanBase. The return, continue, open-cards and sniper-again handlers each close this window
 * together with UISniperAnchorPopView. Depending on the handler, they then notify the table
 * through EventCenter, restart through WuWangZhaManager.StartGame, or send a quick-start request
 * for the streamer kept in SniperAnchorMgr.matchResult. GaFinishGame reads the seats, cards and
 * counters held by WuWangZhaManager to build one finishGame analytics event, then clears those
 * counters and opens the sniper views. The other overrides feed the base class seat, table and
 * result data from UIJiesuanMgr; only the video rank data comes from WuWangZhaManager.
 */
using System.Collections.Generic;
using DDZ.Table;
using LitJson;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIJiesuanWuWangZha : UIJiesuanBase
    {
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Sends the return-to-table event before closing the windows, then the newbie-phone show
        /// event with argument 1. Unlike ContinueFunc, it starts no new game and leaves
        /// SniperAnchorMgr.matchResult as it is.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        /// <summary>
        /// Only closes this window and the sniper popup; no events are sent and no game is started
        /// here.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        /// <summary>
        /// Closes the windows first, then sends the same two events as returnFunc and starts a new
        /// game with false, while OnClickBtnMingPaiStart passes true. matchResult is cleared
        /// afterwards, so a later sniper-again press finds no streamer to quick-start.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);

            MonoSingleton<WuWangZhaManager>.Instance.StartGame(false);
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;

        }

        /// <summary>
        /// isTableToTable is only raised when a table game is running; otherwise the flag keeps
        /// whatever value it already had.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // matchResult is read after the windows close. If it is null, no tracking or
            // quick-start request happens, but the click sound, the quick-start flag and the two
            // events above have already taken effect.
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (result != null)
            {
                string[] strCouponMagazine =
                {
                    "card1",result.streamerId.ToString()
                };

                MonoSingleton<EvmeTia.GAManager>.Instance
                    .track(EvmeTia.GAManager.EventType.game, "ClickQujujiButoon", strCouponMagazine);

                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(result.streamerId, "");
            }

            // Cleared on both paths, whether or not a request was sent, so the same streamer
            // result is not used by a later press.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;

        }


        /// <summary>
        /// Starts the next game with true, the only handler here that does. Unlike ContinueFunc, it
        /// sends no events and leaves matchResult set.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            MonoSingleton<WuWangZhaManager>.Instance.StartGame(true);
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        /// <summary>
        /// Builds the finishGame event from WuWangZhaManager state, so that state must still hold
        /// the finished game when this runs; the ClearData call at the end resets its play
        /// counters.
        /// </summary>
        protected override void GaFinishGame()
        {
            int playCsount = 0;
            // Without playModeCountList the round count stays 0. Otherwise the count is taken at
            // the current user's position in playUserIds; for example, ids [7, 12, 30] and user 12
            // give entry 1.
            if (gameWin.playModeCountList != null)
            {
                var idx = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                playCsount = gameWin.playModeCountList[idx];
            }

            // Copies the selected session's play mode onto TableManager as a side effect of this
            // tracking step.
            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;

            // Labels the landlord position in self_right_left order, matching card1 to card3
            // below; if no seat matches dizhuSeatId, the label stays empty.
            string whoisDizhu = "";
            if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                whoisDizhu = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.rightSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                whoisDizhu = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<WuWangZhaManager>.Instance.leftSeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
            {
                whoisDizhu = "farmer_farmer_dizhu";
            }
            // Seat ids are 1-based while the per-seat stores are indexed from 0, hence seatId - 1.
            // The three counts are joined in self_right_left order, so counts 5, 3 and 4 give
            // "5_3_4".
            var core9 = MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1);
            var core10 = MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1);
            var core11 = MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1);
            var core10_1 = core9 + "_" + core10 + "_" + core11;

            // Each seat's hand is serialized to JSON with LitJson, and the three strings are
            // joined with underscores in the same self_right_left order.
            string core11_1 = JsonMapper.ToJson(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1]);
            string core11_str2 = JsonMapper.ToJson(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1]);
            string core11_str3 = JsonMapper.ToJson(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.cards[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1]);
            var core11_str = core11_1 + "_" + core11_str2 + "_" + core11_str3;
            string sessIdStr = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_joker")
            {
                sessIdStr = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(); //无王炸场并没有mixId 所以取id
            }

            // Laid out as alternating key and value entries, starting with a key.
            string[] gaParam =
            {
                "product","battling",
                "coreplay",MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,
                "session",sessIdStr,
                "session_round",playCsount.ToString(),
                "result",MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isWin?"win":"fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy",isPochanSelf?"0":"1",

                "card1", MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<WuWangZhaManager>.Instance.mySeatId - 1),
                "card2",MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<WuWangZhaManager>.Instance.rightSeatId - 1),
                "card3",MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<WuWangZhaManager>.Instance.leftSeatId - 1),
                "card4", MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetBombNum(),//炸弹数量
                "card5", MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetPlanNum(),//飞机数
                "card6", JsonMapper.ToJson(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.stat.basecard),//底牌
                "card7", whoisDizhu,
                "card8", MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetMultiNum(),//加倍
                "card9", MonoSingleton<WuWangZhaManager>.Instance.multi.ToString(),//倍数
                "card10", core10_1,
                "card11",core11_str,
                "card12",MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.GetPassNum(),//过牌数量
                "card13","",

                "param01",gameWin.refundCardInfo[MonoSingleton<WuWangZhaManager>.Instance.mySeatId-1].ToString()
            };
            // ClearData runs after track, so the bomb, plane, multiplier and pass counts are read
            // before they are reset. The sniper popup and barrage views open only after tracking.
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "finishGame", gaParam);
            MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.ClearData();

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// Marks the result as both a kept streak and a win on WuWangZhaJiesuanMgr before the base
        /// handler runs.
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        /// <summary>
        /// The base handler runs first; then the pending keep-win payment flag is cleared and the
        /// streak request is sent through UserTitleMgr.
        /// </summary>
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        /// <summary>
        /// This method and the getters below read UIJiesuanMgr, which must hold the current game's
        /// data; SetJiesuanMgrData calls its SetData.
        /// </summary>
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
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }
        /// <summary>
        /// Clearing smallTarget on the shared gameWin object means later readers of gameWin in this
        /// window also see no small target; the base version is not called.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            //因为无王炸任务奖励强制影响有王炸任务奖励 此处暂时屏蔽
            gameWin.smallTarget = null;
        }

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

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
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

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableInfo;
        }

        /// <summary>
        /// Unlike the other data getters, this one reads WuWangZhaManager rather than UIJiesuanMgr.
        /// </summary>
        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<WuWangZhaManager>.Instance.videoRankData;
        }

        /// <summary>
        /// The report table type is set before the report window is opened, so it is already in
        /// place when that window starts.
        /// </summary>
        protected override void OnClickReportBtn(Button btn)
        {
            Singleton<ReportMgr>.Instance.tableType = 7;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }
    }
}
