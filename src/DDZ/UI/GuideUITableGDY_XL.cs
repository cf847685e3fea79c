/*
 * Runs a four-seat card table view whose plays only move a scripted flow forward: a valid play or
 * a tap on the mask raises UI_TABLEXL_GUIDE_MSGCONTINUE and does nothing else. initView must run
 * first. It finds child nodes by fixed paths, attaches the top, tip, bottom, per-seat operation
 * and head components, and stores them in fields that the event handlers later use. OnAddListener
 * and OnRemoveListener subscribe and unsubscribe the same set of handlers. StartSupei resets every
 * seat and clears dealt cards for a new hand, while ReturnFakeTable puts the panels back into
 * their between-hands state.
 */
using DDZ.UI;
using QFramework;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Horizontal spacings for a card row. A negative x makes neighbouring cells overlap by
        /// that many units; StartSupei writes the same -100 as a literal rather than reading this
        /// field.
        /// </summary>
        private Vector2 wideSpace = new Vector2(-120f, 0);
        private Vector2 narrowSpace = new Vector2(-100, 0);

        /// <summary>
        /// Two vertical offsets of the same size in opposite directions: 60 units above and 60
        /// units below.
        /// </summary>
        private Vector3 bombLevel1StandbyLoc = new Vector3(0, 60, 0);
        private Vector3 bombOthersStandbyLoc = new Vector3(0, -60, 0);

        /// <summary>
        /// Names are matched as exact strings, so only these six entries count as members.
        /// </summary>
        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>()
        {
            "55", "66", "88", "99", "1010", "1111"
        };

        //spine
        private const string CARD_PREFAB = "UI/Prefabs/Common/GDY/GDYCardPrefab.prefab";
        /// <summary>
        /// Asset paths that are resolved relative to the resource loader's root.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GDY/GDYCardOutPrefab.prefab";

        /// <summary>
        /// Public const values like these are compiled into any class that reads them, so changing
        /// one means rebuilding every class that uses it.
        /// </summary>
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab";
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";

        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";

        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab";
        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab";
        public const string JUE_SHA_PREFAB = "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab";
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";

        /// <summary>
        /// Each value is the same text as its identifier, so these four are lookup keys, one per
        /// seat, and not asset paths.
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";

        public const string QIAO_ZHUO_ZI_PREFAB_MY = "QIAO_ZHUO_ZI_PREFAB_MY";
        public const string QIAO_ZHUO_ZI_PREFAB_RIGHT = "QIAO_ZHUO_ZI_PREFAB_RIGHT";
        public const string QIAO_ZHUO_ZI_PREFAB_OPPOSITE = "QIAO_ZHUO_ZI_PREFAB_OPPOSITE";
        public const string QIAO_ZHUO_ZI_PREFAB_LEFT = "QIAO_ZHUO_ZI_PREFAB_LEFT";

        /// <summary>
        /// Grouping the four per-seat keys lets a caller test a key for any seat with a single
        /// Contains call.
        /// </summary>
        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string>() { QIAO_ZHUO_ZI_PREFAB_MY, QIAO_ZHUO_ZI_PREFAB_RIGHT, QIAO_ZHUO_ZI_PREFAB_OPPOSITE, QIAO_ZHUO_ZI_PREFAB_LEFT };

        private HashSet<string> GuanMenPrefabNames = new HashSet<string>() { GUAN_MEN_PREFAB_MY, GUAN_MEN_PREFAB_RIGHT, GUAN_MEN_PREFAB_OPPOSITE, GUAN_MEN_PREFAB_LEFT };

        /// <summary>
        /// Prefab slots for card views; they are not assigned in initView.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;

        /// <summary>
        /// Bound in initView to stop the guide and clear the current card selection.
        /// </summary>
        private Button btnMaskBg;

        /// <summary>
        /// Camera used for effects. The playingEffectCount setter switches it on and off.
        /// </summary>
        GameObject _effectCameraObj;
        Camera _effectCamera;
        /// <summary>
        /// Backing field. Write through playingEffectCount so the camera state stays in step with
        /// the count.
        /// </summary>
        int _playingEffectCount = 0;

        /// <summary>
        /// Reading returns the stored count. Writing stores the count and then, if a camera exists,
        /// recomputes whether that camera is enabled.
        /// </summary>
        int playingEffectCount
        {
            get
            {
                return _playingEffectCount;
            }
            set
            {
                _playingEffectCount = value;
                // Unity's bool conversion is false for a null or destroyed camera. In that case
                // the count is still stored, but no camera is touched.
                if (_effectCamera)
                {
                    // 干扰色是高消耗，或者当前动效全白屏，需要关闭干扰色动效。 
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        // Below quality 2, the camera runs only while the count is nonzero. For
                        // example, going from 1 to 0 turns it off, and going from 0 to 1 turns it
                        // back on.
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        // At quality 2 and above, the camera stays off whatever the count is.
                        _effectCamera.enabled = false;
                    }
                }
            }
        }

        private Transform effectPoolTrans; //动画池

        private Transform effectPoolBombStandbyTrans; //动画池
        private Transform effectPoolBombStandbyTransLeft; //动画池
        private Transform effectPoolBombStandbyTransTop; //动画池
        private Transform effectPoolBombStandbyTransRight; //动画池

        private Transform myCardsTran; //玩家自己的牌父节点
        private Transform myCardsFireTran;
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;
        /// <summary>
        /// Card numbers for the local hand, separate from the clickable views in mycardslist.
        /// </summary>
        private List<int> mycards;
        private Dictionary<int, List<int>> mycardZhaDict;
        /// <summary>
        /// Groups of card numbers offered as hints, read together with tipIndex.
        /// </summary>
        private List<List<int>> tipCard = new List<List<int>>();
        /// <summary>
        /// Starts at -1, which is below any valid index into tipCard.
        /// </summary>
        private int tipIndex = -1;
        /// <summary>
        /// Clickable views of the local hand. SendCardsHandler reads their selection, and its Count
        /// is passed on as the hand size when plays are compared.
        /// </summary>
        private List<GDYCardEndgameClickable> mycardslist = new List<GDYCardEndgameClickable>();

        private Transform lastCardTrans;
        /// <summary>
        /// -1 before any seat has been stored here.
        /// </summary>
        private int dengyanSeatIndex = -1;

        private GDYTopComment_XL topCom;
        private GDYTipComment_XL tipCom;
        private GDYBottomComment_XL bottomCom;

        //托管按钮
        private Button tuoguanBtn;

        //target task
        private GameObject targetTask;

        //各个角色的出牌组件
        private GuideGDYMyPlayerComment_XL myoperaCom;

        /// <summary>
        /// Each seat's operation component is attached in initView. Seats other than the local one
        /// may be moved under normal-screen parents there.
        /// </summary>
        private GDYRightPlayerComment_XL rightoperaCom;

        private GDYLeftPlayerComment_XL leftoperaCom;

        private GDYOppositePlayerComment_XL oppositeoperaCom;

        // 玩家头像
        private GDYHeadPlayerInfo_XL leftPlayerHead, rightPlayerHead, myPlayerHead, oppositePlayerHead;

        /// <summary>
        /// Set up in initView with the send and receive positions of all four heads.
        /// </summary>
        private UIMagicFaceCom magicFaceCom;
        /// <summary>
        /// Public so that other code can reach the fly animation; created in initView with
        /// AddComponent.
        /// </summary>
        public UIDizhuMaoFly dizhuMaoFlyCom;

        private GDYLandlordCard dizhuCardFlyCom;
        /// <summary>
        /// Flags and timing state. Their transitions are handled by members outside this listing.
        /// </summary>
        private bool isinitfinsh = false;
        private bool canNext = false;
        private bool tuoguan = false;
        private GDYSelectOutCard selectDiverseOutCard;
        private DateTime TempSetOpTime;
        int nextTime = 0;
        /// <summary>
        /// Kept when a new-round streak covers more than one point, so the choice made in the
        /// selector can be matched back to it.
        /// </summary>
        private StreakPattern _selectableStreakPattern;

        /// <summary>
        /// Effect controller shared with this view. initView points it at this instance.
        /// </summary>
        private GDYTableFxCtrl_XL _jdTableFxCtrl;
        private bool lockCards = false;
        public List<int> basecardShow;
        private bool _usedBaseCardItem = false;

        /// <summary>
        /// Assigned in initView. The guide event handlers call it with ?. so they do nothing if it
        /// is still null.
        /// </summary>
        TableGuide tableGuide;
        TableBFGetReward tableBFGetReward;
        /// <summary>
        /// Chip bag component. GetNowTrickBombNum reads its BombNum.
        /// </summary>
        GDYChipBagEff_XL _chipBagCom;
        private Transform targetTaskNode;

        private int perBombValue;

        private bool isShowAnCardSign;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;

        /// <summary>
        /// Per-seat flags, one for each of the four positions.
        /// </summary>
        private bool turnFaPai_My;
        private bool turnFaPai_Left;
        private bool turnFaPai_Right;
        private bool turnFaPai_Opp;
        private bool canNextFlow;

        /// <summary>
        /// Effect asset paths start with an EffPref/ prefix, unlike the public effect paths above.
        /// </summary>
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/touyou2/TableTouYouEffect.prefab";
        private const string TOU_YOU_DABAICHUI_PREFAB = "EffPref/DDZ_zhahongyan_touyou_dabaichui/DDZ_zhahongyan_dabaichui_spine.prefab";
        private GameObject _touyouEffectPrefab;
        private GameObject _touyouDabaichuiEffectPrefab;
        private Transform _touYouAniNode;

        private const string JIE_FENG_PREFAB = "EffPref/DDZ_Guan_Egg/jie_feng/JieFengEffect.prefab";
        private GameObject _jiefengEffectPrefab;

        /// <summary>
        /// Looping animation that StartSupei and ReturnFakeTable both restart from frame zero.
        /// </summary>
        private Animator eyeAnimator;
        private Coroutine chipHeap;
        private bool shouldShowTargetTask;
        private GuideUIComment guideUIComment;

        private GameObject cardNumObj;
        private Text cardNumText;
        private Transform nodeDuobao;
        private Transform topLaizi;
        private Image topLaiziPoint;
        private Transform duobaoTitle;
        private Transform duobaoBg;
        private Transform duobaoTipTxt;
        /// <summary>
        /// Layer index looked up by name once in initView, so it is not looked up again each time
        /// it is needed.
        /// </summary>
        private int LayerUI;

        /// <summary>
        /// Each handler registered here has a matching Unregister in OnRemoveListener that uses the
        /// same event id and method. Adding one side without the other leaves this view subscribed
        /// after removal.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // Numeric event ids are registered next to the named ones. The same numbers must be
            // used when unregistering.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(1311, StartNewGame);
            EventCenter.Instance.Register(1312, QuickStartError);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);

            //狙击地主
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            // Sniper-anchor handlers for the match, result, view-closed and empty-radar events.
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);

            // On GDY_XL_TABLE_LEAVE, the chip heap coroutine is stopped.
            EventCenter.Instance.Register(UIEventType.GDY_XL_TABLE_LEAVE, StopChipHeap);

            //显示目标任务
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);

            // Lets an outside sender push card selections into this view during the guide.
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);

        }




        /// <summary>
        /// Undoes OnAddListener event by event, and also drops the bbEffectDict reference.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            // Set to null before unregistering, so any later use has to rebuild or check it.
            bbEffectDict = null;

            // Same order and same method groups as OnAddListener, so each delegate matches the one
            // that was registered.
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(1311, StartNewGame);
            EventCenter.Instance.Unregister(1312, QuickStartError);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_GDY_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);

            //狙击地主
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);

            EventCenter.Instance.Unregister(UIEventType.GDY_XL_TABLE_LEAVE, StopChipHeap);

            //显示目标任务
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);

            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }
        /// <summary>
        /// Finds whose head shows the bought chip total. paySeatIndex plus one is compared with
        /// each seat id. For example, paySeatIndex 2 matches the seat whose id is 3. If no seat id
        /// matches, nothing is updated.
        /// </summary>
        void RefrashBuyCoin()
        {
            int showSeatIndex = MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (showSeatIndex == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (showSeatIndex == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (showSeatIndex == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // Only the local player's head gets the extra true argument.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip, true);
            }
            else if (showSeatIndex == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
        }

        /// <summary>
        /// Shows the start button again when the not-enough-coins window closes.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// The null-conditional call means an event that arrives before initView has no effect.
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
        /// tableBFGetReward starts hidden in initView. This call is where it is asked to show the
        /// reward.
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

        /// <summary>
        /// Builds the table once. It marks the manager as in-table, switches message routing to
        /// this mode, attaches every component, picks parents for the current screen shape, and
        /// sets the starting panel states. Handlers registered in OnAddListener use these fields,
        /// so they depend on this having run.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<GDYManager_XL>.Instance.inTable = true;
            // The layer index is cached here for later use.
            LayerUI = LayerMask.NameToLayer("UI");

            // The effect controller is pointed at this view, and its field for the other table
            // view is nulled, so it refers to exactly one view.
            _jdTableFxCtrl = transform.gameObject.TryAddComponent<GDYTableFxCtrl_XL>();
            _jdTableFxCtrl._uiTableGDY = null;
            _jdTableFxCtrl._guideUITableGDY_XL = this;

            tableGuide = transform.Find("UITableGuide").gameObject.TryAddComponent<TableGuide>();
            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.TryAddComponent<TableBFGetReward>();
            // Hidden until ShowBFReward asks it to show.
            tableBFGetReward.gameObject.SetActive(false);

            // 初始化一些值
            MonoSingleton<GDYManager_XL>.Instance.ResetInfo();

            // 关闭所有消息
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            // Of the managers here, only GDYManager_XL registers its messages. Every other mode
            // manager listed is unregistered, so they do not react to table messages.
            MonoSingleton<GDYManager_XL>.Instance.RegisterMsg();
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

            // 关闭loading界面
            MonoSingleton<UILoadingView>.Instance.CloseLoading();

            //场景
            MonoSingleton<ScenesMgr>.Instance.EnterTable();


            // On wide screens, the task node is moved 50 units further left from its authored
            // position.
            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }


            topCom = transform.Find("TopParent").gameObject.AddComponent<GDYTopComment_XL>();
            topCom.UpdateState(10);
            // Loads the target task prefab asynchronously. targetTask stays null until the
            // callback runs, so any code that reads it earlier must expect null.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), (UnityEngine.Object obj) =>
            {
                targetTask = Instantiate<GameObject>((GameObject)obj, topCom.transform);
                RectTransform rectTranstask = targetTask.transform as RectTransform;
                // With both anchors at (1,1), the task sits relative to the top-right corner of
                // the top panel: 250 units to the left and 40 units down.
                rectTranstask.anchorMin = Vector2.one;
                rectTranstask.anchorMax = Vector2.one;
                rectTranstask.anchoredPosition = new Vector2(-250f, -40f);
                // Created hidden, to be shown later by the target task handler.
                targetTask.SetActiveEx(false);
            }, true, false));

            tipCom = transform.Find("TipParent").gameObject.AddComponent<GDYTipComment_XL>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GDYBottomComment_XL>();
            // tiaofuObj is assigned before Init, so Init can use it.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);
            // 从选级界面启动的，直接初始化下列界面

            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            // Button that cancels the robot: it plays a click sound, then calls SetRobot(false).
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SetRobot(false);
            });

            // Operation components are attached here and may be reparented below for normal
            // screens.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GuideGDYMyPlayerComment_XL>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<GDYRightPlayerComment_XL>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<GDYLeftPlayerComment_XL>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<GDYOppositePlayerComment_XL>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            // Shows the local head with its normal info. The argument passed is false.
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // Both out-card buttons call the same handler. Whether a play is accepted is decided
            // inside SendCardsHandler, not by which button was pressed.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => SendCardsHandler());
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => SendCardsHandler());
            myoperaCom.unactiveHintBtn.onClick.AddListener(() => TipCards());

            // The selector for candidate card groups is initialised once, then hidden until
            // SendCardsHandler opens it for a streak that covers more than one point.
            selectDiverseOutCard = transform.Find("TableSelectOutCard").gameObject.TryAddComponent<GDYSelectOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            // Tapping the mask stops the guide, raises the continue event, hides the selector, and
            // deselects every hand card.
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                tableGuide.ToStopGuide();
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);

                // 隐藏选级界面
                selectDiverseOutCard.gameObject.SetActive(false);

                // With an empty hand there is nothing to deselect.
                if (mycardslist.Count <= 0)
                    return;

                foreach (var card in mycardslist)
                {
                    card.SetSelected(false, true);
                }

            }, true, true);

            // Picks parents by screen shape. Wide screens keep the other seats' default parents.
            // Normal screens move their operation and head components under the NormalScreen
            // nodes.
            Transform myPlayParentTrans;
            if (GameCommon.IsWideScreen())
            {
                myPlayParentTrans = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayParentTrans = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftPlayerHeadTrans = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightPlayerHeadTrans = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform oppositePlayerHeadTrans = transform.Find("OtherHeadParent/OppositeNormalScreen");

                Transform leftPlayParentTrans = transform.Find("Operatings/LeftNormalScreen");
                Transform rightPlayParentTrans = transform.Find("Operatings/RightNormalScreen");
                Transform oppositePlayParentTrans = transform.Find("Operatings/OppositeNormalScreen");

                leftoperaCom.transform.SetParent(leftPlayParentTrans);
                rightoperaCom.transform.SetParent(rightPlayParentTrans);
                oppositeoperaCom.transform.SetParent(oppositePlayParentTrans);

                leftPlayerHead.transform.SetParent(leftPlayerHeadTrans);
                rightPlayerHead.transform.SetParent(rightPlayerHeadTrans);
                oppositePlayerHead.transform.SetParent(oppositePlayerHeadTrans);
            }

            // The local head is reparented in both cases, to whichever node was chosen above.
            myPlayerHead.transform.SetParent(myPlayParentTrans);

            // Which tip and buy-panel state to show depends on whether the player is in the queue.
            if (!MonoSingleton<GDYManager_XL>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
            {
                tipCom.UpdateState(11);
            }

            MonoSingleton<GDYManager_XL>.Instance.innerTable = 0;

            // Must run after all four heads exist, because it takes their send and receive
            // positions.
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos, myPlayerHead.magicGetPos,
                leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);

            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly>();
            dizhuCardFlyCom = this.gameObject.AddComponent<GDYLandlordCard>();


            // Nodes for the hand, its fire effect and the selection frames, found by fixed child
            // names.
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");


            // The AI head is hidden on all four seats.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            //智能筹码
            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<GDYChipBagEff_XL>();
            // These init calls depend on the components attached above.
            InitCardNum();
            InitDuoBao();
            InitCuoPai();

            InitSendCardTrans();

            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            // Any sniper-anchor popup left open is closed while the table is built.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);

            this._touYouAniNode = transform.Find("Operatings/touYouAniNode");

            // 地主两张牌
            eyeAnimator = transform.Find("eyeEffect").GetComponent<Animator>();
            // The eye animator starts hidden, and it is restarted when a hand begins or ends.
            eyeAnimator.gameObject.SetActiveEx(false);

            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            guideUIComment.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Reads the bomb count from the chip bag component created in initView, so this must not
        /// be called before initView.
        /// </summary>
        public int GetNowTrickBombNum()
        {
            return _chipBagCom.BombNum;
        }

        /// <summary>
        /// Sets the tip and top panels to state 199, clears refund display on all four heads, and
        /// hides the top wild card.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);

            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
            HideTopLaizi();

            if (!MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin) //闪现任务中不关闭地主牌
            {
                CloseCardNum();
            }
            // Playing on layer 0 at normalized time 0 restarts the loop from its first frame.
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0f); //地主两张牌的动画
        }

        /// <summary>
        /// Resets the table for a new hand: it closes the settlement window, resets every seat and
        /// fly effect, clears dealt cards, sets the panels to state 11, and clears data.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        { // 开始超倍的动画，都是要播放的
            // Winds are cleared before the panels are reset.
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>(true);
            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            // The local head uses its own reset method, unlike the other three.
            myPlayerHead.MyHeadReset();

            dizhuMaoFlyCom.Reset();
            dizhuCardFlyCom.Reset();
            myoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();

            //新的一局关闭上一局的倍数显示
            CloseCardNum();

            // The animation is restarted so it does not carry over a frame from the previous hand.
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0f); //地主两张牌的动画

            //刷新牌间距
            myCardsTran.GetComponent<GridLayoutGroup>().spacing=new Vector2(-100,0);
            // Indexing by childCount while destroying works because Unity's Destroy takes effect
            // at the end of the frame, so childCount does not change during the loop.
            for (int i = 0; i < sendCardTrans.childCount; i++)
            {
                Destroy(sendCardTrans.GetChild(i).gameObject);
            }

            // Sniper state ends before the panels move into the new hand.
            SniperEnd();

            tipCom.UpdateState(11);
            bottomCom.UpdateState(11);
            topCom.UpdateState(11);
            // The buy panel is hidden once a hand starts.
            topCom.fakeTableBuyPanel.ShowPanel(false);
            tipCom.ShowRoomDesc();

            //清除数据
            ClearDatas();

            // The radar view opens only when a supei result exists and its streamerId is positive.
            // A null result or an id of zero skips it.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
        }


