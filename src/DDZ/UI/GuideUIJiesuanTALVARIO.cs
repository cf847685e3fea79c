/*
 * Settlement screen shown at the end of a guided game, built on UIJiesuanBase. Most overrides
 * redirect the base's data getters to UIJiesuanFourMgr and its win flags to TALVARIOJiesuanMgr.
 * OnEnable drives the display: it rebuilds seats, stops button animators, clears and redraws the
 * view, and sends the finishGame analytics event. Player rows are redrawn in guide style, with the
 * local user's name, avatar, frame and 2D role on the first row. The buttons each close this
 * window and send the lose-guide and main-view events before any further step (room request,
 * sniper quick start, or StartGame).
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using System.Collections.Generic;
using Cysharp.Text;
using System;
using Spine.Unity;
using EvmeTia;


namespace DDZ.UI
{
    public class GuideUIJiesuanTALVARIO : UIJiesuanBase
    {
        /// <summary>
        /// Marks the guide finished as soon as the view is built, and relabels the continue button
        /// over whatever text the base set.
        /// </summary>
        public override void initView()
        {
            base.initView();
            GuideFinish();
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }


        /// <summary>
        /// Replaces the base OnEnable without calling it. Seats are initialised and the view
        /// cleared before UpdateUIJiesuanView redraws, and analytics are sent after the redraw.
        /// </summary>
        protected override void OnEnable()
        {
            GetGameGuideIcon();
            InitListSeat();
            // Animators on the continue and MingPai buttons are switched off while this screen is
            // shown.
            buttonContinueGameGobj.GetComponent<Animator>().enabled = false;
            _btnMingPaiStart.GetComponent<Animator>().enabled = false;
            ClearView();
            UpdateUIJiesuanView();
            GaFinishGame();
            ShowTargetTaskRewards();
        }

        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Leaves without starting a new game: sends the teardown event, closes the window, then
        /// enters the quick main view with argument 1.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(EventID.DestoryLoseGuide);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanTALVARIO>(true);
            EventCenter.Instance.SendEvent(EventID.EnterQuickMainView, 1);
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        /// <summary>
        /// 跳转下一步引导
        /// </summary>
        protected void ContinueFunc()
        {
            // Clears the stored sniper result first. After tearing down this screen, it sets
            // isQuickStart and then requests a room for the guide's current mode, so the flag is
            // in place before the request.
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanTALVARIO>(true);
            EventCenter.Instance.SendEvent(EventID.DestoryLoseGuide);
            EventCenter.Instance.SendEvent(EventID.EnterQuickMainView, 1);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr);
        }

        /// <summary>
        /// Flags a table-to-table move only when already in a table game, then closes both popups.
        /// The quick start is sent only when a match result exists, and the sniper result is
        /// cleared in every case.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanTALVARIO>(true);
            EventCenter.Instance.SendEvent(EventID.DestoryLoseGuide);
            EventCenter.Instance.SendEvent(EventID.EnterQuickMainView, 1);
            MatchResult tempSniperResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // A null match result skips both the analytics event and the quick-start request; only
            // the window changes and the clear remain.
            if (tempSniperResult != null)
            {
                string[] _gaStreamerObj = new string[] { "card1", tempSniperResult.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", _gaStreamerObj);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(tempSniperResult.streamerId, "");
            }
            MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
        }

        protected override void OnClickBtnMingPaiStart(Button btn) 
        {
            // Closes this window before calling StartGame with true.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanTALVARIO>(true);
            MonoSingleton<TALVARIOManager>.Instance.StartGame(true);
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }
        protected override void OnClickReportBtn(Button btn)
        {
            // Sets the report manager's table type to 9 before opening the report window.
            Singleton<ReportMgr>.Instance.tableType = 9;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// Builds key/value pairs for the finishGame event. session_round is the local guide
        /// player's entry in playModeCountList when that list exists, and 0 otherwise. The
        /// bankruptcy value is "0" when isPochanSelf is true and "1" otherwise. After tracking, the
        /// sniper popup and barrage windows are opened.
        /// </summary>
        protected override void GaFinishGame()
        {
            int mpLevel = 0;
            if(gameWin.playModeCountList != null)
            {
                // The player's position in playUserIds selects the matching entry in
                // playModeCountList, so the two lists are read as parallel.
                int index = gameWin.playUserIds.IndexOf(MonoSingleton<GuideManager>.Instance.viewPlayerId);
                mpLevel = gameWin.playModeCountList[index];
            }
            string[] gagObj = new string[]
            {
            "product","battling",
            "coreplay","gandengyan",
            "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
            "session_round",mpLevel.ToString(),       //采用的是mp模式的值
            "result", TALVARIOJiesuanMgr.Instance.isWin? "win":"fail",
            "coin",System.Convert.ToString(deltaCoinSelf),
            "bankruptcy", isPochanSelf?"0":"1",
            "card9", MonoSingleton<TALVARIOManager>.Instance.gameWinData.publicmulti.ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", gagObj);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        protected override void KeepWinStreakSuccess()
        {
            // Both keep-win and win flags are set before the base handles the streak, so IsSelfWin
            // reports a win from here on.
            TALVARIOJiesuanMgr.Instance.isKeepWin = true;
            TALVARIOJiesuanMgr.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            // After the base handles the payment, the pending-pay flag is cleared and the
            // keep-streak request is sent.
            base.PaySuccessForKeepWinStreak();
            TALVARIOJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            return TALVARIOJiesuanMgr.Instance.isWin;
        }

        protected override void SetJiesuanMgrData()
        {
            // This and the getters below all read UIJiesuanFourMgr, so its data must be set before
            // the base queries seats, table info or win data.
            MonoSingleton<UIJiesuanFourMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Clearing the small-target data means no target rewards are shown on this screen.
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
            // No video rank data is provided for the guide screen.
            return null;
        }

        private string GetWinDescText()
        {
            // Seat ids are 1-based: seat 1 maps to listSeat index 0, and column 4 of that row is
            // returned as text.
            var mySeatIdIndex = GetMySeatId() - 1;
            return Convert.ToString(listSeat[mySeatIdIndex][4]);
        }

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // Always passes true to the base regardless of the argument. It then overwrites the
            // first row with the local user's data and, for every row, hides the landlord,
            // card-count and tag nodes and shows the score.
            base.SetPlayersInfo(true);
            //调用父类处理业务
            Text playerName;

            for (int i = 0; i < sitForRankList.Count; i++)
            {
                if (i == 0)
                {
                    playerName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                    URLRawImage playerHead = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                    string txt1 = UserData.Instance.userName.Replace("\n", "");
                    // After removing newlines, the user name is shortened with a limit of 6.
                    int num2 = 6;
                    playerName.text = GameCommon.ConvertLongStr2Short(txt1, num2);
                    string itemKey = string.Format("item:{0}", UserData.Instance.headKindId);
                    GameCommon.SetHeadAvatar(playerHead, UserData.Instance.purl, itemKey, 0.75f);
                    
                    URLRawImage frameURL = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                    Image frameLocal = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                    SetFrameGuide(frameURL, frameLocal);
                    URLRawImage guajianURL = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                    SetGuajianGuide(guajianURL);

                    Transform bestNameRoot = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (bestNameRoot != null)
                    {
                        bestNameRoot.GetComponent<Text>().text = playerName.text;
                    }
                    Transform roleRoot = transform.Find("ContentRoot/roleRoot/role");
                    // Existing children are destroyed before loading, so repeated calls leave a
                    // single role under roleRoot.
                    GameCommon.DestroyAllChild(roleRoot);
                    string roleTemplateId = UserData.Instance.roleId;
                    // In the load callback the role is configured and plays its win action. A win
                    // voice is picked from the role config when one exists, and the role's layer
                    // is set using the sorting order of the Canvas on roleRoot.
                    GameCommon.LoadRole2D(roleRoot, roleTemplateId, (GameObject go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        if (roleController != null)
                        {
                            roleController.InitConfigData(roleTemplateId,true);
                            roleController.PlayWin();
                            roleController.SetCurrentActionDataToBase();
                        }
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] voiArray, roleTemplateId, "winVoi"))
                        {
                            // Integer Random.Range excludes the upper bound, so with 3 voices the
                            // index is 0, 1 or 2.
                            int index = UnityEngine.Random.Range(0, voiArray.Length);
                            string voiStr = voiArray[index];
                            SoundMgr.Instance.PlayRoleVoice(voiStr);
                        }
                        Canvas sharedCanvas = roleRoot.GetComponent<Canvas>();
                        if (sharedCanvas != null)
                        {
                            int sortingOrder = sharedCanvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                        }
                    }, false, true, true);
                }
                // showInfoIndex selects this row's entry in gameWin.scores for the score text
                // below.
                var showInfoIndex = sitForRankList[i].showInfoIndex;
                var showInfoSeatId = sitForRankList[i].showInfoSeatId;

                ////结算数据
                playerInfos[i].Find("Root/nodeRoot/landLord").gameObject.SetActive(false);
                playerInfos[i].Find("Root/nodeRoot/CardCount").gameObject.SetActiveEx(false);
                playerInfos[i].Find("Root/nodeRoot/btn_tag").gameObject.SetActiveEx(false);
                playerInfos[i].Find("Root/nodeRoot/score").gameObject.SetActiveEx(true);
                var playerScoreCount = playerInfos[i].Find("Root/nodeRoot/score/scoreTxt").GetComponent<Text>();
                var sun = playerInfos[i].Find("Root/nodeRoot/guantou").gameObject;
                ShowTableScoreAndGuangTou(playerScoreCount, showInfoIndex, sun);
            }
            // The top bar and every flag group are scaled to zero, and the report button is
            // hidden, so they do not show on the guide screen.
            _uiTop.localScale = Vector3.zero;
            _btnReport.gameObject.SetActiveEx(false);
            for (int i = 0; i < playerInfos.Count; i++)
                playerInfos[i].Find("Root/flagGroup").localScale = Vector3.zero;

            Button otherScoreRecordBtn = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            otherScoreRecordBtn.gameObject.SetActiveEx(true);
            // Removing all listeners first keeps repeated SetPlayersInfo calls from stacking click
            // handlers.
            otherScoreRecordBtn.onClick.RemoveAllListeners();
            otherScoreRecordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISJTScoreRecordView>();
            });
        }

        protected override IEnumerator StartShowGloryRoadInfo()
        {
            // When the feature is disabled, the panel is hidden and the coroutine ends without
            // waiting.
            if (!MonoSingleton<GloryRoadMgr>.Instance.IsEnable())
            {
                _gloryRoadParent.SetActiveEx(false);
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
            _gloryRoadParent.SetActiveEx(true);
            MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanRank();
            _gloryRoadRankText.text = "";
            int gradeId = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();
            _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(gradeId);
            _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(gradeId);
            // At the last grade the slider is forced full with fixed text instead of a score
            // ratio.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsLastGrade())
            {
                _gloryRoadSlider.value = 1;
                _gloryRoadSliderText.text = "当前最高";
            }
            else
            {
                long currentScore = MonoSingleton<GloryRoadMgr>.Instance.GetCurScore();
                long gradeTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(gradeId);
                // Progress is current divided by total as a float; for example, 300 of 1200 gives
                // 0.25.
                float sliderValue = currentScore * 1.0f / gradeTotalScore;
                _gloryRoadSlider.value = sliderValue;
                _gloryRoadSliderText.text = string.Format("{0}/{1}", GameCommon.ConvertLongNum2DisplayStrStore(currentScore), GameCommon.ConvertLongNum2DisplayStrStore(gradeTotalScore));
            }
            var url = MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
            var pics = MonoSingleton<GloryRoadMgr>.Instance.GetBundlePic(gradeId);

            // The detail button stays hidden on this screen.
            _gloryRoadDetailBtn.gameObject.SetActiveEx(false);
        }

        private void ShowTableScoreAndGuangTou(Text countText, int seatIndex, GameObject guantou)
        {
            // Shows the seat's score delta, and shows the guantou node only when that delta is
            // exactly 0.
            int delta = gameWin.scores[seatIndex];
            countText.text = GameCommon.ConvertLongNum2DisplayStr(delta);
            guantou.SetActiveEx(delta == 0);
        }

        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
            // Shows the session-cap notice only on the local player's row, when the second
            // limitInfo entry is 1 and column 1 of the seat row is nonzero. In that case the other
            // badges are hidden, the tip text is set and the bubble is added to bubbleList; any
            // other row only hides the cap badge.
            bool weiYingRenShu = Convert.ToInt64(listSeat[showInfoIndex][1]) == 0;
            long capToday = gameWin.limitInfo[showInfoIndex][0];
            long capSession = gameWin.limitInfo[showInfoIndex][1];

            // Converts the 1-based seat id to a 0-based index so it can be compared with
            // showInfoIndex.
            var _Own_Seatid = GetMySeatId() - 1;
            if (_Own_Seatid == showInfoIndex && capSession == 1 && !weiYingRenShu)
            {
                sifangBgGO.SetActive(false);
                sifangLabelGO.SetActive(false);
                sifangTxtGO.SetActive(false);
                baopeiGO.SetActive(false);
                fanbeiGO.SetActive(false);
                fengdingGO.SetActive(true);
                // The bubble height follows the text: preferredHeight plus 20, so 40 of text gives
                // 60. The width is kept.
                var tipsText = tipsTxtGO.GetComponent<Text>();
                tipsText.text = "对局结束结算，输币受场次封顶";
                //修改气泡框偏移量
                tipsGO.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tipsText.preferredHeight + 20);
                bubbleList.Add(tipsGO);
            }
            else
            {
                fengdingGO.SetActive(false);
            }
        }
    }
}
