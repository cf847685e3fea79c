/*
 * Builds the end-of-game result screen for a guided dark-card game by filling in the hooks of
 * UIJiesuanBase. Seat ids, table info, rank data and the game-over result come from the
 * DarkCardManager singleton, and avatar decorations come from DecorationMgr. SetJiesuanMgrData
 * calls InitListSeat, which loads and sorts _playerInfoList, and IsSelfWin and SetPlayersInfo then
 * read that list, so it must be filled before either runs. The button handlers send an EventCenter
 * event, close this window and, when continuing, ask for a new room or a quick start.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Many base hooks are overridden with empty bodies or null and -1 returns, so the base class
    /// receives no data for the features this mode does not use.
    /// </summary>
    public class GuideUIJiesuanDarkCard : UIJiesuanBase
    {
        /// <summary>
        /// Holds the same List object as gameOverInfo.dcPlayersInfo, not a copy, so the in-place
        /// sort in InitListSeat also reorders the manager's list.
        /// </summary>
        private List<DarkCardGameOverPlayerInfo> _playerInfoList;

        /// <summary>
        /// Hidden in initView, and nothing in this class shows it again.
        /// </summary>
        private GameObject _darkCardsKingGuaJian;

        public override void initView()
        {
            base.initView();
            // The node is looked up by name under upRightNode from the base layout.
            _darkCardsKingGuaJian = upRightNode.Find("andouwangRoot").gameObject;
            _darkCardsKingGuaJian.SetActiveEx(false);
            //在新手引导之中.退出新手引导
            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                // GuideFinish runs before the event is sent, so listeners of
                // UI_TABLEXL_GUIDE_FINISH run after the guide state has been ended.
                GuideFinish();

                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_FINISH);
            }

            // The report button is hidden, so OnClickReportBtn is only reached if other code shows
            // the button again.
            _btnReport.gameObject.SetActive(false);
            // Relabels the continue button with the fixed text shown here.
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }
        
        protected override void OnClickBtnReturn(Button btn)
        {
            // Return and bankrupt-to-lobby close the same two windows, but only the return path
            // also sends DarkCard_CloseJieSuan.
            returnFunc();
        }

        private void returnFunc()
        {
            // The event is sent while this window is still open, and the window closes afterwards.
            EventCenter.Instance.SendEvent(UIEventType.DarkCard_CloseJieSuan);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDarkCard>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Closes both windows without sending any event.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDarkCard>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected override void OnClickReportBtn(Button btn)
        {
            // tableType is set on ReportMgr before the report view opens.
            Singleton<ReportMgr>.Instance.tableType = 3;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }


        /// <summary>
        /// Closes only this window and leaves UISniperAnchorPopView open, then marks a quick start
        /// and requests a room using GuideManager.curModeStr.
        /// </summary>
        protected void ContinueFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.DarkCard_AnotherGame);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDarkCard>();


            // isQuickStart is set before the room request is sent.
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr);
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            // isTableToTable is only set to true here and is never reset, so a value left over
            // from an earlier visit stays in place.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // With no stored match result, no analytics are sent and no quick start is requested,
            // but the window still closes and the click sound still plays.
            if (matchResult != null)
            {
                string[] paramArray = new string[]
                {
                    "card1", matchResult.streamerId.ToString()
                };
                // The analytics parameters are given as a flat key and value pair: "card1"
                // followed by the streamer id.
                GAManager.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", paramArray);

                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId);
            }

            // Cleared whether or not a match was used, so a second press cannot reuse the same
            // result.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            EventCenter.Instance.SendEvent(UIEventType.DarkCard_AnotherGame);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanDarkCard>();

            SoundMgr.Instance.PlayVoice("effect_btn_click");
        }

        /// <summary>
        /// Left empty, so this button does nothing on this screen.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        #region 友盟相关

        /// <summary>
        /// The analytics, win-streak and pay hooks are left empty so this screen takes no action
        /// for them.
        /// </summary>
        protected override void GaFinishGame()
        {
        }

        #endregion

        protected override void KeepWinStreakSuccess()
        {
        }

        protected override void PaySuccessForKeepWinStreak()
        {
        }

        protected override void SetJiesuanMgrData()
        {
            // Loading the player list is the only setup this mode does for the result data.
            InitListSeat();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            // The seat dictionary and game-win data hooks return null, and the seat hook returns
            // -1 instead of a DarkCardManager value.
            return null;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Clears smallTarget on the shared gameOverInfo instead of showing rewards, so any
            // later reader of that object also sees null.
            MonoSingleton<DarkCardManager>.Instance.gameOverInfo.smallTarget = null;
        }

        protected override int GetMySeatId()
        {
            // All three seat ids are read from DarkCardManager each time they are asked for.
            return MonoSingleton<DarkCardManager>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<DarkCardManager>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<DarkCardManager>.Instance.rightSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return -1;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return null;
        }

        //获取卡牌佩戴
        protected override WoreItemData GetWoreItemData(int seatId)
        {
            // The head frame and the pendant are looked up by seat id with different
            // DecorationType values.
            WoreItemData woreItemDatas = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);
            return woreItemDatas;
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            WoreItemData woreItemDatas = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.Pendant);
            return woreItemDatas;
        }

        protected override TableInfo GetTableInfo()
        {
            // Table info and rank data come straight from the DarkCardManager fields, so the
            // result may be null.
            return MonoSingleton<DarkCardManager>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<DarkCardManager>.Instance.videoRankData;
        }

        protected override void InitListSeat()
        {
            _playerInfoList = MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo;
            // The comparer puts the largest deltaChip first: deltas -200, 300, -100 become 300,
            // -100, -200. List.Sort is not stable, so players with equal deltas may appear in any
            // order.
            _playerInfoList.Sort((a, b) => b.deltaChip.CompareTo(a.deltaChip));
        }

        /// <summary>
        /// Uses the local UserData name for the viewed player and the entry's own name for anyone
        /// else. A null or empty name keeps the fixed default, and newlines are stripped from
        /// whichever name is chosen.
        /// </summary>
        private string GetUserName(DarkCardGameOverPlayerInfo info, int maxLength = 5)
        {
            string name = "轶名";
            if (info.userId == MonoSingleton<GuideManager>.Instance.viewPlayerId)
            {
                name = UserData.Instance.userName.Replace("\n", "");
            }
            else
            {
                if (string.IsNullOrEmpty(info.name) == false)
                {
                    name = info.name.Replace("\n", "");
                }
            }

            return name;
        }

        protected override bool IsSelfWin()
        {
            // Returns true only when the viewed player's entry has a deltaChip above zero. A delta
            // of exactly zero, or no entry for that player, returns false.
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                if (_playerInfoList[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId &&
                    _playerInfoList[i].deltaChip > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills one UI row per sorted entry, with playerInfos[i] paired to _playerInfoList[i], so
        /// playerInfos needs at least as many rows. Row 0 is the entry with the largest delta, and
        /// it takes its avatar from UserData, uses the guide pendant and frame, hides the win and
        /// lose backgrounds, and loads the role model.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            URLRawImage headUrlRawImage;
            Text seatNameText;
            Text nameText;
            Text moneyText;
            Text bigMoneyText;
            URLRawImage pendantRawImage;
            GameObject winObj;
            GameObject loseObj;
            for (var i = 0; i < _playerInfoList.Count; i++)
            {
                var playerInfo = _playerInfoList[i];
                // Only a negative delta counts as a loss. A delta of zero gets the white seat text
                // and, on rows after the first, the victory background.
                bool isLose = playerInfo.deltaChip < 0;
                playerInfos[i].gameObject.SetActiveEx(true);
                winObj = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                loseObj = playerInfos[i].Find("Root/imgBG_fail").gameObject;
                headUrlRawImage = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                headUrlRawImage.imgSizeType = ImageSizeType.NativeSizeScale;

                // The head key has the form "item:" followed by the kind id, and row 0 replaces it
                // with the id from UserData.
                string headIdKey = $"item:{playerInfo.headKindId}";
                if (i == 0)
                {
                    headIdKey = $"item:{UserData.Instance.headKindId}";
                    GameCommon.SetHeadAvatar(headUrlRawImage, UserData.Instance.purl, headIdKey);
                }
                else
                {
                    GameCommon.SetHeadAvatar(headUrlRawImage, playerInfo.purl, headIdKey);
                }

                seatNameText = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                string seatPos = "";
                // The seat label comes from comparing the seat id with the manager's right,
                // opposite and left seats. Any other seat keeps an empty label and turns on the
                // optional myself markers instead.
                if (playerInfo.seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    seatPos = "下家";
                }
                else if (playerInfo.seatId == MonoSingleton<DarkCardManager>.Instance.oppositeSeatId)
                {
                    seatPos = "对家";
                }
                else if (playerInfo.seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    seatPos = "上家";
                }
                else
                {
                    Transform mySelfTrans = playerInfos[i].Find("Root/myself");
                    if (mySelfTrans != null)
                    {
                        mySelfTrans.gameObject.SetActiveEx(true);
                    }
                    
                    Transform myselfKuang = playerInfos[i].Find("Root/myselfKuang");
                    if (myselfKuang != null)
                    {
                        myselfKuang.gameObject.SetActiveEx(true);
                    }
                }
                
                //显示赢的牌x暴击
                var maxCardTypeText = playerInfos[i].Find("Root/maxCardType").GetComponent<Text>();
                var suppressionTimesText = playerInfos[i].Find("Root/suppressionTimes").GetComponent<Text>();
                maxCardTypeText.text = playerInfo.maxCardType;
                // The suppression text is filled only when the count is above zero, but the text
                // object is shown in every case.
                suppressionTimesText.text = playerInfo.suppressionTimes > 0 ? $"暴击x{playerInfo.suppressionTimes}" : "";
                maxCardTypeText.gameObject.SetActiveEx(true);
                suppressionTimesText.gameObject.SetActiveEx(true);
                
                if (MonoSingleton<DarkCardManager>.Instance.videoRankData != null)
                {
                    // For each rank entry the badge is hidden first, then shown and the loop
                    // stopped on the first entry that matches this seat with a non-zero rank. If
                    // no entry matches, the badge ends up hidden, and an empty rank list leaves it
                    // as it was.
                    foreach (var videoRank in MonoSingleton<DarkCardManager>.Instance.videoRankData.tableRanks)
                    {
                        var systemCompetitionRank = playerInfos[i].Find("Root/SystemCompetitionRank");
                        systemCompetitionRank.gameObject.SetActiveEx(false);
                        if (videoRank.seatId == playerInfo.seatId && videoRank.ranks != 0)
                        {
                            systemCompetitionRank.gameObject.SetActiveEx(true);
                            var rankText = systemCompetitionRank.Find("text_rank").GetComponent<Text>();
                            rankText.text = $"{videoRank.ranks}名";
                            break;
                        }
                    }
                }

                seatNameText.text = seatPos;
                if (!isLose)
                    seatNameText.color = Color.white;
                else
                    seatNameText.color = new Color(163f / 255f, 191f / 255f, 233f / 255f, 1);

                seatNameText.gameObject.SetActiveEx(true);

                nameText = playerInfos[i].Find("Root/txt_name").GetComponent<Text>(); //用户昵称
                int nameTextMaxLength = 6;
                // The name is shortened to 6 through ConvertLongStr2Short after GetUserName has
                // picked it.
                nameText.text = GameCommon.ConvertLongStr2Short(GetUserName(playerInfo), nameTextMaxLength);
                // The flag is shown when deltaChipMode equals 2, the same test that SetPochan
                // uses.
                playerInfos[i].Find("Root/flagGroup/btn_pochan").gameObject.SetActive(playerInfo.deltaChipMode == 2);

                moneyText = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>(); //盈亏金币
                bigMoneyText = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();

                var coinStr = GameCommon.ConvertLongNum2DisplayStr(playerInfo.deltaChip);
                // Positive deltas get a "+" prefix and fill only the main text. Zero or negative
                // deltas also fill the child lose text and show that child, so a delta of 0 uses
                // the lose style.
                if (playerInfo.deltaChip > 0)
                {
                    coinStr = "+" + coinStr;
                    moneyText.text = coinStr;
                }
                else
                {
                    moneyText.text = coinStr;
                    bigMoneyText.text = coinStr;
                    bigMoneyText.gameObject.SetActiveEx(true);
                }

                //挂件
                pendantRawImage = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>(); //用户挂件
                // Row 0 uses the guide pendant and frame setters, and other rows look up
                // decorations by seat id.
                if (i == 0)
                {
                    SetGuajianGuide(pendantRawImage);
                }
                else
                {
                    SetGuajian(pendantRawImage, playerInfo.seatId);
                }

                //牌框
                URLRawImage borderRawImage = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>(); //牌框
                Image borderRawBuildInImage = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                if (i == 0)
                {
                    SetFrameGuide(borderRawImage, borderRawBuildInImage);
                }
                else
                {
                    SetFrame(borderRawImage, borderRawBuildInImage, playerInfo.seatId);
                }

                // GetVideoRankData reads the same manager field as the block above, so this pass
                // runs the same match-and-stop logic again on the same badge.
                if (GetVideoRankData() != null)
                {
                    var rankText = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                    var systemCompetitionRankGo = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                    foreach (var videoRank in GetVideoRankData().tableRanks)
                    {
                        systemCompetitionRankGo.SetActiveEx(false);
                        if (videoRank.seatId == playerInfo.seatId && videoRank.ranks != 0)
                        {
                            systemCompetitionRankGo.SetActiveEx(true);
                            rankText.text = $"{videoRank.ranks}名";
                            break;
                        }
                    }
                }
                // Runs after the row's flags and texts are set, and fills the bankrupt tip for
                // this entry.
                SetTipsChild(playerInfos[i], playerInfo);

                // Row 0 shows neither background, and every other row shows exactly one of them
                // depending on isLose.
                if (i == 0)
                {
                    winObj.SetActiveEx(false);
                    loseObj.SetActiveEx(false);
                }
                else
                {
                    winObj.SetActiveEx(!isLose);
                    loseObj.SetActiveEx(isLose);
                }

                if (i == 0)
                {
                    Transform huHandCards = playerInfos[i].Find("Root/huCards");
                    Transform handCheckTypeCards = playerInfos[i].Find("Root/huCardsType");
                    ShowJiesuanCards(playerInfo, huHandCards, handCheckTypeCards);
                    // The best-name label is optional and copies the already shortened name from
                    // this row.
                    Transform dayaobianqian = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (dayaobianqian != null)
                    {
                        dayaobianqian.GetComponent<Text>().text = nameText.text;
                    }
                    Transform parent = transform.Find("ContentRoot/roleRoot/role");
                    string roleId = playerInfo.roleId;
                    // The callback runs once the role object has loaded, and it stores the
                    // controller in the shared roleController field, replacing any earlier one.
                    GameCommon.LoadRole2D(parent, roleId, delegate(GameObject go)
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayWin();
                        roleController?.SetCurrentActionDataToBase();
                        string[] texts;
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out texts, roleId, "winVoi"))
                        {
                            // Random.Range with int arguments excludes the upper bound, so with 3
                            // configured voices the index is 0, 1 or 2.
                            var winNum = UnityEngine.Random.Range(0, texts.Length);
                            var voice = texts[winNum];
                            SoundMgr.Instance.PlayRoleVoice(voice);
                        }
                        // The loaded role is put on the layer matching the parent Canvas's
                        // sortingOrder, so it draws in that Canvas's order. A parent without a
                        // Canvas leaves the role's layer as it was.
                        Canvas canvas = parent.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            int orderValue = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", orderValue);
                        }
                    }, false, true, true);
                }
            }

        }
        
        /// <summary>
        /// Has an empty body, so the hu card nodes on row 0 keep their prefab state.
        /// </summary>
        private void ShowJiesuanCards(DarkCardGameOverPlayerInfo playerInfo, Transform huCards, Transform huCardsType)
        {
        }

        private List<int> getFinishHandPiles(DarkCardGameOverPlayerInfo playerInfo)
        {
            // Builds and returns a new empty list on each call.
            return new List<int>();
        }
        
        private void SetTipsChild(Transform playerTransform, DarkCardGameOverPlayerInfo info)
        {
            // InitTipsChild resolves every tip object from the row through out parameters, the
            // callbacks are wired to them, and then the bankrupt state is applied.
            GameObject tipsRootGO, tipsBgGO, tipsContentGO, tipsGaoShanGO, pochanGO, tipsGO,
                tipsFlagGO1, tipsFlagGO2, tipsFlagGO3, seatPosObj, tipsTxtGO;
            InitTipsChild(playerTransform, out tipsRootGO, out tipsBgGO, out tipsContentGO,
                out tipsGaoShanGO, out pochanGO, out tipsGO, out tipsFlagGO1, out tipsFlagGO2,
                out tipsFlagGO3, out seatPosObj, out tipsTxtGO);
            AddTipsChildBtnCallback(seatPosObj, tipsBgGO, tipsContentGO, pochanGO, tipsFlagGO1, tipsFlagGO2, tipsFlagGO3);
            // seatPosObj is passed as SetPochan's tipsGO argument, so that object is the one
            // resized and added to bubbleList.
            SetPochan(pochanGO, seatPosObj, tipsTxtGO, info);
        }
        
        private void SetPochan(GameObject pochanGO, GameObject tipsGO, GameObject tipsTxtGO, DarkCardGameOverPlayerInfo info)
        {
            bool isPochan = false;
            // Uses the same deltaChipMode == 2 test as the row flag in SetPlayersInfo.
            isPochan = info.deltaChipMode == 2;
                
            // isPochanSelf is set only when the entry's userId equals the value returned by
            // GetMySeatId.
            if (info.userId == GetMySeatId())
            {
                isPochanSelf = isPochan;
            }
                
            if (isPochan)
            {
                pochanGO.SetActive(true);
                Text txt = tipsTxtGO.GetComponent<Text>();
                txt.text = "金币都输光了哦!";
                // Keeps the current width and sets the height to the text's preferred height plus
                // 20, so a preferred height of 40 gives 60.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x,
                    txt.preferredHeight + 20f);
                // Added once for each bankrupt entry each time the rows are filled, so nothing
                // here removes earlier additions.
                bubbleList.Add(tipsGO);
            }
            else
            {
                pochanGO.SetActive(false);
            }
        }
    }
}
