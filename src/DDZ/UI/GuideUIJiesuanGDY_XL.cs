/*
 * Drives the settlement screen for this card mode when it is reached through the newbie guide, as
 * a subclass of UIJiesuanBase that fills in its data hooks. Seat ids, table seats, table info and
 * win data all come from UIJiesuanFourMgr, while the win and keep-win flags come from
 * GDYJiesuanMgr_XL. OnEnable runs a fixed refresh sequence: build the seat list, clear, redraw,
 * report the finished game, then clear the small-target data. The return, continue and
 * sniper-again buttons close this window, broadcast the return-to-table event and phone-switch
 * event, and then each starts a different next step: nothing more, a room request, or a quick
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.Table;
using QFramework;
using EvmeTia;
using DDZ.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 干瞪眼结算界面（新手引导使用）
    /// </summary>
    public class GuideUIJiesuanGDY_XL : UIJiesuanBase
    {
        #region GuideUIJiesuanGDY_XL 干瞪眼结算界面（新手引导使用）
        /// <summary>
        /// Marks the guide as finished after the base view is built, then relabels the continue
        /// button's child text so it leads on to a real match.
        /// </summary>
        public override void initView()
        {
            base.initView();

            GuideFinish();
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }
    
    
        /// <summary>
        /// Runs every time the window is shown, so the result view is rebuilt from the current
        /// manager data on each appearance.
        /// </summary>
        protected override void OnEnable()
        {
            GetGameGuideIcon();
            // The anchor status request is sent only when a match result exists, because the
            // streamer id is read from it.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId);
            }
            // The seat list is built before ClearView and UpdateUIJiesuanView, because SetFengding
            // and other readers index into listSeat by row.
            InitListSeat();
            // Both button animators are switched off, so the continue and open-cards buttons stay
            // still on this screen.
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            GaFinishGame();

            // Runs after the view update, so clearing the small target affects only reads that
            // happen later.
            ShowTargetTaskRewards();
        }
        
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// The return-to-table event is sent before the window closes. The phone-switch event
        /// follows with argument 1.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE); 
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY_XL>(true);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        /// <summary>
        /// Clears the queued actions and sniper result before leaving, so the next match starts
        /// without leftover state. Then it sets the quick-start flag and requests a room for the
        /// guide's current mode string, with both numeric arguments 0.
        /// </summary>
        protected void ContinueFunc()
        {
              MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY_XL>(true);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            LobbyMgr.Instance.isQuickStart = true;
            RoomMgr.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr, 0, 0);
        }
        private void LeaveTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY_XL>(true);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = 13;
            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_LEAVE);
        }
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            // The value comes from IsInTableGame, so isTableToTable is set only while the player
            // is still at a table.
            var selfWin = MonoSingleton<TableManager>.Instance.IsInTableGame();       
            if (selfWin)
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            SoundMgr.Instance.PlayVoice("effect_btn_click");

            LobbyMgr.Instance.isQuickStart = true;

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY_XL>(true);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // The match result is read from SniperAnchorMgr before ClearSniperResult runs on the
            // game manager. Tracking and the quick-start request happen only when a match result
            // exists.
            var mr = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (mr != null)
            {
                string[] values = { "card1", mr.streamerId.ToString() };
                GAManager.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", values);

                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(mr.streamerId, "");
            }
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
        }
        /// <summary>
        /// Closes the result window, then starts a new game through the manager, passing true.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY_XL>(true);
            MonoSingleton<GDYManager_XL>.Instance.StartGame(true);
        }
        #endregion


        #region Foundation
        /// <summary>
        /// Registers ShowJiesuanBtn for the show-buttons event. OnRemoveListener must unregister
        /// the same handler so it is not left on EventCenter after the window goes away.
        /// </summary>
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
        #endregion


        #region DataGet
     

        /// <summary>
        /// tableType is set before the report window opens, so that window can read it when it is
        /// created.
        /// </summary>
        protected override void OnClickReportBtn(Button btn)
        {
            Singleton<ReportMgr>.Instance.tableType = 8;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// 上报游戏结束事件
        /// </summary>
        protected override void GaFinishGame()
        {
            // The session round stays 0 when there is no play-count list. Otherwise it is the
            // entry at the position of the guide's view player in playUserIds.
            int gameCount = 0;
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(GuideManager.Instance.viewPlayerId);
                gameCount = gameWin.playModeCountList[index];
            }

            // The array alternates keys and values, for example "result" is followed by "win" or
            // "fail". bankruptcy is "0" when isPochanSelf is true and "1" otherwise.
            string[] values =
            {
                "product", "battling",
                "coreplay", "gandengyan",
            "session", RoomMgr.Instance.curRoomInfo.id.ToString(), 
                "session_round", gameCount.ToString(),
                "result", GDYJiesuanMgr_XL.Instance.isWin? "win":"fail", 
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf?"0":"1",
                "card9", MonoSingleton<GDYManager_XL>.Instance.gameWinData.publicmulti.ToString()
            };
            GAManager.Instance.track(GAManager.EventType.game, "finishGame", values);
            // After the event is tracked, the anchor pop-up and barrage windows are opened on top
            // of the settlement view.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// 申请续赢成功
        /// 这里一定是赢了的
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base call, so anything the base reads through
            // IsSelfWin sees a win.
            GDYJiesuanMgr_XL.Instance.isKeepWin = true;
            GDYJiesuanMgr_XL.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            // The base handling runs first. After it, the pending-pay flag is cleared and the
            // keep-win-streak request is sent.
            base.PaySuccessForKeepWinStreak();
            GDYJiesuanMgr_XL.Instance.keepWinPay = false;
            UserTitleMgr.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            return GDYJiesuanMgr_XL.Instance.isWin;
        }

        /// <summary>
        /// Every seat and table getter below reads UIJiesuanFourMgr, so SetData must have run
        /// before any of them return meaningful values.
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
        /// 目标任务奖励
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
                // Clearing smallTarget means later code that reads gameWin finds no target-task
                // reward to show.
                gameWin.smallTarget = null;
        }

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

        protected override VideoRankData GetVideoRankData()
        {
            // No video rank data is supplied for this screen.
            return null;
        }

        protected override string GetSlogonText()
        {
            return gameWin.settleText;
        }

        private string GetWinDescText()
        {
            int seatIndex = GetMySeatId() - 1;
            return Convert.ToString(listSeat[seatIndex][4]);
        }

        #endregion


        #region PlayerInfo
        /// <summary>
        /// Always calls the base with true, whatever argument is passed in. The loop then fills one
        /// row per entry in sitForRankList.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(true);
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                // Only row 0 is filled from the local user's own profile: name, avatar, frame,
                // pendant and 2D role. The other rows keep whatever the base set.
                if (i == 0)
                {
                    Text nameText = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                    URLRawImage headImg = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                    string name = UserData.Instance.userName.Replace("\n", "");
                    // The name has its newlines removed and is shortened to at most 6 units by
                    // ConvertLongStr2Short.
                    const int maxLength = 6;
                    nameText.text = GameCommon.ConvertLongStr2Short(name, maxLength);
                    string extendParam = $"item:{UserData.Instance.headKindId}";
                    GameCommon.SetHeadAvatar(headImg, UserData.Instance.purl, extendParam);
                    
                    URLRawImage headFrame = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                    Image headFrameLocalImg = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                    SetFrameGuide(headFrame, headFrameLocalImg);
                    URLRawImage guajian = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                    SetGuajianGuide(guajian);

                    // The best-player label is optional in the layout. When it is present, it
                    // copies the already shortened name.
                    Transform content = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (content != null)
                    {
                        content.GetComponent<Text>().text = nameText.text;
                    }

                    Transform parent = transform.Find("ContentRoot/roleRoot/role");
                    
                    // Old children are destroyed before the role is loaded, so repeated calls do
                    // not stack role models.
                    GameCommon.DestroyAllChild(parent);
                    var roleId = UserData.Instance.roleId;
                    // The callback runs when the role prefab has loaded. It plays the win action
                    // and, if the role config has winVoi entries, plays one of them at random.
                    GameCommon.LoadRole2D(parent, roleId, go =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId, true);
                        roleController?.PlayWin(0, false);
                        roleController?.SetCurrentActionDataToBase();
                        //播放角色语音
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject(
                            "role",
                            out string[] voiceName,
                            roleId, "winVoi"))
                        {
                            // Random.Range with int arguments excludes the upper bound. With 3
                            // voice names, for example, it picks index 0, 1 or 2.
                            var randNum = UnityEngine.Random.Range(0, voiceName.Length);
                            string roleVoice = voiceName[randNum];
                            SoundMgr.Instance.PlayRoleVoice(roleVoice, null, true);
                        }
                        
                        // The loaded role takes the sorting order of the parent's Canvas, when one
                        // exists, so it draws at the same depth as that canvas.
                        var canvas = parent.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            var sortOrder = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortOrder);
                        }
                    });
                }

                // showInfoIndex is used as the index into gameWin arrays, and showInfoSeatId as
                // the key into winSeqDict.
                int showInfoIndex = sitForRankList[i].showInfoIndex;
                int showInfoSeatId = sitForRankList[i].showInfoSeatId;

                {
                    //地主图标
                    playerInfos[i].Find("Root/nodeRoot/landLord").gameObject.SetActive(false);

                    //名次标签
                    GameObject resultTag = playerInfos[i].Find("Root/nodeRoot/btn_tag").gameObject;
                    // The tag, card count and order picture are set for every row, including row
                    // 0.
                    ShowResultTag(resultTag, showInfoIndex);

                    //剩余手牌数量
                    GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/nodeRoot/CardCount").gameObject, true);
                    Text countText = playerInfos[i].Find("Root/nodeRoot/CardCount/Count").GetComponent<Text>();
                    ShowCardCount(countText, showInfoIndex);

                    string orderPicPath = GetOrderPic(showInfoSeatId);
                    Image orderImg = playerInfos[i].Find("Root/nodeRoot/orderPic").GetComponent<Image>();
                    // The order picture is shown only when the seat has an entry in winSeqDict.
                    // Otherwise the image is hidden.
                    if (string.IsNullOrEmpty(orderPicPath))
                    {
                        GameObjectEx.SetActiveEx(orderImg.gameObject, false);
                    }
                    else if (MonoSingleton<GDYManager_XL>.Instance.gameWinData.winSeqDict.ContainsKey(showInfoSeatId.ToString()))
                    {
                        // The callback first checks whether the image has been destroyed. It
                        // assigns the sprite only when it differs from the current one.
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(orderPicPath, typeof(Sprite), (obj) =>
                        {
                            if (orderImg == null) return;
                            if (orderImg.sprite != obj as Sprite)
                                orderImg.sprite = obj as Sprite;
                            GameObjectEx.SetActiveEx(orderImg.gameObject, true);
                        }, true, false);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(orderImg.gameObject, false);
                    }
                }
            }
            // Listeners are removed before one is added, so showing the window again does not
            // stack extra click handlers.
            var btnDetail = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            GameObjectEx.SetActiveEx(btnDetail.gameObject, true);
            btnDetail.onClick.RemoveAllListeners();
            btnDetail.onClick.AddListener(()=> {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYScoreRecordView_XL>();
            });
        }

        /// <summary>
        /// 卡牌数量
        /// </summary>
        private void ShowCardCount(Text countText, int seatIndex)
        {
            // Shows how many cards the row still holds, as the length of that index's card list in
            // gameWin.cards.
            int count = gameWin.cards[seatIndex].Count;
            countText.text = count.ToString();
        }

        /// <summary>
        /// 名次标签
        /// </summary>
        private void ShowResultTag(GameObject resultTagObj, int seatIndex)
        {
            // An empty tag hides the object. A non-empty tag loads a sprite named after it from
            // the mode's table atlas, then sizes it to its native size.
            if (gameWin.resultTag[seatIndex].Length > 0)
            {
                var path = $"UI/Atlas/table_base/GDY/table/{gameWin.resultTag[seatIndex]}.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), spr =>
                {
                    // The async load can finish after the window is gone, so the callback returns
                    // when the object no longer exists.
                    if (resultTagObj == null) return;
                    var img = resultTagObj.GetComponent<Image>();
                    img.sprite = spr as Sprite;
                    img.SetNativeSize();
                    resultTagObj.SetActive(true);
                });
            }
            else
            {
                resultTagObj.SetActive(false);
            }
        }

        protected override void SetFengding(int showInfoIndex, long deltaChipCount,
            GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO,
            GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO,
            GameObject tipsTxtGO, GameObject tipsGO)
        {
            // A seat whose second listSeat field is 0 counts as a robot.
            bool isRobot = Convert.ToInt64(listSeat[showInfoIndex][1]) == 0;

            long mingpai = gameWin.limitInfo[showInfoIndex][0];
            long zhadan = gameWin.limitInfo[showInfoIndex][1];

            // Seat ids here are 1-based and row indices are 0-based, so seat 2 matches index 1.
            // The cap notice appears only on your own non-robot row, and only when the second
            // limitInfo value is 1.
            if ((GetMySeatId() - 1) == showInfoIndex && zhadan == 1 && !isRobot)
            {
                // The other badges are hidden so that only the cap badge and its tip remain on
                // this row.
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                fengdingGO.SetActive(true);
                var txt = tipsTxtGO.GetComponent<Text>();
                txt.text = "对局结束结算，输家封顶为场次封顶与赢家持有金币的最小值。";
                // The tip keeps its width, and its height grows to fit the text plus 20. A
                // preferred height of 40, for example, gives 60.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, txt.preferredHeight + 20);
                // The tip is added to bubbleList, so the base class can manage it along with the
                // other bubbles.
                bubbleList.Add(tipsGO);
            }
            else
            {
                fengdingGO.SetActive(false);
            }
            
        }

        private string GetOrderPic(int seatId)
        {
            // TryGetValue leaves num at 0 when the seat is missing, so a missing seat falls
            // through to the last path. For example, num 2 returns the second picture, and 0 or
            // anything above 3 returns the last.
            MonoSingleton<GDYManager_XL>.Instance.gameWinData.winSeqDict.TryGetValue(seatId.ToString(), out int num);
            if (num == 1)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
            }
            else if (num == 2)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
            }
            else if (num == 3)
            {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
            }

            return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
        }
        #endregion
    }
}
