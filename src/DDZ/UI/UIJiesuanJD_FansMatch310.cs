/*
 * The settlement screen for a fan match hand, built on UIJiesuanBase. initView can switch the
 * panel to match-score display and binds the match widgets. OnEnable refills the base view and
 * sends the end-of-game analytics event, which also opens the sniper views. It then schedules a
 * delayed tip and fills the match record, rank, countdown and score from
 * FansMatchManager310.fansMatchTableShow. Registered events refresh that info, handle a revive and
 * swap in the match-end tip. Buttons close this window and then restart play, leave after
 * confirmation, or start a sniper quick start.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DDZ.Table;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    public class UIJiesuanJD_FansMatch310 : UIJiesuanBase
    {
        private Text chipTextDesc;
        private GameObject supeiTips;
        private GameObject matchEndTips;
        
        private GameObject matchNode;
        private Text matchRecord;
        private Text matchRank;
        private QUICountdown matchTime;
        private Text matchScore;

        #region Override Methed

        public override void initView()
        {
            base.initView();
            //血战基础分改为比赛积分
            if (MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
            {
                //右上老的战绩面板
                upRightNode.gameObject.SetActiveEx(false);
                
                // Score mode also hides all five glory-road widgets, while StartShowGloryRoadInfo
                // hides their parent in every mode.
                _gloryRoadFloorPic.gameObject.SetActiveEx(false);
                _gloryRoadSlider.gameObject.SetActiveEx(false);
                _gloryRoadSliderText.gameObject.SetActiveEx(false);
                _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
                _gloryRoadGradeText.gameObject.SetActiveEx(false);
                
                string score_pic = "UI/Atlas/FansMatch/score.png";
                // Each player info row gets its chip icon replaced by the score icon, found at the
                // fixed path Root/txt_chip/Image under that child.
                for (int i = 0; i < playerInfosParent.childCount; i++)
                {
                    GameCommon.LoadImage(playerInfosParent.GetChild(i).Find("Root/txt_chip/Image").GetComponent<Image>(),
                        score_pic);
                }
            }
            // These lookups run in both modes. ShowSupeiTips, SetMatchInfo and the event handlers
            // all use these fields without null checks.
            supeiTips = contentRoot.Find("supeiTips").gameObject;
            matchEndTips = contentRoot.Find("matchEndTips").gameObject;
            
            
            matchNode = contentRoot.Find("matchNode").gameObject;
            matchRecord = contentRoot.Find("matchNode/record").GetComponent<Text>();
            matchRank = contentRoot.Find("matchNode/rank").GetComponent<Text>();
            matchTime = contentRoot.Find("matchNode/time").GetComponent<QUICountdown>();
            // Only the countdown's strings are set here; it starts in SetMatchInfo from the
            // table's leftSeconds.
            matchTime.InitUI("", "", 3);
            matchTime.SetLeftAndRightStr("", "","比赛即将截止");
            matchScore = contentRoot.Find("matchNode/score/count").GetComponent<Text>();
            
            
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            GetGameGuideIcon();
            buttonContinueGameGobj.gameObject.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            // GaFinishGame runs on every enable and also opens UISniperAnchorPopView and
            // UISniperAnchorBarrageView. ShowTargetTaskRewards then clears gameWin.smallTarget.
            GaFinishGame(); //gaTracker
            ShowTargetTaskRewards();


            // This check reads FansMatchManager, not FansMatchManager310. On a time-out it waits a
            // delay of 3 and then requests the rank with the end result's room id, anchor id and
            // 1.
            if (MonoSingleton<FansMatchManager>.Instance.playState == FansMatchPlayState.TimeOut)
            {
                GameCommon.DelayExecute(3, (obj) =>
                {
                    MonoSingleton<FansMatchManager>.Instance.SendMsgRank(MonoSingleton<FansMatchManager>.Instance.endResult.roomId,
                        MonoSingleton<FansMatchManager>.Instance.endResult.anchorId, 1);
                });
            }
            
            
            StartCoroutine(ShowSupeiTips());

            this.SetMatchInfo();
        }

        protected override void ShowJiesuanBtn()
        {
            base.ShowJiesuanBtn();
            // The base shows its buttons first, and btnParent is then hidden again, so it stays
            // hidden on this screen.
            btnParent.gameObject.SetActiveEx(false);
        }

        IEnumerator ShowSupeiTips()
        {
            yield return new WaitForSeconds(2f);
            // After a 2 s wait nothing is shown if a revive start result exists. Otherwise more
            // than 5 seconds left shows supeiTips and 5 or fewer shows matchEndTips, so
            // leftSeconds 6 shows the first and 5 the second.
            if (FansMatchManager310.Instance.reviveStartResult == null)
            {
                if (FansMatchManager310.Instance.fansMatchTableShow.leftSeconds > 5)
                {
                    supeiTips.SetActiveEx(true);
                }
                else
                {
                    matchEndTips.SetActiveEx(true);
                }
            }
        }

        private void SetMatchInfo()
        {
            FansMatchTableShowResult310 tableShow = FansMatchManager310.Instance.fansMatchTableShow;
            // With null table data, matchNode is left as it was. Otherwise the node is shown and
            // filled; for example, wt 3 and pt 5 give 战绩： 3/5.
            if (tableShow != null)
            {
                matchNode.SetActiveEx(true);
                matchRecord.text = string.Format("战绩： {0}/{1}", tableShow.wt, tableShow.pt);
                matchRank.text = string.Format("排名：{0}/{1}", tableShow.rank, tableShow.totalCount);
                // This method also runs on every UI_FANSMATCH_TABLESHOW_REFRESH. The isPlaying
                // check keeps a running countdown from being restarted, so only a call made while
                // it is stopped sets the time.
                if (!matchTime.isPlaying)
                {
                    matchTime.Play(tableShow.leftSeconds, CountdownFormat.MMSS);
                }
                matchScore.text = GameCommon.ConvertLongNum2DisplayStr(tableShow.score);
            }
        }

        private void OnMatchRevive()
        {
            // A revive takes the score from reviveResult instead of the table data and shows the
            // matching tip again.
            matchScore.text = GameCommon.ConvertLongNum2DisplayStr(FansMatchManager310.Instance.reviveResult.score);
            supeiTips.SetActiveEx(true);
        }
        
        private void OnMatchTimeEnd()
        {
            // A time end swaps the matching tip for the end tip, whichever one ShowSupeiTips chose
            // earlier.
            supeiTips.SetActiveEx(false);
            matchEndTips.SetActiveEx(true);
        }

        #endregion

        #region Button Methed

        protected override void OnClickBtnReturn(Button btn)
        {
            // Leaving needs confirmation: the cancel action is null and only the confirm action
            // sends the match-out message. The text warns that leaving eliminates the player.
            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "退出比赛后会被直接淘汰，是否退出？",
                "取消", "确定",
                null, () =>
                {
                    FansMatchManager310.Instance.SendMsgFansMatchOut();
                });
        }

        private void returnFunc()
        {
            // This sends the return-to-table event before closing this window and the sniper
            // pop-up, and sends the phone-switch event last.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected void ContinueFunc()
        {
            // Continue closes this window, sends the table and phone-switch events, then starts
            // the next game with false. OnClickBtnMingPaiStart starts with true instead and sends
            // neither event.
            DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            FansMatchJDManager310.Instance.StartGame(false);
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // The flag is set only while a table game is running, and before the windows
                // close.
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }

            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // Analytics and the quick-start request need a stored match result. Without one the
            // windows still close and the events are sent, but nothing is requested.
            var result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (result != null)
            {
                string[] userData = new[]
                {
                    "card1", result.streamerId.ToString()
                };
                GAManager.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", userData);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(result.streamerId);
            }

            // The result is cleared in both cases so a later click cannot reuse it.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
            FansMatchJDManager310.Instance.StartGame(true);
        }

        #endregion
        #region AddListener&RemoveListener

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_TIMEEND, OnMatchTimeEnd);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, this.SetMatchInfo);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONREVIVE, OnMatchRevive);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_TIMEEND, OnMatchTimeEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, this.SetMatchInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONREVIVE, OnMatchRevive);
        }
        #endregion

        #region Ga

        protected override void GaFinishGame()
        {
            int playCount = 0;
            // playCount stays 0 when the list is missing. Otherwise it is the entry at the
            // position of the local user id in playUserIds.
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                playCount = gameWin.playModeCountList[index];
            }

            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;

            string dizhu = "";
            // This encodes which seat is dizhu in the order me, right, left: the right seat as
            // dizhu gives farmer_dizhu_farmer. With no match the string stays empty.
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId ==
                MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                dizhu = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId ==
                     MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                dizhu = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId ==
                     MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
            {
                dizhu = "farmer_farmer_dizhu";
            }

            // Seat ids are 1-based and shifted down by one to index per-seat data, so mySeatId 2
            // reads index 1. These seat ids come from FansMatchJDManager310, not from the
            // UIJiesuanMgr getters below.
            int meDelayTimes =
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1);
            int rightDelayTimes =
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1);
            int leftDelayTimes =
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1);
            // For example, counts of 5, 3 and 4 give 5_3_4.
            string caoZuoList = $"{meDelayTimes}_{rightDelayTimes}_{leftDelayTimes}";

            string meFinalCardsList = LitJson.JsonMapper
                .ToJson(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[
                    MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1]);
            string rightFinalCardsList = LitJson.JsonMapper
                .ToJson(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[
                    MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1]);
            string leftFinalCardsList = LitJson.JsonMapper
                .ToJson(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[
                    MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1]);
            // The three JSON card lists are joined with underscores in the same me, right, left
            // order.
            string finalCardsList = meFinalCardsList + "_" + rightFinalCardsList + "_" + leftFinalCardsList;

            // combo_bomb_laizi counts as combo bomb for card13. Only combo_bomb and bomb switch
            // sessionId from mixId to the room id.
            bool isComboBomb = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" ||
                               MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            string sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" ||
                MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                sessionId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }

            // These are alternating key and value strings for the analytics track call; card13 is
            // empty unless the mode is a combo bomb mode.
            string[] userData = new[]
            {
                "product", "battling",
                "coreplay", MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,
                "session", sessionId,
                "session_round", playCount.ToString(),
                "result",
                MonoSingleton<JDJiesuanMgr>.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf ? "0" : "1",
                "card1",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1),
                "card2",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1),
                "card3",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(
                    MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1),
                "card4",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetBombNum(), "card5",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetPlanNum(), "card6",
                LitJson.JsonMapper.ToJson(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.stat.basecard),
                "card7", dizhu,
                "card8",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetMultiNum(),
                "card9", MonoSingleton<FansMatchJDManager310>.Instance.multi.ToString(),
                "card10", caoZuoList,
                "card11", finalCardsList,
                "card12",
                MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetPassNum(), "card13",
                isComboBomb ? MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.GetGogogoBombNum() : "",
                "param01", gameWin.refundCardInfo[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1].ToString(),
            };

            GAManager.Instance.track(GAManager.EventType.game, "finishGame", userData);
            // The per-game counters are cleared after tracking so they do not carry into the next
            // report.
            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.ClearData();

            // OnEnable calls this method, so these two views open each time the settlement screen
            // is shown.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }
        #endregion

        #region 战绩滑条
        
        protected override IEnumerator StartShowGloryRoadInfo()
        {
            // This replaces the base glory-road display: the parent is hidden and the coroutine
            // ends at once.
            _gloryRoadParent.SetActiveEx(false);
            yield break;
        }
        
        #endregion

        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base handler runs.
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            // After the base handling, keepWinPay is reset and the keep-win-streak request is
            // sent.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;

            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        #region Other

        protected override bool IsSelfWin()
        {
            // This and the following overrides hand the base class its win state, seat ids, seats,
            // items and table info, all read from UIJiesuanMgr.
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
      

        protected override void ShowTargetTaskRewards()
        {
            gameWin.smallTarget = null; //开始战绩取消提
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
            // Unlike the other getters, the video rank data comes from FansMatchJDManager310.
            return MonoSingleton<FansMatchJDManager310>.Instance.videoRankData;
        }

        #endregion
    }
}
