/*
 * Drives the end-of-round result screen for a guided GDY game by overriding the hooks of
 * UIJiesuanBase. Seat ids, seat dictionaries, worn items and table info all come from the
 * UIJiesuanFourMgr singleton, which SetJiesuanMgrData fills, while win and keep-streak state live
 * in GDYJiesuanMgr. OnEnable resets and redraws the view, sends a finishGame analytics event and
 * clears the small-target reward. The return, continue and snipe-again buttons each close this
 * window and broadcast the return-to-table and phone-switch events, then either stop there,
 * request a room for the guide's current mode, or quick-start against the matched streamer. The
 * listener for the show-buttons event is registered in OnAddListener and removed in
 * OnRemoveListener, so the two must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class GuideUIJiesuanGDY : UIJiesuanBase
    {
        /// <summary>
        /// The base view is built first, then the guide is marked finished and the continue
        /// button's label is replaced with a fixed string.
        /// </summary>
        public override void initView()
        {
            base.initView();
            GuideFinish();
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }

        /// <summary>
        /// InitListSeat runs before ClearView and UpdateUIJiesuanView because listSeat, which
        /// SetFengding indexes by seat, is built there.
        /// </summary>
        protected override void OnEnable()
        {
            GetGameGuideIcon();
            // Anchor status is requested only when a match result exists; otherwise there is no
            // streamer id to send.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult
                    .streamerId);

            InitListSeat();
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            GaFinishGame();
            // Called last, after the view update, so gameWin is already set when its smallTarget
            // is cleared.
            ShowTargetTaskRewards();
        }

        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// The return event is sent before the window closes, and the phone-switch event (argument
        /// 1) after it.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY>();
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }

        protected override void OnClickBtnContinue(Button btn)
        {
          ContinueFunc();
        }
        /// <summary>
        /// Clears the sniper result, closes the window and notifies listeners, then sets
        /// isQuickStart so the room request for the guide's current mode string starts a game
        /// directly.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr);
        }

        /// <summary>
        /// The table-to-table flag is set only while a table game is running. If matchResult is
        /// null the windows still close and the sniper result is still cleared, but no quick-start
        /// request or tracking event is sent.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // matchResult is read from SniperAnchorMgr before GDYManager's sniper result is
            // cleared at the end of this method.
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                // Analytics parameters are flat key/value pairs, here the key "card1" with the
                // streamer id as its value.
                string[] param = new string[2] { "card1", matchResult.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", param);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId);
            }
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
        }
        /// <summary>
        /// Closes the result window and restarts directly through GDYManager.StartGame(true),
        /// without a room request.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanGDY>();
            MonoSingleton<GDYManager>.Instance.StartGame(true);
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
            // The report manager's tableType is set before the report window opens.
            Singleton<ReportMgr>.Instance.tableType = 5;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// Builds the finishGame analytics event and then opens the two sniper anchor views.
        /// roundNum stays 0 when playModeCountList is null.
        /// </summary>
        protected override void GaFinishGame()
        {
            int roundNum = 0;
            if (gameWin.playModeCountList != null)
            {
                // playUserIds and playModeCountList are parallel lists, so the viewing player's
                // position in one selects their round count in the other.
                int index = gameWin.playUserIds.IndexOf(MonoSingleton<GuideManager>.Instance.viewPlayerId);
                roundNum = gameWin.playModeCountList[index];
            }

            // Sixteen strings form eight key/value pairs: product, coreplay, session,
            // session_round, result, coin, bankruptcy and card9.
            string[] pars = new string[16]
            {
                "product", "battling",
                "coreplay", "gandengyan",
                "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
                "session_round", roundNum.ToString(),
                "result", GDYJiesuanMgr.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf ? "0" : "1",
                "card9", MonoSingleton<GDYManager>.Instance.gameWinData.publicmulti.ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", pars);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// The flags are set before the base call, and IsSelfWin reads isWin, so after this the
        /// screen counts the round as a win.
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            GDYJiesuanMgr.Instance.isKeepWin = true;
            GDYJiesuanMgr.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        /// <summary>
        /// After the base handling, keepWinPay is cleared and the keep-streak request is sent
        /// through UserTitleMgr.
        /// </summary>
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            GDYJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            return GDYJiesuanMgr.Instance.isWin;
        }

        /// <summary>
        /// Fills UIJiesuanFourMgr, which every seat, item and table getter below reads from.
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
        /// No target-task rewards are shown here: the smallTarget on gameWin is cleared instead.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            gameWin.smallTarget = null;
        }

        /// <summary>
        /// Seat ids are one-based. Code that indexes listSeat subtracts 1 from them, as
        /// GetWinDescText and SetFengding do.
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

        /// <summary>
        /// The fourth seat's id, read from the same manager as the other seats.
        /// </summary>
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
        /// This screen has no video rank data.
        /// </summary>
        protected override VideoRankData GetVideoRankData()
        {
            return null;
        }

        protected override string GetSlogonText()
        {
            return gameWin.settleText;
        }

        private string GetWinDescText()
        {
            // With my seat id 1, this reads listSeat[0][4] and converts it to a string.
            int seatId = GetMySeatId() - 1;
            return Convert.ToString(listSeat[seatId][4]);
        }

        /// <summary>
        /// Coroutine: when the glory road feature is disabled it hides the panel and ends at once.
        /// Otherwise it waits 0.5 s, shows the panel, fills grade picture, name and progress, and
        /// hides the detail button.
        /// </summary>
        protected override IEnumerator StartShowGloryRoadInfo()
        {
            if (!MonoSingleton<GloryRoadMgr>.Instance.IsEnable())
            {
                _gloryRoadParent.SetActiveEx(false);
                yield break;
            }

            yield return new WaitForSeconds(0.5f);
            _gloryRoadParent.SetActiveEx(true);

            MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanRank();
            _gloryRoadRankText.text = "";

            int grade = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();
            _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(grade);
            _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(grade);
            // At the last grade the bar is shown full with a fixed caption instead of a score
            // ratio.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsLastGrade())
            {
                _gloryRoadSlider.value = 1;
                _gloryRoadSliderText.text = "当前最高";
            }
            else
            {
                long curScore = MonoSingleton<GloryRoadMgr>.Instance.GetCurScore();
                long totalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(grade);
                // The float cast avoids long integer division: 300 of 1000 gives 0.3 here, whereas
                // 300 / 1000 in longs would give 0.
                float value = curScore / (float)totalScore;
                _gloryRoadSlider.value = value;
                _gloryRoadSliderText.text = string.Format("{0}/{1}", GameCommon.ConvertLongNum2DisplayStrStore(curScore), GameCommon.ConvertLongNum2DisplayStrStore(totalScore));
            }

            MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
            MonoSingleton<GloryRoadMgr>.Instance.GetBundlePic(grade);

            _gloryRoadDetailBtn.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// The incoming isGuide flag is ignored and true is always passed to base. Slot 0 is then
        /// redrawn with the local user's own name, avatar, frame, pendant and 2D role, and every
        /// slot gets its result tag and remaining card count.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(true);
            {
                for (int i = 0; i < sitForRankList.Count; i++)
                {
                    if (i == 0)
                    {
                        Text playerName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                        URLRawImage headImg = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                        // Newlines are stripped before the name is shortened to at most 6
                        // characters.
                        string tmpName = UserData.Instance.userName.Replace("\n", "");
                        int maxLength = 6;
                        playerName.text = GameCommon.ConvertLongStr2Short(tmpName, maxLength);
                        string itemId = string.Format("item:{0}", UserData.Instance.headKindId);
                        GameCommon.SetHeadAvatar(headImg, UserData.Instance.purl, itemId, 1f, true);
                        URLRawImage kuangImg = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                        Image nokuangImg = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                        SetFrameGuide(kuangImg, nokuangImg);
                        URLRawImage guajianImg = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                        SetGuajianGuide(guajianImg);

                        // The best-name label is optional in the prefab, so it is written only
                        // when it is found.
                        Transform bestNamePath = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                        if (bestNamePath != null)
                            bestNamePath.GetComponent<Text>().text = playerName.text;

                        Transform roleParent = transform.Find("ContentRoot/roleRoot/role");
                        // Old role objects are destroyed first so that repeated calls don't stack
                        // several role models.
                        GameCommon.DestroyAllChild(roleParent);
                        string roleId = UserData.Instance.roleId;
                        GameCommon.LoadRole2D(
                            roleParent,
                            roleId,
                            delegate (GameObject go)
                            {
                                // The loaded prefab may lack a RoleController, hence the
                                // null-conditional calls.
                                roleController = go.GetComponent<RoleController>();
                                roleController?.InitConfigData(roleId);
                                roleController?.PlayWin();
                                roleController?.SetCurrentActionDataToBase();
                                if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var configArr, roleId, "winVoi"))
                                {
                                    // Range with int arguments excludes the upper bound, so with 3
                                    // voice entries the index is 0, 1 or 2.
                                    int index = UnityEngine.Random.Range(0, configArr.Length);
                                    string soundPath = configArr[index];
                                    SoundMgr.Instance.PlayRoleVoice(soundPath);
                                }

                                // The role is put on the same sorting order as the canvas of its
                                // parent, so it draws at that canvas's layer.
                                Canvas parentCanvas = roleParent.GetComponent<Canvas>();
                                if (parentCanvas != null)
                                {
                                    int orderInLayer = parentCanvas.sortingOrder;
                                    GameCommon.SetGameObjectLayer(go, "default", orderInLayer);
                                }
                            }
                        );
                    }

                    // showInfoIndex selects the entries in gameWin's per-seat arrays for this
                    // display slot.
                    int showInfoIndex = sitForRankList[i].showInfoIndex;
                    _ = sitForRankList[i].showInfoSeatId;
                    // The landlord marker is hidden for every slot, and the card-count node is
                    // always shown.
                    playerInfos[i].Find("Root/nodeRoot/landLord").gameObject.SetActive(false);
                    GameObject resultTagObj = playerInfos[i].Find("Root/nodeRoot/btn_tag").gameObject;
                    ShowResultTag(resultTagObj, showInfoIndex);
                    GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/nodeRoot/CardCount").gameObject, true);
                    Text cardCountText = playerInfos[i].Find("Root/nodeRoot/CardCount/Count").GetComponent<Text>();
                    ShowCardCount(cardCountText, showInfoIndex);
                }
            }
            Button xiangqingBtn = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            GameObjectEx.SetActiveEx(xiangqingBtn.gameObject, true);
            // Old listeners are removed first so that calling SetPlayersInfo again doesn't add a
            // second handler.
            xiangqingBtn.onClick.RemoveAllListeners();
            xiangqingBtn.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYScoreRecordView>();
            });
        }

        private void ShowCardCount(Text countText, int seatIndex)
        {
            // Shows the number of cards left in that seat's entry of gameWin.cards.
            int count = gameWin.cards[seatIndex].Count;
            countText.text = count.ToString();
        }

        private void ShowResultTag(GameObject resultTagObj, int seatIndex)
        {
            // An empty tag name hides the tag. Otherwise the sprite is loaded asynchronously from
            // the table atlas path built from the tag name.
            if (gameWin.resultTag[seatIndex].Length != 0)
            {
                string path = $"UI/Atlas/table_base/GDY/table/{gameWin.resultTag[seatIndex]}.png";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                    path,
                    typeof(Sprite),
                    delegate (UnityEngine.Object spr)
                    {
                        // The load finishes later, so the callback checks whether the tag object
                        // has been destroyed in the meantime, using Unity's overloaded null
                        // comparison.
                        if (!(resultTagObj == null))
                        {
                            Image component = resultTagObj.GetComponent<Image>();
                            component.sprite = spr as Sprite;
                            component.SetNativeSize();
                            resultTagObj.SetActive(true);
                        }
                    }
                );
            }
            else
            {
                resultTagObj.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the cap badge only for the local seat, when limitInfo[index][1] is 1 and that
        /// seat's listSeat[index][1] is not 0. Example: my seat id 2 and showInfoIndex 1 with
        /// limitInfo[1][1] = 1 and listSeat[1][1] = 500 give the cap view. Any other slot only
        /// hides the cap badge.
        /// </summary>
        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            bool isOut = Convert.ToInt64(listSeat[showInfoIndex][1]) == 0L;
            _ = gameWin.limitInfo[showInfoIndex][0];
            long harvestLimitWin = gameWin.limitInfo[showInfoIndex][1];
            if (GetMySeatId() - 1 == showInfoIndex && harvestLimitWin == 1 && !isOut)
            {
                // The other multiplier badges are hidden so that only the cap badge shows.
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                fengdingGO.SetActive(true);
                Text tipsTxt = tipsTxtGO.GetComponent<Text>();
                tipsTxt.text = "对局结束结算，输家封顶为场次封顶与赢家持有金币的最小值。";
                // The tip box keeps its width and grows to fit the text plus 20 units: a preferred
                // height of 40 gives a box 60 high.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tipsTxt.preferredHeight + 20f);
                // The tip object is added to bubbleList.
                bubbleList.Add(tipsGO);
            }
            else
            {
                fengdingGO.SetActive(value: false);
            }
        }
    }
}
