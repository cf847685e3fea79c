/*
 * Runs the result screen for a WuWangZha round played under GuideManager, on top of UIJiesuanBase.
 * Each time it is enabled it requests anchor and honor data, rebuilds the seat list and view, and
 * sends a "finishGame" analytics event, which also opens the anchor popup and barrage windows.
 * Seat, table and game-win data come from UIJiesuanMgr, while the win flag is read from
 * WuWangZhaJiesuanMgr and the analytics figures from WuWangZhaManager. The return, continue and
 * sniper buttons close this window and the anchor popup, then raise exit events before leaving,
 * queuing a room or quick-starting with an anchor; the ming-pai button restarts the mode directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using EvmeTia;
using LitJson;

namespace DDZ.UI
{
    public class GuideUIJiesuanWuWangZha : UIJiesuanBase
    {
        /// <summary>
        /// Marks the guide finished and relabels the continue button, whose handler asks for a room
        /// in GuideManager's current mode rather than repeating this screen.
        /// </summary>
        public override void initView()
        {
            base.initView();
            GuideFinish();
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }

        /// <summary>
        /// The order matters: seats are initialised before the view is cleared and refilled, and
        /// GaFinishGame reads the settled view state, so it runs after UpdateUIJiesuanView;
        /// ShowTargetTaskRewards is called last and only clears the small-target data.
        /// </summary>
        protected override void OnEnable()
        {
            GetGameGuideIcon();
            // The anchor status request is sent only when a match result from the sniper flow is
            // still stored; ContinueFunc and OnClickBtnSniperAgain reset it to null.
            if (SniperAnchorMgr.Instance.matchResult != null)
            {
                SniperAnchorMgr.Instance.SendReqAnchorStatus(SniperAnchorMgr.Instance.matchResult.streamerId);
            }
            if(HallInfo.Instance.isPokerUnionAnchor)
            {
                VillageOfAnchorMgr.Instance.SendHonorMgr(UserData.Instance.userId, "juji");
                VillageOfAnchorMgr.Instance.SendHonorMgr(UserData.Instance.userId, "cishan");
            }
            InitListSeat();
            // Both button animators are switched off on every enable, so neither button animates
            // on this screen.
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
        /// Sends the fail-finish UI event, closes this window and the anchor popup that
        /// GaFinishGame opened, then signals the lobby to leave WuWangZha with the value 1.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEvent.UI_COMMON_FAIL_FINISH_ACTION);
            DDZUIMgr.Instance.CloseWindow<GuideUIJiesuanWuWangZha>(true);
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
            EventCenter.Instance.SendEvent(LobbyEvent.Game_Exit_WuWangZha, 1);
        }
        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        /// <summary>
        /// Performs the same closing and exit events as returnFunc, then forgets the anchor match
        /// and requests a quick-start room for GuideManager's current mode string with both numeric
        /// arguments set to 0.
        /// </summary>
        protected void ContinueFunc()
        {
            DDZUIMgr.Instance.CloseWindow<GuideUIJiesuanWuWangZha>(true);
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
            EventCenter.Instance.SendEvent(UIEvent.UI_COMMON_FAIL_FINISH_ACTION);
            EventCenter.Instance.SendEvent(LobbyEvent.Game_Exit_WuWangZha, 1);
            // Clearing the match result here means a later OnEnable skips the anchor status
            // request.
            SniperAnchorMgr.Instance.matchResult = null;
            LobbyMgr.Instance.isQuickStart = true;
            RoomMgr.Instance.SendReqChooseRoom(GuideManager.Instance.curModeStr, 0, 0);
        }

        /// <summary>
        /// Flags a table-to-table move when a table game is still active, then closes the windows
        /// and raises the exit events before any quick start is requested.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (TableManager.Instance.IsInTableGame())
            {
                SniperAnchorMgr.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            LobbyMgr.Instance.isQuickStart = true;
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
            DDZUIMgr.Instance.CloseWindow<GuideUIJiesuanWuWangZha>(true);
            EventCenter.Instance.SendEvent(UIEvent.UI_COMMON_FAIL_FINISH_ACTION);
            EventCenter.Instance.SendEvent(LobbyEvent.Game_Exit_WuWangZha, 1);
            var mr = SniperAnchorMgr.Instance.matchResult;
            if (mr != null)
            {
                string[] cardInfoValues2 = { "card1", mr.streamerId.ToString() };
                GAManager.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", cardInfoValues2);
                SniperAnchorMgr.Instance.SendReqQuickStart(mr.streamerId, "");
            }
            SniperAnchorMgr.Instance.matchResult = null;

        }
        /// <summary>
        /// Restarts WuWangZha straight away with true, without sending the exit events that the
        /// other buttons raise.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            DDZUIMgr.Instance.CloseWindow<GuideUIJiesuanWuWangZha>(true);
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
            WuWangZhaManager.Instance.StartGame(true);
        }
        /// <summary>
        /// Adds no listeners beyond the base class.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        /// <summary>
        /// Removes no listeners beyond the base class.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        /// <summary>
        /// Gathers end-of-game statistics and sends them as one "finishGame" event. Seat ids are
        /// 1-based, so every per-seat array is indexed with seatId - 1, always in the order self,
        /// right, left.
        /// </summary>
        protected override void GaFinishGame()
        {
            int playTimes = 0;
            if (gameWin.playModeCountList != null)
            {
                // playTimes is taken from the same position that the viewed player holds in
                // playUserIds.
                int index = gameWin.playUserIds.IndexOf(GuideManager.Instance.viewPlayerId);
                playTimes = gameWin.playModeCountList[index];
            }
            TableManager.Instance.CurPlayMode = RoomMgr.Instance.selectedSession.playMode;
            //套牌方式
            string coverMode = "";
            // coverMode names whoever is landlord in self/right/left order; for example, if the
            // right seat is landlord the value is "farmer_dizhu_farmer". It stays empty if no seat
            // matches.
            if (WuWangZhaManager.Instance.mySeatId == WuWangZhaManager.Instance.dizhuSeatId)
            {
                coverMode = "dizhu_farmer_farmer";
            }
            else if (WuWangZhaManager.Instance.rightSeatId == WuWangZhaManager.Instance.dizhuSeatId)
            {
                coverMode = "farmer_dizhu_farmer";
            }
            else if (WuWangZhaManager.Instance.leftSeatId == WuWangZhaManager.Instance.dizhuSeatId)
            {
                coverMode = "farmer_farmer_dizhu";
            }

            //出牌数
            int playSelf = WuWangZhaManager.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(WuWangZhaManager.Instance.mySeatId - 1);
            int playRight = WuWangZhaManager.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(WuWangZhaManager.Instance.rightSeatId - 1);
            int playLeft = WuWangZhaManager.Instance.gameFinishGaInfo.GetUserPlayCardNumOfTimesByIndex(WuWangZhaManager.Instance.leftSeatId - 1);

            // Joins the three play counts, for example 5, 3 and 4 give "5_3_4".
            string chupai = string.Format("{0}_{1}_{2}", playSelf, playRight, playLeft);
            //剩余手牌
            string selfCard = JsonMapper.ToJson(WuWangZhaManager.Instance.gameWinData.cards[WuWangZhaManager.Instance.mySeatId - 1]);
            string rightCard = JsonMapper.ToJson(WuWangZhaManager.Instance.gameWinData.cards[WuWangZhaManager.Instance.rightSeatId - 1]);
            string leftCard = JsonMapper.ToJson(WuWangZhaManager.Instance.gameWinData.cards[WuWangZhaManager.Instance.leftSeatId - 1]);
            // Each seat's remaining cards are serialised to JSON and joined with underscores, self
            // first.
            string shoupai = selfCard + "_" + rightCard + "_" + leftCard;
            string mixId = RoomMgr.Instance.curRoomInfo.mixId;
            // In the combo_bomb_joker mode the numeric room id is reported instead of the room's
            // mixId.
            if (RoomMgr.Instance.selectedSession.playMode == "combo_bomb_joker")
            {
                mixId = RoomMgr.Instance.curRoomInfo.id.ToString();
            }
            // Flat array of alternating keys and values, starting with the product/coreplay pair,
            // which GAManager.track receives as the event's parameters.
            string[] cardInfoValues = {
                    "product",      "battling",     "coreplay",      RoomMgr.Instance.selectedSession.playMode,   
                    "session",      mixId,
                    "session_round",    playTimes.ToString(),
                    "result",   MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isWin ? "win" : "fail",
                    "coin",     deltaCoinSelf.ToString(),
                    "bankruptcy", isPochanSelf ? "0" : "1",
                    "card1",    WuWangZhaManager.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(WuWangZhaManager.Instance.mySeatId - 1),
                    "card2",    WuWangZhaManager.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(WuWangZhaManager.Instance.rightSeatId - 1),
                    "card3",    WuWangZhaManager.Instance.gameFinishGaInfo.GetUserAllCardsByIndex(WuWangZhaManager.Instance.leftSeatId - 1),
                    "card4",    WuWangZhaManager.Instance.gameFinishGaInfo.GetBombNum(),
                    "card5",    WuWangZhaManager.Instance.gameFinishGaInfo.GetPlanNum(),
                    "card6",    JsonMapper.ToJson(WuWangZhaManager.Instance.gameWinData.stat.basecard),
                    "card7",    coverMode,
                    "card8",    WuWangZhaManager.Instance.gameFinishGaInfo.GetMultiNum(),
                    "card9",    WuWangZhaManager.Instance.multi.ToString(),
                    "card10",    chupai,              //三个玩家出牌次数
                    "card11",    shoupai,             //三个玩家手中卡牌数量
                    "card12",    WuWangZhaManager.Instance.gameFinishGaInfo.GetPassNum(),
                    "card13",   "",     //手残党
                    "param01",  gameWin.refundCardInfo[WuWangZhaManager.Instance.mySeatId - 1].ToString(), // 反牌数量 
                };
            GAManager.Instance.track(GAManager.EventType.game, "finishGame", cardInfoValues);
            // Clears the accumulated per-game counters only after all the getters above have been
            // read, so moving this line earlier would empty the event.
            WuWangZhaManager.Instance.gameFinishGaInfo.ClearData();

            // These two windows are opened here and closed by each button handler in this class.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// Sets the win-streak and win flags before the base logic runs, so IsSelfWin reports a win
        /// during it.
        /// </summary>
        protected override void KeepWinStreakSuccess()
        {
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }
        /// <summary>
        /// After the base handling, clears the pending streak payment flag and notifies
        /// UserTitleMgr of the kept streak.
        /// </summary>
        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            MonoSingleton<WuWangZhaJiesuanMgr>.Instance.keepWinPay = false;
            UserTitleMgr.Instance.SendKeepWinStreak();
        }
        /// <summary>
        /// The win flag comes from WuWangZhaJiesuanMgr, while the seat and table accessors below
        /// read UIJiesuanMgr.
        /// </summary>
        protected override bool IsSelfWin()
        {
            return MonoSingleton<WuWangZhaJiesuanMgr>.Instance.isWin;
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
        /// Only clears the small-target data, so this screen shows no target task rewards.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            gameWin.smallTarget = null;
        }
        /// <summary>
        /// This and the following seat accessors pass UIJiesuanMgr's values straight to the base
        /// class.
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
        /// <summary>
        /// Video rank data is taken from WuWangZhaManager rather than UIJiesuanMgr.
        /// </summary>
        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<WuWangZhaManager>.Instance.videoRankData;
        }

        /// <summary>
        /// Ignores its argument and always calls the base with true. It then hides the top bar by
        /// scaling it to zero and hides the report button.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(true);
            _uiTop.localScale = Vector3.zero;
            _btnReport.gameObject.SetActiveEx(false);
            for (int index = 0; index < this.sitForRankList.Count; index++)
            {            //设置头像昵称
                // Only the first row is filled with the local user's name, avatar, frame, pendant
                // and 2D role; every row has its flag group hidden.
                if (index == 0)
                {
                    var nameTxt = playerInfos[index].Find("Root/txt_name").GetComponent<Text>();

                    URLRawImage head = playerInfos[index].Find("Root/head").GetComponent<URLRawImage>();

                    string user = UserData.Instance.userName.Replace("\n", "");
                    int len = 6;
                    // The name has its newlines removed and is then shortened to a length of 6 by
                    // GameCommon.ConvertLongStr2Short.
                    nameTxt.text = GameCommon.ConvertLongStr2Short(user, len);
                    string headFullid = string.Format("item:{0}", UserData.Instance.headKindId);
                    GameCommon.SetHeadAvatar(head, UserData.Instance.purl, headFullid, 0.75f);
                    URLRawImage headHead = playerInfos[index].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                    Image headLocal = playerInfos[index].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                    SetFrameGuide(headHead, headLocal);
                    URLRawImage guajian = playerInfos[index].Find("Root/guajian").GetComponent<URLRawImage>();
                    SetGuajianGuide(guajian);
                    var bestNameT = this.transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (bestNameT != null)
                    {
                        bestNameT.GetComponent<Text>().text = nameTxt.text;
                    }
                    var rolePanelT = this.transform.Find("ContentRoot/roleRoot/role");
                    // Existing children are destroyed before loading, so showing the screen again
                    // does not stack a second role model.
                    GameCommon.DestroyAllChild(rolePanelT);
                    string roleId = UserData.Instance.roleId;
                    // Runs when the role has loaded: it plays the win pose, picks one configured
                    // win voice, and puts the role on the panel canvas's sorting order when the
                    // panel has a Canvas.
                    GameCommon.LoadRole2D(rolePanelT, roleId, delegate (GameObject go)
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId, true);
                        roleController?.PlayWin(0);
                        roleController?.SetCurrentActionDataToBase();
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] winVoices, roleId, "winVoi"))
                        {
                            // Random.Range with integers excludes the maximum, so with three
                            // voices the index is 0, 1 or 2.
                            int random = UnityEngine.Random.Range(0, winVoices.Length);
                            string winVo = winVoices[random];
                            SoundMgr.Instance.PlayRoleVoice(winVo, null, true);
                        }
                        var canvas = rolePanelT.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            int order = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", order);
                        }
                    });
                }
                playerInfos[index].Find("Root/flagGroup").localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Hides the glory-road panel and stops when the feature is disabled; otherwise it waits
        /// 0.5 seconds before showing the grade, the progress slider and the bundle pictures.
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

            var grade = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();
            _gloryRoadFloorPic.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(grade);
            _gloryRoadGradeText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(grade);

            // At the last grade the slider is full and shows fixed text instead of a score ratio.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsLastGrade())
            {
                _gloryRoadSlider.value = 1f;
                _gloryRoadSliderText.text = "当前最高";
            }
            else
            {
                var curscore = MonoSingleton<GloryRoadMgr>.Instance.GetCurScore();

                var gradeTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(grade);
                // The cast to float prevents integer division, for example 300 / 1200 gives 0.25
                // instead of 0.
                var factor = (float)curscore / gradeTotalScore;
                _gloryRoadSlider.value = factor;

                _gloryRoadSliderText.text = string.Format("{0}/{1}", GameCommon.ConvertLongNum2DisplayStrStore(curscore), GameCommon.ConvertLongNum2DisplayStrStore(gradeTotalScore));
            }
            MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
            MonoSingleton<GloryRoadMgr>.Instance.GetBundlePic(grade);
            // The detail button stays hidden on this screen.
            _gloryRoadDetailBtn.gameObject.SetActiveEx(false);
        }
    }
}
