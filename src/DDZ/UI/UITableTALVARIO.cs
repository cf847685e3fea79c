/*
 * Builds and drives the table screen for a four-seat card game, with seats for me, left, right and
 * opposite. initView looks up child transforms, attaches the per-area components (top bar, tips,
 * bottom bar, four operation areas, four player heads) and wires the buttons. OnAddListener and
 * OnRemoveListener hook small handlers to EventCenter events. Most handlers read shared table
 * state from MonoSingleton<TALVARIOManager>.Instance, such as seat ids, turn flags and buy-coin
 * info, and forward it to the components. Those handlers dereference fields that initView assigns,
 * so initView must have run before any of them fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using FMODUnity;
using Cinemachine;
using DDZ.Table;

namespace DDZ.UI
{

    public partial class UITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Horizontal spacing vectors: 90 units for the wide case and 60 for the narrow case, both
        /// with no vertical component.
        /// </summary>
        private Vector2 wideSpace = new Vector2(90f, 0f);
        private Vector2 narrowSpace = new Vector2(60f, 0f);

        /// <summary>
        /// Fixed local positions: one for the effects named in BombLevel1StandbyNames, and a
        /// 90-unit x offset for the others.
        /// </summary>
        private Vector3 bombLevel1StandbyLoc = new Vector3(-325f, -225f, 0f);
        private Vector3 bombOthersStandbyLoc = new Vector3(90f, 0f, 0f);

        /// <summary>
        /// Effect names checked by membership, so each name counts once and lookups do not depend
        /// on order.
        /// </summary>
        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>()
        {
            "7wangtieitietie_feiji",
            "Dabaichui_Dengguan",
            "DDZ_qiwangtie_mazuitong_ghost_male"
        };

        /// <summary>
        /// Asset paths for the two card prefabs: the in-hand card and the played-out card. They are
        /// loaded into _cardPrefab and _cardPrefab_M.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/SevenJokerTie/TALVARIOCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/SevenJokerTie/TALVARIOCardOutPrefab.prefab";

        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab"; // N星炸
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab"; // 上楼
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";  // 手出
        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab"; // 敲桌子
        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab"; // 标记炸弹箭头
        public const string JUE_SHA_PREFAB = "DDZ_qiwangtie_dabaichui_spine/DDZ_7wangtie_dabaichui_spine.prefab";  // “绝杀”发光特效
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";  // “登眼表情”
        /// <summary>
        /// Unlike the path constants above, the GUAN_MEN and QIAO_ZHUO_ZI constants hold their own
        /// names as values, so they work as lookup keys rather than loadable asset paths.
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";  // “管门”火焰特效-自己
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";  // “管门”火焰特效-右
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE"; // “管门”火焰特效-对家
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT"; // “管门”火焰特效-左


        public const string QIAO_ZHUO_ZI_PREFAB_MY = "QIAO_ZHUO_ZI_PREFAB_MY";  // “敲桌子”-自己
        public const string QIAO_ZHUO_ZI_PREFAB_RIGHT = "QIAO_ZHUO_ZI_PREFAB_RIGHT";  // “敲桌子”-右
        public const string QIAO_ZHUO_ZI_PREFAB_OPPOSITE = "QIAO_ZHUO_ZI_PREFAB_OPPOSITE"; // “敲桌子”-对家
        public const string QIAO_ZHUO_ZI_PREFAB_LEFT = "QIAO_ZHUO_ZI_PREFAB_LEFT"; // “敲桌子”-左

        private const string FIRE_BIANKUANG_EFFECT = "DDZ_BaiHuaQiXing_fire_biankuang/DDZ_BaiHuaQiXing_fire_biankuang.prefab";

        private const string CITIE_EFFECT = "DDZ_7wangtietietie_Citie_tie/DDZ_7wangtietietie_tie_dian.prefab"; // 飞机大翅膀飞出后的荧光

        /// <summary>
        /// Gathers the four per-seat QIAO_ZHUO_ZI keys so that one Contains call tells whether a
        /// key belongs to this effect family, whatever the seat.
        /// </summary>
        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string> {
            QIAO_ZHUO_ZI_PREFAB_MY,
            QIAO_ZHUO_ZI_PREFAB_RIGHT,
            QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
            QIAO_ZHUO_ZI_PREFAB_LEFT
        };

        /// <summary>
        /// Same grouping for the four per-seat GUAN_MEN keys.
        /// </summary>
        private HashSet<string> GuanMenPrefabNames = new HashSet<string>() {
            GUAN_MEN_PREFAB_MY,
            GUAN_MEN_PREFAB_RIGHT,
            GUAN_MEN_PREFAB_OPPOSITE,
            GUAN_MEN_PREFAB_LEFT,
        };

        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        private Button btnMaskBg;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// Backing store for playingEffectCount. Set it through the property so the effect camera
        /// is toggled with it.
        /// </summary>
        private int _playingEffectCount = 0;
        /// <summary>
        /// Every write also sets whether the effect camera is on. When quality is below 2, the
        /// camera runs only while the count is non-zero, so a count going 0→1 turns it on and 1→0
        /// turns it off. At quality 2 or higher the camera is always switched off, whatever the
        /// count. Callers must pair increments with decrements, or the camera stays on.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                // Unity's bool conversion of a Component is false when it is unassigned or
                // destroyed, so writes before the camera exists only store the count.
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
        /// <summary>
        /// Parent transforms used to hold pooled effect objects. There is one general pool and one
        /// bomb-standby holder per direction.
        /// </summary>
        private Transform effectPoolTrans;
        private Transform effectPoolBombStandbyTrans;
        private Transform effectPoolBombStandbyTransLeft;
        private Transform effectPoolBombStandbyTransTop;
        private Transform effectPoolBombStandbyTransRight;
        /// <summary>
        /// Both stay null until initView finds them under this transform.
        /// </summary>
        private Transform bianchengqiuEff = null;       // 变成球效果
        private GameObject zuixiaopaixianchu = null;    // 顶部的“你有最小的牌先出”

        private Text roomDesc;

        private Transform myCardsTran;
        private Transform myCardsFireTran;
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;
        /// <summary>
        /// The card values in my hand. mycardslist holds the matching clickable card components
        /// that the mask-background handler deselects.
        /// </summary>
        private List<int> mycards;
        private Dictionary<int, List<int>> mycardZhaDict;
        private List<List<int>> tipCard;
        private int tipIndex;
        private List<TALVARIOCardEndgameClickable> mycardslist;
        private Transform lastCardTrans;
        private TALVARIOTopComment topCom;
        private TALVARIOTipComment tipCom;
        private TALVARIOBottomComment bottomCom;
        private Button tuoguanBtn;
        private GameObject targetTask;
        private TALVARIOMyPlayerComment myoperaCom;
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
        private bool isinitfinsh;
        private bool canNext;
        private bool tuoguan;
        /// <summary>
        /// Timestamp and countdown used for operation timing.
        /// </summary>
        private DateTime TempSetOpTime;
        private int nextTime;
        private TALVARIOTableFxCtrl _jdTableFxCtrl;
        private bool lockCards;
        public List<int> basecardShow;
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        private TALVARIOChipBagEff _chipBagCom;
        private int perBombValue;
        private bool isShowAnCardSign;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private Queue<int> gameWinPileScoreQueue;
        private int finalWinSeatId;
        private List<int> finalLoseSeatIds;
        private Dictionary<string, QiWangTrickSettle> finalWinLoseChips;
        private bool trickSettleIsFinal;
        private long userChipLate;
        private SkeletonGraphic tieDizhuSpine;
        private SkeletonGraphic tieKongLongSpine;
        private GameObject tieCard;
        private GameObject chu7_anim;
        private bool shouldShowTargetTask;
        private GameObject cardNumObj;
        private Text cardNumText;
        private Text scoreText;
        private GameObject highScore;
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
        private TALVARIOCardEndgameClickable idnexCards;
        private TALVARIOCardEndgameClickable endindexCards;
        private long curSelfChip;

        /// <summary>
        /// Registers this view's handler for each table event. Every subscription here has a
        /// matching Unregister in OnRemoveListener, so adding an event in one place needs the other
        /// too, or the handler keeps firing after the view is gone.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            // The base class registers its own events first. The calls below only add this table's
            // handlers.
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZTABLE_SHOWSELECTCARDS, showSelectCardsTypeAni);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZTABLE_START_SUPEI, StartSupei);
            EventCenter.Instance.Register(EventCenter.GameEvent.RECONNECT_TALVARIO_2_LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventCenter.GameEvent.START_NEW_GAME_TABLE_KEEP, StartNewGame);
            EventCenter.Instance.Register(EventCenter.GameEvent.ST_QUICK_START_ERROR, QuickStartError);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZTABLE_FAKETABLE_RE, ReturnFakeTable);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZTABLE_CHANGE_CARD_SHOW_STATUS, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventCenter.GameEvent.USER_DATA_CHIP_UPDATED, UpdateMyChipInfo);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZGUIDE_BTN_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZGUIDE_BTN_IGNORE_FORBID, GuideReSelectCards);
            EventCenter.Instance.Register(EventCenter.GameEvent.UpdateMyPlayerDecoration, UpdateDecoratin);
            EventCenter.Instance.Register(EventCenter.GameEvent.TO_GET_BFREWARD, ShowBFReward);
            EventCenter.Instance.Register(EventCenter.GameEvent.BF_REWARD_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(EventCenter.GameEvent.BF_REWARD_GET_TRYOUT, BFChatGetTryOut);
            EventCenter.Instance.Register(EventCenter.GameEvent.JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(EventCenter.GameEvent.URSHOP_BUY_SERVICE_COIN, RefrashBuyCoin);

            EventCenter.Instance.Register(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Register(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Register(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_GAME_EFFECT, SniperAnchorPlaySniperEffect);

            EventCenter.Instance.Register(EventCenter.GameEvent.REFRASH_RADAR_EMPTY_YES, ShowRadarEmpty);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZ_TARGET_SHOW, ShowTargetTask);
            EventCenter.Instance.Register(EventCenter.GameEvent.SHOW_BANKRUPTWINDOW, ShowBankruptWindow);
            EventCenter.Instance.Register(EventCenter.GameEvent.DDZ_UPDATE_MYPLAYER_DECORATION, UpdateMyDecoration);
        }

        /// <summary>
        /// Mirrors OnAddListener: the base listeners come off first, then each table handler is
        /// removed with the same delegate it was added with. Unregister matches the method group,
        /// so the handler names must stay the same in both lists.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // Drops the bbEffectDict reference while the listeners are being removed.
            bbEffectDict = null;
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZTABLE_SHOWSELECTCARDS, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZTABLE_START_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.RECONNECT_TALVARIO_2_LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.START_NEW_GAME_TABLE_KEEP, StartNewGame);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.ST_QUICK_START_ERROR, QuickStartError);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZTABLE_FAKETABLE_RE, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZTABLE_CHANGE_CARD_SHOW_STATUS, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.USER_DATA_CHIP_UPDATED, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.PAY_SUCC, PaySucc);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZGUIDE_BTN_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZGUIDE_BTN_IGNORE_FORBID, GuideReSelectCards);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.UpdateMyPlayerDecoration, UpdateDecoratin);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.TO_GET_BFREWARD, ShowBFReward);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.BF_REWARD_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.BF_REWARD_GET_TRYOUT, BFChatGetTryOut);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.URSHOP_BUY_SERVICE_COIN, RefrashBuyCoin);

            EventCenter.Instance.Unregister(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.QWT_SNIPER_ANCHOR_GAME_EFFECT, SniperAnchorPlaySniperEffect);

            EventCenter.Instance.Unregister(EventCenter.GameEvent.REFRASH_RADAR_EMPTY_YES, ShowRadarEmpty);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZ_TARGET_SHOW, ShowTargetTask);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.SHOW_BANKRUPTWINDOW, ShowBankruptWindow);
            EventCenter.Instance.Unregister(EventCenter.GameEvent.DDZ_UPDATE_MYPLAYER_DECORATION, UpdateMyDecoration);
        }

        /// <summary>
        /// Routes a buy-coin result to the head of whichever seat paid, by comparing paySeatIndex
        /// with the four seat ids in order. Only my own head gets true as the second argument. If
        /// paySeatIndex matches none of the four ids, nothing is updated.
        /// </summary>
        private void RefrashBuyCoin()
        {
            if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.paySeatIndex == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<TALVARIOManager>.Instance.tableBuyCoinInfo.finalChip, false);
            }
        }
        /// <summary>
        /// Node under flyParent that initView shifts 50 units left on wide screens.
        /// </summary>
        private Transform targetTaskNode;

        /// <summary>
        /// Runs when the insufficient-coin popup closes, so the tip area shows its start button
        /// again.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.ShowStartBtnAndHideTip();
        }

        /// <summary>
        /// Guide handlers check tableGuide for null, so they are harmless if the event arrives
        /// before initView has attached the guide.
        /// </summary>
        private void GuideCantAfford()
        {
            if (tableGuide != null)
            {
                tableGuide.SwitchSkipOpGuideShow();
            }
        }

        private void GuideReSelectCards()
        {
            if (tableGuide != null)
            {
                tableGuide.SwitchReSelectCardsGuideShow();
            }
        }

        private void ShowBFReward()
        {
            if (tableBFGetReward != null)
            {
                tableBFGetReward.ShowReward();
            }
        }

        private void BFChatGetForever()
        {

        }

        private void BFChatGetTryOut(int countdown)
        {

        }

        /// <summary>
        /// Order matters here. The manager is marked in-table and reset, and message routing is
        /// switched before any component is built. Components come next, then the heads, whose
        /// magic positions UIMagicFaceCom needs, then the hand and card containers, and the replay
        /// adjustments come last. Each transform.Find path must exist in the prefab, or the chained
        /// .gameObject or GetComponent call throws and stops the rest of the setup.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<TALVARIOManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // GetOrAddComponent reuses a TALVARIOTableFxCtrl that is already on this object, so
            // running initView again does not stack controllers. The guide view back-reference is
            // cleared because this is the normal table.
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<TALVARIOTableFxCtrl>(transform.gameObject);
            _jdTableFxCtrl._uiTableTALVARIO = this;
            _jdTableFxCtrl._guideUITableTALVARIO = null;

            // The reward panel is attached but hidden. ShowBFReward reveals it later through
            // ShowReward.
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);

            // ResetInfo clears the manager's table state before the handlers registered below can
            // deliver new messages into it.
            MonoSingleton<TALVARIOManager>.Instance.ResetInfo();

            // Message handling is removed from the other game managers, and TALVARIOManager
            // registers its own with a null argument.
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

            // The task node is moved left by 50 units only on wide screens.
            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }

            tieCard = transform.Find("card_tie").gameObject;
            tieCard.SetActiveEx(false);

            // topCom is created and set to idle before the target-task load starts, because the
            // load callback parents the new object under topCom.transform.
            topCom = transform.Find("TopParent").gameObject.AddComponent<TALVARIOTopComment>();
            topCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);

            // The target-task prefab loads asynchronously. targetTask stays null until the
            // callback runs, so any code that touches it must allow for a frame or more of delay.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab,
            typeof(GameObject), obj =>
            {
                targetTask = Instantiate((obj as GameObject), topCom.transform);
                var _targetTaskComp = targetTask.transform as RectTransform;
                // Both anchors at (1,1) pin the widget to the top-right corner of its parent. The
                // anchored position (-250, -40) then places it 250 units left of and 40 units
                // below that corner. It starts hidden.
                _targetTaskComp.anchorMin = Vector2.one;
                _targetTaskComp.anchorMax = Vector2.one;
                _targetTaskComp.anchoredPosition = new Vector2(-250, -40);
                targetTask.SetActiveEx(false);
            }));

            tipCom = transform.Find("TipParent").gameObject.AddComponent<TALVARIOTipComment>();

            // tiaofuObj is assigned before Init, so Init can use it.
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<TALVARIOBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);

            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig");
            // Cancelling auto-play sends the cancel message with room, table and my seat, then
            // calls SetRobot(false) at once, without waiting for a server reply.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId, MonoSingleton<TALVARIOManager>.Instance.mySeatId);
                SetRobot(false);
            });

            // The four operation areas and four player heads are found by fixed child paths. The
            // layout code further down depends on these references when it reparents them.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<TALVARIOMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<TALVARIORightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<TALVARIOLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<TALVARIOOppositePlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<TALVARIOHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<TALVARIOHeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<TALVARIOHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<TALVARIOHeadPlayerInfo>();

            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            Transform _ddzlogoTrans = transform.Find("logo");
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(_ddzlogoTrans.gameObject);


            // Every head's score starts at 0 for a new table view.
            myPlayerHead.SetMyPlayerNormalInfo();
            myPlayerHead.SetScore(0);
            leftPlayerHead.SetScore(0);
            oppositePlayerHead.SetScore(0);
            rightPlayerHead.SetScore(0);

            zuixiaopaixianchu = transform.Find("DDZ_7wangtieitietie_youzuixiaopaizhexianchu_ani").gameObject;
            bianchengqiuEff = transform.Find("Bianchengqiu");

            // The inactive and active out-card buttons both call SendCardsHandler, so either
            // visual state submits the current selection.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(delegate ()
            {
                SendCardsHandler();
            });

            myoperaCom.activeOutCardBtn.onClick.AddListener(delegate ()
            {
                SendCardsHandler();
            });

            // The hint button plays the click sound before calling TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            // "点击屏幕任意位置-取消选中"的按钮
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A full-screen background button. Every tap fires DEFORE_OPENCARD and stops the
            // guide, then may send a move, then clears card selection.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                EventCenter.Instance.SendEvent(EventCenter.GameEvent.DEFORE_OPENCARD);
                tableGuide.ToStopGuide();
                // The move is sent only when it is my turn to play, the round is not fresh and
                // canCatchCardsServer is 0. It is sent as a play with an empty card list plus the
                // manager's ccrc. If any of those conditions fails, the tap only deselects.
                if (MonoSingleton<TALVARIOManager>.Instance.isMyOutTurn &&
                    !MonoSingleton<TALVARIOManager>.Instance.isNewRound &&
                    MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                        MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId,
                        MonoSingleton<TALVARIOManager>.Instance.mySeatId,
                        MonoSingleton<TALVARIOManager>.Instance.ccrc);
                }
                // With no cards in hand there is nothing to deselect, so the handler returns after
                // the message step.
                if (mycardslist.Count <= 0)
                {
                    return;
                }
                foreach (var item in mycardslist)  // 点中空白处
                {
                    item.SetSelected(false);
                }
            });

            // Wide screens reparent only my own head. Normal screens also move the other three
            // heads and operation areas under their NormalScreen holders. Transform.SetParent with
            // one argument keeps world position, so the new holders' layouts only take effect
            // where they drive the children.
            Transform myPlayerHeadWideScreenTransform;
            if (GameCommon.IsWideScreen())
            {
                myPlayerHeadWideScreenTransform = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerHeadWideScreenTransform = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftplayerHeadNormalTransform = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightlayerHeadNormalTransform = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform oppositeHeadNormalTransform = transform.Find("OtherHeadParent/OppositeNormalScreen");
                Transform leftPlayerOperatingsTransform = transform.Find("Operatings/LeftNormalScreen");
                Transform rightPlayerOperatingsTransform = transform.Find("Operatings/RightNormalScreen");
                Transform oppositePlayerOperatingsTransform = transform.Find("Operatings/OppositeNormalScreen");

                leftoperaCom.transform.SetParent(leftPlayerOperatingsTransform);
                rightoperaCom.transform.SetParent(rightPlayerOperatingsTransform);
                oppositeoperaCom.transform.SetParent(oppositePlayerOperatingsTransform);
                leftPlayerHead.transform.SetParent(leftplayerHeadNormalTransform);
                rightPlayerHead.transform.SetParent(rightlayerHeadNormalTransform);
                oppositePlayerHead.transform.SetParent(oppositeHeadNormalTransform);
            }

            // Both branches put my head under a screen-specific holder, so this runs after the
            // if/else has picked one.
            myPlayerHead.transform.SetParent(myPlayerHeadWideScreenTransform);


            // When not queued, the tip area goes to idle and the buy panel is shown, except in
            // replays. When queued, the tip area shows waiting-for-start instead.
            if (!MonoSingleton<TALVARIOManager>.Instance.inQuene)
            {
                tipCom.UpdateState(TALVARIOManager.TABLE_STATE_IDLE);
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    topCom.fakeTableBuyPanel.ShowPanel(true);
                }
            }
            else
            {
                tipCom.UpdateState(TALVARIOManager.TABLE_STATE_WAITING_START);
            }
            // innerTable is reset to 0 every time the view initialises.
            MonoSingleton<TALVARIOManager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Takes the send and receive anchors of all four heads in the order my, left, right,
            // opposite. The heads must already exist, which is why this comes after they are
            // attached above.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);

            // Both fly components sit on the root object of this view, not on child objects.
            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            dizhuCardFlyCom = transform.gameObject.AddComponent<TALVARIOLandlordCard>();

            // The hand container, its fire overlay and the two selection frames come from fixed
            // paths. Card rendering uses them later.
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<TALVARIOChipBagEff>();

            // These three setup calls run after the heads and containers exist. InitLaizi hides
            // the wild-card display until ShowTopLaizi is called.
            InitCardNum();
            InitSendCardTrans();
            InitLaizi();

            ShowRoomDesc();

            // The sniper effect object lives under the Fx child. Any open sniper popup from an
            // earlier table is closed.
            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            // In replay mode, the tip area and my head are hidden and the return button is
            // disabled, after everything else has been set up.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                GameObjectEx.SetActiveEx(tipCom.gameObject, false);
                GameObjectEx.SetActiveEx(myPlayerHead.gameObject, false);
                topCom.SetReturnBtnActive(false);
            }
        }

        /// <summary>
        /// Fills the room description text from curRoomInfo. The fourth placeholder is appended
        /// only when maxLoseEqualWinnerChip is non-zero. All four arguments are always passed, and
        /// string.Format ignores the unused one. For example, with a cap of 0 only name, base score
        /// and multiplier limit appear.
        /// </summary>
        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Numbers go through ConvertLongNum2DisplayStr before formatting, so large values show
            // in the game's shortened display form.
            roomDesc.text = string.Format("{0}  底分{1}\n场次封顶{2}倍" + (roomInfo.maxLoseEqualWinnerChip == 0 ? "" : "  持币封顶{3}倍")
                , roomInfo.name
                , GameCommon.ConvertLongNum2DisplayStr(roomInfo.roomMutil)
                , GameCommon.ConvertLongNum2DisplayStr(roomInfo.multiplelimit)
                , GameCommon.ConvertLongNum2DisplayStr(roomInfo.maxLoseEqualWinnerChip));
        }

        /// <summary>
        /// Display for the wild card at the top of the table, and the Image that shows its point
        /// sprite.
        /// </summary>
        Transform topLaizi;
        Image topLaiziPoint;

        void InitLaizi()
        {
            topLaizi = transform.Find("topLaizi");
            topLaiziPoint = topLaizi.Find("point").GetComponent<Image>();

            topLaizi.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// Loads the red point sprite for a card value into the given Image. The value is reduced
        /// with (wildPoint - 1) % 13, so 1 maps to red_0, 13 to red_12, and 14 wraps back to red_0.
        /// This gives 13 point sprites per suit cycle.
        /// </summary>
        void SetLaiziCardInfo(int wildPoint, Image cardNum)
        {
            string baseCardNumSpriteRes = "UI/Atlas/table_base/card/";
            string baseCardNumSpriteName = "red_{0}.png";

            int nPoint = (wildPoint - 1) % 13;
            string spriteBasePath = baseCardNumSpriteRes + baseCardNumSpriteName;
            string spritePathName = string.Format(spriteBasePath, nPoint);

            // The sprite loads asynchronously. The callback checks cardNum again because the Image
            // may have been destroyed before the load finishes, and Unity's null check covers that
            // case.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePathName, typeof(Sprite), obj => {
                if (cardNum != null)
                {
                    cardNum.sprite = obj as Sprite;
                }
            });
        }
        /// <summary>
        /// Reads wildCard from the manager when called, so the manager must already hold the
        /// current wild card. The display is shown and a sound plays.
        /// </summary>
        void ShowTopLaizi()
        {
            SetLaiziCardInfo(MonoSingleton<TALVARIOManager>.Instance.wildCard, topLaiziPoint);
            topLaizi.gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("duobao_over");
        }
        /// <summary>
        /// The null check lets this run safely before InitLaizi has assigned topLaizi, for example
        /// when ReturnFakeTable arrives early.
        /// </summary>
        void HideTopLaizi()
        {
            if(topLaizi!=null)
            {
                topLaizi.gameObject.SetActiveEx(false);
            }
            
        }
        /// <summary>
        /// Handler for the fake-table return event. It puts the tip and top areas into the final
        /// state, resets each of the four heads' refunds, hides the wild-card display and closes
        /// the card count. It uses the components set in initView.
        /// </summary>
        void ReturnFakeTable()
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
    }
}
