/*
 * Drives a settlement window for games run by DLJingdianManager. Each button handler closes this
 * window and UISniperAnchorPopView, then either returns, starts the next game through StartGame,
 * or asks SniperAnchorMgr for a quick start with the stored match result. The data overrides feed
 * UIJiesuanBase with values from UIJiesuanMgr, while the analytics, the win check and the rank
 * pictures read DLJingdianManager. GaFinishGame builds a flat string array for GAManager.track,
 * clears the collected game statistics, then opens the anchor pop and barrage views.
 * SetPlayersInfo lets the base fill the player panels and then lays rank pictures and landlord
 * tags over them.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine.UI;
using DDZ.Table;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// Seat ids are 1-based: every per-seat lookup in gameWinData and gameFinishGaInfo uses seatId
    /// - 1.
    /// </summary>
    public class UIJiesuanDLJD:UIJiesuanBase
    {
        /// <summary>
        /// 点击离开
        /// </summary>
        /// <param name="btn"></param>
        protected override void OnClickBtnReturn(Button btn)
        {
            ReturnFunc();
        }

        /// <summary>
        /// 点击离开，退回竞赛大厅
        /// </summary>
        private void ReturnFunc()
        {
            // Sends MatchReturn before closing the windows and then PauseCountdown with argument
            // 1; unlike ContinueFunc, it starts no new game.
            EventCenter.Instance.SendEvent(DDZCommonEvent.MatchReturn);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(EventConstant.PauseCountdown, 1);
        }

        protected override void BankruptToLobby()
        {
            // Only closes the two windows; no event is sent here.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }
        /// <summary>
        /// 点击继续
        /// </summary>
        /// <param name="btn"></param>
        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        /// <summary>
        /// 点击继续按钮，直接开始下一局
        /// </summary>
        protected void ContinueFunc()
        {
            // Sends the same two events as ReturnFunc, then starts the next game with
            // StartGame(false). matchResult is cleared last, so a later OnClickBtnSniperAgain
            // finds it null and sends no request.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(DDZCommonEvent.MatchReturn);
            EventCenter.Instance.SendEvent(EventConstant.PauseCountdown, 1);
            MonoSingleton<DLJingdianManager>.Instance.StartGame(false);
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }
        /// <summary>
        /// 再捡一次
        /// </summary>
        /// <param name="btn"></param>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // isTableToTable is set only when already in a table game, and it is never reset
                // to false here.
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");

            //直接请求快速开始
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            EventCenter.Instance.SendEvent(DDZCommonEvent.MatchReturn);
            EventCenter.Instance.SendEvent(EventConstant.PauseCountdown, 1);
            // matchResult is copied before it is cleared at the end. When it is null, the windows
            // still close and isQuickStart stays set, but no tracking call and no quick-start
            // request is sent.
            var mReslut = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (mReslut != null)
            {
                // The same streamer id goes to the tracking call and to SendReqQuickStart, whose
                // second argument is empty.
                string[] gaArgs = new string[] { "card1", mReslut.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", gaArgs);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(mReslut.streamerId, "");
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }
        /// <summary>
        /// 再捡一次 明牌开始
        /// </summary>
        /// <param name="btn"></param>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            // Starts with StartGame(true); unlike ContinueFunc, it sends no events and leaves
            // matchResult as it is.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DLJingdianManager>.Instance.StartGame(true);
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
            // roundNum stays 0 when playModeCountList is null. Otherwise it is the entry at the
            // current user's position in playUserIds; for example, a user found at index 1 reads
            // playModeCountList[1].
            int roundNum = 0;
            if (gameWin.playModeCountList != null)
            {
                var index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                roundNum = gameWin.playModeCountList[index];
            }
            // CurPlayMode is copied from the selected session before the analytics are built.
            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            string farmer_type = "";
            // farmer_type marks the landlord's position in self_right_left order, where either the
            // landlord or the double landlord counts. Self is checked first, then right, then
            // left, and the string stays empty if no seat matches; for example, mySeatId 2 with
            // rightSeatId 3 and dizhuSeatId 3 gives "farmer_dizhu_farmer".
            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ||
                MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                farmer_type = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                farmer_type = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                farmer_type = "farmer_farmer_dizhu";
            }
            // Play counts per seat joined in self_right_left order; counts of 5, 3 and 4 give
            // "5_3_4".
            int workSheet1 = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1);
            int workSheet2 = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1);
            int workSheet3 = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1);
            string workSheetString = string.Format("{0}_{1}_{2}", workSheet1, workSheet2, workSheet3);


            // Each seat's cards from gameWinData are serialized to JSON and joined with
            // underscores, again in self_right_left order.
            string paramCardSelf = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1]);
            string paramCardRight = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1]);
            string paramCardLeft = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1]);
            string paramCards = paramCardSelf + "_" + paramCardRight + "_" + paramCardLeft;

            // isComboBomb covers combo_bomb and combo_bomb_laizi and only decides whether card13
            // is filled. The session id switches from mixId to the room id only for combo_bomb and
            // bomb, so combo_bomb_laizi keeps mixId.
            bool isComboBomb = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            var sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }
            // After four leading entries, the array alternates field names and values; result
            // comes from JDJiesuanMgr.isWin, and param01 comes from the own seat's entry in
            // gameWin.refundCardInfo.
            string[] args = new string[]
            {
                "product",
                "battling","coreplay",
                MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,
                "session",sessionId,
                "session_round",roundNum.ToString(),
                "result",(MonoSingleton<JDJiesuanMgr>.Instance.isWin)?"win":"fail",
                "coin",deltaCoinSelf.ToString(),
                "bankruptcy",(isPochanSelf?"0":"1"),
                "card1",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1),
                "card2",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1),
                "card3",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1),
                "card4",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetBombNum(),
                "card5",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetPlanNum(),
                "card6",JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.basecard),
                "card7",farmer_type,
                "card8",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetMultiNum(),
                "card9",MonoSingleton<DLJingdianManager>.Instance.multi.ToString(),
                "card10",workSheetString,
                "card11",paramCards,
                "card12",MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetPassNum(),
                "card13",isComboBomb?MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetGogogoBombNum(): "",
                "param01",gameWin.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].ToString(),
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", args);
            // ClearData runs only after every value has been copied into args, and the anchor pop
            // and barrage views open after the tracking call.
            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.ClearData();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        protected override void KeepWinStreakSuccess()
        {
            // Both flags on JDJiesuanMgr are set before the base handler runs.
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            // The base handler runs first; then the pay flag is cleared and the keep-win-streak
            // request is sent through UserTitleMgr.
            base.PaySuccessForKeepWinStreak();
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            // Reads the first entry of the own seat's array in gameWinData as a number, and zero
            // or more counts as a win: 0 is a win, while -1200 is not. A seat id outside 1 to 3
            // returns false.
            switch (MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                case 1:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat1[0])
                           >=
                           0;
                case 2:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat2[0])
                           >=
                           0;
                case 3:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat3[0])
                           >=
                           0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 点击举报
        /// </summary>
        /// <param name="btn"></param>
        protected override void OnClickReportBtn(Button btn)
        {
            // tableType is set before the report window opens.
            Singleton<ReportMgr>.Instance.tableType = 6;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }
        #region 数据
        /// <summary>
        /// Most data overrides read UIJiesuanMgr, but GetVideoRankData reads DLJingdianManager.
        /// </summary>
        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }
        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }
        protected override void ShowTargetTaskRewards()
        {
            // Instead of showing rewards, this override sets smallTarget on gameWin to null.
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
        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<DLJingdianManager>.Instance.videoRankData;
        }
        #endregion

        #region 修改
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // isGuide is ignored: the base always runs with false, and the rank pictures and
            // landlord tags are then laid over the panels it filled.
            base.SetPlayersInfo(false);
            if(MonoSingleton<DLJingdianManager>.Instance.gameWinData.winRank != null)
            {
                // Rank pictures are set only when winRank exists. Panels and seats are paired by
                // list index, so playerInfos must hold at least as many entries as sitForRankList.
                for (var i = 0; i < sitForRankList.Count; i++)
                {
                    var item = playerInfos[i];
                    var seat = sitForRankList[i];
                    var showIndex = seat.showInfoIndex;
                    var seatId = seat.showInfoSeatId;
                    var path = GetOrderPic(seatId);
                    var orderImg = item.Find("Root/nodeRoot/order").GetComponent<Image>();
                    // Loading is asynchronous, and the callback may run after the image is gone;
                    // the null check on orderImg is also true for destroyed Unity objects. The
                    // image is activated only inside the callback.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,typeof(Sprite),(obj)=>
                    {
                        if (orderImg == null)
                        {
                            return;
                        }
                        if (orderImg.sprite != obj as Sprite)
                        {
                            orderImg.sprite = obj as Sprite;
                        }
                        orderImg.gameObject.SetActiveEx(true);
                    }, true, false);
                }
            }
            // Landlord tags are redrawn only when isDoubleDizhu is 1, and IsShowDizhuIcon from the
            // base decides for each panel whether its tag is shown at all.
            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
            {
                for (var i = 0; i < sitForRankList.Count; i++)
                {
                    var item = playerInfos[i];
                    var seat = sitForRankList[i];
                    var showIndex = seat.showInfoIndex;
                    var seatId = seat.showInfoSeatId;
                    var dizhuTag = item.Find("Root/nodeRoot/landLord").gameObject;
                    if (IsShowDizhuIcon())
                    {
                        var landlordType = 0;
                        // dizhuSeatId is checked first, so a seat equal to both ids gets type 1;
                        // the chosen type is passed unchanged to ShowDoubleDiZhuTag.
                        if (seatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                        {
                            //地主
                            landlordType = 1;
                        }
                        else if (seatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                        {
                            landlordType = 4;
                        }
                        else
                        {
                            landlordType = 3;
                        }
                        dizhuTag.SetActiveEx(true);
                        MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDoubleDiZhuTag(dizhuTag, landlordType);
                    }
                    else
                    {
                        dizhuTag.SetActiveEx(false);
                    }
                }
            }
            
        }
        /// <summary>
        /// Ranks 1, 2 and 3 each have their own picture, and any other value gets the fourth. For
        /// example, winRank [2, 1, 3] with seatId 1 reads rank 2 and returns the second picture.
        /// </summary>
        private string GetOrderPic(int seatId)
        {
            int rank = MonoSingleton<DLJingdianManager>.Instance.gameWinData.winRank[seatId-1];
            if (rank == 1)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
            }
            if (rank == 2)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
            }
            if (rank == 3)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
            }
            return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
        }
        #endregion
    }
}
