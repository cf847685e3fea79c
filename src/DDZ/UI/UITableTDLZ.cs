/*
 * Drives the table view for a three-seat card game mode. The view registers event handlers, builds
 * its child components in initView, and loads two card prefabs in LoadRes before it begins. After
 * that, Update calls HandleMessage every frame. HandleMessage takes at most one queued TMsgBody
 * from TiandilaiziManager.actionList, and only while canNext is true. Most message cases clear
 * canNext and start a coroutine that sets it back to true when its animation ends, so server
 * messages are shown one at a time. Seat ids, hand data, tianlz, dilz, ccrc and topcards live in
 * the TiandilaiziManager singleton, which this view both reads and writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using LitJson;
using DDZ;
using DDZ.UI;
using DDZ.Table;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Overrides the UITableBaseView lifecycle hooks OnAddListener, OnRemoveListener, initView,
    /// OnEnable and OnDisable, and calls the base version first in each one.
    /// </summary>
    public class UITableTDLZ : UITableBaseView
    {
        /// <summary>
        /// Prefab for hand cards. SetCardList instantiates it under myCardsTran whenever the hand
        /// has more cards than there are child objects to reuse.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/TDLZ/TDLZCardPrefab.prefab";
        /// <summary>
        /// Prefab for played cards. It is passed to OutCardsHandler and UpdateByTableSeat on the
        /// three seat operation components, and is also used for the final reveal in
        /// GameWinHandler.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/TDLZ/TDLZCardOutPrefab.prefab";
        /// <summary>
        /// GridLayoutGroup cell size for the hand when it has 17 cards or fewer, or on a wide
        /// screen. narrowSpace keeps the height of 214 and only narrows the width from 166 to 158,
        /// so larger hands fit on normal screens.
        /// </summary>
        Vector2 wideSpace = new Vector2(166, 214);
        Vector2 narrowSpace = new Vector2(158, 214);

        /// <summary>
        /// Clickable card components for the own hand, in the sorted order SetCardList produced.
        /// Drag selection works on indexes into this list, so its order must match the child order
        /// under myCardsTran.
        /// </summary>
        List<TDLZCardEndgameClickable> mycardslist = new List<TDLZCardEndgameClickable>();
        /// <summary>
        /// Both prefabs stay null until LoadRes finishes, and OnDisable sets them back to null.
        /// SetCardList returns without drawing anything while _cardPrefab is null.
        /// </summary>
        GameObject _cardPrefab = null;
        GameObject _cardPrefab_M = null;

        /// <summary>
        /// Bomb-count indicator: a parent object and four children. jizhaeff shows the child that
        /// matches the number of bombs found in the dealt hand.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;

        Button btnMaskBg;
        /// <summary>
        /// Base-card data taken from game_ready, or from table_info on reconnect. SetBaseCardShow
        /// reveals it only when this list is non-empty.
        /// </summary>
        public List<int> basecardShow = new List<int>();//基础牌数据缓存
        Transform myCardsTran;
        /// <summary>
        /// Server card numbers of the own hand. The field holds the same List object that came in
        /// the message or the seat data, so RestMyCardsNum and GamestartHandler change that list
        /// directly.
        /// </summary>
        List<int> mycards;
        List<int> mycardZhaList;
        /// <summary>
        /// Hint combinations read from DDZTDLZCardHelperIE.allTips when it is the own turn. Every
        /// "card" message sets this to null. tipIndex points at the hint the next hint press will
        /// select.
        /// </summary>
        List<List<int>> tipCard;
        int tipIndex;
        TDLZTopComment topCom;
        TDLZTipComment tipCom;
        TDLZBottomComment bottomCom;
        TDLZMyPlayerComment myoperaCom;
        TDLZRightPlayerComment rightoperaCom;
        TDLZLeftPlayerComment leftoperaCom;
        TDLZHeadPlayerInfo leftPlayerHead;
        TDLZHeadPlayerInfo rightPlayerHead;
        TDLZHeadPlayerInfo myPlayerHead;
        UIMagicFaceCom magicFaceCom;
        UIDizhuMaoFly dizhuMaoFlyCom;
        /// <summary>
        /// isinitfinsh keeps Update from processing messages before the prefabs are loaded. canNext
        /// holds back the next queued message while a handler is still animating. tuoguan blocks
        /// every pointer interaction with the hand.
        /// </summary>
        bool isinitfinsh;
        bool canNext;
        bool tuoguan;

        /// <summary>
        /// When a selection can be read as more than one valid group, this chooser lists the
        /// groups. _selectableAllCardGroup keeps those candidates so SelectedPlayCard can look up
        /// the picked index.
        /// </summary>
        SelectDiverseOutCard selectDiverseOutCard;
        List<CardGroup> _selectableAllCardGroup;

        /// <summary>
        /// TempSetOpTime records the moment the own turn began in NextHandler, and nextTime holds
        /// that turn's time. SendCardsHandler passes both to the chooser's clock, so its countdown
        /// is tied to the same turn.
        /// </summary>
        private System.DateTime TempSetOpTime = default;
        private int nextTime = default;

        /// <summary>
        /// Guide panels under GuideTips. WildTableModeTip shows each one for three seconds.
        /// </summary>
        private Transform _bombTips;
        private Transform _wildcardTips;
        #region 监听表现层

        /// <summary>
        /// Every Register here has an Unregister in OnRemoveListener with the same handler. A new
        /// event must be added in both places, or the handler stays subscribed after the view is
        /// removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventConstant.startSupei, StartSupei);
            EventCenter.Instance.Register(EventConstant.reconnect2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventConstant.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Register(EventConstant.ChangeDownCardHideCardShowTDLZ, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventConstant.UpdateUserGold, UpdateMyChipInfo);
            EventCenter.Instance.Register(EventConstant.SelectedPlayCardTDLZ, SelectedPlayCard);
            EventCenter.Instance.Register(TianDiWildCardEventType.LZAniStop, LZAniStop);
            EventCenter.Instance.Register(EventConstant.SetBaseCardShow, SetBaseCardShow);
            EventCenter.Instance.Register(EventConstant.ShowScoreboardBtn, ShowScoreboardBtn);
            // 桌子引导事件监听
            EventCenter.Instance.Register(TableGuideEvent.GuideCantAfford, GuideCantAfford);
            EventCenter.Instance.Register(TableGuideEvent.ReSelectCards, GuideReSelectCards);
            EventCenter.Instance.Register(EventConstant.UpdateMyBattleInfoDataPanel, UpdateDecoratin);
            EventCenter.Instance.Register(BFEventType.ShowReward, ShowBFReward);
            EventCenter.Instance.Register(BFEventType.ChatGetForever, BFChatGetForever);
            EventCenter.Instance.Register(BFEventType.ChatGetTryOut, BFChatGetTryOut);
            EventCenter.Instance.Register(EventConstant.jinbibuzuClose, JinbibuzuClose);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventConstant.startSupei, StartSupei);
            EventCenter.Instance.Unregister(EventConstant.reconnect2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventConstant.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventConstant.ChangeDownCardHideCardShowTDLZ, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventConstant.UpdateUserGold, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventConstant.SelectedPlayCardTDLZ, SelectedPlayCard);
            EventCenter.Instance.Unregister(TianDiWildCardEventType.LZAniStop, LZAniStop);
            EventCenter.Instance.Unregister(EventConstant.SetBaseCardShow, SetBaseCardShow);
            EventCenter.Instance.Unregister(EventConstant.ShowScoreboardBtn, ShowScoreboardBtn);
            // 桌子引导事件取消监听
            EventCenter.Instance.Unregister(TableGuideEvent.GuideCantAfford, GuideCantAfford);
            EventCenter.Instance.Unregister(TableGuideEvent.ReSelectCards, GuideReSelectCards);
            EventCenter.Instance.Unregister(EventConstant.UpdateMyBattleInfoDataPanel, UpdateDecoratin);
            EventCenter.Instance.Unregister(BFEventType.ShowReward, ShowBFReward);
            EventCenter.Instance.Unregister(BFEventType.ChatGetForever, BFChatGetForever);
            EventCenter.Instance.Unregister(BFEventType.ChatGetTryOut, BFChatGetTryOut);
            EventCenter.Instance.Unregister(EventConstant.jinbibuzuClose, JinbibuzuClose);
        }
        /// <summary>
        /// Shows the start button again when the jinbibuzuClose event fires.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }
        #endregion
        /// <summary>
        /// Builds the view once. It switches message handling to TiandilaiziManager alone:
        /// UNRegisterMsg is called on every other mode manager and RegisterMsg only on this one. It
        /// then finds child transforms by path and attaches components. Transform.Find returns null
        /// for a missing path, so every path must exist in the prefab or the following member
        /// access throws.
        /// </summary>
        public override void initView()
        {
            _tdlzTableFxCtrl = this.gameObject.GetOrAddComponent<TDLZTableFxCtrl>();
            tableGuide = transform.Find("UITableGuide").GetOrAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.RegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;


            topCom = transform.Find("TopParent").gameObject.AddComponent<TDLZTopComment>();
            // The top and bottom components start in state 10, the same code TableinfoHandler
            // treats as the first-round ready state.
            topCom.UpdateState(10);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<TDLZTipComment>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<TDLZBottomComment>();
            // The bottom component gets tiaofuObj before Init is called. OnEnable later moves the
            // same object to the screen's left offset.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);

            EventCenter.Instance.SendEvent(EventConstant.dismissMagicExpression);

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<TDLZMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<TDLZRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<TDLZLeftPlayerComment>();
            // Both out-card buttons run SendCardsHandler, so the play goes through the same
            // validation whichever button is showing.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundConst.effect_btn_click);
                SendCardsHandler();
            });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundConst.effect_btn_click);
                SendCardsHandler();
            });
            // The hint button cycles through tipCard; see TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice(SoundConst.effect_btn_click);
                TipCards();
            });


            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<TDLZHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<TDLZHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<TDLZHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();
            //多样式出牌
            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<SelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            //癞子广播表现控制器
            _showSelectTDLZ = transform.Find("laizi_01_h").gameObject.AddComponent<ShowSelectTDLZ>();
            _showSelectTDLZ.gameObject.SetActive(false);

            //新玩法提示
            var tips = transform.Find("GuideTips");
            _bombTips = tips.Find("BombTips");
            _wildcardTips = tips.Find("WildcardTips");

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A tap on the background first stops any guide. If it is the own turn, not a new
            // round, and canCatchCardsServer is 0, it sends an empty card list, which is a pass.
            // NextHandler only computes hints when that value is 1. In every case the tap then
            // deselects all hand cards.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, btn =>
            {
                tableGuide.ToStopGuide();
                if (MonoSingleton<TiandilaiziManager>.Instance.isMyOutTurn
                && (!MonoSingleton<TiandilaiziManager>.Instance.isNewRound)
                && (MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer == 0))
                {

                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<TiandilaiziManager>.Instance.tableInfo.tableId, MonoSingleton<TiandilaiziManager>.Instance.mySeatId,
                        MonoSingleton<TiandilaiziManager>.Instance.ccrc);//出空牌
                }

                if (mycardslist.Count <= 0)
                    return;
                foreach (TDLZCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false);
                }
            }
            );
            Transform _parent;
            // On normal screens the side heads and side operation areas move under the
            // NormalScreen anchors. Setting Transform.parent keeps their world positions. The own
            // head always moves under the layout-specific parent found here.
            if (GameCommon.IsWideScreen())
            {
                _parent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                _parent = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform myOtherPlayerOperating = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightOtherPlayerOperating = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform leftOperating = transform.Find("Operatings/LeftNormalScreen");
                Transform rightOperating = transform.Find("Operatings/RightNormalScreen");
                leftoperaCom.transform.parent = leftOperating;
                rightoperaCom.transform.parent = rightOperating;
                leftPlayerHead.transform.parent = myOtherPlayerOperating;
                rightPlayerHead.transform.parent = rightOtherPlayerOperating;
            }
            myPlayerHead.transform.SetParent(_parent);
            // Outside a queue the table shows the idle state 10 with the buy panel and hides the
            // base and wild-card rows. While queued, it shows state 99 instead.
            if (!MonoSingleton<TiandilaiziManager>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                topCom.SwitchDownCardShow(false);
                topCom.SwitchDownLZCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
                tipCom.UpdateState(99);
            // innerTable stays 0 until a table_info or game_ready message sets it to 1.
            MonoSingleton<TiandilaiziManager>.Instance.innerTable = 0;
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // The magic-expression component gets the send and receive anchors of the three heads
            // in the order own, left, right. The fourth slot of each set is null because this
            // table has only three seats.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);
            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly>();
            myCardsTran = transform.Find("MyHandCard");
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
        }


        #region 桌子引导
        /// <summary>
        /// The ?. guards cover guide events that arrive before initView has created tableGuide.
        /// </summary>
        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }
        #endregion

        #region 比分桌
        /// <summary>
        /// Shows the reward panel, if initView has already created it.
        /// </summary>
        void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }

        void BFChatGetForever()
        {
        }
        private void BFChatGetTryOut(int countdown)
        {
        }

        #endregion
        /// <summary>
        /// Puts the tip and top components into state 199, hides magic expressions and clears the
        /// refund marker on all three heads.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            EventCenter.Instance.SendEvent(EventConstant.dismissMagicExpression);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
        }
        /// <summary>
        /// Resets the table for a new match. It closes popups and the result window, returns the
        /// seat operation components to state 0 and the heads to their defaults, and puts the tip,
        /// bottom and top components into state 99. The down-card row is switched on only when the
        /// base-card item is not open for this match. ClearDatas runs last and resets the seat ids,
        /// so the next table_info must assign them again.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>(true, null);
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);

            EventCenter.Instance.SendEvent(EventConstant.ShowTableOtherPeopleInfo);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            topCom.SwitchDownCardShow(enableBaseCardItem != (int)EnableBaseCardItem.Open);//基础牌开关
            topCom.SwitchDownLZCardShow(true);
            tipCom.ShowRoomDesc();

            ClearDatas();
        }
        /// <summary>
        /// Reads every selected, active card, then asks CardUtil for all groups the selection can
        /// form against the current top cards. Wild cards can let one selection match several
        /// groups. No group shows a rule tip and clears the selection. Exactly one group is sent at
        /// once, along with its server type id. Two or more go to the chooser, and SelectedPlayCard
        /// later sends the group at the index the player picks.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice(SoundConst.btn_click_positive);
            List<int> sendCards = new List<int>();
            foreach (TDLZCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    sendCards.Add(card.cardnum);
                }
            }

            // At the start of a new round there is nothing to beat, so an empty top-card list lets
            // any valid pattern through.
            var tempTopCards = MonoSingleton<TiandilaiziManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<TiandilaiziManager>.Instance.topcards;
            _selectableAllCardGroup = CardUtil.GetAllValidCardGroupList(CardCommon.ConvertServerNumList2CardInfoList(sendCards), CardCommon.ConvertServerNumList2CardInfoList(tempTopCards));

            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");

                foreach (TDLZCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
            }
            else
            {
                #region test
                // Each candidate group is logged as JSON before the play is sent or the chooser
                // opens.
                foreach (CardGroup item in _selectableAllCardGroup)
                {
                    QDebug.LogError("出牌组合：" + JsonMapper.ToJson(item.CardList));
                }
                #endregion

                if (_selectableAllCardGroup.Count == 1)
                {
                    // ccrc comes from the latest table_info, next, card or game_start message and
                    // goes out with the play.
                    TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[0].CardList),
                                                                              MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<TiandilaiziManager>.Instance.tableInfo.tableId,
                                                                              MonoSingleton<TiandilaiziManager>.Instance.mySeatId, MonoSingleton<TiandilaiziManager>.Instance.ccrc,
                                                                              MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[0].GroupType));
                }
                else
                {
                    selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                    selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                }
            }
        }

        /// <summary>
        /// Selects the next hint. All cards are deselected first. Then, for each number in the
        /// current hint, the first active card with that cardnum that is not yet selected is
        /// chosen, so a repeated number picks different cards. tipIndex then moves on and wraps;
        /// with three hints, repeated presses show hints 0, 1, 2, 0 and so on.
        /// </summary>
        private void TipCards()
        {
            if (tipCard.Count > 0)
            {
                foreach (TDLZCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false);
                }
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    foreach (TDLZCardEndgameClickable card in mycardslist)
                    {
                        if (card.cardnum == tipCard[tipIndex][i] && card.IsSelected() == false && card.gameObject.activeSelf)
                        {
                            card.SetSelected(true);
                            break;
                        }
                    }
                }
                tipIndex++;
                if (tipIndex >= tipCard.Count)
                {
                    tipIndex = 0;
                }
            }
        }



        #region 游戏逻辑

        /// <summary>
        /// Runs each time the view is enabled. It adds a resize component, moves tiaofuObj to the
        /// left edge given by offsetMin.x, sets BottomBg to the full screen width, and starts
        /// LoadRes. A red-point request is sent only when bpSwitch is still -1. CurPlayMode is set
        /// to tiandi_laizi so shared table code works in this mode.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();
            var anchoredPos = transform.GetComponent<RectTransform>().offsetMin.x;

            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchoredPos, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table);
            StartCoroutine(LoadRes());

            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint(RedPointModule.balloonParty);
            }
            MonoSingleton<TableManager>.Instance.CurPlayMode = TableMode.tiandi_laizi;
        }
        /// <summary>
        /// Loads the two card prefabs one after the other, yielding a frame before each load. Only
        /// when both callbacks have run does it set isinitfinsh and canNext, so Update handles no
        /// queued message until the card prefabs exist.
        /// </summary>
        private IEnumerator LoadRes()
        {
            //处理分帧
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                _cardPrefab = pref as GameObject;
            }, true);

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), pref =>
            {
                _cardPrefab_M = pref as GameObject;
            }, true);

            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Nothing is dequeued until LoadRes has finished.
        /// </summary>
        private void Update()
        {
            if (!isinitfinsh)
            {
                return;
            }
            HandleMessage();
        }

        #region 消息响应
        /// <summary>
        /// 消息处理
        /// </summary>
        public void HandleMessage()
        {
            // Takes at most one message per frame, and only while canNext is true. Any case that
            // sets canNext to false depends on its coroutine, or on a later step, to set it back
            // to true; otherwise the queue stops. Cases that never touch canNext, such as call and
            // showBaseCard, let the next message go through on the following frame.
            if (MonoSingleton<TiandilaiziManager>.Instance.actionList.Count > 0 && canNext)
            {
                TMsgBody item = MonoSingleton<TiandilaiziManager>.Instance.actionList.Dequeue();
                // Sets up seats in turn order. The seat whose uid matches the user becomes
                // mySeatId, the next seat becomes right and the one after becomes left, wrapping
                // around. For example, own seat 2 gives right 3 and left 1; own seat 3 gives right
                // 1 and left 2.
                if (item.Name.Equals("table_info"))//第一步：获取TABLE INFO，分配座位，计算其他玩家的副座位
                {
                    MonoSingleton<TiandilaiziManager>.Instance.innerTable = 1;
                    MonoSingleton<TiandilaiziManager>.Instance.inQuene = false;
                    TableInfo _tableInfo = ((TableInfoPackage)item.registerObj).result;
                    MonoSingleton<TiandilaiziManager>.Instance.tableInfo = _tableInfo;
                    MonoSingleton<TiandilaiziManager>.Instance.callModeGrab = _tableInfo.config.grab == 1;


                    // The loop stops at the first jiabeiInfo entry for the current user. If there
                    // is no such entry, myJiabeiInfo keeps its earlier value.
                    for (int j = 0; j < _tableInfo.jiabeiInfo.Count; j++)//如果是房间内第一次默认不加倍的玩家，tableinfo里面有jiabeiinfo（返回的，初始值全为1）和jiabeiState（为空的）两个字段，玩家退出游戏后本地jiabeiState被重新赋值
                    {                                                                                //这种情况就会报错，注意一下，在classic pokertable 里面有处理；还有重连后，默认加倍倍数显示错误的问题也是这个原因导致的；
                        if (_tableInfo.jiabeiInfo[j].userId == UserData.Instance.userId)
                        {
                            MonoSingleton<TiandilaiziManager>.Instance.myJiabeiInfo = _tableInfo.jiabeiInfo[j];
                            break;
                        }
                    }

                    // The dictionary is rebuilt on every table_info with keys 1 to 3, matching
                    // seat ids. Every lookup below needs mySeatId, leftSeatId and rightSeatId to
                    // be among those keys; 0, the value ClearDatas leaves, is not a key.
                    MonoSingleton<TiandilaiziManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<TiandilaiziManager>.Instance.tableseatDict.Add(1, MonoSingleton<TiandilaiziManager>.Instance.tableInfo.seat1);
                    MonoSingleton<TiandilaiziManager>.Instance.tableseatDict.Add(2, MonoSingleton<TiandilaiziManager>.Instance.tableInfo.seat2);
                    MonoSingleton<TiandilaiziManager>.Instance.tableseatDict.Add(3, MonoSingleton<TiandilaiziManager>.Instance.tableInfo.seat3);
                    if (_tableInfo.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<TiandilaiziManager>.Instance.mySeatId = 1;
                        MonoSingleton<TiandilaiziManager>.Instance.rightSeatId = 2;
                        MonoSingleton<TiandilaiziManager>.Instance.leftSeatId = 3;
                    }
                    else if (_tableInfo.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<TiandilaiziManager>.Instance.mySeatId = 2;
                        MonoSingleton<TiandilaiziManager>.Instance.rightSeatId = 3;
                        MonoSingleton<TiandilaiziManager>.Instance.leftSeatId = 1;
                    }
                    else if (_tableInfo.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<TiandilaiziManager>.Instance.mySeatId = 3;
                        MonoSingleton<TiandilaiziManager>.Instance.rightSeatId = 1;
                        MonoSingleton<TiandilaiziManager>.Instance.leftSeatId = 2;
                    }

                    // Passes the three seats to TableManager by screen position, so shared
                    // components such as the table clocks can decorate by MyPos, MyLeft and
                    // MyRight.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(SeatPosition.MyPos, MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(SeatPosition.MyLeft, MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(SeatPosition.MyRight, MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId]);


                    myoperaCom.tableClock.SetDecoration(SeatPosition.MyPos);
                    leftoperaCom.tableClock.SetDecoration(SeatPosition.MyLeft);
                    rightoperaCom.tableClock.SetDecoration(SeatPosition.MyRight);

                    MonoSingleton<TiandilaiziManager>.Instance.myGender = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].sex;
                    MonoSingleton<TiandilaiziManager>.Instance.leftGender = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId].sex;
                    MonoSingleton<TiandilaiziManager>.Instance.rightGender = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId].sex;

                    // The three card-recorder counters all come from the own seat's data.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].cardNoteInfinite;
                    tipCom.ShowRoomDesc();
                    myPlayerHead.SetMySeatInfo();
                    // TableinfoHandler rebuilds cards, base cards and the current turn for
                    // whatever state the table is in, and sets canNext to true when it finishes.
                    StartCoroutine(TableinfoHandler(_tableInfo));
                    MonoSingleton<TiandilaiziManager>.Instance.ccrc = _tableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    // refundCardInfo is indexed by seat id minus one, because seats are numbered
                    // from 1 and the array from 0. Seat 3 reads index 2. Only the own head gets
                    // true as its argument.
                    if (_tableInfo.refundCardInfo != null)
                    {
                        if (_tableInfo.refundCardInfo[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1].refundCard)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (_tableInfo.refundCardInfo[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1].refundCard)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                        if (_tableInfo.refundCardInfo[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1].refundCard)
                        {
                            rightPlayerHead.ShowRefundCard(false);
                        }
                    }

                }
                else if (item.Name.Equals("table_call"))
                {
                    // The table's base multiplier is read once per table_call message and shared
                    // by the multiplier refreshes in several cases.
                    int _baseMulti = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.config.basemulti;
                    switch (item.ActionName)
                    {
                        #region 准备 
                        // Starts a new hand. Tip flags are cleared, the recorder returns to normal
                        // display, and the queue is held until GameReadyHandler has dealt the
                        // cards. Coin totals are taken from tchip by seat id minus one.
                        case "game_ready":
                            ClearTipsFlag();
                            //准备阶段显示正常记牌器
                            topCom.cardMakerCom.CardRecorderClearLZtype();
                            canNext = false;
                            TableCallGameReady gameReady = ((TableCallGameReadyPackage)item.registerObj).result;
                            GameStartClearWinds();

                            MonoSingleton<TiandilaiziManager>.Instance.innerTable = 1;
                            MonoSingleton<TiandilaiziManager>.Instance.inGame = true;
                            tipCom.UpdateState(20);
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);

                            EventCenter.Instance.SendEvent(EventConstant.ShowTableOtherPeopleInfo);
                            // LZAniType is 0 here and 1 after wild_card, matching the type
                            // argument that showLZAni and LZAniStop use for tianlz and dilz.
                            MonoSingleton<TiandilaiziManager>.Instance.tianlz = gameReady.tianWildCard;
                            MonoSingleton<TiandilaiziManager>.Instance.LZAniType = 0;

                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);

                            myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1], true);
                            leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1]);
                            rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1]);
                            // When the base-card item is open, the base cards are cached and
                            // _usedBaseCardItem starts out false. If the server says this seat has
                            // already used the item, the cards are shown at once and the
                            // multiplier includes bcmulti; otherwise the extra factor is 1.
                            if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.enableBaseCardItem == (int)EnableBaseCardItem.Open)
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = gameReady.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(gameReady.baseCardItem);
                                if (gameReady.showBaseCardStates[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1])
                                {
                                    _usedBaseCardItem = true;
                                    topCom.SetBaseCardShow(basecardShow, gameReady.bcdesc, gameReady.bcmulti);
                                    bottomCom.multiCom.RefreshMultiWithGameReady(_baseMulti, gameReady.bcmulti);
                                }
                                else
                                {
                                    bottomCom.multiCom.RefreshMultiWithGameReady(_baseMulti, 1);
                                }
                            }
                            else
                            {
                                topCom.HideBaseCardShow();

                            }
                            TuoguanStateSet(false);
                            StartCoroutine(GameReadyHandler(gameReady));
                            MonoSingleton<TableManager>.Instance.CurPlayMode = TableMode.tiandi_laizi;
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;


                            break;
                        #endregion
                        #region 天地癞子
                        // dilz is stored before the coroutine starts, so SetHandCardsSort inside
                        // WildcardHandler can already rewrite the cards of that rank.
                        case "wild_card"://天地癞子广播
                            canNext = false;
                            TableCallWildCard wildcard = ((TableCallWildCardPackage)item.registerObj).result;
                            MonoSingleton<TiandilaiziManager>.Instance.dilz = wildcard.wildcard;
                            StartCoroutine(WildcardHandler(wildcard));
                            MonoSingleton<TiandilaiziManager>.Instance.LZAniType = 1;
                            break;
                        #endregion
                        #region 轮到下一个玩家操作
                        // Records whose turn it is and the shared round state. State 15 shows the
                        // call buttons right away and reopens the queue. State 20 hands off to
                        // NextHandler, which reopens the queue itself. Any other state simply
                        // reopens it. calledGrab becomes true once called is 1 or more.
                        case "next":
                            canNext = false;
                            TableCallNext callNext = ((TableCallNextPackage)item.registerObj).result;
                            MonoSingleton<TiandilaiziManager>.Instance.ccrc = callNext.stat.ccrc;
                            MonoSingleton<TiandilaiziManager>.Instance.called = callNext.stat.call;
                            MonoSingleton<TiandilaiziManager>.Instance.calledGrab = MonoSingleton<TiandilaiziManager>.Instance.called >= 1;
                            MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                            MonoSingleton<TiandilaiziManager>.Instance.topcards = callNext.stat.topcard;
                            if (callNext.stat.state == 15)//叫地主阶段
                            {
                                int _seenTime = callNext.opTime;

                                if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OpreateCall(_seenTime);
                                    bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, _baseMulti);
                                }
                                else if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(_seenTime);
                                }
                                else if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OpreateAll(_seenTime);
                                }
                                canNext = true;

                            }
                            else if (callNext.stat.state == 20)//开牌阶段
                            {
                                StartCoroutine(NextHandler(callNext));
                            }
                            else
                            {
                                canNext = true;
                            }
                            break;
                        #endregion
                        #region 接收叫抢地主的广播
                        // Shows a seat's call or grab result and plays the matching voice.
                        // callModeGrab, taken from config.grab in table_info, chooses between the
                        // grab display and the score-call display. A negative call is raised to 0
                        // for the voice lookup only; the display gets the raw value.
                        case "call":
                            TableCallCAll callCall = ((TableCallCAllPackage)item.registerObj).result;
                            int call = callCall.call < 0 ? 0 : callCall.call;
                            string voiceName = "";
                            if (MonoSingleton<TiandilaiziManager>.Instance.callModeGrab)
                            {
                                if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(callCall.call);
                                    voiceName = TableVoiceHelper.QiangDiZhu(MonoSingleton<TiandilaiziManager>.Instance.myGender, call == 1, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                                else if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(callCall.call);
                                    voiceName = TableVoiceHelper.QiangDiZhu(MonoSingleton<TiandilaiziManager>.Instance.leftGender, call == 1, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                                else if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(callCall.call);
                                    voiceName = TableVoiceHelper.QiangDiZhu(MonoSingleton<TiandilaiziManager>.Instance.rightGender, call == 1, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                            }
                            else
                            {
                                if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(callCall.call);
                                    voiceName = TableVoiceHelper.JiaoFen(MonoSingleton<TiandilaiziManager>.Instance.myGender, call, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                                else if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(callCall.call);
                                    voiceName = TableVoiceHelper.JiaoFen(MonoSingleton<TiandilaiziManager>.Instance.leftGender, call, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                                else if (callCall.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(callCall.call);
                                    voiceName = TableVoiceHelper.JiaoFen(MonoSingleton<TiandilaiziManager>.Instance.rightGender, call, MonoSingleton<TiandilaiziManager>.Instance.called);
                                }
                            }
                            if (voiceName != null)
                            {
                                SoundMgr.Instance.PlayVoice(voiceName);
                            }
                            break;
                        #endregion
                        #region 接收服务器发牌
                        // dizhuSeatId is set before GamestartHandler runs, because that coroutine
                        // uses it to choose where the hat flies and whether the base cards join
                        // the own hand.
                        case "game_start"://收到服务器消息开始发牌
                            canNext = false;
                            TableCallGameStart gameStart = ((TableCallGameStartPackage)item.registerObj).result;
                            MonoSingleton<TiandilaiziManager>.Instance.ccrc = gameStart.stat.ccrc;
                            MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId = gameStart.stat.dizhu;
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            StartCoroutine(GamestartHandler(gameStart, _baseMulti));
                            break;
                        #endregion
                        #region 接收服务器加倍广播
                        // The queue is held for the 0.5 second delay inside StartJiabeiHandler.
                        case "start_jiabei":
                            canNext = false;
                            TableCallStartJiabei startJiabei = ((TableCallStartJiabeiPackage)item.registerObj).result;
                            //谁可以加倍的广播、
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;
                        #endregion
                        #region 接收是否加倍广播
                        // JiabeiEndHandler runs without pausing up to its first yield. So when
                        // jiabei_end is true, canNext is already false by the time this case
                        // breaks, and the queue waits for the closing delay. The multi for the
                        // seat is stored afterwards, and then the bottom multiplier display is
                        // refreshed.
                        case "user_jiabei":
                            //谁加倍不加倍的广播
                            TableUserJiaBei userJiaBei = ((TableUserJiaBeiPackage)item.registerObj).result;
                            StartCoroutine(JiabeiEndHandler(userJiaBei));
                            //将自己的加倍倍数存入服务器修改后的数据
                            if (userJiaBei.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                            {
                                MonoSingleton<TiandilaiziManager>.Instance.mySeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                            {
                                MonoSingleton<TiandilaiziManager>.Instance.leftSeatJiabei = userJiaBei.multi;
                            }
                            else if (userJiaBei.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                            {
                                MonoSingleton<TiandilaiziManager>.Instance.rightSeatJiabei = userJiaBei.multi;
                            }
                            bottomCom.multiCom.RefreshMultiJiabei();
                            break;
                        #endregion
                        #region 一个玩家出牌
                        // Handles one seat's play. tipCard is cleared because any earlier hints no
                        // longer apply. A round is new when the top seat is the seat now to act or
                        // when there is no top seat. For example, topseat 2 with nowop 2 is new,
                        // topseat 0 is new, and topseat 1 with nowop 3 is not.
                        case "card":
                            canNext = false;
                            tipCard = null;
                            MonoSingleton<TiandilaiziManager>.Instance.isMyOutTurn = false;
                            TableCallCard callCard = ((TableCallCardPackage)item.registerObj).result;
                            MonoSingleton<TiandilaiziManager>.Instance.ccrc = callCard.stat.ccrc;
                            //判断新的一轮
                            MonoSingleton<TiandilaiziManager>.Instance.isNewRound = (callCard.stat.topseat == callCard.stat.nowop) || (callCard.stat.topseat == 0);
                            topCom.CardChangeGray(callCard.seatId, callCard.outCards);
                            MonoSingleton<TiandilaiziManager>.Instance.topCardTypeId = callCard.topCardTypeId;
                            int cardsCount = 0;
                            // For the own seat, the hand is replaced with the server's handCards
                            // and redrawn from the sorted list. The cell size goes back to
                            // wideSpace only when 17 or fewer cards remain; otherwise the current
                            // spacing is kept. Every card is then deselected and the chooser is
                            // hidden.
                            if (callCard.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                            {
                                mycards = callCard.handCards;
                                cardsCount = mycards.Count;
                                mycardZhaList = DDZTDLZCardHelper.FindZhadanList(mycards);
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, callCard.topCardTypeId, false);
                                ResetDizhuIconShow();

                                //添加手中牌大于17张的处理
                                if (callCard.handCards.Count <= 17)
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;

                                MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList = SetHandCardsSort(MonoSingleton<TiandilaiziManager>.Instance.tianlz >= 0, MonoSingleton<TiandilaiziManager>.Instance.dilz >= 0);
                                ResetMyCards(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList, myCardsTran);
                                MonoSingleton<TDLZAIHelp>.Instance.InitHandCardsForTip(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);
                                MonoSingleton<TiandilaiziManager>.Instance.UpdateMyWildCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);
                                selectDiverseOutCard.gameObject.SetActive(false);
                                foreach (TDLZCardEndgameClickable card in mycardslist)
                                {
                                    card.SetSelected(false, false);
                                }
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(EventConstant.DismissTableLzPanel);
                            }
                            else if (callCard.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, callCard.topCardTypeId, false);
                                tipCom.leftSeatCard = callCard.handCards.Count;

                                cardsCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();//清除上家出的牌

                                for (int j = 0; j < callCard.outCards.Count; j++)
                                {
                                    List<CardInfo> cardInfoList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[j]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(cardInfoList);//存储当前回合中左右两边出的牌
                                }
                            }
                            else if (callCard.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, callCard.topCardTypeId, false);
                                tipCom.rightSeatCard = callCard.handCards.Count;

                                cardsCount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();//清除下家出的牌
                                for (int j = 0; j < callCard.outCards.Count; j++)
                                {
                                    List<CardInfo> cardInfoList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[j]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(cardInfoList);//存储当前回合中左右两边出的牌
                                }
                            }
                            // The table music changes when the seat that just played has one or
                            // two cards left. A count of 0 does not trigger it.
                            if (cardsCount <= 2 && cardsCount > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table_left2);
                            }
                            bottomCom.multiCom.RefreshMultiWithStat(callCard.stat, _baseMulti);
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                            EventCenter.Instance.SendEvent(TableEventType.UpdateTableRecorder);
                            // May show a one-time guide tip for a bomb or a wild-card play; see
                            // WildTableModeTip.
                            WildTableModeTip(callCard.stat.bombCurrentMulti, callCard.cards);
                            canNext = true;
                            break;
                        #endregion
                        #region 结算
                        // Settles the hand. Side coins come from element 1 of the matching seatN
                        // array. extratimes depends on the dizhu seat: if the own seat is dizhu,
                        // it is the own multi times the sum of the other two, so 2, 1 and 4 give 2
                        // × (1 + 4) = 10; otherwise it is the own multi times the dizhu multi, so
                        // 2 and 4 give 8.
                        case "game_win":
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            MonoSingleton<TDLZJiesuanMgr>.Instance.isKeepWin = false;
                            TableCallGameWin gameWin = ((TableCallGameWinPackage)item.registerObj).result;
                            MonoSingleton<TiandilaiziManager>.Instance.gameWinData = gameWin;
                            myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);

                            EventCenter.Instance.SendEvent(EventConstant.TDLZAllCardsShow);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            switch (MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]));
                                    break;
                                default:
                                    break;
                            }

                            switch (MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]));
                                    break;
                                default:
                                    break;
                            }

                            int extratimes = 1;
                            if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                            {
                                extratimes = gameWin.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1]
                                             * (gameWin.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1]);
                            }
                            else
                            {
                                extratimes = gameWin.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1] * gameWin.seatmulti[MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId - 1];
                            }
                            bottomCom.multiCom.RefreshMultiWin(
                                MonoSingleton<TiandilaiziManager>.Instance.gameWinData.publicmulti,
                                MonoSingleton<TiandilaiziManager>.Instance.gameWinData.basemulti,
                                extratimes);
                            StartCoroutine(GameWinHandler());

                            // 倍数由0改为1
                            MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<TiandilaiziManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<TiandilaiziManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<TiandilaiziManager>.Instance.rightSeatJiabei = 1;

                            // Clears the per-hand tip flags and the recorder's wild-card marks so
                            // the next hand starts fresh.
                            ClearTipsFlag();
                            topCom.cardMakerCom.CardRecorderClearLZtype();
                            break;
                        #endregion
                        #region 是否托管
                        // Applies the robots array by seat id minus one. Comparing
                        // ToString().ToLower() with "true" accepts a boolean true as well as the
                        // text True or true. Only the own seat's value changes tuoguan and the
                        // hand's gray state.
                        case "rb":
                            TableCallRobot callRB = ((TableCallRbPackage)item.registerObj).result;
                            bool _tuoguanbool = callRB.robots[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            TuoguanStateSet(_tuoguanbool);
                            myPlayerHead.ChangeAiHeadShow(_tuoguanbool);

                            bool _leftTuoguanbool = callRB.robots[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(_leftTuoguanbool);

                            bool _rightTuoguanbool = callRB.robots[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(_rightTuoguanbool);
                            canNext = true;

                            break;
                        #endregion
                        // A result code of 0 shows the cached base cards with the returned
                        // description and multi. Any other code shows the server's info text.
                        case "showBaseCard":
                            TableCallShowBaseResult showBaseResult = ((TableCallShowBaseCardPackage)item.registerObj).result;
                            if (showBaseResult.code == 0)
                            {
                                SetBaseCardShow(new ShowBaseCardParam { bcdesc = showBaseResult.bcdesc, bcmulti = showBaseResult.bcmulti });
                            }
                            else
                                GameCommon.ShowTips(showBaseResult.info);
                            break;
                        // An unknown action only reopens the queue.
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Sets the card prefabs back to null and destroys every hand card. SetCardList reuses
        /// children by index, so the next hand will instantiate new cards. UNRegisterMsg is the
        /// counterpart of the RegisterMsg call in initView.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_hall);
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            EventCenter.Instance.SendEvent(EventConstant.DestroyTDLZRecorder);
            _cardPrefab = null;
            _cardPrefab_M = null;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();
            MonoSingleton<TiandilaiziManager>.Instance.inQuene = false;
        }
        /// <summary>
        /// Closes the reward, bulletin and task windows when a hand begins.
        /// </summary>
        void GameStartClearWinds() {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>(true, null);
        }

        /// <summary>
        /// Closes every popup that could cover the table. Both StartSupei and GameWinHandler use
        /// it.
        /// </summary>
        void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true, null);

            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true, null);
        }

        /// <summary>
        /// Resets the seat ids to 0 and dizhuSeatId to -1. The dizhu checks elsewhere compare
        /// against seat ids, so they match nothing until table_info and game_start arrive.
        /// </summary>
        void ClearDatas()
        {
            MonoSingleton<TiandilaiziManager>.Instance.mySeatId = 0;
            MonoSingleton<TiandilaiziManager>.Instance.leftSeatId = 0;
            MonoSingleton<TiandilaiziManager>.Instance.rightSeatId = 0;
            MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<TiandilaiziManager>.Instance.calledGrab = false;
            MonoSingleton<TiandilaiziManager>.Instance.called = 0;
        }

        /// <summary>
        /// Opens the lobby only if a table_info has been received.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// 重连打开桌子的tableInfo处理
        /// </summary>
        /// <param name="_tableInfo"></param>
        /// <returns></returns>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            // Rebuilds the table from a table_info, for example after a reconnect. Opponent heads
            // are filled only for seats whose uid is greater than 0, so empty seats stay blank.
            // The switch restores whatever the current state needs, and the multiplier refresh and
            // canNext run after it for every state.
            MonoSingleton<TiandilaiziManager>.Instance.tianlz = _tableInfo.stat.tianwildcard;
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId]);
            if (MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId]);
            }
            if (MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId]);
            }

            bool _tuoguanbool;

            switch (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state)
            {
                case 10://第一轮准备
                    EventCenter.Instance.SendEvent(EventConstant.dismissMagicExpression);
                    break;
                case 99://解散
                    tipCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    topCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(EventConstant.ShowTableOtherPeopleInfo);

                    break;
                // States 15, 18 and 20 share one restore path. The checks for state != 15 separate
                // the calling phase, where dilz and the final base cards are not yet known, from
                // play.
                case 15://叫地主
                case 18:
                case 20://开牌的断线重连
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<TiandilaiziManager>.Instance.topCardTypeId = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topCardTypeId;
                    EventCenter.Instance.SendEvent(TableEventType.UpdateTableRecorder);
                    tipCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    topCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(EventConstant.ShowTableOtherPeopleInfo);
                    tipCom.leftSeatCard = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId].card.Count;

                    // Sends the recorder's show state through the same event that
                    // ChangeBaseHideCardShow handles.
                    EventCenter.Instance.SendEvent(EventConstant.ChangeDownCardHideCardShowTDLZ, topCom.cardMakerCom.CardRecordIsShow());
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }
                    // With the base-card item open during state 15, the cards are revealed only if
                    // this seat has already used the item; otherwise the item button is offered
                    // again and _usedBaseCardItem is reset. In every other case the final base
                    // cards and their multi are shown.
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.enableBaseCardItem == (int)EnableBaseCardItem.Open)
                    {
                        if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state == 15)
                        {
                            if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);

                    }
                    // tianlz is shown in every one of these states. dilz is read from the stat and
                    // shown only after state 15.
                    topCom.TDLZCardShow(MonoSingleton<TiandilaiziManager>.Instance.tianlz, 0);
                    topCom.cardMakerCom.ShowLZtype(MonoSingleton<TiandilaiziManager>.Instance.tianlz, 0);
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state != 15)
                    {
                        MonoSingleton<TiandilaiziManager>.Instance.dilz = _tableInfo.stat.wildcard;
                        topCom.TDLZCardShow(MonoSingleton<TiandilaiziManager>.Instance.dilz, 1);
                        topCom.cardMakerCom.ShowLZtype(MonoSingleton<TiandilaiziManager>.Instance.dilz, 1);
                    }
                    topCom.TDLZCountReset();
                    topCom.CardChangeGray(1, _tableInfo.seat1.outCards);
                    topCom.CardChangeGray(2, _tableInfo.seat2.outCards);
                    topCom.CardChangeGray(3, _tableInfo.seat3.outCards);

                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);

                    // mycards now refers to the seat's own card list. It is sorted with both wild
                    // values and drawn, and the hint helper and wild-card list are set up from the
                    // same sorted list.
                    mycards = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].card;
                    MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList = SetHandCardsSort(MonoSingleton<TiandilaiziManager>.Instance.tianlz >= 0, MonoSingleton<TiandilaiziManager>.Instance.dilz >= 0);
                    SetCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList, myCardsTran, mycardslist, MonoSingleton<TiandilaiziManager>.Instance.tianlz, MonoSingleton<TiandilaiziManager>.Instance.dilz);
                    MonoSingleton<TDLZAIHelp>.Instance.InitHandCardsForTip(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);
                    MonoSingleton<TiandilaiziManager>.Instance.UpdateMyWildCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);
                    // After one frame the cells are squeezed to a width of 100 and then tweened to
                    // their final spacing over 0.5 seconds, which spreads the hand out. For
                    // example, 20 cards on a normal screen open to narrowSpace.
                    yield return null;
                    var myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsGroup.cellSize = new Vector2(100, 214);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, narrowSpace, 0.5f).SetEase(Ease.InSine);
                    }
                    else
                    {
                        DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.InSine);
                    }

                    MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId], MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId], MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId], MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    _tuoguanbool = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(_tuoguanbool);
                    tipCom.leftSeatCard = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<TiandilaiziManager>.Instance.tableseatDict[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    //判断新的一轮
                    MonoSingleton<TiandilaiziManager>.Instance.topcards = _tableInfo.stat.topcard;
                    // RestMyCardsNum runs after the hand is drawn. Only mycards gets the rewritten
                    // wild-card numbers, and those are the numbers Tips receives below.
                    MonoSingleton<TiandilaiziManager>.Instance.isNewRound = (_tableInfo.stat.topseat == _tableInfo.stat.nowop) || (_tableInfo.stat.topseat == 0);
                    RestMyCardsNum();

                    // Hints are worked out only when it is the own turn in a round that is already
                    // going. The helper coroutine leaves its result in the static allTips.
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.mySeatId && !MonoSingleton<TiandilaiziManager>.Instance.isNewRound)
                    {
                        yield return DDZTDLZCardHelperIE.Tips(mycards, MonoSingleton<TiandilaiziManager>.Instance.topcards, MonoSingleton<TiandilaiziManager>.Instance.topCardTypeId);
                        tipCard = DDZTDLZCardHelperIE.allTips;
                    }
                    // On reconnect the hat is placed without the fly animation. The jiabei
                    // multipliers are restored only once a dizhu has been decided, meaning
                    // dizhuSeatId is greater than 0.
                    MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId = MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.dizhu;
                    if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                    }
                    if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<TiandilaiziManager>.Instance.tableseatDict);
                    }
                    break;
                default:
                    break;
            }
            // Refreshes the multiplier for every state, including 10 and 99, and then lets the
            // queue continue.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti);
            canNext = true;
        }
        /// <summary>
        /// 游戏准备的处理
        /// </summary>
        /// <param name="gameReady"></param>

        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            // Picks the dealt cards by seat: seat 1 reads cards0, seat 2 cards1 and seat 3 cards2.
            // The old card objects are hidden, not destroyed, so SetCardList can reuse them after
            // the 2.2 second tianlz animation. GameWinHandler resets dilz to -1, so at this point
            // normally only tianlz ranks are rewritten.
            mycards = null;
            if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            _showSelectTDLZ.showLZAni(MonoSingleton<TiandilaiziManager>.Instance.tianlz, 0);
            yield return new WaitForSeconds(2.2f);

            List<CardInfo> _cardInfoList = SetHandCardsSort(MonoSingleton<TiandilaiziManager>.Instance.tianlz >= 0, MonoSingleton<TiandilaiziManager>.Instance.dilz >= 0);
            SetCardList(_cardInfoList, myCardsTran, mycardslist, gameReady.tianWildCard);

            yield return null;
            var myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            // The same squeeze and spread as on reconnect, always ending at wideSpace because a
            // fresh deal has 17 cards.
            myCardsGroup.cellSize = new Vector2(100, 214);
            DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, wideSpace, 0.5f).SetEase(Ease.InSine);

            SoundMgr.Instance.PlayVoice(SoundConst.mopai);
            tipCom.ShowRoomDesc();
            // Both opponents are shown with 17 cards until game_start gives the dizhu 20.
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(TableEventType.UpdateTableRecorder);

            // Counts bombs in the dealt hand and plays the matching bomb indicator next to the
            // recorder.
            int _zhaNum = DDZTDLZCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(_zhaNum));//刷新记牌器的同时刷新显示炸弹数量的饼图
            canNext = true;

        }
        /// <summary>
        /// 开始加倍时的处理
        /// </summary>
        /// <param name="startJiabei"></param>
        /// <returns></returns>
        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            // Waits 0.5 seconds, shows the jiabei choice on all three seats with the server's
            // optime, and reopens the queue.
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateStartJiabei(startJiabei.optime);
            rightoperaCom.OpreateStartJiabei(startJiabei.optime);
            canNext = true;
        }
        /// <summary>
        /// 加倍结束后的显示
        /// </summary>
        /// <param name="userJiaBei"></param>
        /// <returns></returns>
        IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            // Maps the multi to a voice type: 1 is BuJiaBei, 2 is JiaBei and 4 is ChaoJiJiaBei.
            // Any other value keeps BuJiaBei.
            string voiceName = "";
            TableVoiceHelper.JiaBeiType _type = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    _type = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    _type = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    _type = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }

            // hasSuperJiabei stays set until the end of the jiabei phase and makes the closing
            // delay 1 second instead of 0.5.
            if (userJiaBei.multi == 4)//如果有超级加倍，后续超级加倍的那个人出完牌后不许立马就结算，需要延迟一会
            {
                MonoSingleton<TiandilaiziManager>.Instance.hasSuperJiabei = true;
            }




            if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceName = TableVoiceHelper.JiaBei(MonoSingleton<TiandilaiziManager>.Instance.myGender, _type);
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceName = TableVoiceHelper.JiaBei(MonoSingleton<TiandilaiziManager>.Instance.rightGender, _type);
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voiceName = TableVoiceHelper.JiaBei(MonoSingleton<TiandilaiziManager>.Instance.leftGender, _type);
            }
            if (voiceName != null)
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }

            // Only the final jiabei broadcast hides the jiabei displays. canNext is cleared before
            // the delay and set again after it, so nothing else is dequeued meanwhile.
            if (userJiaBei.jiabei_end == true)
            {
                canNext = false;
                if (MonoSingleton<TiandilaiziManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);

                    MonoSingleton<TiandilaiziManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();
                canNext = true;
            }
        }
        /// <summary>
        /// 当有癞子时天地癞子的处理
        /// </summary>
        /// <param name="wildcard"></param>
        /// <returns></returns>
        IEnumerator WildcardHandler(TableCallWildCard wildcard)
        {
            // Ends the jiabei display, then reopens the queue before the 2.2 second dilz
            // animation, so later messages can be handled while it plays. Afterwards the hand is
            // re-sorted with dilz and redrawn with initShow false.
            yield return new WaitForSeconds(0.5f);
            myoperaCom.JiabeiEnd();
            leftoperaCom.JiabeiEnd();
            rightoperaCom.JiabeiEnd();
            canNext = true;//这一步是执行下面的动画
            _showSelectTDLZ.showLZAni(MonoSingleton<TiandilaiziManager>.Instance.dilz, 1);
            yield return new WaitForSeconds(2.2f);
            MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList = SetHandCardsSort(MonoSingleton<TiandilaiziManager>.Instance.tianlz >= 0, MonoSingleton<TiandilaiziManager>.Instance.dilz >= 0);
            SetCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList, myCardsTran, mycardslist, MonoSingleton<TiandilaiziManager>.Instance.tianlz, MonoSingleton<TiandilaiziManager>.Instance.dilz, false);

        }
        /// <summary>
        /// 开始游戏发牌的处理
        /// </summary>
        /// <param name="gameStart"></param>
        /// <returns></returns>
        IEnumerator GamestartHandler(TableCallGameStart gameStart, int baseMulti)
        {
            // After 1.5 seconds the hat flies to the dizhu's head. A dizhu opponent's card count
            // becomes 20.
            yield return new WaitForSeconds(1.5f);
            if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
            {
                dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
            }
            else
            {
                if (gameStart.stat.dizhu == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                {
                    tipCom.leftSeatCard = 20;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                }
                else if (gameStart.stat.dizhu == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                {
                    tipCom.rightSeatCard = 20;
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                }
            }

            yield return new WaitForSeconds(0.8f);//延时一下通知服务器广播的地主牌表现会快一点
            // With the base-card item open, the base cards are revealed with their multi unless
            // this seat already used the item, in which case they are only laid out. The flag is
            // then reset for the next hand. Without the item, the cards and multi are shown and
            // the matching voice plays.
            if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.enableBaseCardItem == (int)EnableBaseCardItem.Open)
            {
                if (!_usedBaseCardItem)
                {
                    topCom.SetBaseCardShow(gameStart.stat.basecard, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                }
                else
                {
                    topCom.DownCardShow(gameStart.stat.basecard, false);
                }
                _usedBaseCardItem = false;
            }
            else
            {
                topCom.DownCardShow(gameStart.stat.basecard, false);
                topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                string _voiceName = TableVoiceHelper.KaiDiPai(MonoSingleton<TiandilaiziManager>.Instance.myGender, gameStart.stat.basecard);
                if (_voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(_voiceName);
                }
            }

            // If the own seat is dizhu, the base cards are appended to mycards and the hand is
            // redrawn with them, and AddBaseCards animates their arrival. On a normal screen the
            // cells narrow first, because the hand now holds 20 cards.
            if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
            {
                List<CardInfo> _baseCardInfoList = new List<CardInfo>();

                if (!GameCommon.IsWideScreen())
                {
                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                }

                for (int i = 0; i < gameStart.stat.basecard.Count; i++)
                {
                    _baseCardInfoList.Add(new CardInfo(gameStart.stat.basecard[i]));
                }
                _baseCardInfoList = CardCommon.GetCardListSorted(_baseCardInfoList, false);
                for (int i = 0; i < gameStart.stat.basecard.Count; i++)
                {
                    mycards.Add(gameStart.stat.basecard[i]);
                }

                MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList = SetHandCardsSort(MonoSingleton<TiandilaiziManager>.Instance.tianlz >= 0, MonoSingleton<TiandilaiziManager>.Instance.dilz >= 0);
                SetCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList, myCardsTran, mycardslist, MonoSingleton<TiandilaiziManager>.Instance.tianlz, MonoSingleton<TiandilaiziManager>.Instance.dilz, false, _baseCardInfoList);
            }
            else
            {
                RestMyCardsNum();
            }

            MonoSingleton<TDLZAIHelp>.Instance.InitHandCardsForTip(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);//提前初始化没问题，底牌含有癞子也能正确识别，癞子就地癞子天癞子就天癞子；
            MonoSingleton<TiandilaiziManager>.Instance.UpdateMyWildCardList(MonoSingleton<TiandilaiziManager>.Instance.mycardInfoList);

            // The recorder and multiplier are refreshed from the game_start data, and the queue
            // reopens after a final 0.5 second pause.
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
            EventCenter.Instance.SendEvent(TableEventType.UpdateTableRecorder);
            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti);
            yield return new WaitForSeconds(0.5f);

            canNext = true;
        }
        /// <summary>
        /// 一般桌的昨家的准备开始处理
        /// </summary>
        /// <param name="callNext"></param>
        /// <returns></returns>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            //判断新的一轮
            MonoSingleton<TiandilaiziManager>.Instance.isNewRound = (callNext.stat.topseat == callNext.stat.nowop) || (callNext.stat.topseat == 0);
            // At the start of a new round the card recorder may show again, and when it shows
            // automatically it is reset.
            if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound)
            {
                //是新的一轮的时候，置记牌器可展示的状态
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    //自动显示的情况下，在新的一轮刷新记牌器。
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            // The own seat uses opTime, other seats use seenTime. Both values then drive the
            // seat's countdown.
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)//如果走的是自己的牌，那么展示自己的应该展示的操作时间
            {
                nextTime = callNext.opTime;

            }
            else
            {//否则显示的是玩家（座位2/3）或者 AI(座位2/3) 的应该展示的操作时间

                nextTime = callNext.seenTime;

            }
            if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
            {
                // Marks the own turn, restarts hints from the first one, and records when the turn
                // began for the chooser's clock.
                MonoSingleton<TiandilaiziManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;
                // In a new round, all three played-card areas are cleared after 0.5 seconds
                // because nothing needs to be beaten.
                if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<TiandilaiziManager>.Instance.isNewRound, nextTime, tipCard, MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are computed only when canCatchCardsServer is 1. Otherwise tipCard is
                    // passed on as the card message left it.
                    if (MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZTDLZCardHelperIE.Tips(mycards, MonoSingleton<TiandilaiziManager>.Instance.topcards, MonoSingleton<TiandilaiziManager>.Instance.topCardTypeId);
                        tipCard = DDZTDLZCardHelperIE.allTips;
                    }

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<TiandilaiziManager>.Instance.isNewRound, nextTime, tipCard, MonoSingleton<TiandilaiziManager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)//表现层一般手牌变化之后，通知操作的变化
            {
                if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound == true)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
            }
            // Reopens the queue once the current seat's controls are showing.
            canNext = true;
        }
        /// <summary>
        /// 游戏胜负结算的处理
        /// </summary>
        /// <returns></returns>
        IEnumerator GameWinHandler()
        {
            // Plays the settlement. It plays the gold fly, closes popups, and shows each seat's
            // remaining cards. A seat with no cards left gets the dawanla effect instead. Every
            // card is then grayed and head clicks are disabled.
            MonoSingleton<TiandilaiziManager>.Instance.PlayGameWinGoldFly();

            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            List<int> mycardJS = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.cards[MonoSingleton<TiandilaiziManager>.Instance.mySeatId - 1];

            // 无出
            if (mycardJS != null && mycardJS.Count > 0)//除空之外
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(mycardJS, mycardslist, _cardPrefab_M, 0, true);
            }
            else
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2.0f);
            }

            mycardJS = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.cards[MonoSingleton<TiandilaiziManager>.Instance.rightSeatId - 1];
            if (mycardJS != null && mycardJS.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(mycardJS, _cardPrefab_M, 0, true);
            }
            else
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2.0f);
            }

            mycardJS = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.cards[MonoSingleton<TiandilaiziManager>.Instance.leftSeatId - 1];
            if (mycardJS != null && mycardJS.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(mycardJS, _cardPrefab_M, 0, true);
            }
            else
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2.0f);
            }

            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            bool selfIsDizhu = MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId;

            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio(SoundConst.bgm_table);
            // The own result is a win when selfIsDizhu equals whether the dizhu won. A farmer with
            // dizhuwin 0 compares false with false and hears victory.
            SoundMgr.Instance.PlayVoice(selfIsDizhu == (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.dizhuwin == 1) ? SoundConst.victory : SoundConst.failure);

            yield return new WaitForSeconds(1.0f);

            // Extra waits before the result effect: 1.5 seconds when topCardTypeId is 14, and
            // another 1.5 seconds while the bullet reward effect plays.
            float _waitTime = 0;
            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.topCardTypeId == 14)//火箭春天太小了，这里延长一下播放时间
            {
                _waitTime = 1.5f;
            }
            yield return new WaitForSeconds(_waitTime);


            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            bool selfWin = false;
            // effDelay is 1.1 seconds when chuntian is greater than 1 and 0.6 seconds otherwise.
            // It is used both as the effect's timing argument and as the wait before the role
            // effects play.
            float effDelay = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            // Chooses the result effect by role and dizhuwin, and sets selfWin for the chuntian
            // voice below.
            if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
            {
                if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("dizhushengli/dizhushengli.prefab", transform, effDelay);
                    selfWin = true;
                }
                else
                {
                    MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("dizhushibai/dizhushibai.prefab", transform, effDelay);
                }
            }
            else if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.dizhuwin == 1)//这种情况下 对应天地癞子的时候，会出现我赢的情况许有特殊处理；
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("nongminshibai/nongminshibai.prefab", transform, effDelay);
            }
            else
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("nongminshengli/nongminshengli.prefab", transform, effDelay);
                selfWin = true;
            }
            yield return new WaitForSeconds(effDelay);
            yield return PlayJiesuanEffect(MonoSingleton<TiandilaiziManager>.Instance.gameWinData.roleEffects);
            // The settlement data is passed to TDLZJiesuanMgr only after the effects have played.
            MonoSingleton<TDLZJiesuanMgr>.Instance.ParseMsgGameWin();

            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f);

                string _voiceName = TableVoiceHelper.ChunTian(MonoSingleton<TiandilaiziManager>.Instance.myGender, selfWin);
                if (_voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(_voiceName);
                }
            }
            // Resetting tianlz and dilz to -1 means the next deal rewrites no cards until new
            // values arrive.
            MonoSingleton<TiandilaiziManager>.Instance.tianlz = -1;
            MonoSingleton<TiandilaiziManager>.Instance.dilz = -1;
            canNext = true;

        }
        private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
        {
        }
        /// <summary>
        /// 所有牌恢复癞子牌数值
        /// </summary>
        private void RestMyCardsNum()
        {
            // Rewrites mycards in place. Each plain card whose value mod 13 equals dilz becomes
            // dilz plus 52 + 8 − 6, which is dilz + 54. A match with tianlz becomes tianlz plus 52
            // + 17, which is tianlz + 69. For example, with dilz 3, card 16 gives 16 % 13 = 3 and
            // becomes 57. Jokers and cards already marked wild are skipped. dilz is checked first,
            // and a value of -1 never matches because % 13 of a non-negative number is 0 to 12.
            int dilzNum = MonoSingleton<TiandilaiziManager>.Instance.dilz + 52 + 8 - 6;
            int tianlzNum = MonoSingleton<TiandilaiziManager>.Instance.tianlz + 52 + 17;
            for (int i = 0; i < mycards.Count; i++)
            {
                if (!GameCommon.IsJoker(mycards[i]) && !GameCommon.IsWildCard(mycards[i]) && mycards[i] % 13 == MonoSingleton<TiandilaiziManager>.Instance.dilz)
                {
                    mycards[i] = dilzNum;
                }
                else if (!GameCommon.IsJoker(mycards[i]) && !GameCommon.IsWildCard(mycards[i]) && mycards[i] % 13 == MonoSingleton<TiandilaiziManager>.Instance.tianlz)
                {
                    mycards[i] = tianlzNum;
                }
            }
        }

        private List<CardInfo> SetHandCardsSort(bool includeTian, bool includeDi)
        {
            // Builds a sorted CardInfo list without changing mycards, using the same rewrite as
            // RestMyCardsNum. includeTian and includeDi turn each rewrite on separately. Callers
            // pass whether tianlz or dilz is 0 or more, so an unknown wild value leaves those
            // cards as they are.
            List<CardInfo> _newCardInfoList = new List<CardInfo>();
            int dilzNum = MonoSingleton<TiandilaiziManager>.Instance.dilz + 52 + 8 - 6;
            int tianlzNum = MonoSingleton<TiandilaiziManager>.Instance.tianlz + 52 + 17;
            for (int i = 0; i < mycards.Count; i++)
            {
                if (!GameCommon.IsJoker(mycards[i]) && !GameCommon.IsWildCard(mycards[i]) && mycards[i] % 13 == MonoSingleton<TiandilaiziManager>.Instance.dilz && includeDi)
                {
                    _newCardInfoList.Add(new CardInfo(dilzNum));
                }
                else if (!GameCommon.IsJoker(mycards[i]) && !GameCommon.IsWildCard(mycards[i]) && mycards[i] % 13 == MonoSingleton<TiandilaiziManager>.Instance.tianlz && includeTian)
                {
                    _newCardInfoList.Add(new CardInfo(tianlzNum));
                }
                else
                {
                    _newCardInfoList.Add(new CardInfo(mycards[i]));
                }
            }
            return CardCommon.GetCardListSorted(_newCardInfoList);
        }

        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<TDLZCardEndgameClickable> savelist, int tianlz, int dilz = -1, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            // Draws a card list under ptrans, reusing existing children by index and instantiating
            // new ones only past the current child count. Pointer listeners are attached once,
            // when a hand card is created, so reused cards keep them. Children past the list's
            // length are hidden, not destroyed. Nothing is drawn if the hand-card prefab has not
            // loaded yet.
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            QDebug.LogError(JsonMapper.ToJson(cardInfoList));
            savelist.Clear();
            List<int> basecardIndexList = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                TDLZCardEndgameClickable _cardClick;
                if (i < ptrans.childCount)
                {
                    _cardClick = ptrans.GetChild(i).GetComponent<TDLZCardEndgameClickable>();
                }
                else
                {
                    Transform _cardTran = GameObject.Instantiate<GameObject>(_cardPrefab, ptrans).transform;
                    _cardTran.LocalNormalize();
                    _cardClick = _cardTran.gameObject.AddComponent<TDLZCardEndgameClickable>();
                    _cardClick.transform.Find("Panel").SetTransActive(false);
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(_cardClick.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(_cardClick.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(_cardClick.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                savelist.Add(_cardClick);
                _cardClick.SetCardInfoByNum(cardInfoList[i].ServerNum, tianlz, dilz, initShow);
                _cardClick.gameObject.SetActive(true);
                // Without base cards, each card is reset to its resting position, deselected and
                // shown. With base cards, the Panel stays hidden on up to three matching
                // positions. Each position is recorded only once, and those positions are later
                // animated by AddBaseCards.
                if (baseCardInfoList == null)
                {
                    _cardClick.ResetLocalPosition();
                    _cardClick.SetSelected(false, false);
                    _cardClick.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && basecardIndexList.IndexOf(i) == -1 && basecardIndexList.Count < 3)
                        {
                            _cardClick.transform.Find("Panel").SetTransActive(false);
                            basecardIndexList.Add(i);
                        }
                    }
                }
                _cardClick.SetDizhuShow(false);
                _cardClick.SetZhaShow(false);
            }
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (i >= cardInfoList.Count)
                {
                    ptrans.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, basecardIndexList));
            }
        }
        private IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            // Waits 0.05 seconds, then deselects every card. Ordinary cards go back to rest;
            // base-card positions fade from alpha 0 to 1 over 0.25 seconds and play their drop
            // animation. lockCards blocks pointer handling for 1.5 seconds, and the wild-card
            // rewrite of mycards happens at the start of that lock.
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                TDLZCardEndgameClickable _cardClick = ptrans.GetChild(i).GetComponent<TDLZCardEndgameClickable>();
                _cardClick.SetSelected(false, false);
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    _cardClick.ResetLocalPosition();
                    _cardClick.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    _cardClick.SetBaseCardAniInitShow();
                    var canvasGroup = _cardClick.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    _cardClick.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            RestMyCardsNum();
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }
        /// <summary>
        /// 刷新地主标记牌上的地主头像
        /// </summary>
        private void ResetDizhuIconShow()
        {
            // Only the dizhu marks a card. The loop runs from the last child backwards and marks
            // the first active one, which is the end of the sorted hand.
            bool _selfIsDizhu = MonoSingleton<TiandilaiziManager>.Instance.mySeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
            if (!_selfIsDizhu)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<TDLZCardEndgameClickable>().SetDizhuShow(_selfIsDizhu);
                    return;
                }
            }
        }

        private void SelectedPlayCard(int selectedIndex)
        {
            // selectedIndex indexes the candidates kept by the last SendCardsHandler, so the
            // chooser must come from that same call.
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList),
                                                      MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<TiandilaiziManager>.Instance.tableInfo.tableId,
                                                      MonoSingleton<TiandilaiziManager>.Instance.mySeatId, MonoSingleton<TiandilaiziManager>.Instance.ccrc,
                                                      MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        private void LZAniStop(int type)
        {
            // Type 0 finishes the tianlz reveal and type 1 finishes the dilz reveal, matching the
            // LZAniType values set in HandleMessage.
            _showSelectTDLZ.gameObject.SetActive(false);
            if (type == 0)
            {
                topCom.TDLZCardShow(MonoSingleton<TiandilaiziManager>.Instance.tianlz, 0);
                topCom.cardMakerCom.ShowLZtype(MonoSingleton<TiandilaiziManager>.Instance.tianlz, 0);
            }
            else if (type == 1)
            {
                topCom.TDLZCardShow(MonoSingleton<TiandilaiziManager>.Instance.dilz, 1);
                topCom.cardMakerCom.ShowLZtype(MonoSingleton<TiandilaiziManager>.Instance.dilz, 1);
            }
        }

        #region 选牌

        /// <summary>
        /// Pressing a card stores it as the drag start and treats it as entered at once, so a tap
        /// with no movement selects a range of one card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            idnexCards = go.GetComponent<TDLZCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }
        /// <summary>
        /// Releasing the pointer finishes the drag selection, raises the reselect guide event and
        /// plays the click sound.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            setSelectEndStat();
            EventCenter.Instance.SendEvent(TableGuideEvent.ReSelectCards);
            SoundMgr.Instance.PlayVoice(SoundConst.click_cards);
        }
        /// <summary>
        /// Entering a card counts only while a drag start is set, so hovering without pressing
        /// selects nothing. The entered card becomes the drag end and the range is highlighted.
        /// </summary>
        void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan)
            {
                return;
            }
            endindexCards = go.GetComponent<TDLZCardEndgameClickable>();
            setSelectStat();
        }
        /// <summary>
        /// Settles the dragged range between the start and end indexes, whichever way the drag
        /// went. Unselected active cards in the range are collected by number and by index, already
        /// selected ones by index only, and the highlight is cleared on every card. If
        /// GetStreakList returns numbers, the selection becomes exactly the cards with those
        /// numbers. Otherwise the range is toggled: of three dragged cards with one already
        /// selected, the other two become selected and that one is deselected.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }


            List<int> nums = new List<int>();
            List<int> selectingnums = new List<int>();
            List<int> selectednums = new List<int>();
            int cardsindex1 = mycardslist.IndexOf(idnexCards);
            int cardsindex2 = mycardslist.IndexOf(endindexCards);
            if (cardsindex1 > cardsindex2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= cardsindex1 && i >= cardsindex2 && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            nums.Add(mycardslist[i].cardnum);
                            selectingnums.Add(i);
                        }
                        else
                            selectednums.Add(i);

                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= cardsindex1 && i <= cardsindex2 && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            nums.Add(mycardslist[i].cardnum);
                            selectingnums.Add(i);
                        }
                        else
                            selectednums.Add(i);
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }

            List<int> targetnums = DDZTDLZCardHelper.GetStreakList(nums);
            if (targetnums != null && targetnums.Count > 0)
            {
                for (int j = 0; j < mycardslist.Count; j++)
                {
                    mycardslist[j].SetSelected(targetnums.IndexOf(mycardslist[j].cardnum) != -1);
                }
            }
            else
            {
                for (int j = 0; j < mycardslist.Count; j++)
                {
                    if (selectingnums.IndexOf(j) != -1)
                    {
                        mycardslist[j].SetSelected(true);
                    }
                    if (selectednums.IndexOf(j) != -1)
                    {
                        mycardslist[j].SetSelected(false);
                    }
                }
            }
            idnexCards = null;
            endindexCards = null;
        }
        /// <summary>
        /// Highlights every card between the drag start and the card now under the pointer, and
        /// removes the highlight from all others.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }

            int cardsindex1 = mycardslist.IndexOf(idnexCards);
            int cardsindex2 = mycardslist.IndexOf(endindexCards);
            if (cardsindex1 > cardsindex2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= cardsindex1 && i >= cardsindex2)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= cardsindex1 && i <= cardsindex2)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
        }
        #endregion

        IEnumerator jizhaeff(int num)
        {
            // Hides all four indicators and shows the parent only when num is greater than 0.
            // Every indicator gets the short clip, and the one matching num gets the long clip.
            // For example, num 2 shows BombCount_2 with its particles for 0.5 seconds. After
            // another 0.4 seconds the parent is hidden again. A num above 4 shows the parent with
            // no indicator for 0.4 seconds.
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }

            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                default:
                    break;
            }
            if (num == 1)
            {
                zha1Obj.SetActive(true);
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }

        void TuoguanStateSet(bool state)
        {
            // Stores the tuoguan flag, which the pointer handlers check, and deselects every hand
            // card. Cards are grayed while the flag is true.
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (var _card in mycardslist)
            {
                _card.SetSelected(false);
                _card.SetCardGray(state);
            }
        }

        void ChangeBaseHideCardShow(int isShow)
        {
            // The position of the down-card row follows whether isShow equals the Open value, and
            // the wild-card row is shown only when isShow is 0.
            topCom.ChangeDownCardPos(isShow == (int)EnableBaseCardItem.Open);
            topCom.SwitchDownLZCardShow(isShow == 0);//改变自己下单牌的隐藏状态
        }

        void UpdateMyChipInfo()
        {
            // The own head shows the total of tableChip and chip.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        void WildTableModeTip(int bombCurrentMulti, List<int> outcards)
        {
            // Shows each guide tip at most twice in total across sessions, and at most once per
            // hand. total counts showings in PlayerPrefs; current is a per-hand flag that
            // ClearTipsFlag resets on game_ready and game_win. For example, the first Stick6 bomb
            // raises total from 0 to 1 and sets current, so a second bomb in the same hand shows
            // nothing. The wildcard tip also needs a wild card among the played cards.
            if ((int)BombMulti.Stick6 == bombCurrentMulti)
            {
                int total = PlayerPrefs.GetInt(TIPS_KEY_BOMB_TOTAL);
                int current = PlayerPrefs.GetInt(TIPS_KEY_BOMB_CURRENT);
                if (total < 2 && current == 0)
                {
                    total++;
                    PlayerPrefs.SetInt(TIPS_KEY_BOMB_TOTAL, total);
                    PlayerPrefs.SetInt(TIPS_KEY_BOMB_CURRENT, 1);
                    StartCoroutine(ShowGuideTips(_bombTips));
                }
            }
            else if ((int)BombMulti.Lz1Multi == bombCurrentMulti)
            {
                int total = PlayerPrefs.GetInt(TIPS_KEY_WILDCARD_TOTAL);
                int current = PlayerPrefs.GetInt(TIPS_KEY_WILDCARD_CURRENT);
                if (total < 2 && current == 0)
                {
                    //检测出牌有无癞子牌
                    bool hasWildcard = false;
                    for (int i = 0; i < outcards.Count; ++i)
                    {
                        if (GameCommon.IsWildCard(outcards[i]))
                        {
                            hasWildcard = true;
                            break;
                        }
                    }

                    if (hasWildcard)
                    {
                        total++;
                        PlayerPrefs.SetInt(TIPS_KEY_WILDCARD_TOTAL, total);
                        PlayerPrefs.SetInt(TIPS_KEY_WILDCARD_CURRENT, 1);
                        StartCoroutine(ShowGuideTips(_wildcardTips));
                    }
                }
            }
        }
        /// <summary>
        /// Shows the given guide panel for three seconds, then hides it.
        /// </summary>
        IEnumerator ShowGuideTips(Transform trans)
        {
            trans.gameObject.SetActive(true);
            yield return new WaitForSeconds(3f);
            trans.gameObject.SetActive(false);
        }

        /// <summary>
        /// 每局开始清空提示
        /// </summary>
        void ClearTipsFlag()
        {
            PlayerPrefs.SetInt(TIPS_KEY_BOMB_CURRENT, 0);
            PlayerPrefs.SetInt(TIPS_KEY_WILDCARD_CURRENT, 0);
        }

        /// <summary>
        /// Shows the cached base cards with the description and multi from the parameter.
        /// _usedBaseCardItem is set so that GamestartHandler only lays the cards out later. Both
        /// the SetBaseCardShow event and the showBaseCard response come here.
        /// </summary>
        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam temp = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, temp.bcdesc, temp.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.config.basemulti, temp.bcmulti);
            }
        }
        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        /// <summary>
        /// Set only for the 1.5 seconds of the base-card arrival in AddBaseCards; the pointer
        /// handlers ignore input while it is true.
        /// </summary>
        bool lockCards;
        ShowSelectTDLZ _showSelectTDLZ;
        TDLZTableFxCtrl _tdlzTableFxCtrl;
        /// <summary>
        /// True once this seat has revealed the base cards with the item during the current hand.
        /// It is cleared at game_ready, when the item is offered again on reconnect, and after
        /// game_start uses it.
        /// </summary>
        bool _usedBaseCardItem;
        /// <summary>
        /// PlayerPrefs keys used by WildTableModeTip and ClearTipsFlag. The TOTAL keys persist
        /// between sessions; the CURRENT keys are reset at every hand.
        /// </summary>
        const string TIPS_KEY_WILDCARD_TOTAL = "wildcard_tips_total";
        const string TIPS_KEY_BOMB_TOTAL = "bomb_tips_total";
        const string TIPS_KEY_WILDCARD_CURRENT = "wildcard_tips_current";
        const string TIPS_KEY_BOMB_CURRENT = "bomb_tips_current";


        //桌子引导
        TableGuide tableGuide;
        TableBFGetReward tableBFGetReward;
        /// <summary>
        /// Drag start and end cards for hand selection. setSelectEndStat sets both back to null
        /// when a drag finishes.
        /// </summary>
        TDLZCardEndgameClickable idnexCards = null;
        TDLZCardEndgameClickable endindexCards = null;
        #region 装饰自己的装饰数据更新时 设置装饰数据
        /// <summary>
        /// Runs only when DecorationMgr reports that all_wear_change is set. It then redecorates
        /// the own head and clock and updates the top red point.
        /// </summary>
        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            //更新自己的装饰
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(SeatPosition.MyPos);
            topCom.Updateredpoint();
        }
        #endregion
        #endregion

    }
}
