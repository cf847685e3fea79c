/*
 * A card-table view that wires up its child panels, seat heads, effect control and guide
 * components in initView and handles the table's UI events. OnAddListener and OnRemoveListener
 * subscribe and unsubscribe the same handlers on the shared EventCenter, so a handler runs only
 * while the view is listening. Handlers read state kept on the DLJingdianManager, SniperAnchorMgr
 * and DefendingAnchorMgr singletons and turn it into gold updates, competition panels, opened or
 * closed windows, or a flying effect over a player's head. playingEffectCount ties a running
 * effect count to whether the effect camera renders. Guide clicks send
 * UI_TABLEXL_GUIDE_MSGCONTINUE back through the EventCenter.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        #region 变量声明
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";//扑克牌预设
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";//扑克牌预设
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/tou_you/TableTouYouEffect.prefab";//头游预设
        GameObject _touyouEffectPrefab;
        Transform _touYouAniNode;
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        public GameObject zhaparentObj;//炸栏父节点
        public GameObject zha1Obj, zha2Obj, zha3Obj, zha4Obj;//炸弹
        Transform myBombSelectFrameTran;//炸弹选择框Tran
        Transform mySelectFrameTran;//普通牌出牌选择框Tran
        private Button btnMaskBg;
        Transform myCardsFireTran;
        Transform myCardsTran;

        List<int> mycards;
        List<int> mycardZhaList;
        List<List<int>> tipCard;
        private int tipIndex;

        private DLJDTopComment topCom;//顶部节点
        private DLJDTipComment tipCom;//提示节点
        private DLJDBottomComment bottomCom;//底部节点
        private Transform effectPoolTrans;

        private GameObject _effectCameraObj;
        private Camera _effectCamera;

        /// <summary>
        /// Backing count of effects now playing; change it only through playingEffectCount so the
        /// effect camera state is updated too.
        /// </summary>
        private int _playingEffectCount;

        /// <summary>
        /// Setting this also switches the effect camera. With quality below 2 the camera renders
        /// only while the count is not zero; at quality 2 or higher it is kept off whatever the
        /// count is. Example at quality 1: 0 plus 1 gives 1 and enables it, then 1 minus 1 gives 0
        /// and disables it.
        /// </summary>
        private int playingEffectCount
        {
            get => _playingEffectCount;
            set
            {
                _playingEffectCount = value;
                // Unity's bool conversion is false for a null or destroyed camera, so the count
                // can still be tracked before a camera exists.
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }


        private GuideDLJDMyPlayerComment myoperaCom;//自己操作面板
        private DLJDRightPlayerComment rightoperaCom;//右侧玩家操作面板
        private DLJDLeftPlayerComment leftoperaCom;//左侧玩家操作面板
        private DLJDHeadPlayerInfo leftPlayerHead;//左边玩家头像
        private DLJDHeadPlayerInfo rightPlayerHead;//右边玩家头像
        private DLJDHeadPlayerInfo myPlayerHead;//玩家自己头像
        private UIMagicFaceCom magicFaceCom;//魔法表情节点

        private UIDizhuMaoFly dizhuMaoFlyCom;

        private bool isinitfinsh = false;

        //解决客户端卡顿，引起player引用变成空导致表情表现出现麻烦
        private bool canNext = false;//标记玩家开始拿手牌是否完成
        //是否托管
        private bool tuoguan = false;
        private JDSelectDiverseOutCard selectDiverseOutCard;
        private List<CardGroupGo> _selectableAllCardGroup;
        private DateTime TempSetOpTime;
        private int nextTime = 0;
        private DLJDTableFxCtrl _jdTableFxCtrl;
        bool lockCards = false;
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;

        private bool isBombGoGo;
        private bool isBombGoLaizi;

        List<List<int>> mycardZhaDict;
        #endregion

        #region Unity回调函数
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        GameObject sniperAnchorObj;
        Transform targetTaskNode;
        DoubleLandlord _doubleLandlordView;
        GuideUIComment guideUIComment;
        Button btnGuideClick;
        Transform lastbombTrans;
        //说明解释2023/05/06:为了控制动画的执行顺序 在需要顺序的地方用list控制动画的添加
        private List<Sequence> sequences = new List<Sequence>();
        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;
        /// <summary>
        /// Static, so this dictionary is shared by every instance of the view rather than rebuilt
        /// per table.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        private int LayerUI;


        #endregion
        //添加事件和移除事件
        #region 添加/移除事件
        #region 添加事件监听
        public override void OnAddListener()
        {
            // Runs the base registrations first, then this view's own. Every handler added here
            // has a matching Unregister call in OnRemoveListener; a new handler added here needs
            // its pair there, or it keeps firing after removal.
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // Raw numeric event ids are registered the same way as the named UIEventType values
            // and must be removed with the same number.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, ShowScoreboardBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);

            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);

            // JinbibuzuClose is bound to two different close events, and both bindings are removed
            // again.
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, UpdateSystemComRank);
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_COMPETITION_CLICK, SendSystemComInfo);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED,DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);

            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);


        }
        #endregion

        #region 移除事件监听
        public override void OnRemoveListener()
        {
            // Unregisters the exact delegate and event pairs added in OnAddListener, in a
            // different order; only the pairing matters, not the order.
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);//协议服务器回复断线重连
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, ShowScoreboardBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);

            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, UpdateSystemComRank);
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_COMPETITION_CLICK, SendSystemComInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED,DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);
            
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }
        #endregion

        #endregion


        /// <summary>
        /// Event entry point for changing the effect count; a negative count lowers it, and going
        /// through the property toggles the effect camera.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }

        /// <summary>
        /// Hides the competition info only when both the new-year competition state and the anchor
        /// competition state are 0. If either is nonzero the panel is shown and its
        /// UISelfBuiltComAnchorInTable data is refreshed.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                // Reached only when the new-year state is 0; the anchor competition state then
                // decides.
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                    return;
                }

                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
                return;
            }
            bottomCom.competitionInfo.gameObject.SetActive(true);
            bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();

        }

        /// <summary>
        /// Updates the gold shown on the head of the seat that paid in tableBuyCoinInfo. Only the
        /// local player's head is called with true as the second argument. A seat matching none of
        /// the three ids changes nothing.
        /// </summary>
        private void RefrashBuyCoin()
        {
            // paySeatIndex is shifted up by one before it is compared with the seat ids, so a
            // paySeatIndex of 0 matches a seat id of 1.
            var seatIndex = MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (seatIndex == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip, false);
                return;
            }
            if (seatIndex == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip, false);
                return;
            }
            if (seatIndex == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip, true);
                return;
            }
        }

        /// <summary>
        /// Shows the start button again when either of the two close events it is registered for
        /// arrives.
        /// </summary>
        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("tester say 显示开始按钮");
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Binds the Btntest child's click to play the 2D bomb effect at BottomParent/FxPai, taking
        /// values from bombTable in order.
        /// </summary>
        private void test(List<int> bombTable)
        {
            int index = 0;
            // The lambda captures index, so each click uses the next entry of bombTable: the first
            // click uses entry 0, the second entry 1.
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.Find("BottomParent/FxPai"), bombTable[index]);
                index++;
            });
        }

        //初始化
        public override void initView()
        {
            List<int> test2 =new List<int>(){ 4,9,15,18};
            test(test2);
            //数据初始化
            MonoSingleton<DLJingdianManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // TryAddComponent reuses an existing DLJDTableFxCtrl on this object. _uiTableJD is
            // cleared and _guideUITableJD set, so the effect control is pointed at this guide
            // view.
            _jdTableFxCtrl = this.gameObject.TryAddComponent<DLJDTableFxCtrl>();
            _jdTableFxCtrl._uiTableJD = null;
            _jdTableFxCtrl._guideUITableJD = this;
            tableGuide = this.transform.Find("UITableGuide").gameObject.TryAddComponent<TableGuide>();
            tableBFGetReward = this.transform.Find("BottomParent/UITableGetReward").gameObject.TryAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);
            // This manager's message handlers are registered, and UNRegisterMsg is then called on
            // every other game manager listed below, before any server requests are sent.
            MonoSingleton<DLJingdianManager>.Instance.RegisterMsg();

            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();

            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();

            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();

            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            // Both refresh requests go out here; their answers come back through events such as
            // UI_ANCHOR_REFRASH_TABLE_INFOS, handled by RefrashCompetitionInfo.
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();

            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;

            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            targetTaskNode = transform.Find("flyParent/taskNode");

            // On wide screens the task node is moved 50 units left from its prefab position.
            if(GameCommon.IsWideScreen())
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);

            // The top, tip and bottom panels are created with AddComponent before anything calls
            // UpdateState or Init on them.
            topCom = transform.Find("TopParent").gameObject.AddComponent<DLJDTopComment>();
            topCom.UpdateState(10);
            topCom.SetDownCardCountAndPos();
            tipCom = transform.Find("TipParent").gameObject.AddComponent<DLJDTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DLJDBottomComment>();
            // tiaofuObj is assigned before bottomCom.Init() runs.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GuideDLJDMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<DLJDRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<DLJDLeftPlayerComment>();


            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DLJDHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DLJDHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DLJDHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);


            //添加监听事件
            FXBox = transform.Find("Fx");
            sniperAnchorFx = this.FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            // All four out-card buttons, active or inactive and with or without hint, send cards
            // through the same SendCardsHandler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);

            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });
            // The diverse out-card chooser is initialised and then hidden until it is needed.
            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.TryAddComponent<JDSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            //遮罩按钮
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A click on the background mask first stops the running guide. It then clears the
            // selection of every card in mycardslist.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, btn =>
            {
                tableGuide.ToStopGuide();
                // The continue message is sent only when it is the local player's turn, the round
                // is not new and canCatchCardsServer is 0.
                if (MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn && !MonoSingleton<DLJingdianManager>.Instance.isNewRound && MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer == 0)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                }
                // With no cards in mycardslist there is nothing to deselect, so the handler stops
                // here.
                if (mycardslist.Count <= 0)
                    return;
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false);
                }
            },playSfx:true);
            // On wide screens only the local player's head gets a new parent. On normal screens
            // the left and right heads and operating panels also move under their NormalScreen
            // containers.
            Transform parent;

            //----------适配宽屏
            if (GameCommon.IsWideScreen())
            {
                parent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                parent = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform parentLeft = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform parentRight = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform operatingLeft = transform.Find("Operatings/LeftNormalScreen");
                Transform operatingRight = transform.Find("Operatings/RightNormalScreen");
                // Assigning transform.parent keeps world positions, so these nodes keep their
                // place on screen while their parent changes.
                leftoperaCom.transform.parent = operatingLeft;
                rightoperaCom.transform.parent = operatingRight;
                leftPlayerHead.transform.parent = parentLeft;
                rightPlayerHead.transform.parent = parentRight;
            }

            // SetParent without a second argument also keeps the head's world position.
            myPlayerHead.transform.SetParent(parent);


            //----------------------------------
            if (!MonoSingleton<DLJingdianManager>.Instance.inQuene)
            {
                // Outside the queue the tip panel gets state 10, the down cards are hidden and the
                // fake table buy panel is shown. In the queue the tip panel gets state 99 and
                // state 1 of the FUHAODUOBAO event is sent instead.
                tipCom.UpdateState(10);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);

                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            }
            else
            {
                tipCom.UpdateState(99);
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
            }
            // innerTable is reset to 0 each time the view is initialised.
            MonoSingleton<DLJingdianManager>.Instance.innerTable = 0;
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // The head send and receive anchors are passed in matching order: mine, left, right,
            // then null for the fourth slot in both groups.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);
            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly>();
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
            // GameObjectEx.TryAddComponent is used here, so a DoubleLandlord or GuideUIComment
            // already on the node is reused instead of duplicated.
            _doubleLandlordView = GameObjectEx.TryAddComponent<DoubleLandlord>(transform.Find("DoubleLandlord").gameObject);
            _touYouAniNode = transform.Find("Operatings_vertical/touYouAniNode");
            guideUIComment = GameObjectEx.TryAddComponent<GuideUIComment>(transform.Find("GuideUIComment").gameObject);
            GameObjectEx.SetActiveEx(guideUIComment.gameObject, true);
            btnGuideClick = transform.Find("GuideClick").GetComponent<Button>();
            // The guide click area sends the same continue event as the mask, but without checking
            // turn or round state.
            GameCommon.RegisterButtonClickEvent(btnGuideClick, btn =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
        }

        /// <summary>
        /// Opens the fail, matching or matched window for a match result of 0, 1 or 2. The radar
        /// window is closed afterwards for any result, including values that open nothing.
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            var re = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (re.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (re.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (re.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>(true);
        }

        /// <summary>
        /// The defending-anchor codes run in a different order from the sniper ones: 1 opens the
        /// matched window and 2 opens the matching window.
        /// </summary>
        private void DefendingAnchorMatchResultHandler()
        {
            var matchResult = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            // Only a queue result of 0 closes the matching radar window.
            if (matchResult.queueResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>(true);
            }
            else if (matchResult.queueResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (matchResult.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            // The main and sponsor rank windows are closed whatever the queue result.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>(true);
        }

        /// <summary>
        /// Maps the sniper result code to a single result window; a code outside 0 to 3 opens
        /// nothing.
        /// </summary>
        private void SniperAnchorGameResult()
        {
            var res = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (res.result == 0)    //狙击失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (res.result == 1) //狙击成功
            {
                // Within a success, a count of 0 selects the big-success window and any other
                // count selects the normal one.
                if (res.count == 0) //狙击大成功
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (res.result == 2)  //防守失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (res.result == 3)  //防守成功
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        /// <summary>
        /// Maps gameResult 0 to 4 to one window each; any other value opens nothing.
        /// </summary>
        private void DefendingAnchorGameResult()
        {
            var res = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (res.gameResult == 0)   //防守成功
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (res.gameResult == 1) //防守失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (res.gameResult == 2)  //防守失败 战败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (res.gameResult == 3)  //阶段胜利/挑战成功
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (res.gameResult == 4)  //阶级失败/挑战失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        /// <summary>
        /// Flies a copy of the sniper effect from the FXBox position to the anchor point on the
        /// head of the player whose uid equals the match result's streamerId. With no match result
        /// it does nothing.
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            if(Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }


            Transform pos = null;
            var id = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            // Each of mySeatId, leftSeatId and rightSeatId must be a key in tableseatDict, or the
            // dictionary lookup throws.
            if (id == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (id == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;
            }
            else if (id == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                // A streamerId matching none of the three seats falls back to the right player's
                // anchor point.
                pos = rightPlayerHead.sniperAnchorPos;
            }

            // Any earlier copy is destroyed first, so only one effect copy exists at a time.
            if(sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            // Instantiate with true keeps the copy at the template's world position while it
            // becomes a child of the chosen anchor.
            sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            // Restarts the start clip from its beginning on layer 0 before the flight begins.
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start",0,0);
            // Tweens a progress value from 0 to 1 over one second with InSine easing. Each step
            // sets the copy's world position to Parabola applied to the FXBox position, the anchor
            // position, 3 and the progress value.
            DOTween.To((float value) =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
            }, 0, 1, 1).SetEase(Ease.InSine).onComplete += () =>
            {
                // When the flight completes, the animator is played again with state hash 0 on its
                // default layer.
                animator.Play(0);
            };
        }
        private void DefendingAnchorPlayEffect()
        {
        }

        /// <summary>
        /// Opens the radar window whenever the radar-miss event arrives.
        /// </summary>
        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }
    }
}
