/*
 * Fills and drives the end-of-round result window for one mode, as a subclass of UIJiesuanBase
 * whose data getters are redirected to UIJiesuanMgr, while the win check, rank icons and analytics
 * read DLJingdianManager. Each time the window is enabled it requests streamer and honor data,
 * resets and repopulates the view, and sends a "finishGame" analytics event that also opens the
 * pop and barrage views. The button handlers close this window and the pop view, broadcast table
 * events and then start the next game by room request, quick start or a direct game start. The
 * local match result held by SniperAnchorMgr is shared state: OnEnable reads it, and the continue
 * and sniper handlers clear it.
 */
using DDZ.Table;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Most overrides only forward to a manager; the ones with real logic are OnEnable,
    /// GaFinishGame, IsSelfWin, SetPlayersInfo, StartShowGloryRoadInfo and the button handlers.
    /// </summary>
    public class GuideUIJiesuanDLJD : UIJiesuanBase
    {
        /// <summary>
        /// Base setup runs first, then GuideFinish, then the continue label is replaced;
        /// Transform.Find returns null if the "continueGame" child is missing, and this line would
        /// then throw.
        /// </summary>
        public override void initView()
        {
            base.initView();
            GuideFinish();
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }

        /// <summary>
        /// Runs on every activation, so everything below repeats each time the window is shown; the
        /// view is cleared before it is repopulated, and the analytics and reward steps run last.
        /// </summary>
        protected override void OnEnable()
        {
            GetGameGuideIcon();
            // The streamer status request is only sent when a match result is still stored; the
            // continue and sniper handlers null it, so a later activation after those paths skips
            // this request.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId);
            }
            // Two honor requests, with the keys "juji" and "cishan", are sent for the current user
            // only when the hall flag is set.
            if (HallInfo.Instance.isPokerUnionAnchor)
            {
                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(UserData.Instance.userId, "juji");
                Singleton<VillageOfAnchorMgr>.Instance.SendHonorMgr(UserData.Instance.userId, "cishan");
            }
            InitListSeat();
            // Both button animators are switched off here, so the buttons show their static state.
            this.buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            this._btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            // GaFinishGame runs after the view update; besides tracking it opens
            // UISniperAnchorPopView and UISniperAnchorBarrageView, which is why every exit handler
            // closes the pop view.
            this.GaFinishGame();
            // In this class this only clears gameWin.smallTarget, so no target reward data is
            // kept.
            ShowTargetTaskRewards();
        }

        /// <summary>
        /// Return and continue both close this window and the pop view and send the same two
        /// events; only ContinueFunc also clears the match result and requests a room.
        /// </summary>
        protected override void OnClickBtnReturn(Button btn)
        {
            this.returnFunc();
        }

        /// <summary>
        /// The return-table event is sent before the windows close, and the switch-show event with
        /// argument 1 after, so listeners see the first while this window is still open.
        /// </summary>
        void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDLJD>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }
        protected override void OnClickBtnContinue(Button btn)
        {
            this.ContinueFunc();
        }

        /// <summary>
        /// Unlike returnFunc, the windows close before any event is sent, and a new room is then
        /// requested for GuideManager's current mode with both numeric arguments set to 0.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDLJD>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // Clearing the match result stops the next OnEnable from requesting status for this
            // streamer.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            // isQuickStart is set before the room request goes out.
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr, 0, 0);
        }

        /// <summary>
        /// Replays against the stored streamer: it marks a table-to-table move only while a table
        /// game is running, closes both windows, sends the usual two events and then asks for a
        /// quick start.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDLJD>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // The match result is copied to a local because the shared field is cleared at the end
            // of this method.
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                // The analytics event carries the streamer id under the key "card1" as a one-pair
                // key/value array.
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", new string[]
                {
                    "card1", matchResult.streamerId.ToString()
                });
                // Without a stored match result, no tracking and no quick start happen, but the
                // windows still close and the events are still sent.
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            // Cleared on both branches, so a second click cannot reuse the same match.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }




        /// <summary>
        /// Starts a new game through DLJingdianManager.StartGame(true) without sending the return
        /// or switch-show events that the other buttons send.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDLJD>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true, null);
            MonoSingleton<DLJingdianManager>.Instance.StartGame(true);
        }

        /// <summary>
        /// Both listener overrides add nothing to the base registration.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        /// <summary>
        /// Builds one "finishGame" analytics event from this round, then resets the collected
        /// per-game counters and opens the pop and barrage views.
        /// </summary>
        protected override void GaFinishGame()
        {
            int playModeCount = 0;
            // playModeCount stays 0 when the list is null; otherwise it is taken at the position
            // of GuideManager's viewPlayerId in playUserIds, which must line up with
            // playModeCountList.
            if (this.gameWin.playModeCountList != null)
            {
                int index = this.gameWin.playUserIds.IndexOf(MonoSingleton<GuideManager>.Instance.viewPlayerId);
                playModeCount = this.gameWin.playModeCountList[index];
            }
            // The table's current play mode is synced from the selected session before the event
            // is built.
            MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            // roles lists the three seats in the order self, right, left; the first seat that
            // equals either landlord seat id is tagged "dizhu". Example: right seat is the
            // landlord gives "farmer_dizhu_farmer". If no seat matches, it stays empty.
            string roles = "";
            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                roles = "dizhu_farmer_farmer";
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.rightSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                roles = "farmer_dizhu_farmer";
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.leftSeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
            {
                roles = "farmer_farmer_dizhu";
            }
            // Seat ids are 1-based and these lookups are 0-based, hence the "- 1". Every per-seat
            // value below keeps the same self, right, left order; e.g. play counts 5, 3 and 7 give
            // arg "5_3_7".
            int userPlayCardNumOfTimesByIndex = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1);
            int userPlayCardNumOfTimesByIndex2 = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1);
            int userPlayCardNumOfTimesByIndex3 = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1);
            string arg = string.Format("{0}_{1}_{2}", userPlayCardNumOfTimesByIndex, userPlayCardNumOfTimesByIndex2, userPlayCardNumOfTimesByIndex3);
            // Each seat's hand from gameWinData.cards is serialized with LitJson and the three
            // JSON strings are joined with "_", in the same self, right, left order.
            string arg2 = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1]);
            string arg3 = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1]);
            string arg4 = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1]);
            string handCardsJson = string.Concat(new string[]
            {
            arg2,
            "_",
            arg3,
            "_",
            arg4
            });
            // The combo-bomb flag covers both "combo_bomb" and "combo_bomb_laizi" and decides
            // whether card13 gets a value.
            bool isComboBomb = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb_laizi";
            // The session value defaults to the room's mixId; only "combo_bomb" and "bomb" switch
            // it to the numeric room id, so "combo_bomb_laizi" keeps mixId.
            string arg5 = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
            if (MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "combo_bomb" || MonoSingleton<RoomMgr>.Instance.selectedSession.playMode == "bomb")
            {
                arg5 = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
            }
            // The tracker takes a flat array of 21 key/value pairs, keys at even indexes and
            // values at the odd index after them; adding a pair means growing the size by 2 and
            // keeping that alternation.
            string[] array = new string[42];
            array[0] = "product";
            array[1] = "battling";
            array[2] = "coreplay";
            array[3] = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            array[4] = "session";
            array[5] = arg5;
            array[6] = "session_round";
            array[7] = playModeCount.ToString();
            array[8] = "result";
            // The result comes from JDJiesuanMgr.isWin, not from IsSelfWin, so
            // KeepWinStreakSuccess setting that flag changes what is reported.
            array[9] = (MonoSingleton<JDJiesuanMgr>.Instance.isWin ? "win" : "fail");
            array[10] = "coin";
            array[11] = this.deltaCoinSelf.ToString();
            array[12] = "bankruptcy";
            array[13] = (this.isPochanSelf ? "0" : "1");
            array[14] = "card1";
            array[15] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1);
            array[16] = "card2";
            array[17] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1);
            array[18] = "card3";
            array[19] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1);
            array[20] = "card4";
            array[21] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetBombNum();
            array[22] = "card5";
            array[23] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetPlanNum();
            array[24] = "card6";
            array[25] = JsonMapper.ToJson(MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.basecard);
            array[26] = "card7";
            array[27] = roles;
            array[28] = "card8";
            array[29] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetMultiNum();
            array[30] = "card9";
            array[31] = MonoSingleton<DLJingdianManager>.Instance.multi.ToString();
            array[32] = "card10";
            array[33] = arg;
            array[34] = "card11";
            array[35] = handCardsJson;
            array[36] = "card12";
            array[37] = MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetPassNum();
            array[38] = "card13";
            // card13 is an empty string for modes outside the combo-bomb pair.
            array[39] = (isComboBomb ? MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.GetGogogoBombNum() : "");
            array[40] = "param01";
            // param01 is the refund info at the local seat's 0-based index.
            array[41] = this.gameWin.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].ToString();
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", array);
            // The counters are cleared only after tracking, so the next round starts from empty
            // data.
            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.ClearData();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>(null, null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>(null, null);
        }

        /// <summary>
        /// Both JDJiesuanMgr flags are already true while the base implementation runs.
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        /// <summary>
        /// The base handling runs first; only afterwards is the pending-payment flag cleared and
        /// the streak request sent.
        /// </summary>
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        /// <summary>
        /// A player counts as the winner when the first entry of their seat's result array converts
        /// to a non-negative Int64, so a zero delta also counts. Example: seat 2 with seat2[0] =
        /// -200 returns false. Seat ids other than 1, 2 and 3 return false.
        /// </summary>
        protected override bool IsSelfWin()
        {
            switch (MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                case 1:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat1[0]) >= 0L;
                case 2:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat2[0]) >= 0L;
                case 3:
                    return Convert.ToInt64(MonoSingleton<DLJingdianManager>.Instance.gameWinData.seat3[0]) >= 0L;
                default:
                    return false;
            }
        }

        /// <summary>
        /// This and the getters below let the base class read its table, seat and item data from
        /// UIJiesuanMgr, while the video rank data comes from DLJingdianManager.
        /// </summary>
        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }

        /// <summary>
        /// Nulling smallTarget is the whole override, so no target reward data is left on gameWin.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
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

        /// <summary>
        /// Whatever argument is passed, the base is called with true. Two extra passes follow: rank
        /// icons when winRank exists, and landlord tags when isDoubleDizhu is 1. Then the top bar,
        /// the report button and every flag group are hidden.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(true);
            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winRank != null)
            {
                for (int i = 0; i < this.sitForRankList.Count; i++)
                {
                    // Row 0 is filled from the local user's own profile (name, avatar, frame,
                    // pendant and role model) rather than from seat data.
                    if (i == 0)
                    {
                        Text txtName = this.playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                        URLRawImage urlRawImage = this.playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                        // Newlines are removed before shortening to at most 6 via
                        // ConvertLongStr2Short.
                        string userName = UserData.Instance.userName.Replace("\n", "");
                        int maxCharLen = 6;
                        txtName.text = GameCommon.ConvertLongStr2Short(userName, maxCharLen);
                        string headKindId = string.Format("item:{0}", UserData.Instance.headKindId);
                        GameCommon.SetHeadAvatar(urlRawImage, UserData.Instance.purl, headKindId, 0.75f, true, null, false);
                        URLRawImage ht_frame_pic = this.playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                        Image ht_frame_local_pic = this.playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                        SetFrameGuide(ht_frame_pic, ht_frame_local_pic);
                        URLRawImage urlRawImage2 = this.playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                        SetGuajianGuide(urlRawImage2);
                        // The best-name label is optional; it only receives the shortened name
                        // when the node exists.
                        Transform transform = this.transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                        if (transform != null)
                        {
                            transform.GetComponent<Text>().text = txtName.text;
                        }
                        Transform trans = this.transform.Find("ContentRoot/roleRoot/role");
                        // Old children are destroyed before loading, so repeated calls do not
                        // stack role models.
                        GameCommon.DestroyAllChild(trans);
                        string tempRoleId = UserData.Instance.roleId;
                        // The role id is captured in a local so the load callback uses the id read
                        // at call time.
                        GameCommon.LoadRole2D(trans, tempRoleId, delegate (GameObject go)
                        {
                            this.roleController = go.GetComponent<RoleController>();
                            this.roleController?.InitConfigData(tempRoleId, true);
                            this.roleController?.PlayWin(0f, false);
                            this.roleController?.SetCurrentActionDataToBase();
                            string[] array;
                            if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out array, new string[]
                            {
                            tempRoleId,
                            "winVoi"
                            }))
                            {
                                // UnityEngine.Random.Range with int arguments excludes the upper
                                // bound, so with three ids the index is 0, 1 or 2.
                                int voiceIndex = UnityEngine.Random.Range(0, array.Length);
                                string voiceId = array[voiceIndex];
                                SoundMgr.Instance.PlayRoleVoice(voiceId, null, true);
                            }
                            // The loaded model gets the container Canvas's sorting order, so it
                            // draws at that container's order; without a Canvas its layer is left
                            // alone.
                            Canvas component = trans.GetComponent<Canvas>();
                            if (component != null)
                            {
                                int sortingOrder = component.sortingOrder;
                                GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                            }
                        }, false, true, true);
                    }
                    int seatId = this.sitForRankList[i].showInfoIndex;
                    // The displayed seat id, not the row index, selects the rank icon through
                    // GetOrderPic.
                    int showInfoSeatId = this.sitForRankList[i].showInfoSeatId;
                    string orderPic = this.GetOrderPic(showInfoSeatId);
                    Image orderImg = this.playerInfos[i].Find("Root/nodeRoot/order").GetComponent<Image>();
                    // The sprite loads asynchronously; the callback returns early if the image is
                    // gone by then, assigns the sprite only when it differs, and then makes the
                    // icon visible.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(orderPic, typeof(Sprite), delegate (UnityEngine.Object obj)
                    {
                        if (orderImg == null)
                        {
                            return;
                        }
                        if (orderImg.sprite != obj as Sprite)
                        {
                            orderImg.sprite = (obj as Sprite);
                        }
                        GameObjectEx.SetActiveEx(orderImg.gameObject, true);
                    }, true, false);
                }
            }
            // This pass repeats the row 0 profile setup, except that newlines are not removed from
            // the name, and then tags each row by landlord role.
            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
            {
                for (int j = 0; j < this.sitForRankList.Count; j++)
                {
                    if (j == 0)
                    {
                        Text txtName2 = this.playerInfos[j].Find("Root/txt_name").GetComponent<Text>();
                        URLRawImage urlRawImage3 = this.playerInfos[j].Find("Root/head").GetComponent<URLRawImage>();
                        int maxCharLen2 = 6;
                        txtName2.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, maxCharLen2);
                        string headKindId2 = string.Format("item:{0}", UserData.Instance.headKindId);
                        GameCommon.SetHeadAvatar(urlRawImage3, UserData.Instance.purl, headKindId2, 0.75f, true, null, false);
                        URLRawImage ht_frame_pic2 = this.playerInfos[j].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                        Image ht_frame_local_pic2 = this.playerInfos[j].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                        SetFrameGuide(ht_frame_pic2, ht_frame_local_pic2);
                        URLRawImage urlRawImage4 = this.playerInfos[j].Find("Root/guajian").GetComponent<URLRawImage>();
                        SetGuajianGuide(urlRawImage4);
                        Transform transform2 = this.transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                        if (transform2 != null)
                        {
                            transform2.GetComponent<Text>().text = txtName2.text;
                        }
                        Transform trans2 = this.transform.Find("ContentRoot/roleRoot/role");
                        GameCommon.DestroyAllChild(trans2);
                        string tempRoleId2 = UserData.Instance.roleId;
                        GameCommon.LoadRole2D(trans2, tempRoleId2, delegate (GameObject go)
                        {
                            this.roleController = go.GetComponent<RoleController>();
                            this.roleController?.InitConfigData(tempRoleId2, true);
                            this.roleController?.PlayWin(0f, false);
                            this.roleController?.SetCurrentActionDataToBase();
                            string[] roleVoiceIds;
                            if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out roleVoiceIds, new string[]
                            {
                            tempRoleId2,
                            "winVoi"
                            }))
                            {
                                int voiceIndex = UnityEngine.Random.Range(0, roleVoiceIds.Length);
                                string voiceId2 = roleVoiceIds[voiceIndex];
                                SoundMgr.Instance.PlayRoleVoice(voiceId2, null, true);
                            }
                            Canvas component3 = trans2.GetComponent<Canvas>();
                            if (component3 != null)
                            {
                                int sortingOrder2 = component3.sortingOrder;
                                GameCommon.SetGameObjectLayer(go, "default", sortingOrder2);
                            }
                        }, false, true, true);
                    }
                    int showInfoSeatId2 = this.sitForRankList[j].showInfoSeatId;
                    GameObject dizhuIcon = this.playerInfos[j].Find("Root/nodeRoot/landLord").gameObject;
                    // Tag types are 1 for the landlord seat, 4 for the second landlord seat and 3
                    // for every other seat; when IsShowDizhuIcon is false the icon is hidden
                    // instead.
                    if (this.IsShowDizhuIcon())
                    {
                        int type = 0;
                        if (showInfoSeatId2 == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                        {
                            type = 1;
                        }
                        else if (showInfoSeatId2 == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId)
                        {
                            type = 4;
                        }
                        else
                        {
                            type = 3;
                        }
                        GameObjectEx.SetActiveEx(dizhuIcon, true);
                        MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDoubleDiZhuTag(dizhuIcon, type);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(dizhuIcon, false);
                    }
                }
            }
            // A zero scale hides the top bar while leaving it active.
            this._uiTop.localScale = Vector3.zero;
            GameObjectEx.SetActiveEx(this._btnReport.gameObject, false);
            for (int k = 0; k < this.playerInfos.Count; k++)
            {
                // Every row's flag group is collapsed the same way, regardless of the passes
                // above.
                this.playerInfos[k].Find("Root/flagGroup").localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Coroutine: when the feature is off it hides the panel and ends at once; otherwise it
        /// waits half a second before showing and filling it.
        /// </summary>
        protected override IEnumerator StartShowGloryRoadInfo()
        {
            if (!MonoSingleton<GloryRoadMgr>.Instance.IsEnable())
            {
                GameObjectEx.SetActiveEx(_gloryRoadParent, false);
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
            GameObjectEx.SetActiveEx(_gloryRoadParent, true);
            MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanRank();
            // The rank text is cleared after GetJiesuanRank is called.
            _gloryRoadRankText.text = "";
            int curGrade = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();
            _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(curGrade);
            _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(curGrade);
            // At the last grade the bar is full and shows a fixed label; otherwise it shows the
            // score as a fraction of the grade total.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsLastGrade())
            {
                _gloryRoadSlider.value = 1.0f;
                _gloryRoadSliderText.text = "当前最高";
            }
            else
            {
                long curScore = MonoSingleton<GloryRoadMgr>.Instance.GetCurScore();
                long totalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(curGrade);
                // Casting the divisor to float keeps the fraction; with longs alone 300 / 1200
                // would give 0 instead of 0.25.
                float sliderValue = curScore / (float)totalScore;
                _gloryRoadSlider.value = sliderValue;
                // Both numbers go through ConvertLongNum2DisplayStrStore before being shown as
                // "current/total".
                _gloryRoadSliderText.text = string.Format("{0}/{1}", GameCommon.ConvertLongNum2DisplayStrStore(curScore), GameCommon.ConvertLongNum2DisplayStrStore(totalScore));
            }
            MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
            MonoSingleton<GloryRoadMgr>.Instance.GetBundlePic(curGrade);
            // The detail button is always hidden once the panel is filled.
            GameObjectEx.SetActiveEx(_gloryRoadDetailBtn.gameObject, false);
        }

        /// <summary>
        /// Looks up the finishing rank of a 1-based seat in winRank. Ranks 1, 2 and 3 each get
        /// their own sprite, and any other value falls through to the last path. Example: seat 3
        /// with winRank [2, 3, 1] reads rank 1.
        /// </summary>
        private string GetOrderPic(int seatId)
        {
            int rank = MonoSingleton<DLJingdianManager>.Instance.gameWinData.winRank[seatId - 1];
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
    }
}
