/*
 * Fills and drives the end-of-round results screen for the guided XL mode, taking its data from
 * GuideXLManager's play-over info instead of live table seats. SetJiesuanMgrData builds
 * _playerInfoList and finds _myInfo, and SetPlayersInfo and IsSelfWin read those two fields, so
 * that data step has to run before either of them. Each entry in the player list fills the
 * playerInfos row at the same index. Row 0 is drawn as the local player, with the winning role,
 * that player's own avatar and the max-hu tiles. The button handlers close this window and then go
 * back, ask for a room in the guide's mode, or quick-start against the streamer from the sniper
 * match result.
 */
using DDZ.Table;
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Guide version of the settlement window. Many base hooks are overridden to do nothing or to
    /// return null or -1, because the guide has no real table seats.
    /// </summary>
    public class GuideUIJiesuanXL : UIJiesuanBase
    {
        /// <summary>
        /// Asset path of the tile prefab. ShowJiesuanCards loads it asynchronously and instantiates
        /// one copy for each tile.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";
        /// <summary>
        /// Rebuilt on every InitPlayersInfo call, in the same order as playOverInfo.players. Entry
        /// i fills playerInfos[i].
        /// </summary>
        private List<XLPlayOverPlayerInfo> _playerInfoList;
        /// <summary>
        /// The player entry whose userId matches the local user, or the replay user during a
        /// replay. It stays unset if no entry matches.
        /// </summary>
        private XLPlayOverPlayerInfo _myInfo;

        private RectTransform _myMaxTypeNameBg;
        private Transform _myMaxTypeName;
        private Transform _cardInfosTrans;
        /// <summary>
        /// Filled in the load callback of ShowJiesuanCards. It is kept only so that callback can
        /// instantiate the tiles.
        /// </summary>
        private GameObject _cardPrefab;
        /// <summary>
        /// The UI_top node gets its own Canvas with overrideSorting, so it sorts apart from the
        /// parent canvas when it is shown later.
        /// </summary>
        public override void initView()
        {
            base.initView();

            _cardInfosTrans = jiesuanShowGO.transform.Find("cardInfos");
            var showReport = MonoSingleton<GuideXLManager>.Instance.playOverInfo.showReportIcon;
            _btnReport.gameObject.SetActive(showReport);
            _uiTop = contentRoot.Find("UI_top");
            GameObjectEx.SetActiveEx(_uiTop.gameObject, false);
            _uiTop.gameObject.AddComponent<Canvas>().overrideSorting = true;
            GameObjectEx.SetActiveEx(_btnReport.gameObject, false);

            GuideFinish();
            // Replaces the continue button's label with fixed text. In this screen the continue
            // button leads to ContinueFunc, which asks for a real room.
            buttonContinueGameGobj.transform.Find("continueGame").GetComponent<Text>().text = "去实战";
        }

        protected override void OnEnable()
        {
            // The anchor status request is sent only when a sniper match result exists. Without
            // one there is no streamerId to send.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorStatus(Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId);
            }

            // Order matters here. The seat list is set up and the old view is cleared before the
            // base refresh rebuilds the rows, so nothing from a previous round remains.
            base.InitListSeat();
            // Stops the Animator on both buttons so they stay still on this screen.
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
        /// Sends XL_CloseJieSuan first, then closes this window and the sniper popup. Listeners get
        /// the event while the window still exists.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseJieSuan);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanXL>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected override void OnClickReportBtn(Button btn)
        {
            // Sets the report table type before the report window opens.
            Singleton<ReportMgr>.Instance.tableType = 3; // 上报类型
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>(null, null);
        }

        /// <summary>
        /// Closes this window, marks the lobby as quick start, and then asks for a room with the
        /// guide's current mode string. The flag is set before the request goes out.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanXL>();
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(MonoSingleton<GuideManager>.Instance.curModeStr);
        }

        /// <summary>
        /// Requests a quick start against the streamer from the last match result. Only when a
        /// table game is running is the request marked as table-to-table.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            var result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (result != null)
            {
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", "card1",
                    result.streamerId.ToString()
                );
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(result.streamerId, "");
            }

            // The match result is cleared in every case. A second click sends nothing until a new
            // result arrives.
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            EventCenter.Instance.SendEvent(UIEventType.XL_AnotherGame);
            
            // The hint panel is closed only if it is active, before this window closes itself.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanXL>();
            SoundMgr.Instance.PlayVoice("effect_btn_click");
        }

        /// <summary>
        /// Left empty so the base show-cards-and-start action does nothing in the guide.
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

        /// <summary>
        /// Empty overrides: finish analytics and the keep-win-streak flows are turned off for the
        /// guide results.
        /// </summary>
        protected override void GaFinishGame()
        {
        }

        protected override void KeepWinStreakSuccess()
        { }

        protected override void PaySuccessForKeepWinStreak()
        { }

        /// <summary>
        /// A zero change counts as a win. deltaChips 0 gives true, and -1 gives false.
        /// </summary>
        protected override bool IsSelfWin()
        {
            return _myInfo.deltaChips >= 0;
        }

        /// <summary>
        /// Only fills the player list and _myInfo. No table-based manager data is set.
        /// </summary>
        protected override void SetJiesuanMgrData()
        {
            InitPlayersInfo();
        }
        /// <summary>
        /// The guide has no table win message, so null is returned to the base class.
        /// </summary>
        protected override TableCallGameWin GetGameWinData()
        {
            return null;
        }

        /// <summary>
        /// Clears the small target data instead of showing rewards. Later readers of playOverInfo
        /// find no small target.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
            //小目标数据
            MonoSingleton<GuideXLManager>.Instance.playOverInfo.smallTarget = null;

        }

        /// <summary>
        /// The seat getters return -1 because there are no table seats. Callers that compare
        /// against them never match a real seat.
        /// </summary>
        protected override int GetMySeatId()
        {
            return -1;
        }

        protected override int GetLeftSeatId()
        {
            return -1;
        }

        protected override int GetRightSeatId()
        {
            return -1;
        }

        protected override int GetDizhuSeatId()
        {
            return -1;
        }

        /// <summary>
        /// No seat dictionary exists in the guide, so null is returned.
        /// </summary>
        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return null;
        }

        /// <summary>
        /// The head frame decoration is looked up by seat id. GetGuajianItemData does the same for
        /// the pendant slot.
        /// </summary>
        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.Pendant);
        }

        /// <summary>
        /// Table info and video rank data come from GuideXLManager, not from the table manager.
        /// </summary>
        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<GuideXLManager>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData() // 录像赛排名
        {
            return MonoSingleton<GuideXLManager>.Instance.videoRankData;
        }

        /// <summary>
        /// Copies the players in server order. The id to match is the replay user's id during a
        /// replay, otherwise the logged-in user's id. If more than one entry matches, the last one
        /// becomes _myInfo.
        /// </summary>
        private void InitPlayersInfo()
        {
            _playerInfoList = new List<XLPlayOverPlayerInfo>();
            List<XLPlayOverPlayerInfo> players = MonoSingleton<GuideXLManager>.Instance.playOverInfo.players;
            int cnt = players.Count;
            for (int i = 0; i < cnt; i++)
            {
                XLPlayOverPlayerInfo ps = players[i];
                int id = UserData.Instance.userId;
                if (MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    id = MonoSingleton<ReplayManager>.Instance.replayUserId;
                }

                if (ps.userId == id)
                {
                    _myInfo = ps;
                }
                _playerInfoList.Add(ps);
            }

        }

        /// <summary>
        /// If the name is empty the userId string is returned instead. maxLength is not used.
        /// </summary>
        private string GetUserName(XLPlayOverPlayerInfo info, int maxLength = 5)
        {
            // A null or empty name falls back to the userId as text.
            if (info.name == null || info.name == "")
            {
                string openId = info.userId.ToString();
                if (openId == null || openId == "")
                {
                    return "轶名";
                }
                return openId;
            }
            // Newlines are removed so the name stays on one line in the row text.
            return info.name.Replace("\n", "");
        }

        /// <summary>
        /// Writes one playerInfos row for each list entry. playerInfos needs at least as many rows
        /// as there are players. Row 0 gets extra handling further down.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                var ps = _playerInfoList[i];
                bool isLose = ps.deltaChips < 0;
                GameObjectEx.SetActiveEx(playerInfos[i].gameObject, true);
                GameObject victoryGoIcon = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                GameObject failGoIcon = playerInfos[i].Find("Root/imgBG_fail").gameObject;

                URLRawImage head = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>(); // 头像
                head.imgSizeType = ImageSizeType.NativeSizeScale;
                // The head kind id gets the "item:" prefix before it is passed to SetHeadAvatar.
                var headKindId = $"item:{ps.headKindId}"; // 兼容少侠皮肤
                GameCommon.SetHeadAvatar(head, ps.purl, headKindId, 0.75f, true);
                Text txt_seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>(); // 坐位
                string seatRoleName = "";
                // The seat label is chosen by matching against the manager's right, up and left
                // seat ids. A seat that matches none of them is taken as the local player, and the
                // myself markers are turned on instead.
                if (ps.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                {
                    seatRoleName = "下家";
                }
                else if (ps.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                {
                    seatRoleName = "对家";
                }
                else if (ps.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                {
                    seatRoleName = "上家";
                }
                else
                {
                    var myself = playerInfos[i].Find("Root/myself");
                    if (myself != null)
                        GameObjectEx.SetActiveEx(myself.gameObject, true);
                    var myselfKuang = playerInfos[i].Find("Root/myselfKuang");
                    if (myselfKuang != null)
                        GameObjectEx.SetActiveEx(myselfKuang.gameObject, true);
                }

                // 录像赛排名
                if (MonoSingleton<GuideXLManager>.Instance.videoRankData != null)
                {
                    // For each rank entry the rank node is hidden first, then shown and filled
                    // when the seat matches with a non-zero rank, and the loop stops there.
                    // Example: entries [seat 2 rank 0, seat 1 rank 3] on the seat 1 row end with
                    // "3名" shown.
                    foreach (VideoRank rank in MonoSingleton<GuideXLManager>.Instance.videoRankData.tableRanks)
                    {
                        var txtRankTra = playerInfos[i].Find("Root/SystemCompetitionRank");
                        GameObjectEx.SetActiveEx(txtRankTra.gameObject, false);
                        if (rank.seatId == ps.seatId && rank.ranks != 0)
                        {
                            GameObjectEx.SetActiveEx(txtRankTra.gameObject, true);
                            txtRankTra.Find("text_rank").GetComponent<Text>().text = $"{rank.ranks}名";
                            break;
                        }
                    }
                }


                txt_seatPos.text = seatRoleName;
                if (!isLose)
                {
                    txt_seatPos.color = Color.white;
                }
                else
                {
                    // Losing players get a light blue seat label. Winners, including zero change,
                    // keep white.
                    txt_seatPos.color = new Color(163f / 255f, 191f / 255f, 233f / 255f, 255f / 255f);
                }
                GameObjectEx.SetActiveEx(txt_seatPos.gameObject, true);
                Text txt_name = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();

                int textLength = 6;
                // The name from GetUserName is shortened to six characters.
                txt_name.text = GameCommon.ConvertLongStr2Short(GetUserName(ps), textLength);
               

                var userPochan = playerInfos[i].Find("Root/flagGroup/btn_pochan").gameObject;
                // The flag shows only for deltaChipsMode 2, which is the same test SetPochan uses.
                userPochan.SetActive(ps.deltaChipsMode == 2);

                GameObject tipsGO = playerInfos[i].Find("Root/tips").gameObject;
                // Old listeners are removed first, so refreshing the rows again does not stack
                // click handlers.
                userPochan.GetComponent<Button>().onClick.RemoveAllListeners();
                userPochan.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    QipaoBtnFunc(tipsGO, userPochan.transform);
                });

                Text txt_money = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();// 分数
                Text txt_money_lose = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();
                string moneyStr = GameCommon.ConvertLongNum2DisplayStr(ps.deltaChips);
                // Only a positive change gets a "+" sign. Zero and negative values take the else
                // branch: the same string goes into both texts and the lose text is shown.
                if (ps.deltaChips > 0)
                {
                    moneyStr = "+" + moneyStr;
                    txt_money.text = moneyStr;
                }
                else
                {
                    txt_money.text = moneyStr;
                    txt_money_lose.text = moneyStr;
                    GameObjectEx.SetActiveEx(txt_money_lose.gameObject, true);
                }

                URLRawImage img_guajian = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>(); // 挂件
                URLRawImage tagAward = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>(); // 头像框
                Image itemAward = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>(); // 头像框

                // Rows other than 0 get seat-based decorations. Row 0 gets guide-specific
                // decorations later in this loop.
                if (i != 0)
                { // 非自家数据
                    SetGuajian(img_guajian, ps.seatId);
                    SetFrame(tagAward, itemAward, ps.seatId);
                }

                // 录像赛排名
                if (GetVideoRankData() != null)
                {
                    // Repeats the rank display with the same hide, match and break rule, reading
                    // the data through GetVideoRankData.
                    Text text_rank = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                    GameObject rankBg = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                    foreach (VideoRank rank in GetVideoRankData().tableRanks)
                    {
                        GameObjectEx.SetActiveEx(rankBg, false);
                        if (rank.seatId == ps.seatId && rank.ranks != 0)
                        {
                            GameObjectEx.SetActiveEx(rankBg, true);
                            text_rank.text = $"{rank.ranks}名";
                            break;
                        }
                    }
                }

                // 泡泡
                SetTipsChild(playerInfos[i], ps);
                // Row 0 never shows the victory or fail badge. Other rows show one badge, picked
                // by isLose.
                if (i == 0)
                {
                    GameObjectEx.SetActiveEx(victoryGoIcon, false);
                    GameObjectEx.SetActiveEx(failGoIcon, false);
                }
                else
                {
                    GameObjectEx.SetActiveEx(victoryGoIcon, !isLose);
                    GameObjectEx.SetActiveEx(failGoIcon, isLose);
                }
                // 最大牌型
                if (i == 0)
                {
                    // Row 0 also shows the max-hu tiles and the result role, and then replaces the
                    // player's name, head, frame and pendant with the local user's own values.
                    Transform huCards = playerInfos[i].Find("Root/huCards");
                    Transform huCardsType = playerInfos[i].Find("Root/huCardsType");
                    ShowJiesuanCards(ps, huCards, huCardsType);
                    // 结算角色名字
                    Transform roleNameTrans = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (roleNameTrans != null)
                    {
                        textLength = 6;
                        roleNameTrans.GetComponent<Text>().text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, textLength);
                    }
                    // 刷新角色
                    Transform parent = transform.Find("ContentRoot/roleRoot/role");
                    GameCommon.DestroyAllChild(parent);
                    string roleId = UserData.Instance.roleId;
                    // The role loads asynchronously. The callback plays the win action and picks a
                    // random win voice from config when the role has one. It also moves the role
                    // onto the parent Canvas's sorting order.
                    GameCommon.LoadRole2D(parent, roleId, (go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayWin(0);
                        roleController?.SetCurrentActionDataToBase();
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var arrayVoi,
                                roleId, "winVoi"))
                        {
                            // Random.Range with int arguments leaves out the upper bound, so the
                            // index always falls inside the array.
                            int index = UnityEngine.Random.Range(0, arrayVoi.Length);
                            string soundName = arrayVoi[index];
                            SoundMgr.Instance.PlayRoleVoice(soundName, null);
                        }
                        var canvas = parent.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            int order = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", order);
                        }
                    });
                    // 自己头像
                    textLength = 6;
                    // Overwrites the name that was set earlier with the local user's name,
                    // shortened the same way.
                    txt_name.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, textLength);
                    headKindId = $"item:{UserData.Instance.headKindId}"; // 兼容少侠皮肤
                    GameCommon.SetHeadAvatar(head, UserData.Instance.purl, headKindId, 0.75f, true);
                    SetFrameGuide(tagAward, itemAward);
                    SetGuajianGuide(img_guajian);
                }
            }
        }

        /// <summary>
        /// Loads the tile prefab, instantiates one scaled tile per value from getFinishHandPiles,
        /// and then shows the hu type text. Both nodes are turned on only after the load finishes.
        /// </summary>
        private void ShowJiesuanCards(XLPlayOverPlayerInfo playerInfo, Transform huCards, Transform huCardsType)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
                var hands = getFinishHandPiles(playerInfo);
                int cnt = 0;
                if (playerInfo.maxHuFanCode != null)
                {
                    cnt = playerInfo.maxHuFanCode.Length;
                }
                // A longer maxHuFanCode gets smaller tiles. A length of 6 gives scale 1.4, and a
                // length of 3, or a null code, gives 1.5.
                float scale = cnt > 4 ? 1.4f : 1.5f; // 牌多一点缩小点。
                for (int i = 0; i < hands.Count; i++)
                {
                    var go = UnityEngine.Object.Instantiate(_cardPrefab, huCards.transform);
                    go.transform.localScale = new Vector3(scale, scale, 1);
                    go.TryAddComponent<XLDisCardComponent>().SetCardInfoByServerNum(hands[i]);
                }
                huCardsType.GetComponent<Text>().text = playerInfo.maxHuFanCode;
                GameObjectEx.SetActiveEx(huCards.gameObject, true);
                GameObjectEx.SetActiveEx(huCardsType.gameObject, true);
            }, true);
        }

        /// <summary>
        /// Prefers the maxHuCards data, which is the hu tile followed by hand tiles and bomb
        /// patterns. It falls back to the hand and bomb patterns in tiles, and returns an empty
        /// list when both are null.
        /// </summary>
        private List<int> getFinishHandPiles(XLPlayOverPlayerInfo playerInfo)
        {
            List<int> res = new List<int>();
            if (playerInfo.maxHuCards != null)
            {
                XLPlayOverMaxHuCardsInfo huCards = playerInfo.maxHuCards;
                res.Add(huCards.huTile); 
                res.AddRange(huCards.handPile);// 手牌
                res.AddRange(huCards.zhaPile.patterns);//炸弹
            }
            else if (playerInfo.tiles != null)
            {
                XLPlayOverPlayerTilesInfo tileInfo = playerInfo.tiles;
                res.AddRange(tileInfo.handPile);// 手牌
                res.AddRange(tileInfo.zhaPile.patterns);//炸弹
            }
            // Sorting with CompareFunc means the hu tile added first does not keep its place. A
            // single tile is left as it is.
            if (res.Count > 1)
            {
                res.Sort(XLBaseOperator.CompareFunc);
            }
            return res;
        }

        /// <summary>
        /// Gets the row's tip nodes, wires their buttons through the base helpers, and then sets
        /// the bankrupt bubble for this player.
        /// </summary>
        private void SetTipsChild(Transform playerTransform, XLPlayOverPlayerInfo info)
        {
            InitTipsChild(playerTransform, out var imgIcon, out var victoryImgIcon, out var failImgIcon, out var riserImgIcon,
                out var pochan, out var pochanTxt, out var pochanImg, out var hujiaoImg, out var itemImg, out var tips, out var tipsTxt);
            AddTipsChildBtnCallback(tips, victoryImgIcon, failImgIcon, pochan, pochanImg, hujiaoImg, itemImg);
            SetPochan(pochan, tips, tipsTxt, info);

        }

        /// <summary>
        /// For deltaChipsMode 2, shows the flag, sets the bubble text, resizes the bubble and
        /// queues it in bubbleList. Any other mode hides the flag.
        /// </summary>
        private void SetPochan(GameObject pochanGO, GameObject tipsGO, GameObject tipsTxtGO, XLPlayOverPlayerInfo info)
        {
            bool isPochan = false;
            isPochan = info.deltaChipsMode == 2;
            if (info.userId == GetMySeatId())
            { // 破产判断
                isPochanSelf = isPochan;
            }
            if (isPochan)
            {
                pochanGO.SetActive(true);
                Text tipsTxtContent = tipsTxtGO.GetComponent<Text>();
                tipsTxtContent.text = "金币都输光了哦!";
                // The bubble keeps its width and its height follows the text. A preferredHeight of
                // 40 gives a height of 60.
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, tipsTxtContent.preferredHeight + 20f);
                bubbleList.Add(tipsGO); // 加入泡泡队列
            }
            else
            {
                pochanGO.SetActive(false);
            }
        }
    }
}
