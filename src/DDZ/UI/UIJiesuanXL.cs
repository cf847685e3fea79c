/*
 * Drives the end-of-round settlement window for the XL mode on top of UIJiesuanBase, taking all
 * player data from XLManager.playOverInfo rather than from the table-seat queries of the base
 * class. initView may swap in a role background, calls the base setup and, when a gift bundle is
 * flagged, sends a gift request. In that case the base small-target request is held back until
 * AfterPopDFGiftView runs it. InitListSeat sorts the players by chip change so that SetPlayersInfo
 * can treat row 0 as the top scorer, which alone gets the hu cards, name banner and animated role.
 * The button handlers send events through EventCenter, close windows and start the next game or a
 * quick-start match.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJiesuanXL : UIJiesuanBase, IUIJiesuanPopDfGift
    {
        /// <summary>
        /// Asset path of the card prefab loaded asynchronously each time ShowJiesuanCards runs.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";

        /// <summary>
        /// Refers to the same list object as playOverInfo.players, sorted in place by InitListSeat;
        /// IsSelfWin and SetPlayersInfo read it, so InitListSeat must run first.
        /// </summary>
        private List<XLPlayOverPlayerInfo> _playerInfoList;

        /// <summary>
        /// Overwritten in every load callback of ShowJiesuanCards with the loaded prefab.
        /// </summary>
        private GameObject _cardPrefab;

        /// <summary>
        /// The background is chosen before base.initView so the base setup runs with the special
        /// image already applied.
        /// </summary>
        public override void initView()
        {
            if (MonoSingleton<XLManager>.Instance.playOverInfo != null &&
                MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects != null &&
                MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects.effects != null)
            {
                var count = MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects.effects.Count;
                for (int i = 0; i < count; i++)
                {
                    // Only an effects_gameWin entry triggers the lookup; the first element of the
                    // role's "endAct" config list becomes the sprite of the specialBG image.
                    if (MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects.effects[i] == SkillEffectType.effects_gameWin)
                    {
                        string[] endActList;
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out endActList, MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects.roleId, "endAct"))
                        {
                            if (endActList != null && endActList.Length > 0)
                            {
                                var endAct = endActList[0];
                                // Assigns the inherited background image field, which is why the
                                // Find happens only when a sprite is about to be set.
                                m_specialBG_MImage = transform.Find("BgRoot/specialBG").GetComponent<MImage>();
                                m_specialBG_MImage?.SetSprite(endAct);
                            }
                        }
                    }
                }
            }

            base.initView();
            _btnReport.gameObject.SetActive(MonoSingleton<XLManager>.Instance.playOverInfo.showReportIcon);
            // A baihuaBundle of 1 or more starts the gift request, and the RequestSmallTargetInfo
            // override skips the base request for that same condition.
            if (MonoSingleton<XLManager>.Instance.playOverInfo.baihuaBundle >= 1)
            {
                DoRequestDFGift();
            }
        }

        
        // 触发常规目标
        public override void RequestSmallTargetInfo()
        {
            // With a bundle present the base request is deferred; AfterPopDFGiftView makes that
            // call later, so the small-target request runs once in either path.
            if (MonoSingleton<XLManager>.Instance.playOverInfo.baihuaBundle < 1)
            {
                base.RequestSmallTargetInfo();
            }
        }
        
        /// <summary>
        /// Sends the game-end notice for the current room id to the gift manager.
        /// </summary>
        public void DoRequestDFGift()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgGameEndInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
        }

        /// <summary>
        /// Runs the base small-target request skipped earlier, then, when showEffect is true (the
        /// default), shows the collect effect node if it exists.
        /// </summary>
        public void AfterPopDFGiftView(bool showEffect = true)
        {
            base.RequestSmallTargetInfo();
            if (showEffect)
            {
                var effNode = upRightNode.Find("bhdfGift/eff_bhdf_gift_collect");
                if (effNode != null)
                {
                    effNode.gameObject.SetActive(true);
                }
            }
        }
        
        /// <summary>
        /// Shows or hides the gift node; when shown, the click handler is rebound after removing
        /// old listeners, so repeated calls leave one handler that requests the gift info and
        /// records an analytics event.
        /// </summary>
        public void ShowDFGiftIcon(bool showIcon)
        {
            var dfGiftNodeTrans = upRightNode.Find("bhdfGift");
            dfGiftNodeTrans.gameObject.SetActive(showIcon);
            if (showIcon)
            {
                var dfGiftNodeBtn = dfGiftNodeTrans.GetComponent<UISoundButton>();
                if (dfGiftNodeBtn != null)
                {
                    dfGiftNodeBtn.RemoveAllListeners();
                    dfGiftNodeBtn.AddListener(() =>
                    {
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("baihua");
                        string[] eventParam = { "card1", "end", "card3", "baihua" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_btn", eventParam);
                    });
                }
            }
        }
        
        /// <summary>
        /// Returns the world position of the gift node, or Vector3.zero when the node is absent.
        /// </summary>
        public Vector3 GetDFGiftIconPos()
        {
            var dfGiftNodeTrans = upRightNode.Find("bhdfGift");
            if (dfGiftNodeTrans != null)
            {
                return dfGiftNodeTrans.transform.position;
            }

            return Vector3.zero;
        }
        
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }
        
        /// <summary>
        /// Sends XL_CloseJieSuan first, then closes this window and the sniper pop view.
        /// </summary>
        void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseJieSuan);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }
        
        /// <summary>
        /// Closes the same two windows as returnFunc but sends no close event.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }
        
        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        
        protected override void OnClickReportBtn(Button btn)
        {
            // Sets the table type to 3 before the report window opens, so that window can read it.
            Singleton<ReportMgr>.Instance.tableType = 3;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        /// <summary>
        /// Sends XL_AnotherGame, closes this window and any active hint panel, and sends
        /// XL_CloseCardHint. It then sets the quick-start flag before ChangeTable and
        /// SendStartGame, so the flag is already set when the start request goes out.
        /// </summary>
        protected void ContinueFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_AnotherGame);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<XLManager>.Instance.ChangeTable();
            MonoSingleton<XLManager>.Instance.SendStartGame();
        }
        
        /// <summary>
        /// isTableToTable is set only while a table game is running. The quick-start request and
        /// its analytics event need a stored match result, which is cleared afterwards in both
        /// cases, so a second click finds none.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            var matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult != null)
            {
                var eventParam = new string[] { "card1", matchResult.streamerId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", eventParam);

                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;

            EventCenter.Instance.SendEvent(UIEventType.XL_AnotherGame);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            SoundMgr.Instance.PlayVoice("effect_btn_click");
        }

        /// <summary>
        /// Empty, so the base open-hand start button does nothing in this window.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            return;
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
        /// These hooks have empty bodies, so the base game-finish tracking and win-streak steps do
        /// nothing here.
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

        protected override void SetJiesuanMgrData()
        {
            InitListSeat();
        }

        /// <summary>
        /// This override and the seat getters below return null or -1; player rows are built from
        /// _playerInfoList, not from base table-seat data.
        /// </summary>
        protected override TableCallGameWin GetGameWinData()
        {
            return null;
        }

        protected override void ShowTargetTaskRewards()
        {
            // Clears the small target stored on playOverInfo.
            MonoSingleton<XLManager>.Instance.playOverInfo.smallTarget = null;
        }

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

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return null;
        }

        /// <summary>
        /// Head frame and pendant data are looked up by seat id in DecorationMgr.
        /// </summary>
        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.HeadFrame);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(seatId, DecorationType.Pendant);
        }
        
        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<XLManager>.Instance.tableInfo;
        }
        
        protected override VideoRankData GetVideoRankData()
        {
            return MonoSingleton<XLManager>.Instance.videoRankData;
        }

        /// <summary>
        /// Sorts by deltaChips in descending order: changes of {-300, 500, 0} become {500, 0,
        /// -300}, so index 0 is the biggest winner. List.Sort is not stable, so equal changes may
        /// come out in any order.
        /// </summary>
        protected override void InitListSeat()
        {
            _playerInfoList = MonoSingleton<XLManager>.Instance.playOverInfo.players;
            _playerInfoList.Sort((XLPlayOverPlayerInfo a, XLPlayOverPlayerInfo b) =>
            {
                return b.deltaChips.CompareTo(a.deltaChips);
            });
        }

        private string GetUserName(XLPlayOverPlayerInfo info, int maxLength = 5)
        {
            // An empty or null name falls back to the user id text.
            if (string.IsNullOrEmpty(info.name))
            {
                return string.IsNullOrEmpty(info.userId.ToString()) ? "轶名" : info.userId.ToString();
            }
            else
            {
                // Newlines are removed so the name stays on one line; the caller shortens it with
                // ConvertLongStr2Short to 6.
                return info.name.Replace("\n", "");
            }
        }

        /// <summary>
        /// Returns true only if the local user's entry has deltaChips above zero; a zero change or
        /// a user absent from the list returns false.
        /// </summary>
        protected override bool IsSelfWin()
        {
            for (int i = 0;i < _playerInfoList.Count;i++)
            {
                if(_playerInfoList[i].userId == UserData.Instance.userId && _playerInfoList[i].deltaChips > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Row i of playerInfos shows player i of the sorted list, so playerInfos needs at least as
        /// many entries as there are players. isPochan means a negative change; zero counts with
        /// the winners for the colours and backgrounds.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            for (int i = 0; i < _playerInfoList.Count; i++)
            {
                XLPlayOverPlayerInfo playerInfo = _playerInfoList[i];

                bool isPochan = playerInfo.deltaChips < 0;

                playerInfos[i].gameObject.SetActiveEx(true);
                var victoryBgRoot = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                var failBgRoot = playerInfos[i].Find("Root/imgBG_fail").gameObject;
                //头像
                URLRawImage head = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                head.imgSizeType = ImageSizeType.NativeSizeScale;
                string frameKey = string.Format("item:{0}", playerInfo.headKindId);
                GameCommon.SetHeadAvatar(head, playerInfo.purl, frameKey, 0.75f);//头像

                //判断几家
                Text seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                string seatTips = "";
                // The seat label comes from matching against the right, up and left seat ids in
                // XLManager; a seat matching none is treated as the local player, whose label
                // stays empty while the myself markers are shown.
                if (playerInfo.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)//下家
                {
                    seatTips = "下家";
                }
                else if (playerInfo.seatId == MonoSingleton<XLManager>.Instance.upSeatId)//对家
                {
                    seatTips = "对家";
                }
                else if (playerInfo.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)//上家
                {
                    seatTips = "上家";
                }
                else
                {
                    var myselfTrans = playerInfos[i].Find("Root/myself");
                    if (myselfTrans != null)
                    {
                        myselfTrans.gameObject.SetActiveEx(true);
                    }

                    var myselfKuangTrans = playerInfos[i].Find("Root/myselfKuang");
                    if (myselfKuangTrans != null)
                    {
                        myselfKuangTrans.gameObject.SetActiveEx(true);
                    }
                }

                var videoRankData = MonoSingleton<XLManager>.Instance.videoRankData;
                if (videoRankData != null)
                {
                    // Every pass hides the badge first, so it ends up visible only when a rank
                    // entry for this seat with a non-zero rank ends the loop; with no match it
                    // stays hidden.
                    foreach (var rankInfo in videoRankData.tableRanks)
                    {
                        var systemCompetitionRank = playerInfos[i].Find("Root/SystemCompetitionRank");
                        systemCompetitionRank.gameObject.SetActiveEx(false);

                        if (rankInfo.seatId == playerInfo.seatId && rankInfo.ranks != 0)
                        {
                            systemCompetitionRank.gameObject.SetActiveEx(true);
                            systemCompetitionRank.Find("text_rank").GetComponent<Text>().text = string.Format("{0}名", rankInfo.ranks);
                            break;
                        }
                    }
                }

                seatPos.text = seatTips;
                // A non-negative change gives a white seat label; a negative change gives the
                // fixed RGB colour.
                if (!isPochan)
                    seatPos.color = Color.white;
                else
                    seatPos.color = new Color(163f / 255, 191f / 255, 233f / 255, 1f);
                seatPos.gameObject.SetActiveEx(true);

                //名字
                Text txtName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                int maxLenth = 6;
                txtName.text = GameCommon.ConvertLongStr2Short(GetUserName(playerInfo), maxLenth);

                // 破产补助
                playerInfos[i].Find("Root/flagGroup/btn_pochan").gameObject.SetActive(playerInfo.deltaChipsMode == 2);

                //金币
                Text txtChip = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                Text txtPochan = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();
                // A positive change gets a "+" prefix. A zero or negative change fills both the
                // main text and the lose text and shows the lose text, so 0 appears there as well.
                string str = GameCommon.ConvertLongNum2DisplayStr(playerInfo.deltaChips);
                if (playerInfo.deltaChips > 0)
                {
                    str = "+" + str;
                    txtChip.text = str;
                }
                else
                {
                    txtChip.text = str;
                    txtPochan.text = str;
                    txtPochan.gameObject.SetActiveEx(true);
                }

                //挂件
                URLRawImage seatItem = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
                SetGuajian(seatItem, playerInfo.seatId);

                //头像框
                URLRawImage targetPic = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                Image localPic = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                SetFrame(targetPic, localPic, playerInfo.seatId);

                if (GetVideoRankData() != null)
                {
                    Text textRank = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                    var systemCompetitionRank = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                    foreach (var rankInfo in GetVideoRankData().tableRanks)
                    {
                        systemCompetitionRank.gameObject.SetActiveEx(false);
                        if (rankInfo.seatId == playerInfo.seatId && rankInfo.ranks != 0)
                        {
                            systemCompetitionRank.gameObject.SetActiveEx(true);
                            textRank.text = string.Format("{0}名", rankInfo.ranks);
                            break;
                        }
                    }
                }

                SetTipsChild(playerInfos[i], playerInfo);

                // Row 0, the top scorer, shows neither background; other rows show the victory
                // background unless their change is negative.
                if (i == 0)
                {
                    victoryBgRoot.SetActiveEx(false);
                    failBgRoot.SetActiveEx(false);
                }
                else
                {
                    victoryBgRoot.SetActiveEx(!isPochan);
                    failBgRoot.SetActiveEx(isPochan);
                }

                // Only the top scorer gets the hu cards, banner and role, and these are skipped
                // when isGuide is true.
                if (i == 0 && !isGuide)
                {
                    //胡牌牌面
                    var huCards = playerInfos[i].Find("Root/huCards");
                    var huCardsType = playerInfos[i].Find("Root/huCardsType");
                    ShowJiesuanCards(playerInfo, huCards, huCardsType);

                    var bestNameRoot = transform.Find("ContentRoot/roleRoot/bestNameRoot/bestNameTxt");
                    if (bestNameRoot != null)
                    {
                        // Copies the name already shortened for the row, so the banner and row
                        // match.
                        bestNameRoot.GetComponent<Text>().text = txtName.text;
                    }
                    // 身份展示
                    if (playerInfo.roleLevel > 0)
                    {
                        var roleNameRoot = transform.Find("ContentRoot/roleRoot/bestNameRoot/roleNameRoot");
                        if (roleNameRoot != null)
                        {
                            var roleNameTxt = roleNameRoot.Find("roleNameTxt");
                            if (roleNameTxt != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var roleName, playerInfo.roleId, "name"))
                            {
                                roleNameTxt.GetComponent<Text>().text = string.Format("{0}{1}级", roleName, playerInfo.roleLevel);
                            }
                            roleNameRoot.gameObject.SetActiveEx(true);
                        }
                    }

                    // 角色展示
                    Transform parent = transform.Find("ContentRoot/roleRoot/role");
                    var roleId = playerInfo.roleId;
                    // In the load callback the base roleController is set, initialised with the
                    // role id, given the win action and a random voice from the "winVoi" list;
                    // Random.Range with ints excludes its upper bound, so the index stays below
                    // the list length.
                    GameCommon.LoadRole2D(parent, roleId, (GameObject go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayWin();
                        roleController?.SetCurrentActionDataToBase();
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] winVoiList, roleId, "winVoi"))
                        {
                            int randomInd = UnityEngine.Random.Range(0, winVoiList.Length);
                            var winVoi = winVoiList[randomInd];
                            SoundMgr.Instance.PlayRoleVoice(winVoi);
                        }
                        // The loaded role takes the parent Canvas's sorting order, so it draws in
                        // the same order as that canvas.
                        var canvas = parent.GetComponent<Canvas>();
                        if (canvas != null)
                        {
                            var sortingOrder = canvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                        }
                    });
                }
            }
        }

        private void ShowJiesuanCards(XLPlayOverPlayerInfo playerInfo, Transform huCards, Transform huCardsType)
        {
            // Loading is asynchronous, so cards and the type text appear only when the callback
            // gets a non-null prefab; on a null result both nodes stay as they were.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(CARD_PREFAB, typeof(GameObject),
            (UnityEngine.Object pref) => 
            {
                if (pref != null)
                {
                    _cardPrefab = pref as GameObject;
                    var handPileList = getFinishHandPiles(playerInfo);
                    var patternsNum = 0;
                    if(playerInfo.maxHuFanCode != null)
                    {
                        patternsNum = playerInfo.maxHuFanCode.Length;
                    }
                    //胡的牌翻译和当前手牌展示
                    var scaleCount = patternsNum > 4 ? 1.4f : 1.5f;
                    for (int i = 0; i < handPileList.Count; i++)
                    {
                        var card = UnityEngine.Object.Instantiate(_cardPrefab, huCards.transform);
                        card.transform.localScale = new Vector3(scaleCount, scaleCount, 1f);
                        card.TryAddComponent<XLDisCardComponent>().SetCardInfoByServerNum(handPileList[i], false);
                    }

                    huCardsType.GetComponent<Text>().text = playerInfo.maxHuFanCode;
                    huCards.gameObject.SetActiveEx(true);
                    huCardsType.gameObject.SetActiveEx(true);
                }
            }, 
            true, false);
        }

        /// <summary>
        /// Uses maxHuCards when present (hu tile, hand pile and zha patterns), otherwise tiles
        /// (hand pile and zha patterns), otherwise an empty list.
        /// </summary>
        private List<int> getFinishHandPiles(XLPlayOverPlayerInfo playerInfo)
        {
            List<int> handPileList = new List<int>();
            if (playerInfo.maxHuCards != null)
            {
                XLPlayOverMaxHuCardsInfo maxHuCards = playerInfo.maxHuCards;
                handPileList.Add(maxHuCards.huTile);
                handPileList.AddRange(maxHuCards.handPile);
                handPileList.AddRange(maxHuCards.zhaPile.patterns);
            }
            else if (playerInfo.tiles != null)
            {
                XLPlayOverPlayerTilesInfo maxHuCards = playerInfo.tiles;
                handPileList.AddRange(maxHuCards.handPile);
                handPileList.AddRange(maxHuCards.zhaPile.patterns);
            }
            // Sorting with XLBaseOperator.CompareFunc runs only for two or more cards, and it also
            // moves the hu tile from the front to its sorted place.
            if (handPileList.Count > 1)
            {
                handPileList.Sort(XLBaseOperator.CompareFunc);
            }
            return handPileList;
        }

        /// <summary>
        /// InitTipsChild supplies the tip nodes of this row; callbacks are attached before
        /// SetPochan sets the bankruptcy state.
        /// </summary>
        private void SetTipsChild(Transform playerTransform, XLPlayOverPlayerInfo info)
        {
            InitTipsChild(playerTransform, out GameObject bg, out GameObject bgShow, out GameObject backBtn, out GameObject gfBtn, out GameObject pochanButton, out GameObject gfBtnAdd, out GameObject ljBtn, out GameObject ljBtnAdd, out GameObject cover, out GameObject tipsGO, out GameObject tipsTxtGO);

            AddTipsChildBtnCallback(tipsGO, bgShow, backBtn, pochanButton, ljBtn, ljBtnAdd, cover);
            SetPochan(pochanButton, tipsGO, tipsTxtGO, info);
        }

        /// <summary>
        /// For deltaChipsMode 2 the bankruptcy button and tip text are shown and the tip's height
        /// is set to the text's preferred height plus 20, keeping its width. The tip is then added
        /// to bubbleList; in every other mode the button is hidden.
        /// </summary>
        private void SetPochan(GameObject pochanGO, GameObject tipsGO, GameObject tipsTxtGO, XLPlayOverPlayerInfo info)
        {
            bool canPochan = false;
            canPochan = (info.deltaChipsMode == 2);

            if (info.userId == GetMySeatId())
            {
                isPochanSelf = canPochan;
            }

            if (canPochan)
            {
                pochanGO.SetActive(true);
                Text pochanText = tipsTxtGO.GetComponent<Text>();
                pochanText.text = "金币都输光了哦!";
                tipsGO.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsGO.GetComponent<RectTransform>().sizeDelta.x, pochanText.preferredHeight + 20);
                bubbleList.Add(tipsGO);
            }
            else
            {
                pochanGO.SetActive(false);
            }
        }
    }
}