#region 最流程操作
        /// <summary>
        /// Checks the selected cards as a play. A new-round streak that covers more than one point
        /// goes to the selector. A play that beats the table only raises the continue event.
        /// Anything else shows a tip and clears the selection.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> currSendCards = new List<int>();
            foreach (var card in mycardslist)
            {
                // A card counts only if it is both selected and active, so hidden views are left
                // out even when selected.
                if (card.IsSelected() && card.gameObject.activeSelf)
                    currSendCards.Add(card.cardnum);
            }
            // Duplicate card numbers are removed, so two views with the same number count once.
            currSendCards = currSendCards.Distinct().ToList();

            // At the start of a new round there is nothing to beat, so the play is compared
            // against an empty list.
            List<int> topcards = MonoSingleton<GDYManager_XL>.Instance.isNewRound ? new List<int>() : MonoSingleton<GDYManager_XL>.Instance.topcards;
            // -1 stands for "no top point" whenever the list to beat is empty.
            int topCardPoint = topcards.Count == 0 ? -1 : MonoSingleton<GDYManager_XL>.Instance.topCardPoint;
            CardPattern pattern = GDYCardAnalyser.GetPattern(currSendCards, MonoSingleton<GDYManager_XL>.Instance.allWildSet);

            // A streak is treated as having several options only at the start of a round and only
            // when MinPoint differs from MaxPoint. For example, 3 to 5 opens the selector, and
            // nothing is checked or sent yet.
            if (MonoSingleton<GDYManager_XL>.Instance.isNewRound && pattern is StreakPattern)
            {
                StreakPattern streakPattern = pattern as StreakPattern;
                if (streakPattern.MinPoint != streakPattern.MaxPoint)
                {
                    _selectableStreakPattern = streakPattern;
                    // The result comes back through SelectedPlayCard, which is registered for
                    // UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT.
                    selectDiverseOutCard.SetAllCandidateGroups(streakPattern);
                    return;
                }
            }

            // The current hand size, mycardslist.Count, is passed to the comparison along with the
            // wild set used when the pattern was found.
            if (GDYCardAnalyser.IsGreater(pattern, currSendCards, mycardslist.Count, topcards, topCardPoint, MonoSingleton<GDYManager_XL>.Instance.allWildSet))
            {
                // A winning play only advances the guide. The selection is left as it is.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                return;
            }
            else
            {
                // A rejected play deselects every hand card, so the player has to choose again.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
            }
        }



