/*
 * Settlement screen for a fans match game, built on UIJiesuanBase. Most seat, table and win data
 * come from overrides that read UIJiesuanMgr, and the video rank data comes from
 * FansMatchJDManager. In score mode, initView hides the glory-road widgets and swaps each player's
 * chip icon for a score icon. OnEnable resets and redraws the view, records the finish-game
 * analytics event, and after a timeout schedules a rank request. The button overrides close this
 * window and related popups, send return-to-table events, and then either start another game
 * through FansMatchJDManager or ask the sniper manager for a quick start.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using EvmeTia;

namespace DDZ.UI
{
    public class UIJiesuanJD_FansMatch : UIJiesuanBase
    {
        private Text chipTextDesc;

        public override void initView()
        {
            base.initView();

            // FansMatchJDManager.isMatch_Score decides the layout; outside score mode the base
            // layout is left as it is.
            if (MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)//积分赛特殊处理界面
            {
                GameObjectEx.SetActiveEx(upRightNode.gameObject, false);
                GameObjectEx.SetActiveEx(_gloryRoadFloorPic.gameObject, false);
                GameObjectEx.SetActiveEx(_gloryRoadSlider.gameObject, false);
                GameObjectEx.SetActiveEx(_gloryRoadSliderText.gameObject, false);
                GameObjectEx.SetActiveEx(_gloryRoadRewardBtn.gameObject, false);
                string path = "UI/Atlas/FansMatch/score.png";
                // Each child of playerInfosParent gets the same score icon, loaded into the Image
                // at its txt_chip/Image path.
                for (int i = 0; i < playerInfosParent.childCount; i++)
                {
                    GameCommon.LoadImage(playerInfosParent.GetChild(i).Find("txt_chip/Image").GetComponent<Image>(), path);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            GetGameGuideIcon();

            InitListSeat();
            // 关闭动画状态机
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            //清除界面
            ClearView();
            //UI刷新
            UpdateUIJiesuanView();
            //GA记录
            GaFinishGame();
            //显示目标任务的完成情况
            ShowTargetTaskRewards();

            // Only the TimeOut play state schedules this. The callback reads endResult when it
            // fires, so it uses whatever endResult holds after the delay of 3.
            if (MonoSingleton<FansMatchManager>.Instance.playState == FansMatchPlayState.TimeOut)
            {
                GameCommon.DelayExecute(3, (object[] obj) =>
                {
                    MonoSingleton<FansMatchManager>.Instance.SendMsgRank(MonoSingleton<FansMatchManager>.Instance.endResult.roomId, MonoSingleton<FansMatchManager>.Instance.endResult.anchorId, 1);
                });
            }
        }

        protected override void ShowJiesuanBtn()
        {
            base.ShowJiesuanBtn();
            // The base shows the settlement buttons first, and these two are then hidden again for
            // this match type.
            GameObjectEx.SetActiveEx(btnParent.gameObject, false);//继续、退出按钮
            GameObjectEx.SetActiveEx(buttonReturnGobj.gameObject, false);//退出按钮
        }

       

        protected override void OnClickBtnReturn(Button btn)
        {
          returnFunc();
        }

        /// <summary>
        /// Sends the return-to-table event before closing this window and the sniper popup, then
        /// asks for the lobby-button display with argument 1.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);//是否显示大厅按钮
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        /// <summary>
        /// Continue and MingPaiStart both end in FansMatchJDManager.StartGame: continue passes
        /// false, and MingPaiStart passes true.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
           
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);//返回大厅
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);//出现
            MonoSingleton<FansMatchJDManager>.Instance.StartGame(false);
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            // isTableToTable is set only while a table game is still in progress.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);//返回大厅
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);//出现
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // A quick start is requested only if the sniper manager holds a match result; the
            // result is cleared afterwards in either case, so a later click cannot send it again.
            if (result != null)
            {
                GAManager.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", new string[] { "card1", result.streamerId.ToString() });
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(result.streamerId, "");
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<FansMatchJDManager>.Instance.StartGame(true);
        }

        #region 事件注册

        public override void OnAddListener()
        {
            base.OnAddListener();
            
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            
        }

        #endregion

        protected override void GaFinishGame()
        {
            // passIndex stays 0 when playModeCountList is null; otherwise it is the count at the
            // current user's position in playUserIds.
            int passIndex = 0;
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                passIndex = gameWin.playModeCountList[index];
            }

            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;

            string landlordJson = "";
            // The label lists roles in my, right, left order; if the right seat is the dizhu seat
            // it reads farmer_dizhu_farmer, and if no seat matches it stays empty.
            if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
            {
                landlordJson = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
            {
                landlordJson = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
            {
                landlordJson = "farmer_farmer_dizhu";
            }


            // Seat ids are 1-based, so each is reduced by one to index the per-seat data. Counts
            // follow the same my, right, left order; for example, 5, 3 and 4 plays give 5_3_4.
            int myPlayCount = MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1);
            int rightPlayCount = MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1);
            int leftPlayCount = MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1);
            string cardPlayCountJson = string.Format("{0}_{1}_{2}", myPlayCount, rightPlayCount, leftPlayCount);

            string myCardsListJson = LitJson.JsonMapper.ToJson((MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1]));
            string defenseCardsListJson = LitJson.JsonMapper.ToJson((MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1]));
            string defenseCardsListJsonSecond = LitJson.JsonMapper.ToJson((MonoSingleton<FansMatchJDManager>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1]));
            // The three hands are each serialised to JSON and joined with underscores in my,
            // right, left order.
            string cardListJson = myCardsListJson + "_" + defenseCardsListJson + "_" + defenseCardsListJsonSecond;

            // card13 is filled only for the combo_bomb and combo_bomb_laizi modes; in other modes
            // it is an empty string.
            bool isComboBomb = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            string roomMixId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            // For combo_bomb and bomb, the numeric room id replaces mixId as the session value.
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                roomMixId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }

            // Keys and values alternate in one flat array, each key followed by its value, which
            // is the form GAManager.track receives here.
            string[] lvp = new string[]
            {
                "product", "battling", "coreplay",
                MonoSingleton<RoomMgr>.Instance.selectedSession.playMode,
                "session", roomMixId, "session_round", passIndex.ToString(),
                "result", MonoSingleton<JDJiesuanMgr>.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy",isPochanSelf? "0":"1",
                "card1", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1),
                "card2", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1),
                "card3", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1),
                "card4", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetBombNum(),
                "card5", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetPlanNum(),
                "card6", LitJson.JsonMapper.ToJson(MonoSingleton<FansMatchJDManager>.Instance.gameWinData.stat.basecard),
                "card7", landlordJson,
                "card8", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetMultiNum(),
                "card9", MonoSingleton<FansMatchJDManager>.Instance.multi.ToString(),
                "card10", cardPlayCountJson,
                "card11", cardListJson,
                "card12", MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetPassNum(),
                "card13", isComboBomb? MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.GetGogogoBombNum():"",
                // 补充参数：三人牌数、飞机次数、底牌、地主身份、倍数次数、所在房间倍数、出牌次数、手牌数据、pass次数、逢人配张数（吊炸场有）
                //收到撤牌次数&分数
                "param01",gameWin.refundCardInfo[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1].ToString()
            };
            GAManager.Instance.track(GAManager.EventType.game, "finishGame", lvp);
            // Per-game stats are cleared after tracking so the next game counts from empty; the
            // sniper popup and barrage views are then opened.
            MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.ClearData();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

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
            // After the base handler finishes, the pending-payment flag is cleared and the
            // keep-win-streak request is sent.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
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
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Clears smallTarget on the win data instead of showing target task rewards.
            gameWin.smallTarget = null;
        }

        /// <summary>
        /// Seat lookups in these overrides come from UIJiesuanMgr, while GaFinishGame reads seat
        /// ids from FansMatchJDManager.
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
            // This is the only data getter here that reads FansMatchJDManager rather than
            // UIJiesuanMgr.
            return MonoSingleton<FansMatchJDManager>.Instance.videoRankData;
        }
    }
}
