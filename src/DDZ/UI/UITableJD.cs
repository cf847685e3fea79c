/*
 * Runs the three-seat card table screen. initView attaches child components, OnEnable starts
 * LoadRes to load the card prefabs and the effect camera, and once isinitfinsh is set Update takes
 * server actions off JingdianManager.actionList, at most one per frame. canNext keeps those
 * actions in order: a handler that defers work to a coroutine clears it, and that coroutine sets
 * it again when its animations end. table_info maps server seats 1–3 onto my, left and right views
 * through tableseatDict, and later handlers use those seat ids. mycards (server numbers) and
 * mycardslist (card views in hand order) feed selection, hints and play sending, while effects are
 * pooled by path in the static bbEffectDict.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DG.Tweening;
using LitJson;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AnimationState = UnityEngine.AnimationState;

namespace DDZ.UI
{
    public class UITableJD : UITableBaseView
    {
        /// <summary>
        /// Address of the hand card prefab loaded in LoadRes. SetCardList returns without building
        /// anything while _cardPrefab is still null, so hands cannot be laid out before loading
        /// ends.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Address of the played-card prefab. It is handed as _cardPrefab_M to the operating
        /// components whenever they lay out cards a seat has played, including the leftover hands
        /// at game end.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        /// <summary>
        /// Parent of the four bomb-count badges animated by jizhaeff. initView assigns it and the
        /// four zha objects by path lookup, which replaces any value set in the inspector.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;
        private GameObject chaoyueVoiceObj;
        private Button btnMaskBg;
        private Transform myCardsFireTran;
        private Transform myCardsTran;
        private List<int> mycards;
        /// <summary>
        /// Server numbers returned by DDZJDCardHelper.FindZhadanList for mycards. SetCardList and
        /// ResetMyCards turn on SetZhaShow for every card view whose number is in this list.
        /// </summary>
        private List<int> mycardZhaList;
        /// <summary>
        /// Hint groups taken from DDZJDCardHelperIE.allTips after the hint coroutine runs. TipCards
        /// selects one group per press and steps through them with tipIndex.
        /// </summary>
        private List<List<int>> tipCard;
        /// <summary>
        /// Index of the hint group TipCards selects next. It is set to 0 when my turn starts and
        /// wraps back to 0 after the last group.
        /// </summary>
        private int tipIndex;
        private JDTopComment topCom;
        private JDTipComment tipCom;
        private Text roomDesc;
        private JDBottomComment bottomCom;
        private Transform effectPoolTrans;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// Backing store for playingEffectCount. Write through the property so that the effect
        /// camera is switched on and off with it.
        /// </summary>
        private int _playingEffectCount;
        private JDMyPlayerComment myoperaCom;
        private JDRightPlayerComment rightoperaCom;
        private JDLeftPlayerComment leftoperaCom;
        private JDHeadPlayerInfo leftPlayerHead;
        private JDHeadPlayerInfo rightPlayerHead;
        private JDHeadPlayerInfo myPlayerHead;
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;
        /// <summary>
        /// Becomes true only at the end of LoadRes. Update does not touch the action queue before
        /// then.
        /// </summary>
        private bool isinitfinsh;
        /// <summary>
        /// Gate for HandleMessage: an action is dequeued only while this is true. A handler that
        /// clears it hands the release to a coroutine, so the next action never starts during the
        /// previous one's animation. A branch that clears it without a path that sets it again
        /// would stop the whole queue.
        /// </summary>
        private bool canNext;
        /// <summary>
        /// Robot state set by TuoguanStateSet. While it is true, every pointer handler ignores
        /// touches on hand cards.
        /// </summary>
        private bool tuoguan;
        private JDSelectDiverseOutCard selectDiverseOutCard;
        /// <summary>
        /// Candidate card groups from the latest play attempt. SelectedPlayCard indexes into this
        /// list when the type chooser answers, so the list must not be replaced while the chooser
        /// is open.
        /// </summary>
        private List<CardGroupGo> _selectableAllCardGroup;
        /// <summary>
        /// Moment my turn started, recorded in NextHandler. Together with nextTime it lets the type
        /// chooser clock show the countdown that is already running.
        /// </summary>
        private DateTime TempSetOpTime;
        private int nextTime;
        private JDTableFxCtrl _jdTableFxCtrl;
        /// <summary>
        /// True for the 1.5 seconds in which AddBaseCards animates the base cards into my hand. All
        /// pointer handlers return early while it is set.
        /// </summary>
        private bool lockCards;
        /// <summary>
        /// Records that the base-card item already revealed the base cards this game, so the
        /// game_start branch skips its own reveal. That branch clears it afterwards.
        /// </summary>
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        /// <summary>
        /// Play-mode flags set from tableInfo.playMode in table_info: isBombGoGo for "combo_bomb"
        /// and isBombGoLaizi for "combo_bomb_laizi". They decide which card-type helper, hint rule,
        /// drag rule and bomb marking apply.
        /// </summary>
        private bool isBombGoGo;
        private bool isBombGoLaizi;
        /// <summary>
        /// Bomb groups from DDZBoomGoCardHelper.CheckBomb for mycards. The first number of each
        /// group locates the card that gets the badge and the frame, and the group size gives the
        /// badge count and the frame width.
        /// </summary>
        private List<List<int>> mycardZhaDict;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private Transform targetTaskNode;
        public bool comboBombAdvancedEffect;
        /// <summary>
        /// Running TableinfoHandler, kept so that a later table_info can stop it before starting a
        /// new one.
        /// </summary>
        private Coroutine tableInfoHandlerCoroutine;
        /// <summary>
        /// Operating component of the seat holding the top play. The card branch passes the old
        /// value to this play's handler and then moves the field to the new top seat.
        /// </summary>
        private Transform lastbombTrans;
        /// <summary>
        /// Deal tweens created by SetCardList, each tagged with its loop index as a string id.
        /// ClearSendCardAni kills them by those ids.
        /// </summary>
        private List<DG.Tweening.Sequence> sequences;
        /// <summary>
        /// Card view where the current drag started; endindexCards is the view entered last. The
        /// range between their indexes in mycardslist is what the drag covers.
        /// </summary>
        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;
        /// <summary>
        /// Pooled effect instances keyed by resource path. The field is static, so every instance
        /// of this view shares it. OnDisable sets it to null and PreLoadAllEffect creates it again.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        /// <summary>
        /// Layer id of "UI", given to effect objects by Set3DeffectLayer.
        /// </summary>
        private int LayerUI;
        /// <summary>
        /// Hand cell sizes. The narrow one is used when the hand holds more than 17 cards on a
        /// screen that is not wide, and the wide one otherwise.
        /// </summary>
        private Vector2 wideSpace = new Vector2(166f, 214f);
        private Vector2 narrowSpace = new Vector2(158f, 214f);
        /// <summary>
        /// Card views of my hand in display order, filled by SetCardList. Drag ranges use positions
        /// in this list, so it has to follow the child order of myCardsTran.
        /// </summary>
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        /// <summary>
        /// Base cards that the base-card item can reveal, stored from game_ready or a reconnect
        /// snapshot so SetBaseCardShow can show them later.
        /// </summary>
        public List<int> basecardShow = new List<int>();
        private int indes = 19;

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni); //显示选择牌型动画
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // Events 1310 and 1100 are registered by number rather than by UIEventType, and
            // OnRemoveListener must unregister the same numbers. UI_ShengChang_CLOSE and
            // UI_JINBIBUZU_CLOSE both lead to JinbibuzuClose.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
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
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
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
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED, DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            }

        /// <summary>
        /// Mirrors OnAddListener call for call. An event added there needs an Unregister here with
        /// the same id and delegate, or the handler stays bound after the view goes away.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose); 
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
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
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHVIEWCLOSED, DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            }

        /// <summary>
        /// Takes signed deltas through UI_CHENGHAO_ADD_BLOOM (SetRocketStandBy sends +1 and −1) and
        /// goes through the property so the effect camera follows the count.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }
        /// <summary>
        /// Number of effects now playing. At quality below 2 the setter turns the effect camera on
        /// exactly while the count is non-zero; at quality 2 or above it keeps the camera off.
        /// Every increment needs its decrement, because any non-zero count keeps the camera on.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                // The camera exists only after LoadRes has created it; until then a new count is
                // stored and no camera is touched.
                if (_effectCamera != null)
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
        /// <summary>
        /// The panel is hidden only when both the new-year and the anchor competition states are 0.
        /// If either one is non-zero, the panel is shown and asked to refresh its data.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                    return;
                }
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        private void RefrashBuyCoin()
        {
            // paySeatIndex counts from 0 while seat ids run 1–3, hence the +1; index 0 updates
            // whichever head shows seat 1. Only my head gets the extra true argument. An id
            // matching none of the three seats changes nothing.
            var buyCoinSeatId = MonoSingleton<JingdianManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (buyCoinSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<JingdianManager>.Instance.tableBuyCoinInfo.finalChip);
            else if (buyCoinSeatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<JingdianManager>.Instance.tableBuyCoinInfo.finalChip);
            else if (buyCoinSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<JingdianManager>.Instance.tableBuyCoinInfo.finalChip, true);
        }

        public void JinbibuzuClose()
        {
            // Reached from both the UI_JINBIBUZU_CLOSE and the UI_ShengChang_CLOSE events.
            GameCommon.ColorDebug("devuser say 显示开始按钮", null);
            tipCom.startBtn.gameObject.SetActive(true);
        }
        public void ShowRoomDesc()
        {
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Nothing is shown until both the room info and the RoomDesc label exist. The text is
            // the room name followed by the base score converted for display.
            if (roomInfo != null && roomDesc != null)
            {
                roomDesc.gameObject.SetActiveEx(true);
                roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
            }
        }


        /// <summary>
        /// Hooks the Btntest button so each click plays the bomb effect id at btnIndex in bombTable
        /// on the FxPai node. The lambda captures btnIndex, which grows by one after every click.
        /// </summary>
        void test(List<int> bombTable)
        {
            int btnIndex = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick
                .AddListener(()=>
                {
                    JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001,transform.Find("BottomParent/FxPai"), bombTable[btnIndex],null,null);
                    btnIndex++;
                });
        }
        
        /// <summary>
        /// Sets the view up once: moves message handling to JingdianManager, attaches child
        /// components found by path, wires the buttons and picks parents for the screen shape.
        /// Later handlers depend on the fields set here, and OnEnable reads bottomCom.tiaofuObj,
        /// which is assigned here.
        /// </summary>
        public override void initView()
        {
            var bombTable = new List<int>()
            {
                
                4,9,15,18
            };
            test(bombTable);
            MonoSingleton<JingdianManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            _jdTableFxCtrl = transform.gameObject.GetOrAddComponent<JDTableFxCtrl>();
            _jdTableFxCtrl._uiTableJD = this;
            tableGuide = transform.Find("UITableGuide").gameObject.GetOrAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);

            // JingdianManager is registered and every other mode manager is unregistered, so
            // server messages for this table go to one manager only.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.RegisterMsg();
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
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();

            // Badge objects used by jizhaeff. Their paths under jizha have to exist in the prefab,
            // because a null result from Find throws on the .gameObject access that follows.
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            targetTaskNode = transform.Find("flyParent/taskNode");
            // On wide screens the task node moves 50 units to the left.
            if (GameCommon.IsWideScreen())
                targetTaskNode.localPosition += new Vector3(-50, 0);

            // AddComponent always adds a new component, so calling initView a second time on the
            // same object would attach duplicates next to these.
            topCom = transform.Find("TopParent").gameObject.AddComponent<JDTopComment>();
            topCom.UpdateState(10);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<JDTipComment>();

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            ShowRoomDesc();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<JDBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);

            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            // Operating components for the three seats. Their UpdateState and Opreate calls are
            // how the action handlers below drive each seat's buttons, clocks and played cards.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<JDMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<JDRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<JDLeftPlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<JDHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<JDHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<JDHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();
            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;

            // The active and inactive play buttons, with and without hint, all call
            // SendCardsHandler. Which button is pressed does not change what gets sent; checking
            // happens inside the handler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);

            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);

            myoperaCom.unactiveHintBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TipCards(); });

            // The type chooser starts hidden. SendCardsHandlerNormal fills and shows it when a
            // selection can be read as more than one play.
            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<JDSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();

            // A tap on the background also passes: when it is my turn, not a new round, and
            // canCatchCardsServer is 0, an empty card list is sent as my play. After that every
            // selected card is deselected.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                //解决新手引导遮罩出牌的漏洞
                EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
                tableGuide.ToStopGuide();
                if (MonoSingleton<JingdianManager>.Instance.isMyOutTurn && !MonoSingleton<JingdianManager>.Instance.isNewRound
                    && MonoSingleton<JingdianManager>.Instance.canCatchCardsServer == 0)
                {
                    // An empty list sends no cards, and ccrc is the counter stored from the latest
                    // stat the queue processed.
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<JingdianManager>.Instance.tableInfo.tableId,
                        MonoSingleton<JingdianManager>.Instance.mySeatId,
                        MonoSingleton<JingdianManager>.Instance.ccrc);
                }

                if (mycardslist.Count <= 0)
                {
                    return;
                }

                foreach (var item in mycardslist)
                {
                    item.SetSelected(false);
                }
            });

            // My head goes under the wide or normal-screen anchor. On normal screens the other two
            // heads and operating components also move to their normal-screen anchors. SetParent
            // with one argument keeps each object's world position.
            Transform headPlayerticMseat;

            if (GameCommon.IsWideScreen())
            {
                headPlayerticMseat = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                headPlayerticMseat = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform headPlayerLeft = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform headPlayerRight = transform.Find("OtherHeadParent/RightNormalScreen");

                Transform operaPlayerLeft = transform.Find("Operatings/LeftNormalScreen");
                Transform operaPlayerRight = transform.Find("Operatings/RightNormalScreen");
                leftoperaCom.transform.SetParent(operaPlayerLeft);
                rightoperaCom.transform.SetParent(operaPlayerRight);

                leftPlayerHead.transform.SetParent(headPlayerLeft);
                rightPlayerHead.transform.SetParent(headPlayerRight);
            }
            myPlayerHead.transform.SetParent(headPlayerticMseat);
            // When not yet queued the table shows state 10 and the buy panel. When already queued
            // it shows state 99 and a different FUHAODUOBAO state event.
            if (!MonoSingleton<JingdianManager>.Instance.inQuene)
            {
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
            // innerTable stays 0 until a table_info or game_ready action sets it to 1.
            MonoSingleton<JingdianManager>.Instance.innerTable = 0;
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos);

            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            // Parent for bomb frame clones and the frame template that SetZhaSelectFrame copies.
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }
        
        private void SniperAnchorMatchResult()
        {
            var res = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // Result 1 opens the matching view and 2 the matched view; the radar view is closed
            // whatever the result, and other values open nothing.
            int matchresult = res.result;
            if (matchresult == 0) // 匹配超时服务端匹配失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (matchresult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (matchresult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        private void DefendingAnchorMatchResultHandler()
        {
            var res = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            // Result 0 opens the fail view and also closes the matching radar. 1 opens the matched
            // view and 2 the matching view. The main and sponsor rank views close in every case.
            int matchresult = res.queueResult;
            if (matchresult == 0) // 匹配超时服务端匹配失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
            }
            else if (matchresult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (matchresult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
        }
        
        private void SniperAnchorGameResult()
        {
            var res = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            int gameresult = res.result;
            // For result 1, count 0 opens the big-success view and any other count the normal
            // success view. Results outside 0–3 open nothing.
            int count = res.count;
            if (gameresult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (gameresult == 1)
            {
                if (count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (gameresult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (gameresult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }
        
        private void DefendingAnchorGameResult()
        {
            var res = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            // gameResult 0 to 4 each open one of five result views; any other value opens nothing.
            int gameresult = res.gameResult;
            if (gameresult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (gameresult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (gameresult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (gameresult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            } else if (gameresult == 4)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        private void SniperAnchorPlaySniperEffect()
        {
            // Without a match result there is no streamer id, so no head can be chosen for the
            // effect.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }
            int streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            SniperAnchorPlaySniperEffect2(streamId);
        }
        
        private void DefendingAnchorPlayEffect()
        {
        }

        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }
        
        /// <summary>
        /// Interpolates linearly from start to end, then adds an arc on y of 4·height·t·(1−t). The
        /// arc is 0 at both ends and reaches height at t = 0.5. Example: start y 0, end y 2, height
        /// 3, t 0.5 gives 3 + 1 = 4.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x) => 4 * (-height * x * x + height * x);

            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        

        /// <summary>
        /// Picks the head whose seat uid equals streamId; an id matching no seat uses the right
        /// head. tableseatDict must hold all three seat ids from table_info, since the indexer
        /// throws for an unknown key. The effect clone then flies from the FXBox position to that
        /// head.
        /// </summary>
        void SniperAnchorPlaySniperEffect2(int streamId)
        {
            Transform pos = null;
            if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                    MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                         MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                         MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }

            // Only one sniper effect clone exists at a time, so the old one is destroyed before a
            // new copy is made.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }

            // The copy is parented to the chosen head while keeping the template's world position;
            // the tween below moves it from there.
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);

            Animator animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);

            // value goes from 0 to 1 over one second with InSine easing and is used as t in
            // Parabola with height 3. pos.position is read at every step, so the end point follows
            // the head if it moves.
            DOTween.To(
                    value =>
                    {
                        // 将动画进度带入Parabola函数计算y坐标
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3f, value);
                    },
                    0f,
                    1,
                    1f
                )
                .SetEase(Ease.InSine)
                .onComplete += (() =>
            {
                animator.Play(0);
            });
        }

        /// <summary>
        /// Called when a new match starts so no sniper effect remains from the last game.
        /// </summary>
        void SniperAnchorFXReset()
        {
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }

        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
        }
        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }
        private void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }

        private void BFChatGetForever()
        {
        }
        private void BFChatGetTryOut(int countdown)
        {
        }

        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);

            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();

            MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode = false;
        }

        /// <summary>
        /// Resets the table for a new match: closes popups and the result window, returns operating
        /// components and heads to state 0, and hides sniper and defending icons. The components
        /// then switch to state 99 and the seat data is cleared. enableBaseCardItem 1 hides the
        /// base-card area and any other value shows it.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            SniperAnchorFXReset();
            // A hunter marker on a head is optional, so each one is checked before it is hidden.
            if (myPlayerHead.sniperAnchorHunter)
            {
                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (leftPlayerHead.sniperAnchorHunter)
            {
                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (rightPlayerHead.sniperAnchorHunter)
            {
                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            // Both defending icons on a head must exist before either of them is changed.
            if(myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = false;
                myPlayerHead.defending_defendIcon.enabled = false;
            }
            if(leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = false;
                leftPlayerHead.defending_defendIcon.enabled = false;
            }
            if(rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = false;
                rightPlayerHead.defending_defendIcon.enabled = false;
            }
            dizhuMaoFlyCom.Reset();

            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);

            topCom.fakeTableBuyPanel.ShowPanel(false);
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);
            ShowRoomDesc();
            // After ClearDatas the seat ids are 0 and dizhuSeatId is −1. Code that looks up
            // tableseatDict by seat id has to wait for the next table_info.
            ClearDatas();

            // Radar views reopen if a sniper or a defending match is still pending from the
            // server.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// direct names the dizhu view: 0 mine, 1 left, 2 right. That head shows the defend icon
        /// and the other two the attacker icon, so direct 1 gives left defend and attacker on mine
        /// and right. A head lacking either icon is skipped.
        /// </summary>
        private void SetDefendIcon(int direct)
        {
            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = direct != 0;
                myPlayerHead.defending_defendIcon.enabled = direct == 0;
            }
            if (leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = direct != 1;
                leftPlayerHead.defending_defendIcon.enabled = direct == 1;
            }
            if (rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = direct != 2;
                rightPlayerHead.defending_defendIcon.enabled = direct == 2;
            }
        }

   void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Go-laizi play mode uses group matching against the previous play; every other mode
            // goes through type checking and the chooser.
            if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
            {
                SendCardsHandlerGoLaizi();
                return;
            }
            
            SendCardsHandlerNormal();

        }
   
        /// <summary>
        /// Gathers the selected, active hand cards, works out their type for the table mode,
        /// adjusts the type for hands that can be read more than one way, and checks it against the
        /// previous play. A valid play is sent or sent to the type chooser; an invalid one is
        /// rejected.
        /// </summary>
        private void SendCardsHandlerNormal()
        {
            var outcards = new List<int>();
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    outcards.Add(item.cardnum);
                }
            }

            // On a new round there is nothing to beat, so prev is empty and preType below becomes
            // 0 whatever topCardTypeId holds.
            List<int> prev = MonoSingleton<JingdianManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<JingdianManager>.Instance.topcards;
            int preType = prev.Count == 0 ? 0 : MonoSingleton<JingdianManager>.Instance.topCardTypeId;
            int curtype = 0;
            int cardValue = 0;
            int cardCount = 0;
            
            curtype = GetCardTypeByMode(outcards, out cardValue, out cardCount);

            
            //特殊情况处理当手牌为3带为飞机带2时候排序的时候 当时候服务端会把3带二当作3带1的牌型处理
            if (!MonoSingleton<JingdianManager>.Instance.isNewRound)
            {
                // Outside a new round: a combo_bomb selection of type 13 keeps its own type.
                // Otherwise, when IsNotClearCardType says the hand can be read more than one way
                // and the previous type is 9 or 12, the previous type is taken over.
                if (isBombGoGo && curtype == 13)
                {
                    
                }
                else if (DDZJDCardHelper.IsNotClearCardType(outcards))
                {
                    if (preType == 9 || preType == 12)
                    {
                        curtype = preType;
                    }
                }
            }

            // A type-8 selection with as many cards as a type-9 previous play is relabelled 9.
            // Example: previous play of 8 cards, type 9, and a selection of 8 cards detected as
            // type 8 gives type 9.
            if (preType == 9 && curtype == 8 &&
                     outcards.Count == prev.Count)
            {
                curtype = 9;
            }

            // combo_bomb checks with DDZBoomGoCardHelper.CanSend; every other mode uses
            // DDZJDCardHelper.CanSend.
            bool isverify = false;
            if (isBombGoGo)
            {
                isverify = DDZBoomGoCardHelper.CanSend(outcards, prev, curtype, preType);
            }
            else
            {
                isverify = DDZJDCardHelper.CanSend(outcards, prev, curtype, preType);
            }
            if (isverify)
            {
                // A new round with an ambiguous hand opens the chooser with every group
                // GetAllCardGroupGo finds and resumes the turn countdown from TempSetOpTime and
                // nextTime. Sending then happens in SelectedPlayCard. A combo_bomb selection of
                // type 13 never opens the chooser.
                if (!isBombGoGo || curtype != 13)
                {
                    //当判定为折牌时候 选择牌型
                     if (DDZJDCardHelper.IsNotClearCardType(outcards) && MonoSingleton<JingdianManager>.Instance.isNewRound)
                     {
                         //取牌型
                         _selectableAllCardGroup=DDZJDCardHelper.GetAllCardGroupGo(outcards);        
                         selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                         selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                         return;
                     }
                    
                }

                // curtype goes with the cards, so the type adjustments above are what the server
                // receives.
                TableMsgSender.Instance.SendMsg_PlayCard(outcards, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<JingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<JingdianManager>.Instance.mySeatId,
                    MonoSingleton<JingdianManager>.Instance.ccrc, curtype);
            }
            else
            {
                // On rejection every card is deselected, so the player starts the selection over.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Asks CardUtilGo for every valid group the selection can form against the previous play.
        /// With none, the play is rejected and the cards deselected. With exactly one, that group
        /// is sent. With several, the group GetMaxCardGroupGo ranks highest is sent without asking.
        /// preType is read even on a new round, when prev is empty.
        /// </summary>
        private void SendCardsHandlerGoLaizi()
        {
            var outcards = new List<int>();
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    outcards.Add(item.cardnum);
                }
            }

            List<int> prev = MonoSingleton<JingdianManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<JingdianManager>.Instance.topcards;
            
            int preType = MonoSingleton<JingdianManager>.Instance.topCardTypeId;
            
            // Selection and previous play become CardInfoGo lists for the group search; the group
            // chosen is turned back into server numbers when it is sent.
            List<CardInfoGo> outcardsInfoList = CardCommonGo.ConvertServerNumList2CardInfoList(outcards);
            List<CardInfoGo> prevCardsInfoList = CardCommonGo.ConvertServerNumList2CardInfoList(prev);
            
            _selectableAllCardGroup = CardUtilGo.GetAllValidCardGroupList(outcardsInfoList, prevCardsInfoList, preType);

            
            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false);
                }
                return;
            }
            // Every candidate group is written to the log as JSON at error level before the choice
            // is made.
            foreach (var group in _selectableAllCardGroup)
            {
                QDebug.LogError("出牌组合jd：" + JsonMapper.ToJson(group.CardList));
            }
            
            if (_selectableAllCardGroup.Count == 1)
            {
                TableMsgSender.Instance.SendMsg_PlayCard(
                    CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[0].CardList),
                    MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<JingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<JingdianManager>.Instance.mySeatId,
                    MonoSingleton<JingdianManager>.Instance.ccrc,
                    MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[0].GroupType)
                );
                return;
            }

            // At this point there are at least two groups, so GetMaxCardGroupGo returns one of
            // them.
            CardGroupGo maxCardGroupGo = GetMaxCardGroupGo();
            
            if (maxCardGroupGo != null)
            {
                TableMsgSender.Instance.SendMsg_PlayCard(
                    CardCommonGo.ConvertCardInfoList2SeverNumList(maxCardGroupGo.CardList),
                    MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<JingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<JingdianManager>.Instance.mySeatId,
                    MonoSingleton<JingdianManager>.Instance.ccrc,
                    MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(maxCardGroupGo.GroupType)
                );
            }
            
        }

        /// <summary>
        /// Clears the selection, then selects every hand card whose number is in the current hint
        /// group and moves tipIndex on, wrapping to 0. With three groups, presses select groups 0,
        /// 1, 2, 0 and so on. A missing or empty list only shows a tip.
        /// </summary>
        private void TipCards()
        {
            foreach (var item in mycardslist)
            {
                item.SetSelected(false);
            }
            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }

            // An index outside the list, for example after tipCard was replaced by a shorter one,
            // is reset to 0 first.
            if (tipIndex < 0 || tipIndex > (tipCard.Count - 1))
            {
                tipIndex = 0;
            }

            foreach (var item in mycardslist)
            {
                // A card is selected when its number appears anywhere in the group, so the group's
                // order does not matter.
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (item.cardnum == tipCard[tipIndex][i])
                    {
                        item.SetSelected(true);
                    }
                }
            }
            if (tipIndex == (tipCard.Count - 1))
            {
                tipIndex = 0;
            }
            else
            {
                tipIndex++;
            }
        }

        /// <summary>
        /// Adds the resize component, places the tiao fu object at the view's left inset and sizes
        /// the bottom bar to the screen width, then starts LoadRes. It also resets the per-game
        /// analytics record and reopens sniper or defending radar views still pending.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();
            var offsetMinX = this.transform.GetComponent<RectTransform>().offsetMin.x;
            // offsetMin.x of this view is its left inset; the tiao fu object is placed at that x
            // with y 145.
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetMinX, 145f);
            this.transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62f);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // LoadRes sets isinitfinsh at its end; until then Update leaves the action queue
            // untouched.
            StartCoroutine(LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            // DDZTableCardEff gets the hand and fire parents before any card effect asks for them.
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }

            // A fresh GameFinishGaSendInfo on each enable. The card, jiabei and win handlers write
            // into it during the game.
            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();

            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }
                
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            
            // matchRadarMissInfo is used once: it is cleared after the check, so the radar view
            // opens at most once per entry.
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// Loads in order: hand card prefab, played-card prefab, effect camera, post-process
        /// prefab, yielding between steps. Only after all four does it set isinitfinsh and canNext
        /// and start effect preloading, so no queued action can lay out cards before both card
        /// prefabs exist.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB,typeof(GameObject),(pref =>
            {
                _cardPrefab =pref as GameObject;
            }));
            yield return null;
            
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M,typeof(GameObject),(pref =>
            {
                _cardPrefab_M =pref as GameObject;
            }));
            Transform cameraTrans = transform.Find("Camera");

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref =>
            {
                // The effect camera goes under the Camera node at the UI camera's position.
                // Setting playingEffectCount to 0 switches it off until an effect plays.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            }));

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            }));

            isinitfinsh = true;
            canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }
        void Update()
        {
            // At most one action is taken per frame, and none before loading has ended.
            if (isinitfinsh == true)
            {
                HandleMessage();
            }
        }

        /// <summary>
        /// Takes one action when canNext is set and branches on Name, then for table_call on
        /// ActionName. The call, user_jiabei, showBaseCard and bawang branches never clear canNext,
        /// so the next action can follow on the next frame.
        /// </summary>
        public void HandleMessage()
        {
            if ((MonoSingleton<JingdianManager>.Instance.actionList.Count > 0 && canNext == true))
            {
                var item = MonoSingleton<JingdianManager>.Instance.actionList.Dequeue();
                if (item.Name.Equals("table_info"))
                {
                    // table_info rebuilds all seat state. canNext stays false until
                    // TableinfoHandler reaches its end.
                    MonoSingleton<JingdianManager>.Instance.innerTable = 1;
                    
                    canNext = false;
                    MonoSingleton<JingdianManager>.Instance.inQuene = false;
                    var realItem = (TableInfoPackage)item.registerObj;
                    TableInfo res = realItem.result;

                    // Threshold of cards left at which the late-game music plays:
                    // config.warningCount, or 2 when config is missing or warningCount is below 1.
                    MonoSingleton<JingdianManager>.Instance.showSpecialBgMusicThreshold       =
                        res.config == null || res.config.warningCount < 1 ? 2 : res.config.warningCount;
                    MonoSingleton<JingdianManager>.Instance.tableInfo = res;
                    // 是否开启牌桌防作弊功能
                    MonoSingleton<JingdianManager>.Instance.isAntiCheating = res.config != null && res.config.isAntiCheating == 1;
                    comboBombAdvancedEffect = res.config != null && res.config.comboBombAdvancedEffect == 1;
                    // When defenceInfo is present the defending room and anchor ids are stored and
                    // the background changes to the defending table.
                    if (res.defenceInfo != null)
                    {
                        Singleton<DefendingAnchorMgr>.Instance.roomId = res.defenceInfo.roomId;
                        Singleton<DefendingAnchorMgr>.Instance.anchorId = res.defenceInfo.anchorId;
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?.ChangeBgToDefendingAnchorTable();
                    }
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg(res.defenceInfo != null);
                    
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, res.tableKindId);
                    Singleton<AnchorCompetitionMgr>.Instance.curRoomId = res.roomId;
                    Singleton<NewYearCompetitionMgr>.Instance.curRoomId = res.roomId;
                    MonoSingleton<JingdianManager>.Instance.videoRankData = null;

                    MonoSingleton<JingdianManager>.Instance.callModeGrab = res.config != null && res.config.grab == 1;
                    // Finds my jiabei entry by user id; during replay the replay user id is
                    // matched instead.
                    for (int i = 0; i < res.jiabeiInfo.Count; i++)
                    {
                        if (res.jiabeiInfo[i].userId == GetRealMyUserId())
                        {
                            MonoSingleton<JingdianManager>.Instance.myJiabeiInfo = res.jiabeiInfo[i];
                            break;
                        }
                    }

                    // Keys are server seat numbers 1–3. Every seat-id lookup in this class goes
                    // through this dictionary, so it is rebuilt before the seat ids are worked
                    // out.
                    MonoSingleton<JingdianManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<JingdianManager>.Instance.tableseatDict.Add(1, MonoSingleton<JingdianManager>.Instance.tableInfo.seat1);
                    MonoSingleton<JingdianManager>.Instance.tableseatDict.Add(2, MonoSingleton<JingdianManager>.Instance.tableInfo.seat2);
                    MonoSingleton<JingdianManager>.Instance.tableseatDict.Add(3, MonoSingleton<JingdianManager>.Instance.tableInfo.seat3);

                    // Right is my seat + 1 and left is my seat + 2, wrapping within 1–3: seat 2
                    // gives right 3 and left 1. If no seat uid matches, the three ids keep their
                    // previous values.
                    if (res.seat1.uid == GetRealMyUserId())
                    {
                        MonoSingleton<JingdianManager>.Instance.mySeatId = 1;
                        MonoSingleton<JingdianManager>.Instance.rightSeatId = 2;
                        MonoSingleton<JingdianManager>.Instance.leftSeatId = 3;
                    }
                    else if (res.seat2.uid == GetRealMyUserId())
                    {
                        MonoSingleton<JingdianManager>.Instance.mySeatId = 2;
                        MonoSingleton<JingdianManager>.Instance.rightSeatId = 3;
                        MonoSingleton<JingdianManager>.Instance.leftSeatId = 1;
                    }
                    else if (res.seat3.uid == GetRealMyUserId())
                    {
                        MonoSingleton<JingdianManager>.Instance.mySeatId = 3;
                        MonoSingleton<JingdianManager>.Instance.rightSeatId = 1;
                        MonoSingleton<JingdianManager>.Instance.leftSeatId = 2;
                    }

                    // Modes compare exactly. Any other playMode leaves both flags false and the
                    // standard rules in DDZJDCardHelper apply.
                    isBombGoLaizi = MonoSingleton<JingdianManager>.Instance.tableInfo.playMode ==
                                    "combo_bomb_laizi";
                    isBombGoGo = MonoSingleton<JingdianManager>.Instance.tableInfo.playMode ==
                                 "combo_bomb";

                    // 1001, 1002 and 1003 are passed for my, left and right seats here, and the
                    // same numbers are used for clock decorations and the analytics multipliers.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001,
                        MonoSingleton<JingdianManager>.Instance.tableseatDict[
                            MonoSingleton<JingdianManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002,
                        MonoSingleton<JingdianManager>.Instance.tableseatDict[
                            MonoSingleton<JingdianManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003,
                        MonoSingleton<JingdianManager>.Instance.tableseatDict[
                            MonoSingleton<JingdianManager>.Instance.rightSeatId]);

                    //通知保底条子状态
                    EventCenter.Instance.SendEvent(4206);
                    myoperaCom.tableClock.SetDecoration(1001);
                    if (MonoSingleton<JingdianManager>.Instance.isAntiCheating)
                    {
                        // 启用牌桌防作弊，闹钟样式固定
                        leftoperaCom.tableClock.SetDefaultDecorationForClock();
                        rightoperaCom.tableClock.SetDefaultDecorationForClock();
                    }
                    else
                    {
                        leftoperaCom.tableClock.SetDecoration(1002);
                        rightoperaCom.tableClock.SetDecoration(1003);
                    }

                    MonoSingleton<JingdianManager>.Instance.myGender = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].sex;
                    MonoSingleton<JingdianManager>.Instance.leftGender = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].sex;
                    MonoSingleton<JingdianManager>.Instance.rightGender = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].sex;

                    
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].cardNoteInfinite;


                    ShowRoomDesc();
                    myPlayerHead.SetMySeatInfo();
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].uid, MonoSingleton<JingdianManager>.Instance.mySeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid, MonoSingleton<JingdianManager>.Instance.rightSeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].uid, MonoSingleton<JingdianManager>.Instance.leftSeatId);
                    // A TableinfoHandler from an earlier table_info is stopped, so only the latest
                    // snapshot is applied.
                    if (tableInfoHandlerCoroutine != null)
                    {
                        StopCoroutine(tableInfoHandlerCoroutine);
                        tableInfoHandlerCoroutine = null;
                    }

                    tableInfoHandlerCoroutine = StartCoroutine(TableinfoHandler(res));
                    // ccrc from the snapshot becomes the counter sent with my plays and passes.
                    MonoSingleton<JingdianManager>.Instance.ccrc = res.stat.ccrc;
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    SetRocketStandBy(false);
                }
                else if (item.Name.Equals("table_call"))
                {
                    // config.basemulti is read for every table_call action, so a table_info with
                    // config must have been handled first.
                    int baseMulti = MonoSingleton<JingdianManager>.Instance.tableInfo.config.basemulti;

                    if (item.ActionName == "game_ready")
                    {
                        // A new game starts: match views close, components move to state 20 and
                        // the ready data is stored. GameReadyHandler releases canNext.
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        
                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        topCom.StopAction();
                        MonoSingleton<JingdianManager>.Instance.innerTable = 1;
                        GameStartClearWinds();
                        MonoSingleton<JingdianManager>.Instance.inGame = true;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
                        EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADAROVER);
                        lastbombTrans = null;
                        topCom.UpdateState(20);
                        bottomCom.UpdateState(20);
                        tipCom.UpdateState(20);
                        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                        
                        myoperaCom.UpdateState(20);
                        leftoperaCom.UpdateState(20);
                        rightoperaCom.UpdateState(20);

                        canNext = false;
                        var realItem = (TableCallGameReadyPackage)item.registerObj;
                        TableCallGameReady gameReady = realItem.result;
                        MonoSingleton<JingdianManager>.Instance.gameReady = gameReady;

                        // tchip counts seats from 0, so seat 1 reads tchip[0].
                        myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<JingdianManager>.Instance.mySeatId - 1], true);
                        leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<JingdianManager>.Instance.leftSeatId - 1]);
                        rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<JingdianManager>.Instance.rightSeatId - 1]);

                        // 设置底牌倍率信息
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            // 显示底牌道具区
                            topCom.SwitchDownCardShow(false);

                            //显示底牌
                            basecardShow = gameReady.basecardShow;
                            // _usedBaseCardItem becomes true only when my entry in
                            // showBaseCardStates says the item is already used. Then the visible
                            // base cards and their multiplier show now, and game_start will not
                            // reveal them again; otherwise the multiplier factor is 1.
                            _usedBaseCardItem = false;
                            topCom.ShowBaseCardShow(gameReady.baseCardItem);
                            if (gameReady.showBaseCardStates[MonoSingleton<JingdianManager>.Instance.mySeatId - 1])
                            {
                                _usedBaseCardItem = true;
                                topCom.SetBaseCardShow(basecardShow, gameReady.bcdesc, gameReady.bcmulti);
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, gameReady.bcmulti);
                            }
                            else
                            {
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, 1);
                            }
                        }
                        else
                        {
                            topCom.HideBaseCardShow();
                        }

                        // Robot mode is cleared at the start of each game.
                        TuoguanStateSet(false);
                        // GameReadyHandler runs without pausing up to its first yield, so mycards
                        // and the card views are already replaced when ResetLianZhaCards runs on
                        // the next line.
                        StartCoroutine(GameReadyHandler(gameReady));
                        ResetLianZhaCards(myCardsTran);
                        // CurPlayMode comes from the session of the current room and is null when
                        // no session matches.
                        MonoSingleton<TableManager>.Instance.CurPlayMode =
                            MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)
                                ?.playMode;

                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                        
                        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                    }

                    else if (item.ActionName == "next")
                    {
                        // Stores ccrc, the call count, canCatchCardsServer and top cards from the
                        // stat, then branches on stat.state. 15 prompts the seat to act (not at
                        // defending tables) and refreshes the multiplier, 20 hands over to
                        // NextHandler, which releases canNext, and any other state releases it at
                        // once.
                        canNext = false;
                        var realItem = (TableCallNextPackage)item.registerObj;
                        TableCallNext next = realItem.result;
                        MonoSingleton<JingdianManager>.Instance.ccrc = next.stat.ccrc;
                        MonoSingleton<JingdianManager>.Instance.called = next.stat.call;
                        // calledGrab turns true once at least one call has been made.
                        MonoSingleton<JingdianManager>.Instance.calledGrab = MonoSingleton<JingdianManager>.Instance.called >= 1;
                        MonoSingleton<JingdianManager>.Instance.canCatchCardsServer = next.canCatchCards;
                        MonoSingleton<JingdianManager>.Instance.topcards = next.stat.topcard;

                        if (next.stat.state == 15)
                        {
                            if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo == null)
                            {
                                int optime = next.opTime;
                                if (next.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OpreateCall(optime);
                                }
                                else if (next.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(optime);
                                }
                                else if (next.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OpreateAll(optime);
                                }
                            }

                            bottomCom.multiCom.RefreshMultiWithStat(next.stat, baseMulti, MonoSingleton<JingdianManager>.Instance.tableInfo.playMode);
                            canNext = true;
                        }
                        else if (next.stat.state == 20)
                        {
                            StartCoroutine(NextHandler(next));
                        }
                        else
                        {
                            canNext = true;
                        }
                    }
                    else if (item.ActionName == "call")
                    {
                        // The call branch does nothing at defending tables.
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                            return;
                        }
                        var realItem = (TableCallCAllPackage)item.registerObj;
                        TableCallCAll call = realItem.result;
                        // A negative call becomes level 0 for voice choice only; the display still
                        // gets the raw value.
                        int calllevel = call.call < 0 ? 0 : call.call;
                        string aac = "";

                        // In grab mode the grab voice gets a yes/no flag (level 1 is yes);
                        // otherwise the score voice gets the level. The voice depends on the
                        // calling seat's gender.
                        if (MonoSingleton<JingdianManager>.Instance.callModeGrab)
                        {
                            if (call.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                            {
                                myoperaCom.OutShowGrab(call.call);
                                aac = TableVoiceHelper.QiangDiZhu(MonoSingleton<JingdianManager>.Instance.myGender,
                                    calllevel == 1, MonoSingleton<JingdianManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.OutShowGrab(call.call);
                                aac = TableVoiceHelper.QiangDiZhu(MonoSingleton<JingdianManager>.Instance.leftGender,
                                    calllevel == 1, MonoSingleton<JingdianManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.OutShowGrab(call.call);
                                aac = TableVoiceHelper.QiangDiZhu(MonoSingleton<JingdianManager>.Instance.rightGender,
                                    calllevel == 1, MonoSingleton<JingdianManager>.Instance.called);
                            }
                        }
                        else
                        {
                            if (call.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                            {
                                myoperaCom.OutShowCall(call.call);
                                aac = TableVoiceHelper.JiaoFen(MonoSingleton<JingdianManager>.Instance.myGender,
                                    calllevel, MonoSingleton<JingdianManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.OutShowCall(call.call);
                                aac = TableVoiceHelper.JiaoFen(MonoSingleton<JingdianManager>.Instance.leftGender,
                                    calllevel, MonoSingleton<JingdianManager>.Instance.called);
                            }
                            else if (call.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.OutShowCall(call.call);
                                aac = TableVoiceHelper.JiaoFen(MonoSingleton<JingdianManager>.Instance.rightGender,
                                    calllevel, MonoSingleton<JingdianManager>.Instance.called);
                            }
                        }

                        // A null voice name is not played.
                        if (aac != null)
                        {
                            SoundMgr.Instance.PlayVoice(aac);
                        }
                    }
                    else if (item.ActionName == "game_start")
                    {
                        // Fixes the dizhu seat and base cards. The base cards are revealed unless
                        // the item already did that; without the item an open-base-card voice also
                        // plays. The dizhu view then receives the base cards: my hand is rebuilt
                        // with them animated in, or another seat's count becomes 20. canNext is
                        // not cleared here.
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        var realItem = (TableCallGameStartPackage)item.registerObj;
                        TableCallGameStart res = realItem.result;

                        // 比赛场
                        Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                        Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();

                        // dizhuSeatId from this stat is what the dizhu comparisons below use.
                        MonoSingleton<JingdianManager>.Instance.ccrc = res.stat.ccrc;
                        MonoSingleton<JingdianManager>.Instance.dizhuSeatId = res.stat.dizhu;
                        List<int> baseCardNums = res.stat.basecard;
                        myoperaCom.UpdateState(30);
                        leftoperaCom.UpdateState(30);
                        rightoperaCom.UpdateState(30);
                        
                        MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = false;
                        // With the item enabled the reveal is skipped when it already happened,
                        // and _usedBaseCardItem is cleared either way for the next game.
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            // 如果已经使用了底牌道具 则无需展示底牌动画 否则展示底牌动画
                            if (!_usedBaseCardItem)
                            {
                                topCom.SetBaseCardShow(baseCardNums, res.stat.bcdesc, res.stat.bcmulti);
                            }

                            _usedBaseCardItem = false;
                        }
                        else
                        {
                            topCom.DownCardShow(baseCardNums, false);
                            topCom.ShowBaseCardMultiInfo(res.stat.bcdesc, res.stat.bcmulti);
                            string openBaseCardVoice = TableVoiceHelper.KaiDiPai(MonoSingleton<JingdianManager>.Instance.myGender, baseCardNums, true);
                            if (openBaseCardVoice != null)
                            {
                                SoundMgr.Instance.PlayVoice(openBaseCardVoice);
                            }
                        }

                        #region 竞猜数据
                        //竞猜数据
                      var result = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.result : 0;
                      var streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;

                        #endregion

                        if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                        {
                            myPlayerHead.ResetUserAvatar_AnonyMity(true);
                            if (!GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }

                            #region 底牌到玩家手里
                            List<CardInfoGo> baseCards = new List<CardInfoGo>();
                            for (int i = 0; i < baseCardNums.Count; i++)
                            {
                                baseCards.Add(new CardInfoGo(baseCardNums[i]));
                            }
                            
                            // The sorted base list is what SetCardList compares with to find the
                            // base cards' positions in the sorted hand.
                            baseCards = CardCommonGo.GetCardListSorted(baseCards);
                            
                            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                            // The base cards are appended to mycards before the bomb list is
                            // recomputed, so bombs formed with base cards are marked.
                            for (int i = 0; i < baseCardNums.Count; i++) //底牌加入手里
                            {
                                mycards.Add(baseCardNums[i]);
                            }

                            for (int i = 0; i < mycards.Count; i++)
                            {
                                cardInfoList.Add(new CardInfoGo(mycards[i]));
                            }

                            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                            GameCommon.ColorDebug("第1处刷新", Color.yellow);
                            SetCardList(cardInfoList, myCardsTran, mycardslist, false, baseCards);
                            dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                            ResetLianZhaCards(myCardsTran);
                            SetRocketStandBy(false);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                            if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                 SetDefendIcon(0);
                            }
                            // With result 1 or 2 the hunter marker goes on the heads on the other
                            // side from the streamer: the two non-dizhu heads when the streamer is
                            // dizhu, otherwise the dizhu head. The same rule repeats in the left
                            // and right dizhu branches below and in TableinfoHandler.
                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                    MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                                {
                                    if (leftPlayerHead.sniperAnchorHunter)
                                    {
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }

                                    if (rightPlayerHead.sniperAnchorHunter)
                                    {
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }
                                }
                            }

                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                                {
                                    if (myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }
                                }
                            }

                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                                {
                                    if (myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    }
                                }
                            }
                            #endregion

                        }
                        else if (res.stat.dizhu == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            // Another seat is dizhu: only its card count (20), the dizhu icon
                            // flight and the defend icon change; my hand is left as it is.
                            leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                            tipCom.leftSeatCard = 20;
                            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                            dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                            if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(1);
                            }
                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                                {
                                    if (myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }

                                    if (rightPlayerHead.sniperAnchorHunter)
                                    {
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }

                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                                {
                                    if (leftPlayerHead.sniperAnchorHunter)
                                    {
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }

                            if ((result == 1 || result == 2) &&
                                streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                    MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                            {
                                if (leftPlayerHead.sniperAnchorHunter)
                                {
                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }
                            }
                        }
                        else if (res.stat.dizhu == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            // Right seat is dizhu: same handling as the left branch, with the head
                            // and count of the right seat.
                            rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                            tipCom.rightSeatCard = 20;
                            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                            dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);

                            if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                SetDefendIcon(2);
                            }
                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                                {
                                    if (myPlayerHead.sniperAnchorHunter)
                                    {
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }

                                    if (leftPlayerHead.sniperAnchorHunter)
                                    {
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }

                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                                {
                                    if (rightPlayerHead.sniperAnchorHunter)
                                    {
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }

                            if (result == 1 || result == 2)
                            {
                                if (streamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                                {
                                    if (rightPlayerHead.sniperAnchorHunter)
                                    {
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    }
                                }
                            }
                        }

                        myoperaCom.HideBawangCallBtn();
                        // The multiplier refresh and the card recorder update run whichever seat
                        // became dizhu.
                        bottomCom.multiCom.RefreshMultiWithStat(res.stat, baseMulti, MonoSingleton<JingdianManager>.Instance.tableInfo.playMode);
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = res.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                    }
                    else if (item.ActionName == "start_jiabei")
                    {
                        // The queue is held while StartJiabeiHandler waits half a second and shows
                        // the jiabei prompts.
                        canNext = false;
                        var realItem = (TableCallStartJiabeiPackage)item.registerObj;
                        TableCallStartJiabei startJiabei = realItem.result;
                        StartCoroutine(StartJiabeiHandler(startJiabei));
                    }
                    else if (item.ActionName == "user_jiabei")
                    {
                        // Stores the seat's multiplier and its analytics slot. JiabeiEndHandler
                        // runs without pausing up to its first wait, so on jiabei_end canNext is
                        // already false before the next frame's dequeue.
                        var realItem = (TableUserJiaBeiPackage)item.registerObj;
                        TableUserJiaBei userJiaBei = realItem.result;
                        StartCoroutine(JiabeiEndHandler(userJiaBei));
                        if (userJiaBei.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                        {
                            MonoSingleton<JingdianManager>.Instance.mySeatJiabei = userJiaBei.multi;
                            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.SetMulti(1001, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            MonoSingleton<JingdianManager>.Instance.leftSeatJiabei = userJiaBei.multi;
                            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.SetMulti(1002, userJiaBei.multi);
                        }
                        else if (userJiaBei.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            MonoSingleton<JingdianManager>.Instance.rightSeatJiabei = userJiaBei.multi;
                            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.SetMulti(1003, userJiaBei.multi);
                        }

                        bottomCom.multiCom.RefreshMultiJiabei();
                    }
                    else if (item.ActionName == "card")
                    {
                        // A seat played or passed. Stores ccrc and the top types, works out
                        // isNewRound, passes outCards to CardChangeGray together with whether the
                        // seat now to act is dizhu, and records the play for analytics by seat id
                        // − 1.
                        canNext = false;
                        MonoSingleton<JingdianManager>.Instance.isMyOutTurn = false;
                        var realItem = (TableCallCardPackage)item.registerObj;
                        TableCallCard res = realItem.result;
                        MonoSingleton<JingdianManager>.Instance.ccrc = res.stat.ccrc;
                        MonoSingleton<JingdianManager>.Instance.topCardTypeId = res.topCardTypeId;
                        MonoSingleton<JingdianManager>.Instance.topBombTypeId = res.topBombTypeId;
                        // New round when the top play belongs to the seat now to act (the round
                        // came back to it) or when there is no top seat (0).
                        MonoSingleton<JingdianManager>.Instance.isNewRound = res.stat.topseat == res.stat.nowop || res.stat.topseat == 0;

                        bool isDizhuShang = res.stat.nowop == MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
                        topCom.CardChangeGray(res.outCards, isDizhuShang);
                        MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.outCardsDic[res.seatId - 1] = res.outCards;

                        int handcount = 0;
                        // The local keeps the previous top seat's component for this play's
                        // handler, while the field moves to the new top seat. If the seat playing
                        // now was the previous top seat, null is passed instead.
                        Transform lastBombTrans = lastbombTrans;
                        if (res.stat.topseat == MonoSingleton<JingdianManager>.Instance.mySeatId)
                        {
                            lastbombTrans = myoperaCom.transform;
                        }
                        else if (res.stat.topseat == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            lastbombTrans = leftoperaCom.transform;
                        }
                        else if (res.stat.topseat == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            lastbombTrans = rightoperaCom.transform;
                        }
                        else
                        {
                            // A topseat matching no view is logged and lastbombTrans keeps its old
                            // value.
                            UnityEngine.Debug.LogError("未匹配");
                        }

                        if (res.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                        {
                            SetRocketStandBy(false);
                            if (lastBombTrans == myoperaCom.transform)
                            {
                                lastBombTrans = null;
                            }
                            // My play: the hand becomes res.handCards, the bomb list is
                            // recomputed, the played cards are laid out, the cell size follows the
                            // card count, and the views get fresh bomb marks.
                            mycards = res.handCards;
                            handcount = mycards.Count;
                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                            myoperaCom.ClearOutCards();
                            myoperaCom.OutCardsHandler(res.cards, mycardslist, _cardPrefab_M,
                                MonoSingleton<JingdianManager>.Instance.topCardTypeId,
                                MonoSingleton<JingdianManager>.Instance.topBombTypeId, false, lastBombTrans,myPlayerHead,res.handCards,res.issvr);
                            ResetDizhuIconShow();
                            // Narrow cells when more than 17 cards remain on a screen that is not
                            // wide, wide cells otherwise.
                            if (res.handCards.Count > 17 && !GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            else
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                            }

                            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                            for (int i = 0; i < mycards.Count; i++)
                            {
                                cardInfoList.Add(new CardInfoGo(mycards[i]));
                            }

                            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
                            // ResetMyCards only refreshes bomb marks on the existing views; it
                            // adds and removes no card.
                            ResetMyCards(cardInfoList, myCardsTran);
                            ResetLianZhaCards(myCardsTran);
                            selectDiverseOutCard.gameObject.SetActive(false);
                            //剩余牌的音效
                            myoperaCom.ShowLastCardsVoice(mycards.Count);
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                            
                            //播放飞机动画
                            int curtype = GetCardTypeByMode(res.cards, out var cardValue, out var cardCount);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            // Types 8, 9 and 10 show the aircraft animation; any other played type
                            // hides it. The fire effect is hidden in every case.
                            if (curtype == 8 || curtype == 9 || curtype == 10)
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                            }
                            else
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                            }
                            

                        }
                        else if (res.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            if (lastBombTrans == leftoperaCom.transform)
                            {
                                lastBombTrans = null;
                            }
                            leftoperaCom.ClearOutCards();
                            leftoperaCom.OutCardsHandler(res.cards, _cardPrefab_M,
                                MonoSingleton<JingdianManager>.Instance.topCardTypeId,
                                MonoSingleton<JingdianManager>.Instance.topBombTypeId, false, lastBombTrans,leftPlayerHead,res.handCards,res.issvr);
                            tipCom.leftSeatCard = res.handCards.Count;
                            handcount = tipCom.leftSeatCard;
                            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                            // For the left seat the played groups go to outCardsLastPersonGoLaizi,
                            // for the right seat to outCardsNextPersonGoLaizi, each converted to
                            // card infos. The list is cleared first so it holds only the latest
                            // play.
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                            for (int i = 0; i < res.outCards.Count; i++)
                            {
                                var outcardsLeftProperGoLaizi = CardCommonGo.ConvertServerNumList2CardInfoList(res.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(outcardsLeftProperGoLaizi);
                            }
                        }
                        else if (res.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            if (lastBombTrans == rightoperaCom.transform)
                            {
                                lastBombTrans = null;
                            }
                            rightoperaCom.ClearOutCards();
                            rightoperaCom.OutCardsHandler(res.cards, _cardPrefab_M,
                                MonoSingleton<JingdianManager>.Instance.topCardTypeId,
                                MonoSingleton<JingdianManager>.Instance.topBombTypeId, false, lastBombTrans,rightPlayerHead,res.handCards,res.issvr);
                            tipCom.rightSeatCard = res.handCards.Count;
                            handcount = tipCom.rightSeatCard;
                            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                            
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                            for (int i = 0; i < res.outCards.Count; i++)
                            {
                                var outcardsLeftProperGoLaizi = CardCommonGo.ConvertServerNumList2CardInfoList(res.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(outcardsLeftProperGoLaizi);
                            }
                        }

                        //声音
                        if (handcount <= MonoSingleton<JingdianManager>.Instance.showSpecialBgMusicThreshold && handcount > 0)
                        {
                            // Plays when the seat that just played has between 1 and the threshold
                            // cards left; with threshold 2 a seat left with 2 or 1 cards starts it
                            // and 0 does not. handcount stays 0 for a seat matching no view.
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                        }

                        bottomCom.multiCom.RefreshMultiWithStat(res.stat, baseMulti, MonoSingleton<JingdianManager>.Instance.tableInfo.playMode);
                        // For type 13 and above with cards played, the multiplier highlight waits
                        // for the bomb effect: 1.2 s for normal bombs or bomb type 0, 2 s for type
                        // 2, 3 or 7.333 s for type 18 by comboBombAdvancedEffect, and 2, 3.167 or
                        // 5 s for types 4, 9 and 15 only with that flag set. Anything else waits
                        // 2.5 s. Passes and lower types update the number at once.
                        if (MonoSingleton<JingdianManager>.Instance.topCardTypeId >= 13 && res.cards.Count > 0)
                        {
                            float runaniem = 2.5f;
                            if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<JingdianManager>.Instance.topBombTypeId) ||
                                MonoSingleton<JingdianManager>.Instance.topBombTypeId == 0)
                            {
                                //普通炸弹
                                runaniem = 1.2f;
                            }
                            else if (MonoSingleton<JingdianManager>.Instance.topBombTypeId == 2)
                            {
                                //王炸
                                runaniem = 2f;
                            }
                            else if (MonoSingleton<JingdianManager>.Instance.topBombTypeId == 18)
                            {
                                runaniem = comboBombAdvancedEffect ? 7.333f : 3f;
                            }
                            else if (comboBombAdvancedEffect && MonoSingleton<JingdianManager>.Instance.topBombTypeId == 4)
                            {
                                //comboBomb 1炸弹
                                runaniem = 2f;
                            }
                            else if (comboBombAdvancedEffect && MonoSingleton<JingdianManager>.Instance.topBombTypeId == 9)
                            {
                                //comboBomb 2炸弹
                                runaniem = 3.167f;
                            }
                            else if (comboBombAdvancedEffect && MonoSingleton<JingdianManager>.Instance.topBombTypeId == 15)
                            {
                                //comboBomb 3炸弹
                                runaniem = 5f;
                            }
                            // The callback reads JingdianManager.multi when it fires, not when it
                            // was scheduled.
                            GameCommon.DelayExecute(runaniem, (obj) =>
                            {
                                bottomCom.SetBrightMultipleAni(res.cardMulti.ToString(),
                                    MonoSingleton<JingdianManager>.Instance.multi);
                            });
                        }
                        else
                        {
                            bottomCom.multiCom.ChangeMultiNum(MonoSingleton<JingdianManager>.Instance.multi);
                        }

                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = res.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        canNext = true;
                    }
                    else if (item.ActionName == "game_win")
                    {
                        // The end-of-game display sits inside a try; an exception there is sent to
                        // analytics as errorSend, and GameWinHandler and the jiabei resets below
                        // still run.
                        MonoSingleton<JingdianManager>.Instance.inGame = false;

                        try
                        {
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                            leftPlayerHead.HideRankNode();
                            rightPlayerHead.HideRankNode();
                            HideTargetTask();
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);

                            canNext = false;
                            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = false;
                            var realItem = (TableCallGameWinPackage)item.registerObj;
                            TableCallGameWin res = realItem.result;
                            MonoSingleton<JingdianManager>.Instance.gameWinData = res;
                            myPlayerHead.JiesuanUpdateTitle(res.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(2109);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            // Element 1 of the seat's list, converted to long, becomes the table
                            // coins shown on that head.
                            switch (MonoSingleton<JingdianManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat3[1]));
                                    break;
                            }

                            switch (MonoSingleton<JingdianManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(res.seat3[1]));
                                    break;
                            }

                            int dizhuRatio = 1;
                            if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                            {
                                dizhuRatio = res.seatmulti[MonoSingleton<JingdianManager>.Instance.mySeatId - 1] *
                                             (res.seatmulti[MonoSingleton<JingdianManager>.Instance.leftSeatId - 1] +
                                              res.seatmulti[MonoSingleton<JingdianManager>.Instance.rightSeatId - 1]);
                            }
                            else
                            {
                                dizhuRatio = res.seatmulti[MonoSingleton<JingdianManager>.Instance.mySeatId - 1] *
                                             res.seatmulti[MonoSingleton<JingdianManager>.Instance.dizhuSeatId - 1];
                            }

                            MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = true;
                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<JingdianManager>.Instance.gameWinData.publicmulti, MonoSingleton<JingdianManager>.Instance.gameWinData.basemulti, dizhuRatio);
                        }
                        catch (Exception e)
                        {
                            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "errorSend", new[] {"card1", e.Message});
                        }

                        StartCoroutine(GameWinHandler());
                        // Per-game values go back to their defaults: music threshold 2 and all
                        // jiabei multipliers 1.
                        MonoSingleton<JingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                        MonoSingleton<JingdianManager>.Instance.jiabeiMulti = 1;
                        MonoSingleton<JingdianManager>.Instance.mySeatJiabei = 1;
                        MonoSingleton<JingdianManager>.Instance.leftSeatJiabei = 1;
                        MonoSingleton<JingdianManager>.Instance.rightSeatJiabei = 1;
                    }
                    else if (item.ActionName == "rb")
                    {
                        var realItem = (TableCallRbPackage)item.registerObj;
                        TableCallRobot res = realItem.result;
                        // robots has one entry per seat at seat id − 1. An entry counts as on when
                        // its string form is "true" in any letter case. My state also goes through
                        // TuoguanStateSet, which greys and locks my hand.
                        bool myAIStates = res.robots[MonoSingleton<JingdianManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                        TuoguanStateSet(myAIStates);
                        myPlayerHead.ChangeAiHeadShow(myAIStates);
                        bool leftAIStates = res.robots[MonoSingleton<JingdianManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                        leftPlayerHead.ChangeAiHeadShow(leftAIStates);
                        bool rightAIStates = res.robots[MonoSingleton<JingdianManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                        rightPlayerHead.ChangeAiHeadShow(rightAIStates);
                        canNext = true;
                    }
                    else if (item.ActionName == "showBaseCard")
                    {
                        var realItem = (TableCallShowBaseCardPackage)item.registerObj;
                        TableCallShowBaseResult res = realItem.result;
                        // Code 0 reveals the base cards through SetBaseCardShow; any other code
                        // shows info as a tip.
                        if (res.code == 0)
                        {
                            ShowBaseCardParam param = new ShowBaseCardParam();
                            param.bcdesc = res.bcdesc;
                            param.bcmulti = res.bcmulti;
                            SetBaseCardShow(param);
                        }
                        else
                        {
                            GameCommon.ShowTips(res.info);
                        }
                    }
                    else if (item.ActionName == "bawang_call_start")
                    {
                        var realItem = (TableCallBawangCallStartPackage)item.registerObj;
                        TableCallBawangCallStart res = realItem.result;
                        myoperaCom.ShowBawangCallBtn(res.timerSeconds);
                    }
                    else if (item.ActionName == "bawang_call")
                    {
                        var realItem = (TableCallBawangCallPackage)item.registerObj;
                        TableCallBawangCall bwcall = realItem.result;
                        string bwvoice = null;
                        // Hides my bawang button and operations, then plays the caller's effect
                        // and voice. The shared effect sound plays only when the caller matched a
                        // seat.
                        myoperaCom.HideBawangCallBtn();
                        myoperaCom.HideOps();

                        if (bwcall.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                        {
                            myoperaCom.ShowBawangCallEffect(bwcall.roleEffects);
                            bwvoice = TableVoiceHelper.BawangCall(MonoSingleton<JingdianManager>.Instance.myGender);
                        }
                        else if (bwcall.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                        {
                            leftoperaCom.ShowBawangCallEffect(bwcall.roleEffects);
                            bwvoice = TableVoiceHelper.BawangCall(MonoSingleton<JingdianManager>.Instance.leftGender);
                        }
                        else if (bwcall.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                        {
                            rightoperaCom.ShowBawangCallEffect(bwcall.roleEffects);
                            bwvoice = TableVoiceHelper.BawangCall(MonoSingleton<JingdianManager>.Instance.rightGender);
                        }

                        if (bwvoice != null)
                        {
                            SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_bawangcall");
                            SoundMgr.Instance.PlayVoice(bwvoice);
                        }
                    }
                    else
                    {
                        // Any other table_call action releases the queue so that it keeps moving.
                        canNext = true;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the table state: hall music, JingdianManager unregistered, a leave event unless
        /// moving from table to table, prefabs and effect pool dropped, hand card objects
        /// destroyed, flags reset.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            _cardPrefab = null;
            _cardPrefab_M = null;
            // With the pool set to null, anything reading bbEffectDict needs PreLoadAllEffect to
            // run again first.
            bbEffectDict = null;
            if (myCardsTran != null)
            {
                for (int i = 0; i < myCardsTran.childCount; i++)
                {
                    Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }
            mycardslist.Clear();
            MonoSingleton<JingdianManager>.Instance.inQuene = false;
            MonoSingleton<JingdianManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();

        }

        private void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        /// <summary>
        /// Closes every popup that could cover the table; used both when matching starts and at
        /// game end.
        /// </summary>
        private void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        /// <summary>
        /// dizhuSeatId −1 equals no seat id, not even the 0 placeholders, so no view counts as
        /// dizhu until game_start sets it.
        /// </summary>
        private void ClearDatas()
        {
            MonoSingleton<JingdianManager>.Instance.mySeatId = 0;
            MonoSingleton<JingdianManager>.Instance.leftSeatId = 0;
            MonoSingleton<JingdianManager>.Instance.rightSeatId = 0;
            MonoSingleton<JingdianManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<JingdianManager>.Instance.calledGrab = false;
            MonoSingleton<JingdianManager>.Instance.called = 0;
            MonoSingleton<JingdianManager>.Instance.canShowDesignationAni = true;
        }
        /// <summary>
        /// Reconnect to the lobby only opens the lobby once a table snapshot exists.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<JingdianManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

      /// <summary>
      /// Applies a table snapshot: waits on the match view with every present seat, fills the
      /// heads, then for states 15, 18 and 20 rebuilds my hand, seat operations, base-card area,
      /// dizhu icon, sniper markers and hints. It ends by refreshing the multiplier and releasing
      /// canNext, which HandleMessage left false.
      /// </summary>
      private IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            List<XLSitInfo> sitList = new List<XLSitInfo>();//开始动画的座位信息列表
            if (_tableInfo.seat1 != null)
            {
                XLSitInfo seat1 = new XLSitInfo();
                seat1.playerInfo = _tableInfo.seat1;
                sitList.Add(seat1);
            }

            if (_tableInfo.seat2 != null)
            {
                XLSitInfo seat2 = new XLSitInfo();
                seat2.playerInfo = _tableInfo.seat2;
                sitList.Add(seat2);
            }

            if (_tableInfo.seat3 != null)
            {
                XLSitInfo seat3 = new XLSitInfo();
                seat3.playerInfo = _tableInfo.seat3;
                sitList.Add(seat3);
            }

            if (_tableInfo.seat4 != null)
            {
                XLSitInfo seat4 = new XLSitInfo();
                seat4.playerInfo = _tableInfo.seat4;
                sitList.Add(seat4);
            }

            // The heads are filled only after the match view coroutine has finished.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sitList.ToArray());


            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
            // The other heads are filled only when a player sits in that seat (uid above 0).
            if (MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }

            if (MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }

            
            // Every hand view is hidden and the list cleared. Only states 15, 18 and 20 rebuild
            // the hand, so other states leave it empty.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            // State 10 only sends an event, state 99 updates the three components, and 15, 18 and
            // 20 restore a game in progress; any other state falls through to the final refresh.
            switch (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state)
            {
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 15:
                case 18:
                case 20:
                    MonoSingleton<JingdianManager>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<JingdianManager>.Instance.tableInfo.myCardNote;
                    MonoSingleton<JingdianManager>.Instance.topCardTypeId = MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<JingdianManager>.Instance.topBombTypeId = MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topBombTypeId;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state);
                    // On reconnect the bottom component moves on to state 20 after the stat state
                    // has been applied.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        bottomCom.UpdateState(20);
                    }
                    mycards = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].card;
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        cardInfoList.Add(new CardInfoGo(mycards[i]));
                    }

                    cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);

                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    SetCardList(cardInfoList, myCardsTran, mycardslist);

                    ResetLianZhaCards(myCardsTran);
                    // After one frame the cells are sized: first width 100, then narrow or wide by
                    // the same more-than-17 rule used elsewhere.
                    yield return null;
                    GridLayoutGroup layoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    layoutGroup.cellSize = new Vector2(100f, 214f);
                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        layoutGroup.cellSize = narrowSpace;
                    }
                    else
                    {
                        layoutGroup.cellSize = wideSpace;
                    }

                    MonoSingleton<JingdianManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId], MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId], MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId], MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

                    bool myTuoguanState = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(myTuoguanState);

                    tipCom.leftSeatCard = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].card.Count;

                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                    // Outside state 15 the base-card item area is hidden.
                    if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }
                    TableSeat mySeat = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId];
                    TableSeat leftSeat = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId];
                    TableSeat righstSeat = MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId];

                    // 设置底牌倍率信息
                    if (MonoSingleton<JingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                    {
                        // With the item enabled in state 15, a used item shows the visible cards,
                        // greying those the dizhu has played, plus the multiplier. An unused item
                        // is offered again and basecardShow is stored for a later SetBaseCardShow.
                        // Past state 15, or without the item, the real base cards are shown the
                        // same way.
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.state == 15)
                        {
                            // 判断是否使用过底牌道具
                            if (MonoSingleton<JingdianManager>.Instance.tableInfo.showBaseCardState)
                            {
                                topCom.DownCardShow(_tableInfo.basecardShow, false);
                                if (MonoSingleton<JingdianManager>.Instance.mySeatId ==
                                    MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(mySeat.outCards, true);
                                }
                                else if (MonoSingleton<JingdianManager>.Instance.leftSeatId ==
                                         MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(leftSeat.outCards, true);
                                }
                                else if (MonoSingleton<JingdianManager>.Instance.rightSeatId ==
                                         MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(righstSeat.outCards, true);
                                }

                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                            else
                            {
                                topCom.SwitchDownCardShow(false);
                                basecardShow = _tableInfo.basecardShow;
                                _usedBaseCardItem = false;
                                topCom.ShowBaseCardShow(MonoSingleton<JingdianManager>.Instance
                                    .tableseatDict[
                                        MonoSingleton<JingdianManager>.Instance.mySeatId]
                                    .baseCardItem);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            if (MonoSingleton<JingdianManager>.Instance.mySeatId ==
                                MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(mySeat.outCards, true);
                            }
                            else if (MonoSingleton<JingdianManager>.Instance.leftSeatId ==
                                     MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(leftSeat.outCards, true);
                            }
                            else if (MonoSingleton<JingdianManager>.Instance.rightSeatId ==
                                     MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(righstSeat.outCards, true);
                            }

                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                    }
                    else
                    {
                        topCom.DownCardShow(_tableInfo.stat.basecard, false);
                        if (MonoSingleton<JingdianManager>.Instance.mySeatId ==
                            MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(mySeat.outCards, true);
                        }
                        else if (MonoSingleton<JingdianManager>.Instance.leftSeatId ==
                                 MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(leftSeat.outCards, true);
                        }
                        else if (MonoSingleton<JingdianManager>.Instance.rightSeatId ==
                                 MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                        {
                            topCom.CardChangeGray(righstSeat.outCards, true);
                        }

                        topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                    }

                    // topcards and dizhuSeatId are taken from the snapshot's stat here.
                    MonoSingleton<JingdianManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<JingdianManager>.Instance.dizhuSeatId = MonoSingleton<JingdianManager>.Instance.tableInfo.stat.dizhu;
                    UnityEngine.Debug.Log("---------------------------牌桌断线重连----------------------------------");
                    
                    //分身数据
                   bool isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
                   int sniperStreamId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
                    // On reconnect the sniper state comes from sniperTableResult rather than
                    // matchResult; the effect replays only while sniping with a streamer id.
                    if (isSniping == true && sniperStreamId > 0)
                    {
                        SniperAnchorPlaySniperEffect2(sniperStreamId);
                    }

                    // The dizhu icon is placed without the flight animation, and the markers
                    // follow the same opposite-side rule as game_start.
                    if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                             SetDefendIcon(0);
                        }
                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                    }
                    else if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                             SetDefendIcon(1);
                        }
                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }

                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                            }
                        }
                    }
                    else if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);

                        if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                        {
                             SetDefendIcon(2);
                        }
                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                        {
                            if (myPlayerHead.sniperAnchorHunter)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }

                            if (leftPlayerHead.sniperAnchorHunter)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.mySeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }

                        if (isSniping == true && sniperStreamId > 0 && sniperStreamId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                        {
                            if (rightPlayerHead.sniperAnchorHunter)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }
                    }


                    // isNewRound follows the same rule as the card branch.
                    MonoSingleton<JingdianManager>.Instance.isNewRound = MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat == 0 ||
                                                       MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat ==
                                                       MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop;
                    // When it is my turn to beat a play, the hints are computed now, possibly over
                    // several frames, so the hint button works right after reconnecting.
                    if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.mySeatId &&
                        !MonoSingleton<JingdianManager>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<JingdianManager>.Instance.topcards, MonoSingleton<JingdianManager>.Instance.topCardTypeId,isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    // Jiabei displays are restored only when a dizhu exists (id above 0).
                    if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<JingdianManager>.Instance.tableseatDict);
                    }

                    break;
                default:
                    break;
            }

            // Runs for every state, so the snapshot needs a config.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<JingdianManager>.Instance.tableInfo.playMode);
            canNext = true;
        }

        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            // My dealt cards are cards0, cards1 or cards2 for seat id 1, 2 or 3.
            mycards = null;
            if (MonoSingleton<JingdianManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<JingdianManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<JingdianManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }

            // The bomb count starts its own coroutine, which waits a second before showing
            // anything.
            int zhadanNum = DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(zhadanNum));

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            List<CardInfoGo> cardInfoList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfoGo(mycards[i]));
            }

            cardInfoList = CardCommonGo.GetCardListSorted(cardInfoList);
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(cardInfoList, myCardsTran, mycardslist);
            SoundMgr.Instance.PlayVoice("fapai");
            yield return null;
            // The sequence only delays SetZhaSelectFrame by one second, giving the deal animation
            // time to place the cards.
            Sequence mySequence = DOTween.Sequence();
            mySequence.AppendInterval(1f);
            mySequence.AppendCallback(()=>{
                SetZhaSelectFrame(myCardsTran,myBombSelectFrameTran);
            });
            SoundMgr.Instance.PlayVoice("mopai");
            ShowRoomDesc();
            // Both other seats start with 17 cards.
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            if (gameReady.firstSeat != MonoSingleton<JingdianManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1f);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }

        /// <summary>
        /// Waits half a second, opens my jiabei prompt and the other seats' timers with optime,
        /// then releases the queue.
        /// </summary>
        private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string voice = "";
            TableVoiceHelper.JiaBeiType jiaBeiTypeVo = TableVoiceHelper.JiaBeiType.BuJiaBei;
            // multi 1, 2 and 4 choose the voice type, and any other value keeps BuJiaBei. multi 4
            // also sets hasSuperJiabei for the end wait.
            switch (userJiaBei.multi)
            {
                case 1:
                    jiaBeiTypeVo = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    jiaBeiTypeVo = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    jiaBeiTypeVo = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }

            if (userJiaBei.multi == 4)
            {
                MonoSingleton<JingdianManager>.Instance.hasSuperJiabei = true;
            }

            if (MonoSingleton<JingdianManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                //加倍状态隐藏
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                //显示我的加倍计数
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<JingdianManager>.Instance.myGender, jiaBeiTypeVo);
            }
            else if (MonoSingleton<JingdianManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<JingdianManager>.Instance.rightGender, jiaBeiTypeVo);
            }
            else if (MonoSingleton<JingdianManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<JingdianManager>.Instance.leftGender, jiaBeiTypeVo);
            }

            if (voice != null)
            {
                SoundMgr.Instance.PlayVoice(voice);
            }

            // At the end of jiabei the queue holds for 1 s if a super jiabei happened in this
            // phase (the flag is then cleared) or 0.5 s otherwise, then the jiabei UI ends on all
            // three seats.
            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<JingdianManager>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<JingdianManager>.Instance.hasSuperJiabei = false;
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
        /// Works out isNewRound, resets the card recorder view at a new round, and picks the
        /// countdown: opTime on my turn, seenTime for others. On a new round every seat's played
        /// cards are cleared after 0.5 s.
        /// </summary>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            MonoSingleton<JingdianManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<JingdianManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
            {
                MonoSingleton<JingdianManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                // TempSetOpTime and nextTime let the type chooser show the same countdown later in
                // this turn.
                TempSetOpTime = DateTime.Now;
                if (MonoSingleton<JingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<JingdianManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<JingdianManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are computed only when canCatchCardsServer is 1, before my buttons
                    // appear.
                    if (MonoSingleton<JingdianManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<JingdianManager>.Instance.topcards, MonoSingleton<JingdianManager>.Instance.topCardTypeId,isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<JingdianManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<JingdianManager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<JingdianManager>.Instance.isNewRound)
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
            else if (callNext.seatId == MonoSingleton<JingdianManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<JingdianManager>.Instance.isNewRound)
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

            canNext = true;
        }

        /// <summary>
        /// Plays the end sequence: coins, closing popups, showing each seat's remaining cards or
        /// the empty-hand effect, greying cards and disabling head clicks, then voice, waits, the
        /// win or lose effect, role effects, result parsing and the chuntian effect. canNext is
        /// released only at the very end.
        /// </summary>
        private IEnumerator GameWinHandler()
        {
            MonoSingleton<JingdianManager>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);

            MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<JingdianManager>.Instance.gameWinData.cards;
            // cards counts seats from 0 by seat id − 1. A seat with no cards left gets the dawanla
            // effect instead of cards.
            List<int> winCards0 = MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.mySeatId - 1];
            if (winCards0 != null && winCards0.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(winCards0, mycardslist, _cardPrefab_M, 0, 0, true, null,null,null,0);
            }
            else
            {
                //为玩家 表现哒挖啦动画
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",myPlayerHead.fxHeadUiPos,2f,false);
            }
            List<int> winCards1 = MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.rightSeatId - 1];
            if (winCards1 != null && winCards1.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(winCards1, _cardPrefab_M, 0, 0, true, null,null,null,0);
            }
            else
            {
                //为玩家 表现哒挖啦动画
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",rightPlayerHead.fxHeadUiPos,2f,false);
            }
            List<int> winCards2 = MonoSingleton<JingdianManager>.Instance.gameWinData.cards[MonoSingleton<JingdianManager>.Instance.leftSeatId - 1];
            if (winCards2 != null && winCards2.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(winCards2, _cardPrefab_M, 0, 0, true, null,null,null,0);
            }
            else
            {
                //为玩家 表现哒挖啦动画
                JDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",leftPlayerHead.fxHeadUiPos,2f,false);
            }
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // As dizhu the voice follows dizhuwin directly; for other seats it is reversed, so
            // dizhuwin 1 plays the losing voice.
            if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
            {
                if (MonoSingleton<JingdianManager>.Instance.gameWinData.dizhuwin == 1)//地主赢
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose"));
                }
            }
            else if (MonoSingleton<JingdianManager>.Instance.gameWinData.dizhuwin == 1)
            {
                SoundMgr.Instance.PlayVoice("failure");
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose"));
            }
            else
            {
                SoundMgr.Instance.PlayVoice("victory");
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin"));
            }
            // Wait times add up: 1 s, then 1.5 s more when the final play is type 14, then 1.5 s
            // more while the bullet reward effect shows.
            yield return new WaitForSeconds(1f);
            float winaddtimes =0;
            //如果结算是火箭 再等一会
            if (MonoSingleton<JingdianManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                //增加等待时间
                winaddtimes = 1.5f;
            }
            yield return new WaitForSeconds(winaddtimes);
            
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            bool selfWin = false;
            // Result effect length: 1.1 s when chuntian is above 1, else 0.6 s. The coroutine
            // waits exactly that long before the role effects.
            float addtime = MonoSingleton<JingdianManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
            {
                if (MonoSingleton<JingdianManager>.Instance.gameWinData.dizhuwin == 1)//地主赢
                {
                    JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin"),transform.transform, addtime, false);
                    selfWin = true;
                }
                else
                {
                    JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose"),transform.transform, addtime, false);
                }
            }
            else if (MonoSingleton<JingdianManager>.Instance.gameWinData.dizhuwin == 1)
            {
                JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose"),transform.transform, addtime, false);
            }
            else
            {
                JDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin"),transform.transform, addtime, false);
                selfWin = true;
            }
            yield return new WaitForSeconds(addtime);
            yield return PlayJiesuanEffect(MonoSingleton<JingdianManager>.Instance.gameWinData.roleEffects);
            MonoSingleton<JDJiesuanMgr>.Instance.ParseMsgGameWin();
            // The chuntian effect and voice come after the results are parsed, with selfWin
            // deciding the voice.
            if (MonoSingleton<JingdianManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                JDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab",transform.transform, 2.5f, false);
                string voice = TableVoiceHelper.ChunTian(MonoSingleton<JingdianManager>.Instance.myGender, selfWin);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
            canNext = true;
        }

        /// <summary>
        /// Turns bomb marks off on every active view, then on for every view whose number is in
        /// mycardZhaList.
        /// </summary>
        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            //刷新扑克牌
            for (int j = 0; j < cardInfoList.Count; j++)
            {
                for (int i = 0; i < ptrans.childCount; i++)
                {
                    if (ptrans.GetChild(i).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable cardInfo = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                        cardInfo.SetZhaShow(false);
                    }
                }
            }

            for (int i = 0; i < ptrans.childCount; i++)
            {
                JDCardEndgameClickable cardInfo = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (cardInfo.cardnum == mycardZhaList[j])
                    {
                        cardInfo.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deal tweens carry ids "0", "1", … from SetCardList, so killing ids 0 to Count − 1 stops
        /// all of them before the list is cleared.
        /// </summary>
        void ClearSendCardAni()
        {
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString());
                }

                sequences.Clear();
            }
        }

        /// <summary>
        /// Reuses child views by index and creates more from _cardPrefab when the hand grows. Each
        /// card gets its number and cleared flags. Without baseCardInfoList every card animates in;
        /// with it, the base cards are hidden now and AddBaseCards animates them. Children past the
        /// list are not hidden here.
        /// </summary>
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            List<Transform> tranList = new List<Transform>();
            // Nothing is built before LoadRes has loaded the card prefab.
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }

            // savelist is rebuilt from scratch, so it matches the first cardInfoList.Count
            // children.
            savelist.Clear();
            JDCardEndgameClickable t;
            bool _isDizhu = MonoSingleton<JingdianManager>.Instance.mySeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId; //是否是地主
            List<int> baseCardIndexList = new List<int>(); //底牌所在的索引
            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    // A reused card finishes any running tween on its panel and has its local
                    // transform reset first.
                    Transform childTran = ptrans.GetChild(i);
                    Transform panelTran = childTran.Find("Panel");
                    panelTran.DOComplete();
                    panelTran.LocalNormalize();
                    t = childTran.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    // Only cards created under myCardsTran get the drag handlers, and each card
                    // gets them once, when created.
                    Transform oneCardTrans = GameObject.Instantiate(_cardPrefab, ptrans).transform;
                    oneCardTrans.LocalNormalize();
                    t = oneCardTrans.gameObject.AddComponent<JDCardEndgameClickable>();
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(t.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(t.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(t.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }

                savelist.Add(t);
                t.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                t.gameObject.SetActive(true);
                if (baseCardInfoList == null)
                {
                    t.ResetLocalPosition();
                    t.SetSelected(false, false);
                    Transform panelTran = t.transform.Find("Panel");
                    tranList.Add(panelTran);
                    panelTran.SetTransActive(true);
                }
                else
                {
                    // Scanning starts after the base cards already matched: the first equal number
                    // at a new position marks this card as a base card, up to three. With sorted
                    // base cards 7, 20, 33, the first hand card numbered 7 takes the first slot
                    // and later scans start at 20, which is why both lists are sorted.
                    for (int j = baseCardIndexList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum
                            && (baseCardIndexList.IndexOf(i) == -1)
                            && baseCardIndexList.Count < 3)
                        {
                            t.SetSelected(false, false);
                            t.transform.Find("Panel").SetTransActive(false);
                            baseCardIndexList.Add(i);
                        }
                    }
                }

                t.SetDizhuShow(false);
                t.SetLanZhaShow(false);
                t.SetZhaShow(false);
            }
            

            // Non-base cards in this path are reset in AddBaseCards, after a short delay.
            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{baseCardIndexList.Count}",Color.yellow);
                base.StartCoroutine(AddBaseCards(cardInfoList,ptrans,baseCardIndexList));
            }

            int index = cardInfoList.Count - 1;
            if (index > -1 && index < ptrans.childCount)
            {
                t = ptrans.GetChild(index).GetComponent<JDCardEndgameClickable>();
                t.SetDizhuShow(_isDizhu);
            }

            for (int i = 0; i < ptrans.childCount; i++)
            {
                 t = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (int j = 0; j < mycardZhaList.Count; j++)
                    {
                        if (t.cardnum == mycardZhaList[j])
                        {
                            t.SetZhaShow(true);
                        }
                    }
                }
            }
            
            //防止做了断线重连 有可能triggerList没有清空一致
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // Each panel starts 300 below, rotated −40, waits 0.01·(i+10)·i^1.5/tCnt seconds,
                // then flies in 0.3 s through a point 20 right and 30 up, growing to 1.4 and back
                // to 1. With 17 cards, card 4 waits about 0.066 s and card 16 about 0.98 s.
                int tCnt = tranList.Count;
                GameCommon.ColorDebug($"本次数量为{tCnt}",Color.yellow);

                for (int i = 0; i < tCnt; ++i)
                {
                    Transform currentPanel = tranList[i];
                    Vector3 originPosition = Vector3.zero;
                    DOTween.Kill(currentPanel);
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                    Sequence mySequence = DOTween.Sequence();
                    if(sequences == null)
                        sequences = new List<DG.Tweening.Sequence>();
                    
                    sequences.Add(mySequence);
                    mySequence.AppendInterval(0.01f * (i+10) * Mathf.Pow(i,1.5f) / tCnt);
                    Vector3[] path = new[]
                    {
                        originPosition - new Vector3(0,300,0) ,
                        originPosition + new Vector3(20, 30 , 0),
                        originPosition ,
                    };
                    mySequence.Append(currentPanel.DOLocalPath(path, 0.3f,PathType.Linear,PathMode.Full3D)
                        .SetEase(Ease.OutQuart));
                    mySequence.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    mySequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
                    {
                        //先放大再恢复
                        currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15F);
                    }));
                    mySequence.SetId(i.ToString());
                    // The start pose is set after the sequence is built, at the same spot as the
                    // path's first point.
                    currentPanel.localPosition = path[0];
                    currentPanel.Rotate(0,0,-40);
                }
            }

            // Cell size uses mycards, not cardInfoList, so mycards must already hold the hand
            // being shown.
            GridLayoutGroup layoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                layoutGroup.cellSize = narrowSpace;
            }
            else
            {
                layoutGroup.cellSize = wideSpace;
            }
        }
      /// <summary>
      /// After 0.05 s, resets the non-base cards and plays each base card's drop animation with a
      /// 0.25 s fade-in, then locks card input for 1.5 s.
      /// </summary>
      private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
      {
          yield return new WaitForSeconds(0.05f);

          {
              JDCardEndgameClickable t;
              for (int i = 0; i < cardInfoList.Count; i++)
              {
                  t = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                  // Positions in basecardIndexList are those SetCardList marked as base cards.
                  if (basecardIndexList.IndexOf(i) == -1)
                  {
                      t.ResetLocalPosition();
                      t.SetSelected(false, false);
                      Transform panelTran = t.transform.Find("Panel");
                      panelTran.SetTransActive(true);
                      panelTran.LocalNormalize();
                  }
                  else
                  {
                      //底牌显示前 再定义一次位置和角度 确保底牌初始化一定能飞到对应的位置
                      t.SetBaseCardAniInitShow();
                      var canGroup = t.gameObject.GetOrAddComponent<CanvasGroup>();
                      canGroup.alpha = 0f;
                      DOTween.To(() => canGroup.alpha, x => canGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                      t.SetBaseCardDownAni();
                  }
              }
          }

          lockCards = true;
          yield return new WaitForSeconds(1.5f);
          lockCards = false;
      }

        private void ResetDizhuIconShow()
        {
            bool _isDizhu = MonoSingleton<JingdianManager>.Instance.mySeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
            if (!_isDizhu)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; --i)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(_isDizhu);
                    break;
                }
            }
        }

        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards)
            {
                return;
            }
            if (tuoguan)
            {
                return;
            }

            // Starts a drag from this card; the enter handler then highlights a range of one card.
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards)
            {
                return;
            }
            if (tuoguan)
            {
                return;
            }

            // Ends the drag and applies the range. The guide event and click sound fire even when
            // no drag had started.
            setSelectEndStat();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// Ignored unless a drag started on a hand card; records the card entered last and updates
        /// the highlighted range.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
            {
                return;
            }

            if (lockCards)
            {
                return;
            }
            if (tuoguan)
            {
                return;
            }

            endindexCards = go.GetComponent<JDCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Toggles the dragged range: unselected active cards in it become candidates and cards
        /// already selected are deselected. The highlight clears and the drag ends.
        /// combo_bomb_laizi applies that toggle directly; otherwise a streak from GetStreakList
        /// becomes the whole selection, and a 20-card type-13 drag in combo_bomb selects every
        /// candidate.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards)
            {
                return;
            }
            if (tuoguan)
            {
                return;
            }

            if (idnexCards == null || endindexCards == null)
            {
                return;
            }

            List<int> tempOutCardsList = new List<int>();
            List<int> tempOutCardsIdxList = new List<int>();
            List<int> tempOutCardsIdxList2 = new List<int>();

            int _index1 = mycardslist.IndexOf(idnexCards);
            int _index2 = mycardslist.IndexOf(endindexCards);

            // The range is inclusive at both ends in either direction: indexes 7 and 3 cover 3 to
            // 7.
            if (_index1 > _index2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= _index1 && i >= _index2)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                tempOutCardsList.Add(mycardslist[i].cardnum);
                                tempOutCardsIdxList.Add(i);
                            }
                            else
                            {
                                tempOutCardsIdxList2.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= _index1 && i <= _index2)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                tempOutCardsList.Add(mycardslist[i].cardnum);
                                tempOutCardsIdxList.Add(i);
                            }
                            else
                            {
                                tempOutCardsIdxList2.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            idnexCards = null;
            endindexCards = null;

            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempOutCardsIdxList.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }

                    if (tempOutCardsIdxList2.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
                return;
            }
            List<int> tempCardsList = DDZJDCardHelper.GetStreakList(tempOutCardsList);
            int curtype = GetCardTypeByMode(tempOutCardsList, out var cardValue, out var cardCount);

            //火箭大回环的时候 有火箭被拉入 属于一种特殊情况
            if (isBombGoGo && tempOutCardsList.Count == 20 && curtype == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempOutCardsIdxList.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                }
                return;
            }

            // Outside combo_bomb, a streak found among the candidates replaces the whole
            // selection, so cards outside it are deselected.
            if (!isBombGoGo && tempCardsList != null && tempCardsList.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    mycardslist[i].SetSelected(tempCardsList.IndexOf(mycardslist[i].cardnum) != -1);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempOutCardsIdxList.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }

                    if (tempOutCardsIdxList2.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
            }
        }

        /// <summary>
        /// Highlights the cards between the start and current card, inclusive, and clears the rest;
        /// only the highlight changes, not the selection.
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

            int _index1 = mycardslist.IndexOf(idnexCards);
            int _index2 = mycardslist.IndexOf(endindexCards);

            if (_index1 > _index2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= _index1 && i >= _index2)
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
                    if (i >= _index1 && i <= _index2)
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

        /// <summary>
        /// Hides all four badges, waits a second, shows the parent when num is above 0, gives every
        /// badge the short clip and the badge for num the long clip, then shows that badge with its
        /// particles. The parent hides 0.9 s later, or 0.4 s when num is outside 1–4.
        /// </summary>
        IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1f);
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

        /// <summary>
        /// Applies robot mode to my controls: the operating component is told, every card is
        /// deselected, and cards turn grey while it is on.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (var item in mycardslist)
            {
                item.SetSelected(false);
                item.SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow)
        {
            // isShow 1 passes true; any other value passes false.
            topCom.ChangeDownCardPos(isShow == 1);
        }

        private void UpdateMyChipInfo()
        {
            // Outside replay my shown coins are table chips plus chips.
            if (!MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
        }

        /// <summary>
        /// Sends the group picked in the chooser with its server type; selectedIndex refers to
        /// _selectableAllCardGroup from the same attempt.
        /// </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId,
                MonoSingleton<JingdianManager>.Instance.tableInfo.tableId,
                MonoSingleton<JingdianManager>.Instance.mySeatId,
                MonoSingleton<JingdianManager>.Instance.ccrc,
                MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        /// <summary>
        /// Reveals the stored basecardShow with the description and multiplier given and marks the
        /// item as used, so game_start skips its reveal. With no stored cards nothing happens.
        /// param is cast to ShowBaseCardParam before use.
        /// </summary>
        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam showBaseCardParam = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, showBaseCardParam.bcdesc, showBaseCardParam.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<JingdianManager>.Instance.tableInfo.config.basemulti, showBaseCardParam.bcmulti);
            }
        }

        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        void UpdateDecoratin()
        {
            // Runs only when DecorationMgr reports all_wear_change.
            if(!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;
            
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }
        // 玩家主动选择牌型出牌
        private void showSelectCardsTypeAni()
        {
            // Exactly two selected cards of type 14 show the rocket stand-by effect, anything else
            // hides it. Three or fewer cards hide the fire and aircraft effects. Larger selections
            // show the type animation at the first selected card, with isJipai false only in
            // combo_bomb_laizi mode.
            int size = GetSelectCards().Count;

            int cardtype = checkSelectCardType();

            if (size == 2 && cardtype == 14)
            {
                SetRocketStandBy(true);
            }
            else
            {
                SetRocketStandBy(false);
            }

            if (size <= 3)
            {
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                return;
            }

            Vector3 pos = GetFirePosition();
            bool isJipai = !isBombGoLaizi;
            MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(cardtype, pos, size, isJipai);
        }

        /// <summary>
        /// Finds the card type by mode: combo_bomb uses DDZBoomGoCardHelper, standard uses
        /// DDZJDCardHelper, and combo_bomb_laizi maps the strongest group from
        /// GetMaxValidCardGroupGo to a server type, giving 0 with no group and always 0 for value
        /// and count.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            int curtype = 0;
            if (isBombGoGo)
            {
                curtype = DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);
            }
            else if (isBombGoLaizi)
            {
                CardGroupGo maxCardGroupGo = CardCommonGo.GetMaxValidCardGroupGo(selectCards,null);
                if (maxCardGroupGo != null)
                {
                    curtype = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(maxCardGroupGo.GroupType);
                }
                mycardvalue = 0;
                myfeijicount = 0;
            }
            else
            {
                curtype = DDZJDCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);
            }
            return curtype;
        }

        /// <summary>
        /// combo_bomb_laizi matches the selection against the previous play; other modes classify
        /// the selection on its own.
        /// </summary>
        private int checkSelectCardType()
        {
            if (isBombGoLaizi)
            {
                return checkSelectCardTypeGoLaizi();
            }
            else
            {
                return checkSelectCardTypeNormal();
            }
        }

        private int checkSelectCardTypeNormal()
        {
            List<int> selectCards = GetSelectCards();
            return GetCardTypeByMode(selectCards, out int cardValue, out int cardCount);
        }

        private int checkSelectCardTypeGoLaizi()
        {
            int cardtype = 0;
            List<int> currentCardsInt = GetSelectCards();
            // On a new round the previous play is empty with type 0.
            List<int> previousCardsInt = MonoSingleton<JingdianManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<JingdianManager>.Instance.topcards;
            int previousCardsType = MonoSingleton<JingdianManager>.Instance.isNewRound ? 0 : MonoSingleton<JingdianManager>.Instance.topCardTypeId;
            
            CardGroupGo cardGroupGo = CardCommonGo.GetMatchValidCardGroupGo(currentCardsInt, previousCardsInt, previousCardsType);
            if (cardGroupGo != null)
            {
                cardtype = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroupGo.GroupType);
            }
            
            return cardtype;
        }

        /// <summary>
        /// Picks the highest GroupType, with a higher GroupLv breaking ties; on a full tie the
        /// earlier group stays. It returns null for fewer than two groups, so callers handle a
        /// single group themselves. Example: (type 5, lv 3), (type 7, lv 1), (type 7, lv 4) gives
        /// the third.
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxGroup = _selectableAllCardGroup[0];
                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo item = _selectableAllCardGroup[i];
                    if (item.GroupType > maxGroup.GroupType)
                    {
                        maxGroup = item;
                    }
                    else if (item.GroupType == maxGroup.GroupType && item.GroupLv > maxGroup.GroupLv)
                    {
                        maxGroup = item;
                    }
                }
                return maxGroup;
            }
            return null;
        }

        //只用于法术火炬的显示
        private Vector3 GetFirePosition()
        {
            // (−1, −1, −1) comes back when nothing is selected or the first selected card's view
            // has no EffPos.
            Vector3 result = new Vector3(-1, -1, -1);
            List<int> selectCards = GetSelectCards();
            if (selectCards.Count > 0)
            {
                foreach (JDCardEndgameClickable enP in mycardslist)
                {
                    if (selectCards[0] == enP.cardnum && enP.EffPos != null)
                    {
                        result = enP.EffPos.position;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Selected and active cards, in hand order.
        /// </summary>
        private List<int> GetSelectCards()
        {
            List<int> selectCards = new List<int>();
            foreach (JDCardEndgameClickable enP in mycardslist)
            {
                if (enP.IsSelected() && enP.gameObject.activeSelf)
                {
                    selectCards.Add(enP.cardnum);
                }
            }

            return selectCards;
        }

        public void ReLoadAllEffect()
        {
            // Reached by UI_CHANGE_TABLE_THEME; paths already pooled are skipped, so only effects
            // with new theme paths load.
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Creates the pool again if OnDisable cleared it, hides any effect still showing, then
        /// requests the theme's effects two per frame. rocketReady is shifted 100 on x.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (transform == null)
            {
                yield break;
            }

            HideCurShowAni(); //如果有 先隐藏掉
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady"),
                new Vector3(100, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"));
            yield return null;

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew2"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew3"));
            
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew4"));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew5"));

        }

        /// <summary>
        /// Needs bbEffectDict to be non-null.
        /// </summary>
        public void HideCurShowAni()
        {
            foreach (var go in bbEffectDict.Values)
            {
                if (go)
                {
                    go.SetActiveEx(false);
                }
            }
        }

        // 预加载一次扔在缓存池
        public void PreLoadOneEffect(string path, Vector3 offset = new Vector3())
        {
            // The key is checked now and again in the callback, because two requests for the same
            // path can be in flight at once; only the first to finish is pooled.
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
                {
                    //加载完毕已经退出该场景
                    if (go == null || effectPoolTrans == null || bbEffectDict.ContainsKey(path))
                        return;
                    // Each instance starts inactive under EffectPool, moved by offset, with its
                    // sorting rebased by Set3DeffectLayer.
                    GameObject tItem = Instantiate(go, this.effectPoolTrans);
                    if (tItem != null)
                    {
                        tItem.SetActiveEx(false);
                        RectTransform rectTransform = tItem.GetComponent<RectTransform>();
                        if (rectTransform)
                        {
                            rectTransform.localPosition += offset;
                        }

                        Set3DeffectLayer(tItem.transform);

                        if (bbEffectDict != null)
                        {
                            bbEffectDict.Add(path, tItem);
                        }
                    }
                }
                , false);
        }

        /// <summary>
        /// Rebases sorting: finds the lowest order among enabled particle, canvas, mesh and skinned
        /// renderers, subtracts it, then adds 10 to every enabled renderer and canvas. Orders 3, 5,
        /// 8 become 10, 12, 15. In the first pass objects that do not lower the minimum are moved
        /// to LayerUI.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] transforms = parent.GetComponentsInChildren<Transform>(true);
            int min = 10000;//这里是因为别的层级都是为0或者1，hardcode
            //先找出渲染的层级为0的最小值
            foreach (Transform item in transforms)
            {
                ParticleSystem pSys = item.GetComponent<ParticleSystem>();
                if (pSys != null)
                {
                    Renderer UIRenderer = pSys.GetComponent<Renderer>();
                    if (!UIRenderer.enabled)
                        continue;
                    int depth = UIRenderer.sortingOrder;
                    if (depth < min)
                    {
                        min = depth;
                        continue;
                    }
                }
                Canvas canvas = item.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    int depth = canvas.sortingOrder;
                    if (depth < min)
                    {
                        min = depth;
                        continue;
                    }
                }
                MeshRenderer me = item.GetComponent<MeshRenderer>();
                if (me != null && me.enabled)
                {
                    int depth = me.sortingOrder;
                    if (depth < min)
                    {
                        min = depth;
                        continue;
                    }
                }
                SkinnedMeshRenderer sMe = item.GetComponent<SkinnedMeshRenderer>();
                if (sMe != null)
                {
                    int depth = sMe.sortingOrder;
                    if (depth < min)
                    {
                        min = depth;
                        continue;
                    }
                }
                item.gameObject.layer = LayerUI;
            }

            foreach (Transform item in transforms)
            {
                ParticleSystem pSys = item.GetComponent<ParticleSystem>();
                if (pSys != null)
                {
                    Renderer r = pSys.GetComponent<Renderer>();
                    if (r.enabled)
                    {
                        int depth = r.sortingOrder;
                        r.sortingOrder = depth - min;
                        continue;
                    }
                }
                Canvas canvas = item.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    int depth = canvas.sortingOrder;
                    canvas.sortingOrder = depth - min;
                    continue;
                }
                MeshRenderer me = item.GetComponent<MeshRenderer>();
                if (me != null && me.enabled)
                {
                    int depth = me.sortingOrder;
                    me.sortingOrder = depth - min;
                    continue;
                }
                SkinnedMeshRenderer sMe = item.GetComponent<SkinnedMeshRenderer>();
                if (sMe != null && sMe.enabled)
                {
                    int depth = sMe.sortingOrder;
                    sMe.sortingOrder = depth - min;
                    continue;
                }
            }

            //然后把它们全部加10吧
            foreach (Transform item in transforms)
            {
                Renderer r = item.GetComponent<Renderer>();
                if (r != null && r.enabled)
                {
                    int depth = r.sortingOrder;
                    r.sortingOrder = depth + 10;
                    continue;
                }
                Canvas canvas = item.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    int depth = canvas.sortingOrder;
                    canvas.sortingOrder = depth + 10;
                    continue;
                }
            }
        }

        /// <summary>
        /// Toggles the pooled rocketReady effect only when its state really changes, which keeps
        /// the +1 and −1 sent to the effect count paired. Showing plays the themed start state with
        /// a voice, or the DDZ_Rocket_3 clip otherwise. Does nothing before the effect has loaded.
        /// </summary>
        public void SetRocketStandBy(bool isShow)
        {
            if (bbEffectDict.ContainsKey(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady")))
            {
                GameObject go = bbEffectDict[Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady")];
                if (go != null && go.activeSelf != isShow)
                {
                    go.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                        
                        if(Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            go.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0);
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1"));
                        }
                        else
                        {
                            Animation tAni = go.GetComponent<Animation>();
                            if (tAni != null)
                            {
                                tAni.clip = tAni.GetClip("DDZ_Rocket_3");
                                tAni.Play();
                            }
                        }
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Plays a pooled effect for time seconds; called while the effect is active, it only turns
        /// it off. Known prefab names replace time with their own length. The effect goes to
        /// localPosition in parentTrans's space, then back under the pool keeping that world
        /// position, and after delay it plays.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name,float time = 3f,Transform parentTrans = null,float delay = 0f,Vector3 localPosition = default,bool isLast = false,bool isfanzhuan = false,int cardNum = 0, int bombType = 0)
        {
            if (bbEffectDict.ContainsKey(name) == true)
            {
                GameObject obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }
                if(name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }else if(name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }
                else if(name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
                    time = 2.4f;
                }
                else if(name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }
                else if(name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }
                else if(name.Contains("DDZ_2024_lianzha_fanxing_xuanwu/DDZ_2024_lianzha_xuanwu.prefab"))
                {
                    time = 3f;
                }
                else if(name.Contains("DDZ_2024_lianzha_fanxing_baihu/DDZ_2024_lianzha_01_baihu.prefab"))
                {
                    time = 4.167f;
                }
                else if(name.Contains("DDZ_2024_lianzha_fanxing_fenghuang/DDZ_2024_lianzha_01_fenghuang.prefab"))
                {
                    time = 6.0f;
                }
                else if(name.Contains("DDZ_2024_lianzha_fanxing_long/DDZ_2024_lianzha_01_long.prefab"))
                {
                    time = 8.333f;
                }
                
                
                
                
                Transform tran = obj.transform;
                if(parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                if(isLast == true)
                {
                    tran.SetAsLastSibling();
                }
                yield return new WaitForSeconds(delay);

                // cardNum 0 picks zhadanBlast1, any other value zhadanBlast.
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation tAni = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        tAni.clip = tAni.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        tAni.clip = tAni.GetClip("zhadanBlast");
                    }
                }

                // An empty name from CheckIsUnityAni leaves the Animator alone.
                string curAni = CheckIsUnityAni(name);
                if (curAni != "")
                {
                    Animator tAni = obj.GetComponent<Animator>();
                    if (tAni != null)
                    {
                        tAni.Play(curAni);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("no ani");
                    }
                }

                if (isfanzhuan)
                {
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    // Without flipping, x scale is made positive so a flip from an earlier call
                    // does not carry over.
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }
                
                // The count rises while the effect shows and falls when it hides, driving the
                // effect camera.
                playingEffectCount += 1;

                obj.SetActive(true);
                DealSkeletonGraphicAndAnimation(obj);
                yield return new WaitForSeconds(time);
                playingEffectCount -= 1;
                obj.SetActive(false);
            }
            else
            {
                UnityEngine.Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// Shows a pooled effect and plays aniName from time 0 only if its controller has a clip of
        /// that name. offset is added to the current position on every call, so repeated calls move
        /// it further, and a flip set here is not undone here.
        /// </summary>
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
        {
            if (string.IsNullOrEmpty(name) || tran == null)
            {
                return;
            }

            if (bbEffectDict.ContainsKey(name) == true)
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);
                Animator component = obj.GetComponent<Animator>();
                foreach (AnimationClip animationClip in component.runtimeAnimatorController.animationClips)
                {
                    if (animationClip.name == aniName)
                    {
                        component.Play(aniName, 0, 0f);
                        break;
                    }
                }

                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                if (rectTransform)
                {
                    rectTransform.localPosition += offset;
                }

                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        // 替换不同分辨率的动效
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            // Applies the pad or normal Spine animation to the object and every skeleton under it,
            // inactive ones included.
            if (obj == null)
                return;

            // 处理2D动画
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            var skeletonGraphics = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeletonGraphics.Length; i++)
            {
                DealSkeletonGraphic(skeletonGraphics[i]);
            }

            // 处理3D动画
            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            var skeletonAnimations = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeletonAnimations.Length; i++)
            {
                DealSkeletonAnimation(skeletonAnimations[i]);
            }
        }

        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
                return;
            
            // A single animation plays as it is. Otherwise only the first two are checked, by
            // whether the name contains "pad", and the first matching the screen type plays once.
            var isPad = GameCommon.IsPadScreen();
            string playAniType = isPad ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] allAnims = skeleton.SkeletonData.Animations.Items;
                if (allAnims.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, allAnims[0], false);
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        string tempType = allAnims[i].Name.Contains("pad") ? "pad_ani" : "normal_ani";
                        if (tempType.Equals(playAniType))
                        {
                            skeleton.AnimationState.SetAnimation(0, allAnims[i], false);
                            return;
                        }
                    }
                }
            }
        }

        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            // Same choice as for SkeletonGraphic, but every animation is checked and it is set by
            // name.
            if (skeAni == null)
                return;
            if (skeAni != null)
            {
                var isPad = GameCommon.IsPadScreen();
                var playAniType = isPad ? "pad_ani" : "normal_ani";
                var allAnims = skeAni.skeleton.Data.Animations;
                if (allAnims.Count == 1)
                {
                    var name = "";
                    foreach (var item in allAnims)
                    {
                        name = item.Name;
                    }

                    skeAni.AnimationState.SetAnimation(0, name, false);
                }
                else
                {
                    foreach (var item in allAnims)
                    {
                        var tempType = item.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                        if (tempType.Equals(playAniType))
                        {
                            skeAni.AnimationState.SetAnimation(0, item.Name, false);
                            return;
                        }
                    }
                }
            }
        }

        public string CheckIsUnityAni(string name)
        {
            // Returns the Animator state for the four xiyou lianzha prefabs, with an ipad variant
            // on pad screens, compared without letter case; any other name gets an empty string.
            string ret = "";
            
            if(name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab",StringComparison.OrdinalIgnoreCase)){
                ret = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }else if(name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab",StringComparison.OrdinalIgnoreCase)){
                ret = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }else if(name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab",StringComparison.OrdinalIgnoreCase)){
                ret = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }else if(name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab",StringComparison.OrdinalIgnoreCase)){
                ret = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }

            return ret;
        }

        void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            // Bomb types 4, 9, 15 and 18 play an atmosphere state; 0 and other types do nothing.
            if (bombType == 0) return;
            string ani = "";
            if (bombType == 4)
            {
                ani = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)
            {
                ani = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)
            {
                ani = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)
            {
                ani = "DDZ_bigbang_effect_fenwei_long_Animation";
            }

            if (!string.IsNullOrEmpty(ani))
            {
                Animator tAni = ptrans.GetComponent<Animator>();
                if (tAni != null)
                {
                    tAni.Play(ani);
                }
            }
        }

        /// <summary>
        /// Only in combo modes: recomputes bomb groups from mycards, clears marks and grey on
        /// active cards, then marks the first active card matching each group's first number with
        /// the group size in fours, rounded down; a 9-card group shows 2.
        /// </summary>
        private void ResetLianZhaCards(Transform ptrans)
        {
            if (!isBombGoGo && !isBombGoLaizi)
                return;
            mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
            JDCardEndgameClickable t;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    t = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    t.SetLanZhaShow(false);
                    t.SetCardGray(false);
                }
            }

            foreach (List<int> item in mycardZhaDict)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    t = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (!t.gameObject.activeSelf)
                        continue;
                    if (item[0] == t.cardnum)
                    {
                        t.SetLanZhaShow(true);
                        t.SetZhaText((int) Math.Floor(item.Count / 4f));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Skipped at defending tables and outside combo_bomb. Clears old frames, then clones a
        /// frame around each bomb group, starting width/2 + 5 left of its first card. Width is
        /// item.Count × (cell + spacing), or the real span when the group ends on the last active
        /// card, plus 22. Frames blink three times, then destroy themselves.
        /// </summary>
        void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            if (MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
            {
                return;
            }
            if (!isBombGoGo) return;
            JDCardEndgameClickable t;
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }
            Vector2 _cellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 _spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float width = _cellSize.x;
            float height = _cellSize.y + 30;
            // With cell width 166 and spacing −90 as an example, each card adds 76, so a 4-card
            // group not ending the hand is 4 × 76 + 22 = 326 wide.
            float offset = width + _spacing.x;
            int activeCardCnt = 0;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                t = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if(t.gameObject.activeSelf)
                {
                    activeCardCnt++;
                }
            }

            foreach (List<int> item in mycardZhaDict)
            {
                for (int j = 0; j < cardsTran.childCount; j++)
                {
                    t = cardsTran.GetChild(j).GetComponent<JDCardEndgameClickable>();
                    if (t.gameObject.activeSelf && item[0] == t.cardnum)
                    {
                        int cjIndex = j + item.Count - 1;
                        // A group that runs past the last child ends the method, so later groups
                        // get no frame.
                        if (cjIndex >= cardsTran.childCount)
                        {
                            return;
                        }
                        Transform cjt = cardsTran.GetChild(cjIndex);
                        Vector3 minPos = cardsTran.GetChild(j).localPosition;
                        Vector3 maxPos = cjt.localPosition;
                        Transform frameTran = Instantiate(mySelectFrameTran, ptrans);
                        float allw = maxPos.x - minPos.x + width;
                        if (cjIndex != (activeCardCnt - 1))
                        {
                            allw = offset * item.Count;
                        }
                        allw = allw + 22;
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(allw, height);
                        frameTran.localPosition = new Vector3(minPos.x - width / 2 - 5, minPos.y, minPos.z);
                        frameTran.gameObject.SetActive(true);
                        Image frameImg = frameTran.GetComponent<Image>();
                        frameImg.color = new Color(frameImg.color.r, frameImg.color.g, frameImg.color.b, 0);

                        frameImg.DOColor(new Color(frameImg.color.r, frameImg.color.g, frameImg.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                        {
                            Destroy(frameTran.gameObject);
                        });
                        break;
                    }
                }
            }
        }

        public void CheckShowTargetTask()
        {
            // Shows the task node when a target task exists, adding UITargetTaskBtnView the first
            // time (no children yet) and refreshing it otherwise.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }
        

        public void UpdateSystemComRank()
        {
            // Gives ranks to the left and right heads by matching user ids; rank 0 entries are
            // skipped and my own rank is not shown here.
            if (MonoSingleton<JingdianManager>.Instance.videoRankData != null)
            {
                //更新名次
                foreach (var tableRank in MonoSingleton<JingdianManager>.Instance.videoRankData.tableRanks)
                {
                    if (tableRank.ranks != 0)
                    {
                        if (tableRank.userId == MonoSingleton<JingdianManager>.Instance.tableseatDict[
                                MonoSingleton<JingdianManager>.Instance.leftSeatId].uid)
                        {
                            leftPlayerHead.UpdateSystemComRank(tableRank.ranks);
                        }
                        else if (tableRank.userId == MonoSingleton<JingdianManager>.Instance.tableseatDict[MonoSingleton<JingdianManager>.Instance.rightSeatId].uid)
                        {
                            rightPlayerHead.UpdateSystemComRank(tableRank.ranks);
                        }
                    }
                }
            }
        }

        //发送请求名次信息跳转到详情信息下
        public void SendSystemComInfo()
        {
            // Needs videoRankData, which every table_info resets to null.
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<JingdianManager>.Instance.videoRankData.matchId);
        }
        
        private int GetRealMyUserId()
        {
            // During replay, seat matching uses the replay user id instead of the logged-in user's
            // id.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            else
            {
                return UserData.Instance.userId;
            }
        }
    }
}