#endregion

#region 发牌
        /// <summary>
        /// Hand state used while dealing, together with the horizontal step between cards.
        /// </summary>
        private List<int> handleCards;
        private float spacX;
        #endregion

        #region 操作和发牌结束


        #region 选级操作
        /// <summary>
        /// Nodes and a counter for the card-flip view.
        /// </summary>
        Transform _nodeCuoPai;
        Transform _cardShow;
        Transform _cardBack;
        int cuopaiCardNum = 0;

        public GameObject cuoPaiGo;
        #endregion

        #region 逻辑显示举动画操作
        /// <summary>
        /// Timing and objects for fly animations, one for each other seat.
        /// </summary>
        protected float flyInsertTime = 0;
        private GameObject _flyObj;
        private GameObject _rightFlyObj, _oppFlyObj, _leftFlyObj;

        #endregion

        #region 发牌相关通用逻辑

        /// <summary>
        /// Dealt card views are created under this node. StartSupei destroys all of its children.
        /// </summary>
        protected Transform sendCardTrans;  //发牌父节点
        protected Vector3 sendCardPosition; //父节点初始位置

        #endregion

        #region 动画-->显示操作

        /// <summary>
        /// One rendering coroutine handle per seat, kept so each one can be stopped separately.
        /// </summary>
        Coroutine _renderingCoroutineMy;
        Coroutine _renderingCoroutineRight;
        Coroutine _renderingCoroutineUp;
        Coroutine _renderingCoroutineLeft;
        public List<GameObject> guideSelectCards = new List<GameObject>();
        /// <summary>
        /// Two clickable card references, holding a start card and an end card.
        /// </summary>
        GDYCardEndgameClickable idnexCards, endindexCards;
#endregion
#endregion
    }

}
