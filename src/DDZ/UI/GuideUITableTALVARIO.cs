/*
 * Runs the guided-tutorial card table screen: it builds and wires the child view components, keeps
 * the local hand and per-seat display state, and reacts to game and UI events. initView must run
 * first, because it finds the child transforms, adds the head, operation, tip, top and bottom
 * components, and hands message handling to TALVARIOManager after calling UNRegisterMsg on the
 * other game managers. OnAddListener and OnRemoveListener subscribe and unsubscribe the same
 * handlers on EventCenter. Those handlers read shared state from the TALVARIOManager singleton.
 * Playing cards goes through SendCardsHandler, which checks the selection with
 * TALVARIOCardAnalyser and raises PDK_GUIDE_SEND_CARDS only when the play is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using System.Collections;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public partial class GuideUITableTALVARIO : UITableBaseView
    {
        private Vector2 wideSpace = new Vector2(21.0f, 0.0f);
        private Vector2 narrowSpace = new Vector2(20.0f, 0.0f);
        private Vector3 bombLevel1StandbyLoc = new Vector3(0.0f, -1.7f, 5.0f);
        private Vector3 bombOthersStandbyLoc = new Vector3(0.0f, -1.41f, 5.0f);
        /// <summary>
        /// Effect names grouped under the level-1 label, beside the level-1 standby position above.
        /// A HashSet makes each membership test a constant-time Contains call.
        /// </summary>
        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>()
        {
            "DDZ_Crystal_bomb_ball",
            "DDZ_Crystal_bomb_turret",
            "DDZ_Nukebomb_bomb",
            "DDZ_Bianchengpao_bang",
            "DDZ_egg_baozha"
        };

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener with the same handler.
        /// If an event is added to one list but not the other, a handler either stays subscribed
        /// after the view is torn down or is removed without ever being added. base.OnAddListener
        /// runs first, so the base class subscriptions are in place before these.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(NotificationIDs.GUIDE_overReady_CLEAR_PLAYEDCARDS,
                showSelectCardsTypeAni);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_TABLE_SUPEI_TABLE_RESULT, StartSupei);
            EventCenter.Instance.Register(GlobleFuncIDs.GUIDE_RET2MAINANDCLEAR_HANDLER, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_NEWGAME_START, StartNewGame);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_QUICK_START_ERROR, QuickStartError);
            EventCenter.Instance.Register(ShowTableIDs.GUIDE_RETURN_FAKE_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_BaseHideCardShow_Change, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(NotificationIDs.USER_ATTRIBUTE_CHANGED, UpdateMyChipInfo);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_SKIP_OP, GuideCantAfford);
            EventCenter.Instance.Register(NotificationIDs.GUIDE_RESELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Register(NotificationIDs.UPDATE_DECORATION_EVENT,UpdateDecoratin);
            EventCenter.Instance.Register(UIEventID.Guide_TALVARIO_Tran_chat_Reward, ShowBFReward);
            EventCenter.Instance.Register(UIEventID.Guide_TALVARIO_Tran_chat_Period, BFChatGetForever);
            EventCenter.Instance.Register(UIEventID.Guide_TALVARIO_Tran_chat_TryOut, BFChatGetTryOut);
            EventCenter.Instance.Register(DUITableEvent.Guide_TALVARIO_Tran_jinbibuzu_Close, JinbibuzuClose);
            EventCenter.Instance.Register(NotificationIDs.REFRASH_BUYCOIN_TABLEVIEW, RefrashBuyCoin);
            
            EventCenter.Instance.Register(NotificationIDs.SNIPER_ANCHOR_MATCH_RESULT,SniperAnchorMatchResult);
            EventCenter.Instance.Register(NotificationIDs.SNIPER_ANCHOR_GAME_RESULT,SniperAnchorGameResult);
            EventCenter.Instance.Register(NotificationIDs.SNIPER_ANCHOR_PLAY_SNIPER_EFFECT,SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(NotificationIDs.RADAR_EMPTY,ShowRadarEmpty);
            EventCenter.Instance.Register(PDKUIEvent.PDK_SETGUIDECARDS,SetGuideSelectCards);
            
        }
         /// <summary>
         /// Mirrors OnAddListener one for one, so the two handler lists must be kept in step.
         /// bbEffectDict is also dropped here, before the events are unsubscribed.
         /// </summary>
         public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            bbEffectDict = null;
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_overReady_CLEAR_PLAYEDCARDS,
                showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_TABLE_SUPEI_TABLE_RESULT, StartSupei);
            EventCenter.Instance.Unregister(GlobleFuncIDs.GUIDE_RET2MAINANDCLEAR_HANDLER, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_NEWGAME_START, StartNewGame);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_QUICK_START_ERROR, QuickStartError);
            EventCenter.Instance.Unregister(ShowTableIDs.GUIDE_RETURN_FAKE_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_BaseHideCardShow_Change, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(NotificationIDs.USER_ATTRIBUTE_CHANGED, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_SKIP_OP, GuideCantAfford);
            EventCenter.Instance.Unregister(NotificationIDs.GUIDE_RESELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(NotificationIDs.UPDATE_DECORATION_EVENT,UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventID.Guide_TALVARIO_Tran_chat_Reward, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventID.Guide_TALVARIO_Tran_chat_Period, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventID.Guide_TALVARIO_Tran_chat_TryOut, BFChatGetTryOut);
            EventCenter.Instance.Unregister(DUITableEvent.Guide_TALVARIO_Tran_jinbibuzu_Close, JinbibuzuClose);
            EventCenter.Instance.Unregister(NotificationIDs.REFRASH_BUYCOIN_TABLEVIEW, RefrashBuyCoin);
            
            EventCenter.Instance.Unregister(NotificationIDs.SNIPER_ANCHOR_MATCH_RESULT,SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(NotificationIDs.SNIPER_ANCHOR_GAME_RESULT,SniperAnchorGameResult);
            EventCenter.Instance.Unregister(NotificationIDs.SNIPER_ANCHOR_PLAY_SNIPER_EFFECT,SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(NotificationIDs.RADAR_EMPTY,ShowRadarEmpty);
            EventCenter.Instance.Unregister(PDKUIEvent.PDK_SETGUIDECARDS,SetGuideSelectCards);
        }

        /// <summary>
        /// Finds the paying seat by comparing tableBuyCoinInfo.paySeatIndex with the left, right,
        /// my and opposite seat ids, in that order. Only the first match gets finalChip as its
        /// gold, and only the local player's head receives true. If the index matches no seat, no
        /// head changes. Example: a paySeatIndex equal to rightSeatId updates only rightPlayerHead.
        /// </summary>
        private void RefrashBuyCoin()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex ==
                     MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex ==
                     MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
        }

        /// <summary>
        /// Shows the tip panel's start button again when the Guide_TALVARIO_Tran_jinbibuzu_Close
        /// event fires.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// tableGuide is assigned only in initView. The null-conditional therefore turns guide
        /// events that arrive before initialisation into no-ops, and GuideReSelectCards below
        /// relies on the same guard.
        /// </summary>
        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        /// <summary>
        /// Uses the same null-conditional guard for tableBFGetReward, which initView creates and
        /// then hides.
        /// </summary>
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

        private const string CARD_PREFAB = "UI/Prefabs/Common/SevenJokerTie/TALVARIOCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/SevenJokerTie/TALVARIOCardOutPrefab.prefab";

        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab";
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";
        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";
        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab";
        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab";
        public const string JUE_SHA_PREFAB = "DDZ_qiwangtie_dabaichui_spine/DDZ_7wangtie_dabaichui_spine.prefab";
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";
        /// <summary>
        /// Unlike the asset-path constants above, these GUAN_MEN and QIAO_ZHUO_ZI keys hold their
        /// own names rather than paths, one per seat position. They are collected into
        /// QiaoZhuoZiPrefabNames and GuanMenPrefabNames below.
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";
        public const string QIAO_ZHUO_ZI_PREFAB_MY = "QIAO_ZHUO_ZI_PREFAB_MY";
        public const string QIAO_ZHUO_ZI_PREFAB_RIGHT = "QIAO_ZHUO_ZI_PREFAB_RIGHT";
        public const string QIAO_ZHUO_ZI_PREFAB_OPPOSITE = "QIAO_ZHUO_ZI_PREFAB_OPPOSITE";
        public const string QIAO_ZHUO_ZI_PREFAB_LEFT = "QIAO_ZHUO_ZI_PREFAB_LEFT";



        private const string FIRE_BIANKUANG_EFFECT =
            "DDZ_BaiHuaQiXing_fire_biankuang/DDZ_BaiHuaQiXing_fire_biankuang.prefab";

        private const string CITIE_EFFECT = "DDZ_7wangtietietie_Citie_tie/DDZ_7wangtietietie_tie_dian.prefab";
        /// <summary>
        /// Lets code check with a single Contains call whether a key is one of the four per-seat
        /// QIAO_ZHUO_ZI keys. GuanMenPrefabNames does the same for the GUAN_MEN keys.
        /// </summary>
        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string>
        {
            QIAO_ZHUO_ZI_PREFAB_MY,
            QIAO_ZHUO_ZI_PREFAB_RIGHT,
            QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
            QIAO_ZHUO_ZI_PREFAB_LEFT
        }; // 添加巧桌子预置体类型

        private HashSet<string> GuanMenPrefabNames = new HashSet<string>
        {
            GUAN_MEN_PREFAB_MY,
            GUAN_MEN_PREFAB_RIGHT,
            GUAN_MEN_PREFAB_OPPOSITE,
            GUAN_MEN_PREFAB_LEFT
        }; // 添加关门预置体类型
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        private Button btnMaskBg;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// Backing store for playingEffectCount. Always write through the property rather than this
        /// field, or the effect camera will not be switched on or off.
        /// </summary>
        private int _playingEffectCount = 0;
        /// <summary>
        /// Number of effects currently playing. Every assignment also sets _effectCamera. Example:
        /// at Quality 1, raising the count from 0 to 1 enables the camera, and setting it back to 0
        /// disables it. At Quality 2 or above, the camera stays disabled whatever the count.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;

                // Unity's overloaded bool test skips the camera when it was never assigned or has
                // since been destroyed.
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                        _effectCamera.enabled = _playingEffectCount != 0;
                    else
                        _effectCamera.enabled = false;
                }
            }
        }

        private Transform effectPoolTrans;

        //炸弹待机位置
        private Transform effectPoolBombStandbyTrans;
        private Transform effectPoolBombStandbyTransLeft;
        private Transform effectPoolBombStandbyTransTop;
        private Transform effectPoolBombStandbyTransRight;
        private Transform bianchengqiuEff;
        private GameObject zuixiaopaixianchu;
        private Text roomDesc;
        private Transform myCardsTran;
        private Transform myCardsFireTran;
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;
        private List<int> mycards = new List<int>();
        //我的手牌中的炸弹,key为点数
        private Dictionary<int, List<int>> mycardZhaDict = new Dictionary<int, List<int>>();
        //值为牌点数
        private List<List<int>> tipCard = new List<List<int>>();
        private int tipIndex = 0;
        private List<TALVARIOCardEndgameClickable> mycardslist = new List<TALVARIOCardEndgameClickable>();
        private Transform lastCardTrans;
        //瞪眼标签SeatIndex
        private int dengyanSeatIndex = -1;
        private TALVARIOTopComment topCom;
        private TALVARIOTipComment tipCom;
        private TALVARIOBottomComment bottomCom;
        private Button tuoguanBtn;
        private GuideTALVARIOMyPlayerComment myoperaCom;
        private TALVARIORightPlayerComment rightoperaCom;
        private TALVARIOLeftPlayerComment leftoperaCom;
        private TALVARIOOppositePlayerComment oppositeoperaCom;
        private TALVARIOHeadPlayerInfo leftPlayerHead;
        private TALVARIOHeadPlayerInfo rightPlayerHead;
        private TALVARIOHeadPlayerInfo myPlayerHead;
        private TALVARIOHeadPlayerInfo oppositePlayerHead;
        private UIMagicFaceCom magicFaceCom;
        public UIDizhuMaoFly dizhuMaoFlyCom;
        private TALVARIOLandlordCard dizhuCardFlyCom;
        private bool isinitfinsh = false;
        private bool canNext = false;
        private bool tuoguan = false;
        /// <summary>
        /// Captured once, when the instance is constructed, not when initView runs.
        /// </summary>
        private DateTime TempSetOpTime = DateTime.Now;
        private int nextTime = 0;
        private TALVARIOTableFxCtrl _jdTableFxCtrl;
        private bool lockCards = false;
        public List<int> basecardShow = new List<int>();
        private bool _usedBaseCardItem = false; //地上有可展开底牌
        private TableGuide tableGuide; //新手教学
        private TableBFGetReward tableBFGetReward; //保罚反馈领金币
        private TALVARIOChipBagEff _chipBagCom;
        private Transform targetTaskNode;
        private int perBombValue;
        private bool isShowAnCardSign = false; //是否在此次出牌显示暗牌标记
        private Transform FXBox;
        private GameObject sniperAnchorFx; //狙击主播配雷达特效节点
        private GameObject sniperAnchorObj; //狙击主播狙击特效
        private Queue<int> gameWinPileScoreQueue = new Queue<int>();
        private GuideUIComment guideUIComment; // 添加 GuideUIComment 引用
        private int finalWinSeatId = -1;
        private List<int> finalLoseSeatIds = new List<int>();
        private Dictionary<string, QiWangTrickSettle> finalWinLoseChips =
            new Dictionary<string, QiWangTrickSettle>();
        private bool trickSettleIsFinal = false;
        private SkeletonGraphic tieDizhuSpine;
        private SkeletonGraphic tieKongLongSpine;
        private GameObject tieCard;
        private GameObject chu7_anim;
        private Transform topLaizi;
        private Image topLaiziPoint;
        private GameObject cardNumObj;
        private GameObject highScore;
        private Text cardNumText;
        private Text scoreText;
        private GameObject scoreEff;
        private GameObject scoreHuoyan;
        private GameObject scoreLightningLow;
        private GameObject scoreLightningHigh;
        private GameObject scoreLightningCollect;
        private long curTableScore;
        private int LayerUI;
        private int myCardTempPos;
        protected float flyInsertTime;
        private GameObject _flyObj;
        private GameObject _rightFlyObj;
        private GameObject _oppFlyObj;
        private GameObject _leftFlyObj;
        protected Transform sendCardTrans;
        protected Vector3 sendCardPosition;
        private Coroutine _renderingCoroutineMy;
        private Coroutine _renderingCoroutineRight;
        private Coroutine _renderingCoroutineUp;
        private Coroutine _renderingCoroutineLeft;
        private Vector3 SELECTED_POS;
        public List<GameObject> guideSelectCards;
        private TALVARIOCardEndgameClickable idnexCards;
        private TALVARIOCardEndgameClickable endindexCards;

        /// <summary>
        /// Builds the table in a fixed order. It flags the manager as in-table, attaches the effect
        /// controller, resets the manager and moves message handling to it, then finds the child
        /// transforms and adds the view components. Later steps use earlier results:
        /// magicFaceCom.Init reads the head components' positions, and the heads are reparented
        /// before that call. Reordering these steps can therefore pass missing or unplaced objects.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<TALVARIOManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<TALVARIOTableFxCtrl>(transform.gameObject);
            // Clears _uiTableTALVARIO and points _guideUITableTALVARIO at this view, so the
            // controller refers back only to the guide table.
            _jdTableFxCtrl._uiTableTALVARIO = null;
            _jdTableFxCtrl._guideUITableTALVARIO = this;
            //新手教学
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            // The reward panel is found or added, then hidden until it is activated.
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
            
            // ResetInfo runs before RegisterMsg, so the manager starts from cleared state. It is
            // the only manager registered here, after each of the others has UNRegisterMsg called
            // on it.
            MonoSingleton<TALVARIOManager>.Instance.ResetInfo();
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.RegisterMsg(null);
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<XLManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            targetTaskNode = transform.Find("flyParent/taskNode");
            // On wide screens the task node moves 50 units left from its current local position.
            // This is applied each time initView runs.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition = targetTaskNode.localPosition + new Vector3(-50, 0, 0);
            }


            // Both topCom and bottomCom start in TABLE_STATE_IDLE. bottomCom needs tiaofuObj
            // assigned before Init is called.
            topCom = transform.Find("TopParent").gameObject.AddComponent<TALVARIOTopComment>();
            topCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<TALVARIOTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<TALVARIOBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);


            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            // The cancel-robot button plays a click sound and calls SetRobot(false).
            tuoguanBtn.onClick.AddListener(delegate()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SetRobot(false);
            });
        
            tieCard = transform.Find("card_tie").gameObject;
            GameObjectEx.SetActiveEx(tieCard,false);

            // AddComponent attaches a new component on every call, unlike the GetOrAddComponent
            // used for the effect controller and the guide. Running initView twice on the same
            // objects would therefore stack duplicate components.
            myoperaCom =
            transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GuideTALVARIOMyPlayerComment>();
            rightoperaCom =
            transform.Find("Operatings/RightPlayer").gameObject.AddComponent<TALVARIORightPlayerComment>();
            leftoperaCom =
            transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<TALVARIOLeftPlayerComment>();
            oppositeoperaCom =
            transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<TALVARIOOppositePlayerComment>();
            leftPlayerHead =
            transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject
                     .AddComponent<TALVARIOHeadPlayerInfo>();
            rightPlayerHead =
            transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject
                     .AddComponent<TALVARIOHeadPlayerInfo>();
            oppositePlayerHead =
            transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject
                     .AddComponent<TALVARIOHeadPlayerInfo>();
            myPlayerHead =
            transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<TALVARIOHeadPlayerInfo>();
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            myPlayerHead.SetMyPlayerNormalInfo(false);
            myPlayerHead.SetScore(0, false);
            leftPlayerHead.SetScore(0, false);
            oppositePlayerHead.SetScore(0, false);
            rightPlayerHead.SetScore(0, false);
           
            zuixiaopaixianchu = transform.Find("DDZ_7wangtieitietie_youzuixiaopaizhexianchu_ani").gameObject;
            bianchengqiuEff = transform.Find("Bianchengqiu");
            // Both the active and the inactive play button lead to SendCardsHandler, so the
            // validation there decides whether a play is sent. The inactive hint button calls
            // TipCards.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(delegate()
            {
                SendCardsHandler();
            });
            myoperaCom.activeOutCardBtn.onClick.AddListener(delegate()
            {
                SendCardsHandler();
            });
            myoperaCom.unactiveHintBtn.onClick.AddListener(delegate()
            {
                TipCards();
            });
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Any tap on the background mask ends the guide first. If it is my turn, the round is
            // not new and canCatchCardsServer is 0, the tap raises the same PDK_GUIDE_SEND_CARDS
            // event as a valid play. Every card in mycardslist is then deselected, and the loop is
            // skipped when the list is empty.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, delegate(Button btn)
            {
                tableGuide.ToStopGuide(); //任何其它的点击，结束新手引导
                if (MonoSingleton<TALVARIOManager>.Instance.isMyOutTurn && !MonoSingleton<TALVARIOManager>.Instance.isNewRound &&
                    MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer == 0)
                {
                    EventCenter.Instance.SendEvent(PDKUIEvent.PDK_GUIDE_SEND_CARDS); //不出的动画效果处理
                }

                if (mycardslist.Count <= 0)
                    return;
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false, true);
                }
            }, true, true);

            Transform myPlayer;
            // On wide screens only my head moves, under MyPlayerWideScreen. On normal screens the
            // other three heads and their operation panels are also reparented under the
            // NormalScreen holders, and my head goes under MyPlayerNormalScreen.
            if (GameCommon.IsWideScreen())
            {
                myPlayer = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayer = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform LeftPlayer = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform RightPlayer = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform OppositePlayer = transform.Find("OtherHeadParent/OppositeNormalScreen");

                Transform LeftPlayerOpera = transform.Find("Operatings/LeftNormalScreen");
                Transform RightPlayerOpera = transform.Find("Operatings/RightNormalScreen");
                Transform OppositePlayerOpera = transform.Find("Operatings/OppositeNormalScreen");
                ((leftoperaCom)).transform.SetParent(LeftPlayerOpera);
                ((rightoperaCom)).transform.SetParent(RightPlayerOpera);
                ((oppositeoperaCom)).transform.SetParent(OppositePlayerOpera);
                ((leftPlayerHead)).transform.SetParent(LeftPlayer);
                ((rightPlayerHead)).transform.SetParent(RightPlayer);
                ((oppositePlayerHead)).transform.SetParent(OppositePlayer);
            }
            ((myPlayerHead)).transform.SetParent(myPlayer);

            // When not queued, the tip panel shows idle and the fake-table buy panel opens. When
            // queued, the tip panel shows waiting-to-start. innerTable is reset to 0 in both
            // cases.
            if (!MonoSingleton<TALVARIOManager>.Instance.inQuene)
            {
                tipCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
            {
                tipCom.UpdateState(TALVARIOManager.TABLE_STATE_WAITING_START);
            }
            MonoSingleton<TALVARIOManager>.Instance.innerTable = 0;


            // magicFaceCom takes the send and get positions of all four heads, so it must be
            // initialised after the heads are created and reparented above.
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
                              oppositePlayerHead.magicSendPos,
                              myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos,
                              oppositePlayerHead.magicGetPos);
            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            dizhuCardFlyCom = transform.gameObject.AddComponent<TALVARIOLandlordCard>();
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<TALVARIOChipBagEff>();

            InitCardNum();
            InitSendCardTrans();
            InitLaizi();
            ShowRoomDesc();

            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            // Any open UISniperAnchorPopView is closed when this table opens.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            //显示 GuideUIComment
            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            // GuideUIComment is added only if it is missing, and its object is forced active.
            GameObjectEx.SetActiveEx(guideUIComment.gameObject, true);
        }

        /// <summary>
        /// Builds two lines from curRoomInfo. The first is the name, two spaces, "底分" and the
        /// formatted roomMutil; the second is "场次封顶", the formatted multiplelimit and "倍". Example:
        /// name A, roomMutil 100 and multiplelimit 50 give "A  底分" plus the formatted 100, a
        /// newline, then "场次封顶" plus the formatted 50 and "倍". It runs from initView and again on
        /// every StartSupei.
        /// </summary>
        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            roomDesc.text = roomInfo.name
                + "  底分"+
                 GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil) 
                + "\n场次封顶" + 
                GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.multiplelimit) +"倍";

        }

        #region 癞子牌

        /// <summary>
        /// Caches topLaizi and its point Image, and hides the marker until ShowTopLaizi shows it.
        /// </summary>
        private void InitLaizi()
        {
            topLaizi = transform.Find("topLaizi");
            topLaiziPoint = topLaizi.Find("point").GetComponent<Image>();
            GameObjectEx.SetActiveEx(topLaizi.gameObject, false);
        }

        //给癞子图牌赋值
        private void SetLaiziCardInfo(int wildPoint, Image cardNum)
        {
            string baseUrl = "UI/Atlas/table_base/card/" + "red_{0}.png";
            // Maps wildPoint to a sprite index with (wildPoint - 1) % 13. Points 1 to 13 give 0 to
            // 12, and 14 wraps back to 0. A wildPoint of 0 or below gives a negative remainder in
            // C#, so callers pass 1 or more. The sprite is set in the async load callback, and the
            // null check skips it if the Image was destroyed before loading finished.
            int point = (wildPoint - 1) % 13;
            string path = string.Format(baseUrl, point.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (Object obj)
            {
                if (cardNum != null)
                {
                    cardNum.sprite = obj as Sprite;
                }
            });
        }

        private void ShowTopLaizi()
        {
            // Reads the manager's current wildCard. The sprite arrives asynchronously, so the
            // marker can become visible before its image changes.
            SetLaiziCardInfo(MonoSingleton<TALVARIOManager>.Instance.wildCard, topLaiziPoint);
            GameObjectEx.SetActiveEx(topLaizi.gameObject, true);
            SoundMgr.Instance.PlayVoice("duobao_over");
        }

        /// <summary>
        /// The null check lets this run even when InitLaizi has not yet assigned topLaizi.
        /// </summary>
        private void HideTopLaizi()
        {
            if (topLaizi != null)
            {
                GameObjectEx.SetActiveEx(topLaizi.gameObject, false);
            }
        }

        #endregion

        public int GetNowTrickBombNum()
        {
            return 0;
        }

        /// <summary>
        /// Moves the tip and top panels to TABLE_STATE_FINAL and clears the refund display on all
        /// four heads. It also hides the wild-card marker and the card count.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(TALVARIOManager.TABLE_STATE_FINAL);
            topCom.UpdateState(TALVARIOManager.TABLE_STATE_FINAL);

            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();

            HideTopLaizi();
            CloseCardNum();
        }

        /// <summary>
        /// Resets the table for a new match. It clears windows, closes the result window, resets
        /// every seat's operation state and head, resets the landlord hat and card fly components,
        /// and ends sniper effects. The tip, bottom and top panels are then set to state 11, with
        /// the buy panel hidden. The radar view opens only when supeiResult exists and its
        /// streamerId is above 0.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIJiesuanTALVARIO>();
            myoperaCom.UpdateState(Operation.EAE_NULL);
            leftoperaCom.UpdateState(Operation.EAE_NULL);
            rightoperaCom.UpdateState(Operation.EAE_NULL);
            oppositeoperaCom.UpdateState(Operation.EAE_NULL);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            dizhuCardFlyCom.Reset();
            SniperEnd();
            

            tipCom.UpdateState(11);
            bottomCom.UpdateState(11);
            topCom.UpdateState(11);
            topCom.fakeTableBuyPanel.ShowPanel(false);

            ShowRoomDesc();
           
            ClearDatas();
            //如果有参赛选手信息，则直接显示界面
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && 
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
        }

        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            //小于大于判断处理
            List<int> selectCards = new List<int>();
            // Only cards that are both selected and active are counted, so inactive entries still
            // held in mycardslist are ignored.
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectCards.Add(item.cardnum);
                }
            }

            // On a new round the selection is compared with an empty list and a topPoint of -1,
            // whatever topcards holds. Otherwise it is compared with the manager's topcards and
            // topCardPoint. Example: when isNewRound is true, cardList.Count is 0, so topPoint
            // becomes -1.
            List<int> cardList = MonoSingleton<TALVARIOManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<TALVARIOManager>.Instance.topcards;
            int topPoint = cardList.Count == 0
                ? -1
                : MonoSingleton<TALVARIOManager>.Instance.topCardPoint;
            // GetPattern can return null, and the 7-point branch below checks for that. IsGreater
            // also receives mycardslist.Count, which counts every entry in the hand list, inactive
            // ones included.
            TALVARIOCardPattern myCardPattern =
                TALVARIOCardAnalyser.GetPattern(selectCards, MonoSingleton<TALVARIOManager>.Instance.allWildSet, false);
            // 可以出牌的情况
            if (TALVARIOCardAnalyser.IsGreater(myCardPattern, selectCards, mycardslist.Count, cardList,
                                        topPoint, MonoSingleton<TALVARIOManager>.Instance.allWildSet))
            {
                // A valid play raises PDK_GUIDE_SEND_CARDS and returns immediately. The selection
                // is left in place for that event's handler.
                EventCenter.Instance.SendEvent(PDKUIEvent.PDK_GUIDE_SEND_CARDS);
                return;
            } // 不可以出牌的情况
            else if (myCardPattern != null && myCardPattern.Point == TALVARIOCardAnalyser.CARD_7_POINT && topPoint == TALVARIOCardAnalyser.CARD_7_POINT)
            {
                GameCommon.ShowTips("友情提示：7不能贴牌");
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
            }

            // Reached only when the play is rejected. Every card is deselected, so the player
            // starts the next selection from an empty hand selection.
            foreach (var item in mycardslist)
            {
                item.SetSelected(false, true);
            }
        }
    }
}
