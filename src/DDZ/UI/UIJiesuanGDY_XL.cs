/*
 * Drives the end-of-round settlement window for the GDY_XL table mode, on top of UIJiesuanBase.
 * Seat, table and game-win data come from UIJiesuanFourMgr, round state comes from GDYManager_XL,
 * and the win flag comes from GDYJiesuanMgr_XL. The button handlers close this window and then
 * resume play, start a new round, leave the table or quick-start a sniper match. When the round's
 * baihuaBundle is at least 1, the gift request goes out on open and the small-target request is
 * held back. AfterPopDFGiftView later sends it through the base request. OnAddListener and
 * OnRemoveListener must stay paired so ShowJiesuanBtn is not left registered after the window goes
 * away.
 */
using DDZ.Table;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJiesuanGDY_XL : UIJiesuanBase, IUIJiesuanPopDfGift
    {
        public override void initView()
        {
            base.initView();
            // A baihuaBundle of 1 or more requests the gift info when the view opens.
            // RequestSmallTargetInfo holds back the small-target request under the same condition
            // until AfterPopDFGiftView sends it.
            if (MonoSingleton<GDYManager_XL>.Instance.gameWinData.baihuaBundle >= 1)
            {
                DoRequestDFGift();
            }
        }
  
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Fires the return-to-table event before closing this window, then signals the newbie
        /// phone switch with 1, the same pair of events ContinueFunc and the sniper-again path
        /// send.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();

            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        /// <summary>
        /// Clears the pending action list in both branches. If the player won the whole game, the
        /// window does not start a new round: it flags isBankruptNewRound and leaves the table.
        /// Otherwise it drops the sniper result, closes, notifies the table and starts a plain
        /// (non-mingpai) game.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            if (MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin)
            {
                MonoSingleton<GDYManager_XL>.Instance.isBankruptNewRound = true;
                LeaveTable();
                return;
            }

            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);

            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);

            MonoSingleton<GDYManager_XL>.Instance.StartGame(false);
        }

        /// <summary>
        /// Leaving opens the sniper pop and barrage views before the room-leave message goes out.
        /// It also resets isTableToTable to false, so a later sniper match is not treated as a
        /// table-to-table move.
        /// </summary>
        private void LeaveTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            // The mode selection is set to 13 before GDY_XL_TABLE_LEAVE fires, so listeners of
            // that event see the new value.
            HallInfo.Instance.roomList.selectModeInit = 13;
            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_LEAVE);
        }

        /// <summary>
        /// isTableToTable is set to true only while a table game is running; otherwise it keeps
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // Without a stored match result, the windows still close and the sniper result is
            // still cleared, but no tracking event or quick-start request is sent.
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ClickQujujiButoon"
                    , new string[] { "card1", matchResult.streamerId.ToString() });

                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
        }

        /// <summary>
        /// Unlike ContinueFunc, this closes the window and starts a mingpai game (StartGame(true))
        /// without sending the return or newbie events.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY_XL>();
            MonoSingleton<GDYManager_XL>.Instance.StartGame(true);
        }

        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(UIEventType.UI_TABLE_GDY_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
        }



        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_GDY_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
        }

        protected override void OnClickReportBtn(Button btn)
        {
            Singleton<ReportMgr>.Instance.tableType = 8;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// session_round falls back to 0 when the server sent no per-player round counts. Otherwise
        /// it is the entry at the local user's position in playUserIds. After tracking, the sniper
        /// pop and barrage views are opened.
        /// </summary>
        protected override void GaFinishGame()
        {
            long playModeCount = 0;
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                playModeCount = gameWin.playModeCountList[index];
            } 
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "finishGame", new string[] {
			    "product", "battling",
			    "coreplay", "gandengyan",
			    "session", (MonoSingleton<RoomMgr>.Instance.curRoomInfo.id).ToString(),
			    "session_round", playModeCount.ToString(),
			    "result", (GDYJiesuanMgr_XL.Instance.isWin) ? "win" : "fail",
			    "coin", deltaCoinSelf.ToString(),
			    "bankruptcy", (isPochanSelf) ? "0" : "1",
			    "card9", MonoSingleton<GDYManager_XL>.Instance.gameWinData.publicmulti.ToString()
            });
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// With snipingFlag off, the stored match result is discarded and the sniper-again button
        /// is left alone. With it on, the button appears only when the local user is not the
        /// matched streamer and the button object exists.
        /// </summary>
        public override void SniperStatusUpdate()
        {
            base.SniperStatusUpdate();
            if (!Singleton<SniperAnchorMgr>.Instance.sniperStatusData.snipingFlag)
            {
                Singleton<SniperAnchorMgr>.Instance.matchResult= null;
                return;
            }
            if (UserData.Instance.userId != Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId)
            {
                if (buttonSniperAgainGobj)
                {
                    ShowBtnWithScale(buttonSniperAgainGobj);
                }
            }
        }

        /// <summary>
        /// Both flags are set before the base step runs, so IsSelfWin already returns true during
        /// it.
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            GDYJiesuanMgr_XL.Instance.isKeepWin = true;
            GDYJiesuanMgr_XL.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        /// <summary>
        /// The base handler runs first. The pending keep-win payment flag is then cleared, and the
        /// keep-win-streak request goes to UserTitleMgr.
        /// </summary>
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            GDYJiesuanMgr_XL.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        /// <summary>
        /// The win result is read from GDYJiesuanMgr_XL, so KeepWinStreakSuccess can turn a loss
        /// into a win here.
        /// </summary>
        protected override bool IsSelfWin()
        {
            return GDYJiesuanMgr_XL.Instance.isWin;
        }

        /// <summary>
        /// UIJiesuanFourMgr must be filled by SetData before GetGameWinData and the seat getters
        /// below return this round's values.
        /// </summary>
        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanFourMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
        }

        /// <summary>
        /// No task rewards are shown in this mode; clearing smallTarget drops any reward data the
        /// round carried.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            gameWin.smallTarget = null;
        }

        public override void RequestSmallTargetInfo()
        {
            //如果玩家刚赢第一条百花关：触发达芬弹窗逻辑并暂时屏蔽小任务
            if (MonoSingleton<GDYManager_XL>.Instance.gameWinData.baihuaBundle < 1)
            {
                base.RequestSmallTargetInfo();
            }
        }

        /// <summary>
        /// Asks UIBhdfGiftMgr for game-end gift info about the current room; initView calls this
        /// when baihuaBundle is at least 1.
        /// </summary>
        public void DoRequestDFGift()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgGameEndInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
        }

        public void AfterPopDFGiftView(bool showEffect = true)
        {
            // The small-target request held back at open is sent here through the base request.
            base.RequestSmallTargetInfo();
            // The collect effect is optional: if the node is missing under upRightNode, only the
            // small-target request is made.
            if (showEffect)
            {
                Transform trans = upRightNode.Find("zhydfGift/eff_bhdf_gift_collect");
                if (trans != null)
                {
                    trans.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The click listener is removed and re-added on each call, so repeated calls leave one
        /// handler. A click requests gift info tagged "zhy" and logs the button tap.
        /// </summary>
        public void ShowDFGiftIcon(bool showIcon)
        {
            Transform trans = upRightNode.Find("zhydfGift");
            trans.gameObject.SetActive(showIcon);
            if (showIcon)
            {
                UISoundButton btn = trans.GetComponent<UISoundButton>();
                if(btn != null)
                {
                    btn.RemoveAllListeners();
                    btn.AddListener(() => {
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("zhy");
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "baihua11_btn"
                        , new string[] { "card1", "end", "card3", "zhy" });
                    }, true, true);
                }
            }
        }

        /// <summary>
        /// Returns the icon's world position, or Vector3.zero when the icon node is missing, so
        /// callers cannot tell a missing icon from one at the origin.
        /// </summary>
        public Vector3 GetDFGiftIconPos()
        {
            Transform trans = upRightNode.Find("zhydfGift");
            if(trans != null)
            {
                return trans.transform.position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Each seat getter delegates to UIJiesuanFourMgr, which holds the seat layout for this
        /// window.
        /// </summary>
        protected override int GetMySeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.rightSeatId;
        }

        private int GetOppositeSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.oppositeSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetGuajianItemData(seatId);
        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo;
        }

        /// <summary>
        /// This mode supplies no video rank data, so the base class receives null.
        /// </summary>
        protected override VideoRankData GetVideoRankData()
        {
            return null;
        }

        protected override string GetSlogonText()
        {
            return gameWin.settleText;
        }

        /// <summary>
        /// Seat ids start at 1 and listSeat rows at 0, so seat 3 reads listSeat[2]; the text is
        /// taken from column 4 of that row.
        /// </summary>
        private string GetWinDescText()
        {
            int mySeatId = GetMySeatId();
            int selfIndex = mySeatId - 1;
            return System.Convert.ToString(listSeat[selfIndex][4]);
        }

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // The base is always called with false, whatever isGuide the caller passed.
            base.SetPlayersInfo(false);

            //设置牌面和标签
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                // Row i of playerInfos is the display slot. showInfoIndex selects entries in the
                // gameWin arrays, and showInfoSeatId is the key used for finishing order.
                int showInfoIndex = sitForRankList[i].showInfoIndex;
                int showInfoSeatId = sitForRankList[i].showInfoSeatId;
                //地主图标
                GameObject landListGobj = playerInfos[i].Find("Root/nodeRoot/landLord").gameObject;
                // This mode has no landlord, so the icon is hidden on every player row.
                landListGobj.SetActive(false);

                //结果标签
                GameObject tagObj = playerInfos[i].Find("Root/nodeRoot/btn_tag").gameObject;
                ShowResultTag(tagObj, showInfoIndex);

                //牌面
                GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/nodeRoot/CardCount").gameObject, true);
                Text countText = playerInfos[i].Find("Root/nodeRoot/CardCount/Count").GetComponent<Text>();
                ShowCardCount(countText, showInfoIndex);

                //排名图标
                string picPath = GetOrderPic(showInfoSeatId);
                Image orderIcon = playerInfos[i].Find("Root/nodeRoot/orderPic").GetComponent<Image>();
                // GetOrderPic returns a path in every case, so in practice the icon's visibility
                // depends on whether winSeqDict has an entry for the seat.
                if (!string.IsNullOrEmpty(picPath))
                {
                    if (MonoSingleton<GDYManager_XL>.Instance.gameWinData.winSeqDict.ContainsKey(showInfoSeatId.ToString()))
                    {
                        GameCommon.LoadImage(orderIcon, picPath, ImageSizeType.None, null, false);
                        GameObjectEx.SetActiveEx(orderIcon.gameObject, true);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(orderIcon.gameObject, false);
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(orderIcon.gameObject, false);
                }
            }

            // 详情
            Button detailsBtn = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            GameObjectEx.SetActiveEx(detailsBtn.gameObject, true);
            // Old listeners are removed first so reopening the view does not stack handlers that
            // open the score record view more than once.
            detailsBtn.onClick.RemoveAllListeners();
            detailsBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYScoreRecordView_XL>();
            });
        }

        /// <summary>
        /// 根据seatid获取对应图标path
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        private string GetOrderPic(int seatId)
        {
            int order;
            // A seat missing from winSeqDict leaves order at 0. Any value other than 1, 2 or 3,
            // including 0 and 4, falls through to the last image.
            MonoSingleton<GDYManager_XL>.Instance.gameWinData.winSeqDict.TryGetValue(seatId.ToString(), out order);
            if (order == 1)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
            }

            if (order == 2)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
            }

            if (order == 3)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
            }

            return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
        }

        private void ShowCardCount(Text countText, int seatIndex)
        {
            // Shows how many cards the seat still holds in gameWin.cards; a seat that went out
            // shows 0.
            int leftCardCount = gameWin.cards[seatIndex].Count;
            countText.text = leftCardCount.ToString();
        }

        private void ShowResultTag(GameObject resultTagObj, int seatIndex)
        {
            // A missing tag list, or an empty string for this seat, hides the tag. A null entry
            // passes this check and returns below without changing the tag's visibility.
            if (gameWin.resultTag == null || (gameWin.resultTag[seatIndex] != null && gameWin.resultTag[seatIndex].Length == 0))
            {
                resultTagObj.SetActive(false);
                return;
            }

            if (string.IsNullOrEmpty(gameWin.resultTag[seatIndex]))
            {
                return;
            }

            string path = string.Format("UI/Atlas/table_base/GDY/table/{0}.png", gameWin.resultTag[seatIndex]);
            // The sprite loads asynchronously. The callback checks resultTagObj against null
            // because the window may be destroyed before loading finishes.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object spr) =>
            {
                if (resultTagObj == null) return;
                Image img = resultTagObj.GetComponent<Image>();
                img.sprite = spr as Sprite;
                img.SetNativeSize();
                resultTagObj.SetActive(true);
            }, true, false);
        }

        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            //只处理自己的封顶提示 且为输家
            long winDeltaChip = System.Convert.ToInt64(listSeat[showInfoIndex][1]);
            bool isWinSeat = winDeltaChip == 0;
            List<long> limitInfoList = gameWin.limitInfo[showInfoIndex];
            long touLimitChip = limitInfoList[0];
            long fengdingFlag = limitInfoList[1];

            // The cap notice applies only to the local player's own row (seat id minus 1), with
            // flag 1, on a losing seat. It hides the other badges and explains that the loser's
            // cap is the lower of the room cap and the winner's coins.
            if (GetMySeatId() - 1 == showInfoIndex && fengdingFlag == 1 && !isWinSeat)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);

                fengdingGO.SetActive(true);
                Text tipsText = tipsTxtGO.GetComponent<Text>();
                tipsText.text = "对局结束结算，输家封顶为场次封顶与赢家持有金币的最小值。";
                // The tip bubble height follows the text: a preferred height of 60 gives a bubble
                // 80 high. The bubble is added to bubbleList.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tipsText.preferredHeight + 20f);
                bubbleList.Add(tipsGO);
            }
            else
            {
                fengdingGO.SetActive(false);
            }
        }
    }
}
