/*
 * Builds and runs the end-of-game settlement window for the dark-card mode by extending
 * UIJiesuanBase and reading every result value from the DarkCardManager singleton. initView wires
 * the king pendant and the battle-pass icon, and starts the server requests. It also decides
 * whether the gift flow runs instead of the small-target request; AfterPopDFGiftView later issues
 * that request through the base class. InitListSeat sorts the game-over player list by chip
 * change, and both IsSelfWin and SetPlayersInfo index that sorted list, so InitListSeat must run
 * before either of them. The return, continue and rematch buttons each close the window, then
 * either leave, start a new game, or quick-start against the matched streamer.
 */
using System;
using System.Collections.Generic;
using Core;
using DDZ.Table;
using Newtonsoft.Json.Linq;
using QFramework;
using EvmeTia;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UIJiesuanDarkCard : UIJiesuanBase, IUIJiesuanPopDfGift
    {
        /// <summary>
        /// Sorted game-over players, with the biggest chip gain at index 0. It stays null until
        /// InitListSeat runs, and IsSelfWin and SetPlayersInfo read its Count with no null check.
        /// </summary>
        private List<DarkCardGameOverPlayerInfo> _playerInfoList;
        /// <summary>
        /// King pendant component, created and initialised in initView.
        /// </summary>
        private DarkCardsKingGuaJian _darkCardsKingGuaJian = null;
        /// <summary>
        /// Battle-pass icon and its red dot. ShowDarkCardBattlePass toggles both from the manager's
        /// settlement icon data.
        /// </summary>
        private GameObject _darkCardBattlePass;
        private GameObject _darkCardBattlePassRedPoint;

        public override void initView()
        {
            base.initView();
            // Whether the report button is visible comes straight from the server's game-over
            // info.
            _btnReport.gameObject.SetActive(MonoSingleton<DarkCardManager>.Instance.gameOverInfo.showReportIcon);
            // Transform.Find returns null for a missing path, and .gameObject on null would throw,
            // so these prefab paths must exist.
            _darkCardsKingGuaJian = upRightNode.Find("andouwangRoot/DarkCardsKingGuaJian").gameObject.TryAddComponent<DarkCardsKingGuaJian>();
            _darkCardBattlePass = upRightNode.Find("darkCardBattlePass").gameObject;
            _darkCardBattlePassRedPoint = upRightNode.Find("darkCardBattlePass/redPoint").gameObject;
            _darkCardsKingGuaJian.InitUi();
            // The pendant starts hidden, and its parent is moved to first sibling so that later
            // siblings draw over it.
            _darkCardsKingGuaJian.SetState(false);
            _darkCardsKingGuaJian.transform.parent.SetAsFirstSibling();
            MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingInfo();
            // The battle-pass settlement info is requested only outside fans-match mode.
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassJieSuanInfo();
            }
            // Any bundle count of 1 or more starts the gift request. RequestSmallTargetInfo then
            // skips its base call for that same condition: with 0 the small-target request goes
            // out normally, with 2 it waits for AfterPopDFGiftView.
            if (MonoSingleton<DarkCardManager>.Instance.gameOverInfo.baihuaBundle >= 1)
            {
                DoRequestDFGift();
            }

            // Clicking the battle-pass icon asks the manager for full battle-pass info.
            _darkCardBattlePass.GetComponentInChildren<MButton>().onClick.AddListener(() =>
            {
                MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
            });
        }

        /// <summary>
        /// In fans-match mode a tip window is opened with this view. OnDisable closes it, so the
        /// two must stay paired.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFansMatchJiesuanTipView310>();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchJiesuanTipView310>();
            }
        }

        /// <summary>
        /// Battle-pass data is cleared when the window is destroyed, so it does not survive into
        /// the next settlement.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            MonoSingleton<AnPaiBattlePassMgr>.Instance.ClearData();
        }

        /// <summary>
        /// The base small-target request is suppressed while a gift bundle is pending.
        /// AfterPopDFGiftView calls the base version directly afterwards.
        /// </summary>
        public override void RequestSmallTargetInfo()
        {
            if (MonoSingleton<DarkCardManager>.Instance.gameOverInfo.baihuaBundle < 1)
            {
                base.RequestSmallTargetInfo();
            }
        }

        /// <summary>
        /// Only a value of exactly 1 shows the icon or the red dot; any other value hides it.
        /// </summary>
        private void ShowDarkCardBattlePass()
        {
            _darkCardBattlePass.SetActiveEx(MonoSingleton<AnPaiBattlePassMgr>.Instance.jiesuanIcon.icon == 1);
            _darkCardBattlePassRedPoint.SetActiveEx(MonoSingleton<AnPaiBattlePassMgr>.Instance.jiesuanIcon.redPoint == 1);
        }

        /// <summary>
        /// The gift request is keyed by the current room id taken from RoomMgr.
        /// </summary>
        public void DoRequestDFGift()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgGameEndInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
        }

        /// <summary>
        /// Calls base.RequestSmallTargetInfo directly, which bypasses the bundle check in this
        /// class's override, so the small-target request always runs after the gift view. The
        /// collect effect is shown only if its node is found.
        /// </summary>
        public void AfterPopDFGiftView(bool showEffect = true)
        {
            base.RequestSmallTargetInfo();
            if (showEffect)
            {
                Transform eff_bhdf_gift_collect = upRightNode.Find("bhdfGift/eff_bhdf_gift_collect");
                if (eff_bhdf_gift_collect != null)
                {
                    eff_bhdf_gift_collect.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Toggles the gift icon under upRightNode. When it is shown, existing listeners are
        /// removed first so that repeated calls leave exactly one click handler.
        /// </summary>
        public void ShowDFGiftIcon(bool showIcon)
        {
            Transform bhdfGift = upRightNode.Find("apdfGift");
            bhdfGift.gameObject.SetActive(showIcon);
            if (showIcon)
            {
                UISoundButton bhdfGiftBtn = bhdfGift.GetComponent<UISoundButton>();
                if (bhdfGiftBtn != null)
                {
                    bhdfGiftBtn.RemoveAllListeners();
                    bhdfGiftBtn.AddListener(() =>
                    {
                        // A click asks for the "dark_cards" gift info and then sends an analytics
                        // event with the fixed position keys below.
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("dark_cards");
                        var posKeyUpload = new[]
                        {
                            "card1","end","card3","dark_cards"
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_btn", posKeyUpload);
                    });
                }
            }
        }

        /// <summary>
        /// Returns the icon's world position, or Vector3.zero when the node is absent. Callers
        /// cannot tell that fallback apart from a real position at the origin.
        /// </summary>
        public Vector3 GetDFGiftIconPos()
        {
            Transform bhdfGift = upRightNode.Find("apdfGift");
            if (bhdfGift != null)
            {
                return bhdfGift.transform.position;
            }
            return Vector3.zero;
        }

        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Sends the dissolve-room close event before closing this window and the sniper anchor
        /// popup.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(MsgIdEnum.DISSOLVE_ROOM_MSG_CLOSEJIESUAN);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// Closes the same two windows as returnFunc but sends no event.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected override void OnClickReportBtn(Button btn)
        {
            // The report manager's table type is set before the report window opens.
            Singleton<ReportMgr>.Instance.tableType = 12;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// Order: announce the close, close this window, flag a quick start, ask the manager to
        /// start a new game, then drop any streamer match result so a later rematch button does not
        /// reuse it.
        /// </summary>
        protected void ContinueFunc()
        {
            EventCenter.Instance.SendEvent(MsgIdEnum.CLOSEJIESUAN);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>();
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DarkCardManager>.Instance.SendStartGame();
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
        }

        /// <summary>
        /// Marks a table-to-table transition when a table game is still running. It quick-starts
        /// against the matched streamer only if a match result exists. In every case it then clears
        /// the result, closes the window and plays the click sound.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                var posKeyUpload = new[]
                {
                    "card1", matchResult.streamerId.ToString()
                };
                // The analytics event carries the streamer id as its second position key.
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", posKeyUpload);
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId);
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            EventCenter.Instance.SendEvent(MsgIdEnum.CLOSEJIESUAN);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>();
            SoundMgr.Instance.PlayVoice("effect_btn_click");
        }

        /// <summary>
        /// When sniping is off, the stale match result is dropped and the rematch button is left
        /// alone.
        /// </summary>
        public override void SniperStatusUpdate()
        {
            base.SniperStatusUpdate();
            if (!Singleton<SniperAnchorMgr>.Instance.sniperStatusData.snipingFlag)
            {
                Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                return;
            }
            // The rematch button is shown only when a match result exists and the matched streamer
            // is someone other than the local user.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null && UserData.Instance.userId != Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId)
            {
                // Unity's bool conversion also treats a destroyed object as false, so a removed
                // button is skipped.
                if (buttonSniperAgainGobj)
                    ShowBtnWithScale(buttonSniperAgainGobj);
            }
        }

        /// <summary>
        /// Left empty, so the base handler's behaviour does not run in this mode.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
        }

        /// <summary>
        /// Registration and removal use the same handler, so OnAddListener and OnRemoveListener
        /// must stay paired.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(MsgIdEnum.UPDATE_BANKRUPT_BTN, ShowDarkCardBattlePass);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(MsgIdEnum.UPDATE_BANKRUPT_BTN, ShowDarkCardBattlePass);
        }

        /// <summary>
        /// The next three overrides are empty, so the base handlers' behaviour does not run here.
        /// </summary>
        protected override void GaFinishGame()
        {
        }

        protected override void KeepWinStreakSuccess()
        {

        }

        protected override void PaySuccessForKeepWinStreak()
        {

        }

        /// <summary>
        /// The only settlement setup this mode needs is building the sorted player list.
        /// </summary>
        protected override void SetJiesuanMgrData()
        {
            InitListSeat();
        }

        /// <summary>
        /// The dark-card game-over info is returned as the base TableCallGameWin type.
        /// </summary>
        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<DarkCardManager>.Instance.gameOverInfo;
        }

        /// <summary>
        /// Clears the small-target data instead of displaying any reward.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            MonoSingleton<DarkCardManager>.Instance.gameOverInfo.smallTarget = null;
        }

        protected override int GetMySeatId()
        {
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

        /// <summary>
        /// Returns a fixed -1 in place of a real dizhu seat id.
        /// </summary>
        protected override int GetDizhuSeatId()
        {
            return -1;
        }

        /// <summary>
        /// Returns null, so any base code that uses this value has to handle null.
        /// </summary>
        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return null;
        }

        /// <summary>
        /// Head frames and pendants are looked up by seat position, so each seat id is first
        /// converted through the manager.
        /// </summary>
        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return DecorationMgr.Instance.GetWoreItemData(MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        
        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return DecorationMgr.Instance.GetWoreItemData(MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<DarkCardManager>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<DarkCardManager>.Instance.videoRankData;
        }

        /// <summary>
        /// Sorts the manager's own list in place in descending order of deltaChip. For example,
        /// +300, -100 and -200 end up in that order, with the +300 player at index 0. List.Sort is
        /// not stable, so players with equal deltas may come out in either order.
        /// </summary>
        protected override void InitListSeat()
        {
            _playerInfoList = MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo;
            _playerInfoList.Sort((a, b) => b.deltaChip.CompareTo(a.deltaChip));
        }

        /// <summary>
        /// Uses the userId text when the name is null or empty. Otherwise newlines are removed from
        /// the name so it stays on one line.
        /// </summary>
        private string GetUserName(DarkCardGameOverPlayerInfo info, int maxLength = 5)
        {
            if (info.name == null || info.name == "")
            {
                string userId = info.userId.ToString();
                if (userId == null || userId == "")
                {
                    return "轶名";
                }
                return userId;
            }
            return info.name.Replace("\n", "");
        }

        /// <summary>
        /// True only if the local user's entry has a positive delta; a delta of zero counts as not
        /// winning.
        /// </summary>
        protected override bool IsSelfWin()
        {
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                if (_playerInfoList[i].userId == UserData.Instance.userId && _playerInfoList[i].deltaChip > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills one row per sorted player, so the row at playerInfos[i] belongs to the player at
        /// _playerInfoList[i]. playerInfos must hold at least as many rows as there are players.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                var playerInfo = _playerInfoList[i];
                // Only a negative delta counts as a loss. A delta of zero gets the winner's white
                // label and victory frame.
                bool isLoser = playerInfo.deltaChip < 0;
                playerInfos[i].gameObject.SetActiveEx(true);

                GameObject winKuangGObj = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                GameObject failKuangGObj = playerInfos[i].Find("Root/imgBG_fail").gameObject;
                URLRawImage head = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                head.imgSizeType = ImageSizeType.NativeSizeScale;
                // Builds the head item key, for example headKindId 1005 becomes "item:1005".
                string itemId = string.Format("item:{0}", playerInfo.headKindId);
                GameCommon.SetHeadAvatar(head, playerInfo.purl, itemId);
                Text seatPosTxt = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                string seatPos = "";
                // Labels each seat relative to the local player. A seat matching none of right,
                // opposite or left is treated as the local player's own seat: its label stays
                // empty and the myself markers are shown.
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

                    var myself = playerInfos[i].Find("Root/myself");
                    if (myself != null)
                    {
                        myself.gameObject.SetActiveEx(true);
                    }
                    var myselfKuang = playerInfos[i].Find("Root/myselfKuang");
                    if (myselfKuang != null)
                    {
                        myselfKuang.gameObject.SetActiveEx(true);
                    }

                }

                Text maxCardTypeTxt = playerInfos[i].Find("Root/maxCardType").GetComponent<Text>();
                Text suppressionTimesTxt = playerInfos[i].Find("Root/suppressionTimes").GetComponent<Text>();
               
                maxCardTypeTxt.text = playerInfo.maxCardType;
                // The crit text appears only for a positive count, for example 3 gives "暴击x3".
                // Zero or less gives an empty string.
                suppressionTimesTxt.text = playerInfo.suppressionTimes > 0 ? $"暴击x{playerInfo.suppressionTimes}": "";
                
                maxCardTypeTxt.gameObject.SetActiveEx(true);
                suppressionTimesTxt.gameObject.SetActiveEx(true);
                var videoRankData = MonoSingleton<DarkCardManager>.Instance.videoRankData;
                if (videoRankData != null)
                {
                    // Each pass hides the rank node and then breaks on a match, so the node ends
                    // up visible only if some entry has this seat and a nonzero rank. With an
                    // empty rank list the node keeps its previous state.
                    foreach (var videoRank in videoRankData.tableRanks)
                    {
                        Transform competitionRankTransform = playerInfos[i].Find("Root/SystemCompetitionRank");
                        competitionRankTransform.gameObject.SetActiveEx(false);
                        if (videoRank.seatId == playerInfo.seatId && videoRank.ranks != 0)
                        {
                            competitionRankTransform.gameObject.SetActiveEx(true);
                            Text systemCompetitionRank = competitionRankTransform.Find("text_rank").GetComponent<Text>();
                            systemCompetitionRank.text = string.Format("{0}名", videoRank.ranks);
                            break;
                        }
                    }
                }



                seatPosTxt.text = seatPos;
                if (!isLoser)
                {
                    seatPosTxt.color = Color.white;
                }
                else
                {
                    // 蓝
                    seatPosTxt.color = new Color(0.6392157f, 0.7490196f, 0.9137255f, 1f);
                }
                seatPosTxt.gameObject.SetActiveEx(true);

                Text nickName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                int maxLength = 6;
                // The name is cut by ConvertLongStr2Short to the limit of 6.
                nickName.text = GameCommon.ConvertLongStr2Short(GetUserName(playerInfo, 5), maxLength);

                var pochan = playerInfos[i].Find("Root/flagGroup/btn_pochan");
                // A delta mode of 2 marks a bankrupt player, and the same test drives SetPochan.
                pochan.gameObject.SetActive(playerInfo.deltaChipMode == 2);

                Text chip = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                Text chip_lose = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();

                string goldStr = GameCommon.ConvertLongNum2DisplayStr(playerInfo.deltaChip);

                // A positive delta gets a leading "+", for example 1500 shows as "+" followed by
                // its display string. A zero or negative delta is written to both chip texts and
                // uses the lose-style text.
                if (playerInfo.deltaChip > 0)
                {
                    goldStr = "+" + goldStr;
                    chip.text = goldStr;
                }
                else
                {
                    chip.text = goldStr;
                    chip_lose.text = goldStr;
                    chip_lose.gameObject.SetActiveEx(true);
                }


                URLRawImage guajian = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                SetGuajian(guajian, playerInfo.seatId);


                URLRawImage rewardKuangPic = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                Image rewardKuangPic1 = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                SetFrame(rewardKuangPic, rewardKuangPic1, playerInfo.seatId);
                if (GetVideoRankData() != null)
                {

                    Text rankTxt = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                    GameObject onlyRankObj = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                    // Repeats the rank lookup through GetVideoRankData with the same
                    // hide-then-break rule, so its result overwrites the one from the earlier
                    // loop.
                    foreach (var videoRank in GetVideoRankData().tableRanks)
                    {
                        onlyRankObj.SetActiveEx(false);
                        if (videoRank.seatId == playerInfo.seatId && videoRank.ranks != 0)
                        {
                            onlyRankObj.SetActiveEx(true);
                            rankTxt.text = string.Format("{0}名", videoRank.ranks);
                            break;
                        }
                    }
                }

                // Tip bubbles and bankrupt bubbles are not built in fans-match mode.
                if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
                {
                    SetTipsChild(playerInfos[i], playerInfo);
                }
                // The top earner at index 0 gets neither frame; every other row gets the win or
                // fail frame according to isLoser.
                if (i == 0)
                {
                    winKuangGObj.SetActiveEx(false);
                    failKuangGObj.SetActiveEx(false);
                }
                else
                {
                    winKuangGObj.SetActiveEx(!isLoser);
                    failKuangGObj.SetActiveEx(isLoser);
                }
                // Only the top earner fills the shared best-player area: the name, the role title
                // and the 2D role.
                if (i == 0)
                {
                    Transform huCards = playerInfos[i].Find("Root/huCards");
                    Transform huCardsType = playerInfos[i].Find("Root/huCardsType");
                    ShowJiesuanCards(playerInfo, huCards, huCardsType);
                    Transform bestNameTxtGobj = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (bestNameTxtGobj != null)
                    {
                        bestNameTxtGobj.GetComponent<Text>().text = nickName.text;
                    }
                    // The role root is shown whenever roleLevel is positive, but its text is set
                    // only if the config lookup succeeds. A successful lookup gives, for example,
                    // the role name followed by "3级".
                    if (playerInfo.roleLevel > 0)
                    {
                        Transform roleNameRootGobj = transform.Find("ContentRoot/roleRoot/bestNameRoot/roleNameRoot");
                        if (roleNameRootGobj != null)
                        {
                            Transform roleNameTxtGobj = roleNameRootGobj.Find("roleNameTxt");
                            string roleName;
                            if (roleNameTxtGobj != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out roleName, playerInfo.roleId, "name"))
                            {
                                roleNameTxtGobj.GetComponent<Text>().text = string.Format("{0}{1}级", roleName, playerInfo.roleLevel);
                            }
                            roleNameRootGobj.gameObject.SetActiveEx(true);
                        }
                    }
                    var roleRoot = transform.Find("ContentRoot/roleRoot/role");
                    string roleId = playerInfo.roleId;
                    // After the 2D role loads, the callback sets up its controller, plays the win
                    // animation and picks a win voice from the role config.
                    GameCommon.LoadRole2D(roleRoot, roleId, (go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayWin();
                        roleController?.SetCurrentActionDataToBase();
                        // play role win voice
                        string[] winVoiceIdList;
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out winVoiceIdList, roleId, "winVoi"))
                        {
                            // The int overload of Random.Range excludes its upper bound, so a list
                            // of 3 voices gives an index from 0 to 2.
                            int index = UnityEngine.Random.Range(0, winVoiceIdList.Length);
                            string voiceId = winVoiceIdList[index];
                            SoundMgr.Instance.PlayRoleVoice(voiceId);
                        }
                        // The role object is put on the sorting order of the root's Canvas so it
                        // draws inside that canvas's order.
                        Canvas rootCanvas = roleRoot.GetComponent<Canvas>();
                        if (rootCanvas != null)
                        {
                            int sortingOrder = rootCanvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                        }
                    }, false);
                }

                // Star rooms show hearts for players who are still alive. A player at 0 or fewer
                // hearts gets the defeated-by-me mark if their id is in killUserIds, and the
                // eliminated mark otherwise.
                if (MonoSingleton<DarkCardManager>.Instance.isDarkCardStarRoom)
                {
                    var killUserIds = MonoSingleton<DarkCardManager>.Instance.gameOverInfo.killUserIds;
                    int healthPoint = playerInfo.healthPoint;
                    GameObject heart = playerInfos[i].Find("Root/heart").gameObject;
                    Text heartCount = playerInfos[i].Find("Root/heart/heartCount").GetComponent<Text>();
                    GameObject imgDefeatByMe = playerInfos[i].Find("Root/imgDefeatByMe").gameObject;
                    GameObject imgEliminate = playerInfos[i].Find("Root/imgEliminate").gameObject;
                    if (healthPoint > 0)
                    {
                        heart.SetActiveEx(true);
                        imgDefeatByMe.gameObject.SetActiveEx(false);
                        imgEliminate.gameObject.SetActiveEx(false);
                        heartCount.text = $"{healthPoint}";
                    }
                    else
                    {
                        heart.SetActiveEx(false);
                        imgDefeatByMe.gameObject.SetActiveEx(killUserIds.IndexOf(playerInfo.userId) != -1);
                        imgEliminate.gameObject.SetActiveEx(killUserIds.IndexOf(playerInfo.userId) == -1);
                    }
                }
            }
            // The details button is wired once after all rows are filled. Listeners are removed
            // first so that re-running this method keeps a single handler.
            Button xiangqingBtn = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            xiangqingBtn.gameObject.SetActiveEx(true);
            xiangqingBtn.onClick.RemoveAllListeners();
            xiangqingBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardScoreRecord>();
            });
        }

        private void ShowJiesuanCards(DarkCardGameOverPlayerInfo playerInfo, Transform huCards, Transform huCardsType)
        {
        }

        private List<int> getFinishHandPiles(DarkCardGameOverPlayerInfo playerInfo)
        {
            return new List<int>();
        }

        /// <summary>
        /// InitTipsChild fills all the out references from the player row before they are used.
        /// Only the tips button and the bankrupt nodes go on to SetPochan.
        /// </summary>
        private void SetTipsChild(Transform playerTransform, DarkCardGameOverPlayerInfo info)
        {
            GameObject tips;
            GameObject tipsBGObj;
            GameObject tipsTxtObj;
            GameObject chjText;
            GameObject pochanGO;
            GameObject pochanTipsGo;
            GameObject titsBtnGo;
            GameObject tipsTxtGo;
            GameObject tipsCollectTxtGo;
            GameObject tipsBtn;
            GameObject pochanTipsTxtGo;
            InitTipsChild(playerTransform, out tips, out tipsBGObj, out tipsTxtObj, out chjText, out pochanGO, out pochanTipsGo, out titsBtnGo, out tipsTxtGo, out tipsCollectTxtGo, out tipsBtn, out pochanTipsTxtGo);

            AddTipsChildBtnCallback(tipsBtn, tipsBGObj, tipsTxtObj, pochanGO, titsBtnGo, tipsTxtGo, tipsCollectTxtGo);
            SetPochan(pochanGO, tipsBtn, pochanTipsTxtGo, info);
            
        }

        /// <summary>
        /// The own-seat result is recorded in isPochanSelf. For a bankrupt player the bubble text
        /// is set first, so that preferredHeight reflects the new text.
        /// </summary>
        private void SetPochan(GameObject pochanGO, GameObject tipsGO, GameObject tipsTxtGO, DarkCardGameOverPlayerInfo info)
        {
            bool pochan = false;
            pochan = info.deltaChipMode == 2;
            if (info.seatId == GetMySeatId())
            {
                isPochanSelf = pochan;
            }

            if (pochan)
            {
                pochanGO.SetActive(true);

                Text showText = tipsTxtGO.GetComponent<Text>();
                showText.text = string.Format("金币都输光了哦!");
                // Height is the text's preferred height plus 20, for example 40 gives 60, and the
                // width is kept. The bubble is then added to bubbleList.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, showText.preferredHeight + 20);
                bubbleList.Add(tipsGO);
            }
            else
            {
                pochanGO.SetActive(false);
            }
        }
    }
}
