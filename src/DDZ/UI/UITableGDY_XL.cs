/*
 * Drives the table view for a four-seat card game. This part declares the layout values, effect
 * asset paths and per-seat effect keys, plus the fields for the hand, panels and player heads. It
 * also connects the view to the shared EventCenter, builds the scene in initView and resets the
 * table between rounds. OnAddListener and OnRemoveListener register and unregister matching
 * handler pairs. initView finds child nodes by path, attaches components, stops other game
 * managers from listening to messages, and then places heads for a wide or normal screen. Seat
 * ids, table info and turn flags come from MonoSingleton<GDYManager_XL>, which every handler reads
 * instead of keeping its own copy.
 */
namespace DDZ.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DDZ;
    using YooAsset;
    using UniFramework.Event;
    using UniFramework.Machine;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Newtonsoft.Json;
    using Random = UnityEngine.Random;
    using File = System.IO.File;
    using UnityEngine.Video;

    public partial class UITableGDY_XL : UITableBaseView
    {
        #region 伸缩参数
        /// <summary>
        /// With a negative x spacing in a grid, neighbouring cards overlap by that many units. So
        /// -130 packs cards more tightly than -87. StartSupei sets the hand grid to -100, which
        /// lies between the two.
        /// </summary>
        private Vector2 wideSpace = new Vector2(-130, 0);//本体的牌，有相互间隔
        private Vector2 narrowSpace = new Vector2(-87, 0);//需求新增的牌（频繁变化），相互间隔设为0
        /// <summary>
        /// These are fixed local positions with z at 0, so only x and y matter on the UI plane.
        /// </summary>
        private Vector3 bombLevel1StandbyLoc = new Vector3(-380.0000f, 314.0000f, 0);
        private Vector3 bombOthersStandbyLoc = new Vector3(-726.0000f, 180.0000f, 0);
        
        /// <summary>
        /// 对于长度为1或4，需要调整折叠看台位置
        /// </summary>
        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>()
        {
            SHOU_CHU_PREFAB, QIAO_ZHUO_ZI_PREFAB_MY, QIAO_ZHUO_ZI_PREFAB_RIGHT, QIAO_ZHUO_ZI_PREFAB_OPPOSITE, QIAO_ZHUO_ZI_PREFAB_LEFT
        };
        #endregion

        /// <summary>
        /// These are asset paths for the two card prefabs. By its file name, the second one is the
        /// played-card (out) variant.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/GDY/GDYCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GDY/GDYCardOutPrefab.prefab";

        /// <summary>
        /// N星炸特效
        /// </summary>
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";

        /// <summary>
        /// 遛灯炸常规赏楼
        /// </summary>
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab";

        /// <summary>
        /// 颗星炸&抓红十&红十万显后缀
        /// </summary>
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";
        
        
        /// <summary>
        /// These are asset paths for the generic door-closing and table-knocking effects. The
        /// seat-specific keys below are plain strings, not asset paths.
        /// </summary>
        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";
        
        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab";
        
        //炸弹箭头特效
        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab";
        
        //绝杀
        public const string JUE_SHA_PREFAB = "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab";
        
        //灯眼
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";
        
        //关门特效 有p2p自己的
        /// <summary>
        /// //自己的关门
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";

        /// <summary>
        /// 右侧的关门
        /// </summary>
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";


        /// <summary>
        /// 对面的关门
        /// </summary>
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";

        /// <summary>
        /// 左侧的关门
        /// </summary>
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";


        //敲桌子特效 都是p2p
        
        /// <summary>
        /// //自己敲桌子
        /// </summary>
        public const string QIAO_ZHUO_ZI_PREFAB_MY = "QIAO_ZHUO_ZI_PREFAB_MY";

        /// <summary>
        /// 右侧敲桌子
        /// </summary>
        public const string QIAO_ZHUO_ZI_PREFAB_RIGHT = "QIAO_ZHUO_ZI_PREFAB_RIGHT";


        /// <summary>
        /// 对面敲桌子
        /// </summary>
        public const string QIAO_ZHUO_ZI_PREFAB_OPPOSITE = "QIAO_ZHUO_ZI_PREFAB_OPPOSITE";

        /// <summary>
        /// 左侧敲桌子
        /// </summary>
        public const string QIAO_ZHUO_ZI_PREFAB_LEFT = "QIAO_ZHUO_ZI_PREFAB_LEFT";

        /// <summary>
        /// 后面三家的敲桌子
        /// </summary>
        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string>()
        {
            QIAO_ZHUO_ZI_PREFAB_RIGHT, QIAO_ZHUO_ZI_PREFAB_OPPOSITE, QIAO_ZHUO_ZI_PREFAB_LEFT
        };
        /// <summary>
        /// This set holds the same three non-own seat keys as QiaoZhuoZiPrefabNames, for the
        /// door-closing effect. The own-seat key is left out, so testing membership tells the other
        /// seats apart from self.
        /// </summary>
        private HashSet<string> GuanMenPrefabNames = new HashSet<string>()
        {
            GUAN_MEN_PREFAB_RIGHT, GUAN_MEN_PREFAB_OPPOSITE, GUAN_MEN_PREFAB_LEFT
        };

        #region 公共
        /// <summary>
        /// These hold the loaded counterparts of CARD_PREFAB and CARD_PREFAB_M.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        private Button btnMaskBg;
        #endregion

        #region AC表现层
        /// <summary>
        /// This is the effect camera and its GameObject. The playingEffectCount setter switches the
        /// camera on and off.
        /// </summary>
        private GameObject _effectCameraObj;
        
        private Camera _effectCamera;
        
        /// <summary>
        /// 正在播放的特效数量，当>0时，开启特效相机
        /// </summary>
        private int _playingEffectCount;

        /// <summary>
        /// Assigning this count also updates the effect camera. The camera is on only when the
        /// quality setting is below 2 and the count is nonzero. At quality 2 or higher it is always
        /// off. Example: at quality 1, going 0→1 enables the camera and 1→0 disables it. At quality
        /// 2, going 0→3 still leaves it disabled. The getter just returns the backing field.
        /// </summary>
        private int playingEffectCount
        {
            get => _playingEffectCount;
            set
            {
                _playingEffectCount = value;
                // Unity's bool conversion of an Object treats a destroyed camera as missing, so
                // the toggle is skipped instead of touching a dead object.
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
        #endregion

        // 特效池的transform
        private Transform effectPoolTrans;
        /// <summary>
        /// These are per-side parents for bomb standby effects: the default one, plus left, top and
        /// right.
        /// </summary>
        private Transform effectPoolBombStandbyTrans;
        private Transform effectPoolBombStandbyTransLeft;
        private Transform effectPoolBombStandbyTransTop;
        private Transform effectPoolBombStandbyTransRight;

        // 自己手牌的transform
        private Transform myCardsTran;             // 挂卡牌的节点
        private Transform myCardsFireTran;         // 卡牌燃烧火焰节点
        private Transform myBombSelectFrameTran;   // 炸弹选择框
        private Transform mySelectFrameTran;       // 普通牌选择框

        private List<int> mycards = new List<int>();     // 自己手中的牌
        /// <summary>
        /// This dictionary is keyed by group size, and each value lists the card values forming
        /// groups of that size.
        /// </summary>
        private Dictionary<int, List<int>> mycardZhaDict = new Dictionary<int, List<int>>();  // 自己手中的牌，按张数排序的牌型

        /// <summary>
        /// This is a list of candidate plays offered as hints; each inner list is one complete set
        /// of cards.
        /// </summary>
        private List<List<int>> tipCard;          // 给的提示牌
        private int tipIndex;                     // 提示牌的下标
        public List<GDYCardEndgameClickable> mycardslist = new List<GDYCardEndgameClickable>();   // 自己手中的牌（可点击的）
        private Transform lastCardTrans;          // 最新的牌的transform
        private int dengyanSeatIndex;             // 发灯眼的人的位置 -1 没有 0自己 1右 2对 3左

        // 面板
        private GDYTopComment_XL topCom;             // 最顶部的控件（贴纸、倒计时等)
        private GDYTipComment_XL tipCom;             // 中间提示控件
        private GDYBottomComment_XL bottomCom;       // 底部控件
        private Button tuoguanBtn;                   // 取消托管按钮
        //端五头灯的任务条目
        private GameObject targetTask;
        //玩家操作面板
        private GDYMyPlayerComment_XL myoperaCom;
        /// <summary>
        /// These are the other three seats' operate panels. In initView they move under the
        /// *NormalScreen nodes when the screen is not wide.
        /// </summary>
        private GDYRightPlayerComment_XL rightoperaCom;
        private GDYLeftPlayerComment_XL leftoperaCom;
        private GDYOppositePlayerComment_XL oppositeoperaCom;
        
        // 玩家保密单GDYHeadPlayerInfo_XL
        private GDYHeadPlayerInfo_XL leftPlayerHead;
        /// <summary>
        /// These are the other seats' head panels, plus the own head under BottomParent. initView
        /// reparents them according to screen width.
        /// </summary>
        private GDYHeadPlayerInfo_XL rightPlayerHead;
        private GDYHeadPlayerInfo_XL myPlayerHead;
        private GDYHeadPlayerInfo_XL oppositePlayerHead;

        // 魔法表情
        private UIMagicFaceCom magicFaceCom;
        // 帽子飞行
        public UIDizhuMaoFly dizhuMaoFlyCom;
        // 牌飞行
        private GDYLandlordCard dizhuCardFlyCom;

        /// <summary>
        /// These are turn and flow flags for this view. tuoguan tracks the robot (auto-play) state
        /// that the cancel button ends.
        /// </summary>
        private bool isinitfinsh = false;
        private bool canNext = false;
        private bool tuoguan = false;
        private GDYSelectOutCard selectDiverseOutCard;
        private DateTime TempSetOpTime; // 上一次接收服务器操作bool列表的时间
        private int nextTime;// 上一次接受_opTime剩余时间
        /// <summary>
        /// This stays null until a selectable streak pattern is assigned.
        /// </summary>
        private StreakPattern _selectableStreakPattern = null;
        private GameObject shanglouTip;
        private Text shanglouTipText;
        private bool lockCards;
        
        /// <summary>
        /// This public list of base cards can be read or set from outside the view.
        /// </summary>
        public List<int> basecardShow;
        private bool _usedBaseCardItem = false;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;

        //搭子特效脚本
        private GDYTableFxCtrl_XL _jdTableFxCtrl;

        //筹码袋ui逻辑
        private GDYChipBagEff_XL _chipBagCom;

        /// <summary>
        /// This is the task node under flyParent. On wide screens initView moves it 50 units left.
        /// </summary>
        private Transform targetTaskNode;

        private int perBombValue;
        private bool isShowAnCardSign;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private bool turnFaPai_My;
        private bool turnFaPai_Left;
        private bool turnFaPai_Right;
        private bool turnFaPai_Opp;
        private bool canNextFlow;

        /// <summary>
        /// Unlike the DDZ_GDY constants above, these prefab paths start with an "EffPref/" prefix.
        /// </summary>
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/touyou2/TableTouYouEffect.prefab";
        private const string TOU_YOU_DABAICHUI_PREFAB = "EffPref/DDZ_zhahongyan_touyou_dabaichui/DDZ_zhahongyan_dabaichui_spine.prefab";
        private GameObject _touyouEffectPrefab;
        private GameObject _touyouDabaichuiEffectPrefab;
        private Transform _touYouAniNode;
        private const string JIE_FENG_PREFAB = "EffPref/DDZ_Guan_Egg/jie_feng/JieFengEffect.prefab";
        private GameObject _jiefengEffectPrefab;

        private Animator eyeAnimator;
        private bool shouldShowTargetTask;
        private GameObject cardNumObj;
        private Text cardNumText;
        /// <summary>
        /// initView fills this from LayerMask.NameToLayer("UI"). Unity returns -1 when no layer has
        /// that name.
        /// </summary>
        private int LayerUI;
        private List<int> handleCards;
        private float spacX;
        protected float flyInsertTime;
        private GameObject _flyObj;
        private GameObject _rightFlyObj;
        private GameObject _oppFlyObj;
        private GameObject _leftFlyObj;
        protected Transform sendCardTrans;
        protected Vector3 sendCardPosition;
        /// <summary>
        /// This is one rendering coroutine handle per seat: my, right, up (opposite) and left.
        /// </summary>
        private Coroutine _renderingCoroutineMy;
        private Coroutine _renderingCoroutineRight;
        private Coroutine _renderingCoroutineUp;
        private Coroutine _renderingCoroutineLeft;
        private GDYCardEndgameClickable idnexCards;
        private GDYCardEndgameClickable endindexCards;

        /// <summary>
        /// The base registration runs first, then this view's handlers. Some events use UIEventType
        /// members and some use raw numbers (1310–1312, 1100, 4206). The same values must be passed
        /// to Unregister. Every Register here has a matching Unregister with the same id and method
        /// in OnRemoveListener, so keep the two lists in step when adding a handler.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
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
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Register(UIEventType.GDY_XL_TABLE_LEAVE, NextRound);
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
            EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_WINDOW, ShowBankruptWindow);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        /// <summary>
        /// This mirrors OnAddListener entry by entry. It also sets bbEffectDict to null before the
        /// handlers are removed.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            bbEffectDict = null;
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
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Unregister(UIEventType.GDY_XL_TABLE_LEAVE, NextRound);
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
            EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_WINDOW, ShowBankruptWindow);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }
        
        /// <summary>
        /// paySeatIndex is zero-based while the seat ids are one-based, hence the +1. Example:
        /// paySeatIndex 2 gives seat 3. If leftSeatId is 3, the left head shows finalChip. Only the
        /// first matching seat is updated, and a seat that matches none changes nothing.
        /// </summary>
        void RefrashBuyCoin()
        {
            var seatid = MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if(seatid == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if(seatid == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if(seatid == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // Only the own head's update passes true as the extra argument.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip,true);
            }
            else if(seatid == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager_XL>.Instance.tableBuyCoinInfo.finalChip);
            }
        }

        /// <summary>
        /// When the insufficient-coins window closes, the tip panel shows its start button again
        /// and hides its tip.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.ShowStartBtnAndHideTip();
        }

        /// <summary>
        /// 跳过了一个操作引导
        /// </summary>
        void GuideCantAfford()
        {
            // The null-conditional call skips silently if tableGuide has not been assigned by
            // initView yet.
            tableGuide?.SwitchSkipOpGuideShow();
        }

        /// <summary>
        /// 收到了重选出牌的回应
        /// </summary>
        void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        void ShowBFReward()
        {
            // This shows the reward panel that initView hides at start. It does nothing if that
            // panel is not assigned.
            tableBFGetReward?.ShowReward();
        }

        void BFChatGetForever()
        {
        }

        void BFChatGetTryOut(int countdown)
        {
        }

        /// <summary>
        /// initView builds the whole table scene. Panels are found by fixed child paths, so
        /// renaming a node in the prefab breaks the matching Find. Most components are attached
        /// with AddComponent rather than GetOrAddComponent, so this method expects a fresh
        /// hierarchy. A second call on the same object would attach duplicate components.
        /// </summary>
        public override void initView()
        {
            // The manager is marked as in-table before anything else reads table state.
            MonoSingleton<GDYManager_XL>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // GetOrAddComponent reuses an existing effect controller. It then gets a
            // back-reference to this view and has its guide-view reference cleared.
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<GDYTableFxCtrl_XL>(transform.gameObject);
            _jdTableFxCtrl._uiTableGDY = this;
            _jdTableFxCtrl._guideUITableGDY_XL = null;

            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);

            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
            // Manager state is reset before RegisterMsg, so the handlers start against fresh data.
            MonoSingleton<GDYManager_XL>.Instance.ResetInfo();
            // 清除其它游戏的消息监听
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            // GDYManager_XL is the only manager that registers here. The plain GDYManager is among
            // those told to unregister, so the two managers of similar name don't both react.
            MonoSingleton<GDYManager_XL>.Instance.RegisterMsg(null);
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<XLManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            // 强行关闭提示面板
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            targetTaskNode = transform.Find("flyParent/taskNode");
            // On wide screens the task node moves 50 units left of its prefab position.
            if(GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50f, 0f, 0f);
            }
            // The top panel starts at state code 10, the same code later given to the tip and
            // bottom panels.
            topCom = transform.Find("TopParent").gameObject.AddComponent<GDYTopComment_XL>();
            topCom.UpdateState(10);
            

            // The task prefab loads asynchronously, so targetTask stays null until the callback
            // runs. Any code touching it must allow for that. Once loaded, it is anchored to the
            // parent's top-right corner, offset (-250, -40), and hidden.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.targetTaskPrefab, typeof(GameObject), (obj) =>
            {
                targetTask = Instantiate((GameObject)obj, topCom.transform);
                var targetTaskRectTransform = targetTask.transform as RectTransform;
                //右上角
                targetTaskRectTransform.anchorMin = Vector2.one;
                targetTaskRectTransform.anchorMax = Vector2.one;
                targetTaskRectTransform.anchoredPosition = new Vector2(-250, -40);
                targetTask.SetActiveEx(false);
            }));
        
            tipCom = transform.Find("TipParent").gameObject.AddComponent<GDYTipComment_XL>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GDYBottomComment_XL>();
            // tiaofuObj is assigned before Init, so Init can already use it.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);

            

            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig", "");
            // The click plays a sound and sends a cancel-robot message with the room, table and
            // own seat. It then calls SetRobot(false) at once, without waiting for a server reply.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<RoomMgr>.Instance.curRoomId,MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId,MonoSingleton<GDYManager_XL>.Instance.mySeatId);
                SetRobot(false);
            });// 设置取消托管按钮的回调

            shanglouTip = transform.Find("BottomParent/FxPai/shanglouTip").gameObject;
            shanglouTipText = shanglouTip.transform.Find("Text").GetComponent<Text>();

            // These are the four operate panels, one per seat. The left, right and opposite ones
            // may be reparented further down.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GDYMyPlayerComment_XL>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<GDYRightPlayerComment_XL>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<GDYLeftPlayerComment_XL>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<GDYOppositePlayerComment_XL>();

            // The other three heads live under OtherHeadParent and the own head under
            // BottomParent. Only the own head gets SetMyPlayerNormalInfo.
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<GDYHeadPlayerInfo_XL>();
            myPlayerHead.SetMyPlayerNormalInfo();

            // Both the active and the inactive out-card buttons call SendCardsHandler. Whatever
            // tells them apart is decided inside that handler, not by which button was pressed.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {
                SendCardsHandler();
            });// 设置出牌按钮未激活时的回调
            myoperaCom.activeOutCardBtn.onClick.AddListener(() =>
            {
                SendCardsHandler();
            });// 设置出牌按钮激活时的回调
            // The hint button plays a click sound and then runs TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(()=>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });// 设置开启代牌按钮的回调

            // The diverse out-card selector is initialised once here and kept hidden until needed.
            selectDiverseOutCard = CommonTools.GetOrAddComponent<GDYSelectOutCard>(transform.Find("TableSelectOutCard").gameObject);
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A tap on the background mask first broadcasts UI_CLICK_TABLE_BG and stops the guide.
            // It passes the turn only when it is my turn in an ongoing round and
            // canCatchCardsServer is 0. Example: it is my turn, the round is not new, and the flag
            // is 0, so an empty card list is sent, meaning "play nothing". With a nonzero flag the
            // tap only clears selections. In every case the selector is hidden and all hand cards
            // are deselected. Unlike the earlier guide calls, tableGuide is used here without a
            // null check.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
                tableGuide.ToStopGuide();
                if(MonoSingleton<GDYManager_XL>.Instance.isMyOutTurn && !MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    if(MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer == 0)
                    {
                        // 取消选框，发送不出
                        TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId, MonoSingleton<GDYManager_XL>.Instance.mySeatId, MonoSingleton<GDYManager_XL>.Instance.ccrc);
                        myoperaCom.ShowBombMultiRoot(0, 0, false);
                    }
                }
                selectDiverseOutCard.gameObject.SetActive(false);
                if(mycardslist.Count > 0)
                {
                    foreach(var item in mycardslist)
                    {
                        item.SetSelected(false, true);
                    }
                }
            }, true, true);    // 设置按钮遮罩的回调

            Transform headParent;

            // On a wide screen only the own head moves, under MyPlayerWideScreen. Otherwise the
            // own head moves under MyPlayerNormalScreen, and the other seats' panels and heads
            // move under their *NormalScreen nodes. The one-argument SetParent keeps each object's
            // world position, so what changes is the parent and anything inherited from it.
            if(GameCommon.IsWideScreen())
            {
                headParent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                headParent = transform.Find("BottomParent/MyPlayerNormalScreen");

                var tableHeadOtherPlayerParentNodeLeft = transform.Find("OtherHeadParent/LeftNormalScreen");
                var tableHeadOtherPlayerParentNodeRight = transform.Find("OtherHeadParent/RightNormalScreen");
                var tableHeadOtherPlayerParentNodeOpposite = transform.Find("OtherHeadParent/OppositeNormalScreen");
                var tableOperateChoosingNodeLeft = transform.Find("Operatings/LeftNormalScreen");
                var tableOperateChoosingNodeRight = transform.Find("Operatings/RightNormalScreen");
                var tableOperateChoosingNodeOpposite = transform.Find("Operatings/OppositeNormalScreen");
                leftoperaCom.transform.SetParent(tableOperateChoosingNodeLeft);
                rightoperaCom.transform.SetParent(tableOperateChoosingNodeRight);
                oppositeoperaCom.transform.SetParent(tableOperateChoosingNodeOpposite);

                leftPlayerHead.transform.SetParent(tableHeadOtherPlayerParentNodeLeft);
                rightPlayerHead.transform.SetParent(tableHeadOtherPlayerParentNodeRight);
                oppositePlayerHead.transform.SetParent(tableHeadOtherPlayerParentNodeOpposite);
            }
            
            // The own head is reparented in both layouts. headParent is always assigned by one
            // branch above.
            myPlayerHead.transform.SetParent(headParent);



            // A player who is not queued sees state 10 and, outside replays, the buy panel. A
            // queued player sees state 11 instead.
            if(!MonoSingleton<GDYManager_XL>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    topCom.fakeTableBuyPanel.ShowPanel(true);
                }
            }
            else
            {
                tipCom.UpdateState(11);
            }
            MonoSingleton<GDYManager_XL>.Instance.innerTable = 0;
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // The send positions are passed in my, left, right, opposite order, followed by the
            // receive positions in the same order.
            magicFaceCom.Init(this.myPlayerHead.magicSendPos, this.leftPlayerHead.magicSendPos, this.rightPlayerHead.magicSendPos, this.oppositePlayerHead.magicSendPos, this.myPlayerHead.magicGetPos, this.leftPlayerHead.magicGetPos, this.rightPlayerHead.magicGetPos, this.oppositePlayerHead.magicGetPos);
            // Both fly components sit on the view's root object, not on a child.
            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            dizhuCardFlyCom = transform.gameObject.AddComponent<GDYLandlordCard>();

            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<GDYChipBagEff_XL>();
            // This sets up the card-count display and the node that holds dealt cards. StartSupei
            // later clears the children of sendCardTrans.
            InitCardNum();

            InitSendCardTrans();

            FXBox = transform.Find("Fx");
            // The anchor effect node is cached here, and any sniper-anchor popup still open is
            // closed.
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            _touYouAniNode = transform.Find("Operatings/touYouAniNode");

            // The eye animator starts hidden. ReturnFakeTable and StartSupei restart its loop.
            eyeAnimator = transform.Find("eyeEffect").GetComponent<Animator>();
            eyeAnimator.gameObject.SetActiveEx(false);
            
            // In a replay the tip panel, the own head and the return button are hidden, since
            // nothing is operated.
            if(MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                tipCom.gameObject.SetActiveEx(false);
                myPlayerHead.gameObject.SetActiveEx(false);
                topCom.SetReturnBtnActive(false);
            }
        }

        /// <summary>
        /// This reads the bomb count from the chip-bag component, which exists only after initView.
        /// </summary>
        public int GetNowTrickBombNum()
        {
            return _chipBagCom.BombNum;
        }


        /// <summary>
        /// buy成功，房间开始
        /// </summary>
        void ReturnFakeTable()
        {
            // Both the tip and top panels move to state code 199. Each head also clears its refund
            // display.
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
            // The card-count display is closed unless the manager reports a player win.
            if (!MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin)
            {
                CloseCardNum();
            }
            // Layer 0 with normalized time 0 restarts the idle loop from its first frame instead
            // of continuing mid-clip.
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0);
        }

        /// <summary>
        /// 新对局开始要重置数据
        /// </summary>
        void StartSupei(int enableBaseCardItem)
        {
            // Per-round reset in a fixed order: open windows and the settlement view are closed,
            // all four operate panels go back to state 10, and the heads and fly effects are
            // reset. Then the order pictures, the card count and the eye loop are reset. The own
            // head uses MyHeadReset while the other three use Reset.
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            dizhuCardFlyCom.Reset();
            myoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            CloseCardNum();
            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0);
            // The hand grid goes back to a spacing of -100, between wideSpace and narrowSpace.
            myCardsTran.GetComponent<GridLayoutGroup>().spacing = new Vector2(-100, 0);

            // Unity's Destroy is deferred to the end of the frame, so childCount stays the same
            // during this loop. A forward index walk therefore reaches every dealt card.
            for(int i = 0; i < sendCardTrans.childCount; i++)
            {
                Destroy(sendCardTrans.GetChild(i).gameObject);
            }

            // After the sniper effect ends, the panels switch to state code 11, the buy panel is
            // hidden, the room description is shown, and ClearDatas runs last.
            SniperEnd();
            tipCom.UpdateState(11);
            bottomCom.UpdateState(11);
            topCom.UpdateState(11);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            tipCom.ShowRoomDesc();
            ClearDatas();

            // A result with a positive streamerId opens the matching radar view. Anything else,
            // including a null result, closes it, so a radar from a previous round does not stay
            // open.
            if(Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
            }
        }
    }
}
