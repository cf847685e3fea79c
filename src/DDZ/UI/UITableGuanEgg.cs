/*
 * Runs the four-seat egg card table screen. initView finds and attaches the child components.
 * OnEnable starts coroutines that load card prefabs, an effect camera and pooled effects, and
 * Update then takes one DDZGuanEggManager.actionList message per frame while canNext is true. Each
 * table_info or table_call message updates shared manager state (seat ids, ccrc, topcards,
 * isNewRound) and the head, operation and tip components of each seat. The local hand is drawn as
 * columns under myCardsVertical, plus one cloned parent per server lock group. Player input fills
 * myVerticalSelectCardList, which SendCardsHandler, HandleSuoPai and HandleJiesuo turn into play,
 * lock and unlock requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using DDZ.Table;
using DDZ;


/// <summary>
/// 玩法 金蛋
/// </summary>
namespace DDZ.UI
{
    /// <summary>
    /// Table view for this play mode. Most game state is not held here but in the DDZGuanEggManager
    /// singleton, which this class reads and writes directly. The message handlers, coroutines and
    /// pointer handlers therefore all see the same seat ids, card lists and round flags, and a
    /// change to one of those fields affects every path that reads it.
    /// </summary>
    public class UITableGuanEgg : UITableBaseView
    {
        /// <summary>
        /// 手牌
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/GuanEggCard/GuanEggCard.prefab";
        /// <summary>
        /// Card face created for every hand card, both in the number columns and inside lock-group
        /// parents. It is loaded by LoadRes. ShowTeamCardList returns without drawing anything
        /// while this prefab is still null.
        /// </summary>
        private const string CARD_HAND_PREFAB = "UI/Prefabs/Common/GuanEggCard/GuanEggHandCard.prefab";
        /// <summary>
        /// Prefab handed to each seat's operation component to draw played cards and the cards
        /// revealed at game end.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GuanEggCard/GuanEggOutCard.prefab";

        /// <summary>
        /// 头游动效
        /// </summary>
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/tou_you/TableTouYouEffect.prefab";
        /// <summary>
        /// 接风动效
        /// </summary>
        private const string JIE_FENG_PREFAB = "EffPref/DDZ_Guan_Egg/jie_feng/JieFengEffect.prefab";

        /// <summary>
        /// 王炸动效
        /// </summary>
        public const string GANG_BAN_PREFAB = "DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab";
        /// <summary>
        /// n星炸动效
        /// </summary>
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";

        /// <summary>
        /// 同花顺动效
        /// </summary>
        public const string TONG_HUA_SHUN_PREFAB = "DDZ_superguandan_xianhe_01/DDZ_superguandan_xianhe_tonghuashun.prefab";
        /// <summary>
        /// 四星动效
        /// </summary>
        public const string SI_XING_ZHA_PREFAB = "DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_4X.prefab";
        /// <summary>
        /// 五星动效
        /// </summary>
        public const string WU_XING_ZHA_PREFAB = "DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_5X.prefab";
        /// <summary>
        /// 六星动效
        /// </summary>
        public const string LIU_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_6X.prefab";
        /// <summary>
        /// 七星动效
        /// </summary>
        public const string QI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_7X.prefab";
        /// <summary>
        /// 八星动效
        /// </summary>
        public const string BA_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab";
        /// <summary>
        /// 九星动效
        /// </summary>
        public const string JIU_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab";
        /// <summary>
        /// 十星动效
        /// </summary>
        public const string SHI_XING_ZHA_PREFAB = "DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab";
        /// <summary>
        /// 天王炸动效
        /// </summary>
        public const string TIAN_WANG_ZHA_PREFAB = "DDZ_superguandan_tianwangzha/DDZ_superguandan_tianwangzha.prefab";

        /// <summary>
        /// The three card prefab fields stay null until LoadRes has loaded them, and OnDisable sets
        /// them back to null.
        /// </summary>
        GameObject _cardPrefab;
        GameObject _cardHandPrefab;
        GameObject _cardPrefab_M;
        GameObject _discardDetailPrefab;
        GameObject _touyouEffectPrefab;
        GameObject _jiefengEffectPrefab;

        Vector2 wideSpace = new Vector2(166, 214);

        Vector2 narrowSpace = new Vector2(158, 214);

        /// <summary>
        /// Maps the name of each non-lock child of myCardsVertical to that child. Each child is one
        /// column that holds every card sharing a sorted number, and it is looked up with
        /// EggCardInfo.SortedNum.ToString(). The map is filled once in initView, and a lookup with
        /// a sorted number that has no column throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Transform> cardsVerticalChildDic = new Dictionary<string, Transform>();
        /// <summary>
        /// Lock-group parents cloned from _suoTemp, in the order they were created.
        /// DestroyAllMyCards destroys and clears them. The pointer, hint and tong hua code search
        /// them when a card cannot be found in its number column.
        /// </summary>
        private List<Transform> _suoPaiParentList = new List<Transform>();
        // 炸弹里面的锁牌数据
        private List<SuoPaiCardGroup> _suoPaiBombList = new List<SuoPaiCardGroup>();
        // 普通牌型里面的锁牌数据
        private List<SuoPaiCardGroup> _suoPaiNormalList = new List<SuoPaiCardGroup>();
        // 服务器给到的牌组数据
        private List<SuperGuanEggLockCardsGroup> _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();
        // 服务器没有锁定的牌
        private List<int> unLockCards = new List<int>();

        /// <summary>
        /// Full-screen background button. Pressing it lowers the other seats' panels, releasing it
        /// raises them again, and clicking it clears the current selection.
        /// </summary>
        private Button btnMaskBg;

        /// <summary>
        /// Effect camera instance created by LoadRes under the "Camera" child.
        /// </summary>
        private GameObject _effectCameraObj;

        private Camera _effectCamera;
        /// <summary>
        /// Count of pooled effects playing right now. LoadEffectFromPool increments it just before
        /// showing an effect and decrements it when the effect is hidden.
        /// </summary>
        private int _playingEffectCount = 0;
        /// <summary>
        /// The setter also switches the effect camera. When UISettingMgr quality is below 2, the
        /// camera renders only while at least one effect is playing. At any other quality it stays
        /// off. Example: at quality 1, the count goes 0→1 and the camera turns on, then 1→0 and it
        /// turns off.
        /// </summary>
        private int playingEffectCount
        {
            get
            {
                return _playingEffectCount;
            }
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if (UISettingMgr.Instance.Quality < 2)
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
        /// Parent of all pooled effect instances. PreLoadAllEffect sets it, and PreLoadOneEffect
        /// callbacks that finish while it is still null drop the loaded effect.
        /// </summary>
        private Transform effectPoolTrans;

        /// <summary>
        /// 手牌节点
        /// </summary>
        private Transform myCardsTran;
        /// <summary>
        /// 手牌节点（竖）
        /// </summary>
        private Transform myCardsVertical;
        /// <summary>
        /// 火焰特效节点
        /// </summary>
        private Transform myCardsFireTran;
        /// <summary>
        /// 手牌炸弹黄色选中框节点
        /// </summary>
        private Transform myBombSelectFrameTran;
        /// <summary>
        /// 手牌非炸弹黄色选中框节点
        /// </summary>
        private Transform mySelectFrameTran;

        /// <summary>
        /// 手牌牌值列表
        /// </summary>
        private List<int> mycards;

        // 炸弹可选
        private Dictionary<int, List<int>> mycardZhaDict;
        /// <summary>
        /// 手牌实例列表
        /// </summary>
        private List<GuanEggCardEndgameClickable> mycardslist = new List<GuanEggCardEndgameClickable>();
        /// <summary>
        /// Every hand card created for the local player, both column cards and lock-group cards. It
        /// is passed to myoperaCom.OutCardsHandler when the player plays, and DestroyAllMyCards
        /// clears it.
        /// </summary>
        private List<GuanEggCardEndgameClickable> myVerticalCardsList = new List<GuanEggCardEndgameClickable>();
        /// <summary>
        /// Cards created by ShowTeamCardList to show the partner's hand. Its count decides whether
        /// existing card objects are reused or everything is rebuilt.
        /// </summary>
        private List<GuanEggCardEndgameClickable> teamVerticalCardsList = new List<GuanEggCardEndgameClickable>();
        
        /// <summary>
        /// The current selection. Each entry has been set with SetSelecting(true), and
        /// ClearVerticalSelectCards undoes that for every entry. SendCardsHandler,
        /// SelectedPlayCard, HandleSuoPai and HandleJiesuo read the cards to act on from this list.
        /// </summary>
        private List<GuanEggCardEndgameClickable> myVerticalSelectCardList = new List<GuanEggCardEndgameClickable>();

        /// <summary>
        /// 牌桌中间牌的列表
        /// </summary>
        public List<int> basecardShow = new List<int>();


        /// <summary>
        /// Hint card groups built by RefreshTipsData. TipCards picks tipIndex from them and moves
        /// it to the next one on each press; NextHandler resets tipIndex to 0 at the start of the
        /// local player's turn.
        /// </summary>
        private List<List<int>> tipCard;
        private int tipIndex = 0;

        /// <summary>
        /// Drag flags. OnPointerDown_Handler sets one of them when a press starts on a normal card,
        /// OnPointerEnter_Handler uses it to add or remove the cards the pointer passes over, and
        /// OnPointerUp_Handler clears both.
        /// </summary>
        private bool _isVerticalSelectingCardsStart;
        private bool _isVerticalCancelSelectingCardsStart;

        DDZGuanEggTopComment topCom;

        DDZGuanEggTipComment tipCom;

        DDZGuanEggBottomComment bottomCom;

        DDZGuanEggMyPlayerComment myoperaCom;

        DDZGuanEggRightPlayerComment rightoperaCom;

        DDZGuanEggLeftPlayerComment leftoperaCom;

        DDZGuanEggOppositePlayerComment oppositeoperaCom;

        private Transform _touYouAniNode;

        private DDZGuanEggHeadPlayerInfo leftPlayerHead;

        private DDZGuanEggHeadPlayerInfo rightPlayerHead;

        private DDZGuanEggHeadPlayerInfo myPlayerHead;

        private DDZGuanEggHeadPlayerInfo oppositePlayerHead;

        UIMagicFaceCom magicFaceCom;
        /// <summary>
        /// Update does nothing until LoadRes has loaded the three card prefabs and set this flag,
        /// so no message is handled before the card prefabs exist.
        /// </summary>
        bool isinitfinsh = false;

        /// <summary>
        /// Gate for HandleMessage. Handlers that hand work to a coroutine set it to false, and the
        /// coroutine sets it back to true when it ends. Messages therefore stay queued in
        /// actionList until the previous one has fully finished.
        /// </summary>
        bool canNext = false;

        /// <summary>
        /// Copy of the auto-play state set by TuoguanStateSet. While it is true, all three card
        /// pointer handlers return without doing anything.
        /// </summary>
        bool tuoguan = false;

        GuanEggSelectDiverseOutCard selectDiverseOutCard;
        /// <summary>
        /// Candidate groups kept when a new-round play can be read in more than one way.
        /// SelectedPlayCard indexes this list with the choice the player made in
        /// selectDiverseOutCard.
        /// </summary>
        private List<EggCardGroup> _selectableAllCardGroup;
        /// <summary>
        /// The time the local player's turn began and its length in seconds. NextHandler records
        /// both, and SendCardsHandler hands them to the chooser's countdown clock so it shows the
        /// remaining time.
        /// </summary>
        DateTime TempSetOpTime = new DateTime();
        int nextTime;

        /// <summary>
        /// Every Register call here has a matching Unregister in OnRemoveListener. Add or remove
        /// them in pairs.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            // Handlers registered under raw numeric ids rather than UIEventType constants.
            // OnRemoveListener unregisters the same numbers, so both places must change together.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            /// 换桌
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Register(UIEventType.UI_GUANEGGTEAMUP_BACKTOTEAM, StopSupei);

        }
        /// <summary>
        /// Besides unregistering, this sets the static effect pool map to null, so the next
        /// PreLoadAllEffect call starts with an empty map and preloads every effect again.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // The map is static, so setting it to null here also removes the pool for any later
            // instance of this view.
            bbEffectDict = null;
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            /// 换桌
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CANT_AFFORD, GuideCantAfford);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_CARDS, GuideReSelectCards);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_GUANEGGTEAMUP_BACKTOTEAM, StopSupei);

        }

        /// <summary>
        /// Sends a player's new chip total after a purchase to the matching head. paySeatIndex
        /// counts from zero, while the seat ids count from one. Example: paySeatIndex 2 gives real
        /// 3, which updates whichever head is mapped to seat 3.
        /// </summary>
        private void RefrashBuyCoin()
        {
            int real = MonoSingleton<DDZGuanEggManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if(real == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if(real == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if(real == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
            {
                // Only the local player's head receives the extra true argument.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZGuanEggManager>.Instance.tableBuyCoinInfo.finalChip,true);
            }
            else if(real == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZGuanEggManager>.Instance.tableBuyCoinInfo.finalChip);
            }


        }

        /// <summary>
        /// Closes the low-coins flow. In team mode it does nothing; otherwise it shows the start
        /// button again.
        /// </summary>
        public void JinbibuzuClose()
        {
            if(MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
                return;
            tipCom.startBtn.gameObject.SetActive(true);
           
        }

        void GuideCantAfford()
        {
            // The guide and reward helpers are reached through null-conditional calls, so these
            // three handlers do nothing if initView did not create the helpers.
            tableGuide?.SwitchSkipOpGuideShow();
        }

        void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }

        /// <summary>
        /// Effect controller attached in initView and given a back-reference to this view.
        /// </summary>
        DDZGuanEggTableFxCtrl _jdTableFxCtrl;
        /// <summary>
        /// When true, the three card pointer handlers return at once and the hand cannot be changed
        /// by touch.
        /// </summary>
        private bool lockCards;
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        private GameObject _teamCardTip;
        private DDZGuanEggLiPai _liPaiCom;
        /// <summary>
        /// Template for lock-group parents, found inside myCardsVertical. Because its name contains
        /// "suo", initView leaves it out of cardsVerticalChildDic, so it is never treated as a
        /// number column.
        /// </summary>
        private Transform _suoTemp;
        /// <summary>
        /// Set when the selection came from a lock group, either because the whole group was tapped
        /// or because a hint or tong hua search took a card from a lock parent. It is cleared when
        /// a new normal selection starts.
        /// </summary>
        private bool _isReadySendSuoPai;
        /// <summary>
        /// The vertical parent holds the local operation panel above the hand, and the old parent
        /// is where it returns. On wide screens, the new parent is the raised parent for the other
        /// seats' panels.
        /// </summary>
        private Transform _MyOperatingVerticalParent;
        private Transform _operatingOldParent;
        private Transform _operatingNewParent;
        private Transform targetTaskNode;
        /// <summary>
        /// Enables HandleTongHuaSelect. It becomes true at game_start, or at reconnect into state
        /// 20, and false at game_win.
        /// </summary>
        private bool _isCanClickTongHua;
        /// <summary>
        /// Low and high anchors for the other seats' panels on normal screens. They are assigned
        /// only when the screen is not wide, so every use checks _isWideScreen first.
        /// </summary>
        private Transform _lowOrderOpeOpNormalScreen;
        private Transform _lowOrderOpeLeftNormalScreen;
        private Transform _lowOrderOpeRightNormalScreen;
        private Transform _highOrderOpeOpNormalScreen;
        private Transform _highOrderOpeLeftNormalScreen;
        private Transform _highOrderOpeRightNormalScreen;
        private bool _isWideScreen;
        private UISoundButton autoLipai;
        /// <summary>
        /// Runs the one-time setup. It finds the child nodes and attaches the head, operation, tip,
        /// top and bottom components. It detaches the message handlers of the other play managers
        /// and registers DDZGuanEggManager's, and it picks the wide or normal screen layout. It
        /// also builds cardsVerticalChildDic, which every later hand-card method depends on.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<DDZGuanEggManager>.Instance.inTable = true;
            LayerUI = UnityEngine.LayerMask.NameToLayer("UI");

            _jdTableFxCtrl = this.gameObject.GetOrAddComponent<DDZGuanEggTableFxCtrl>();
            _jdTableFxCtrl._uiTable = this;
            this.tableGuide = this.transform.Find("UITableGuide").gameObject.GetOrAddComponent<TableGuide>();
            tableBFGetReward = this.transform.Find("BottomParent/UITableGetReward").gameObject.GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);
            _teamCardTip = transform.Find("BottomParent/otherCardTip").gameObject;

            // Only DDZGuanEggManager registers its messages here; the other managers are detached
            // so their handlers do not also process table messages.
            PaodekuaiManager.Instance.UNRegisterMsg();
            DDZBigBangManager.Instance.UNRegisterMsg();
            GDYManager.Instance.UNRegisterMsg();
            TALVARIOManager.Instance.UNRegisterMsg();
            FriendTableManager.Instance.UNDYRegisterMsg();
            FriendJingdianManager.Instance.UNRegisterMsg();
            TiandilaiziManager.Instance.UNRegisterMsg();
            ErDouManager.Instance.UNRegisterMsg();
            JingdianManager.Instance.UNRegisterMsg();
            DDZGuanEggManager.Instance.RegisterMsg();
            DarkCardManager.Instance.UNRegisterMsg();
            LWDManager.Instance.UNRegisterMsg();

            UILoadingView.Instance.CloseLoading();
            ScenesMgr.Instance.EnterTable();

            targetTaskNode = transform.Find("flyParent/taskNode");
            
            // On wide screens the task fly target is shifted 50 units left.
            if(GameCommon.IsWideScreen()) targetTaskNode.localPosition += new Vector3(-50,0,0);

            // Components are added with AddComponent each time initView runs. The heads must exist
            // before magicFaceCom.Init below, which reads their send and get positions.
            topCom = transform.Find("TopParent").gameObject.AddComponent<DDZGuanEggTopComment>();
            topCom.UpdateState(10);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<DDZGuanEggTipComment>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DDZGuanEggBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(10);

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<DDZGuanEggMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<DDZGuanEggRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<DDZGuanEggLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<DDZGuanEggOppositePlayerComment>();

            _MyOperatingVerticalParent = transform.Find("Operatings_vertical");
            _operatingOldParent = transform.Find("Operatings");
            _operatingNewParent = transform.Find("Operatings_vertical_other");
            _touYouAniNode = _MyOperatingVerticalParent.Find("touYouAniNode");

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZGuanEggHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZGuanEggHeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZGuanEggHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DDZGuanEggHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // Both out-card buttons, active and inactive, call SendCardsHandler, which checks the
            // selection itself. The hint button calls TipCards.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {
                SendCardsHandler();
            });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => {
                SendCardsHandler();
            });
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                TipCards();
            });

            // The chooser for ambiguous plays starts hidden. SendCardsHandler fills it when a
            // selection matches more than one card group.
            selectDiverseOutCard = transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<GuanEggSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActiveEx(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Pressing the background lowers the other seats' panels, and releasing it raises them
            // again, the same as pressing and releasing a card.
            EventTriggerListener.GetListener(btnMaskBg.gameObject).onPointerDown += OnPointerDown_BgHandler;
            EventTriggerListener.GetListener(btnMaskBg.gameObject).onPointerUp += OnPointerUp_BgHandler;
            // Clicking the background sends an empty card list as the play, but only when it is
            // the local player's turn, the round is not new and canCatchCardsServer is 0. Every
            // click also clears the selection and refreshes the lock button state.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
                tableGuide.ToStopGuide();
                if(MonoSingleton<DDZGuanEggManager>.Instance.isMyOutTurn && !MonoSingleton<DDZGuanEggManager>.Instance.isNewRound && MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZGuanEggManager>.Instance.ccrc);
                }
                ClearVerticalSelectCards();
                SuoPaiVisibleHandler();

            }, true, true);

            Transform AVTrans;
            // Wide screens use one set of anchors. On normal screens the other seats' heads and
            // operation panels are reparented under the NormalScreen anchors, and the low and high
            // anchors are cached for later use.
            if (GameCommon.IsWideScreen())
            {
                _isWideScreen = true;
                AVTrans = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                _isWideScreen = false;

                AVTrans = transform.Find("BottomParent/MyPlayerNormalScreen");

                Transform headPlayerLeftTrans = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform headPlayerRightTrans = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform headPlayerOppositeTrans = transform.Find("OtherHeadParent/OppositeNormalScreen");

                _lowOrderOpeLeftNormalScreen = transform.Find("Operatings/LeftNormalScreen");
                _lowOrderOpeRightNormalScreen = transform.Find("Operatings/RightNormalScreen");
                _lowOrderOpeOpNormalScreen = transform.Find("Operatings/OppositeNormalScreen");

                _highOrderOpeLeftNormalScreen = transform.Find("Operatings_vertical_other/LeftNormalScreen");
                _highOrderOpeRightNormalScreen = transform.Find("Operatings_vertical_other/RightNormalScreen");
                _highOrderOpeOpNormalScreen = transform.Find("Operatings_vertical_other/OppositeNormalScreen");

                leftoperaCom.transform.parent = _lowOrderOpeLeftNormalScreen;
                rightoperaCom.transform.parent = _lowOrderOpeRightNormalScreen;
                oppositeoperaCom.transform.parent = _lowOrderOpeOpNormalScreen;

                leftPlayerHead.transform.parent = headPlayerLeftTrans;
                rightPlayerHead.transform.parent = headPlayerRightTrans;
                oppositePlayerHead.transform.parent = headPlayerOppositeTrans;
            }
            // The local head goes under the chosen AV anchor in both layouts.
            myPlayerHead.transform.SetParent(AVTrans);

            // If the player is not queued for a match, the tip shows state 10 and the buy panel
            // opens. A queued player sees state 99 instead.
            if (!MonoSingleton<DDZGuanEggManager>.Instance.inQuene)
            {
                tipCom.UpdateState(10);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
                tipCom.UpdateState(99);
            // innerTable is set to 0 here, and the table_info and game_start handlers set it back
            // to 1.
            MonoSingleton<DDZGuanEggManager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(this.myPlayerHead.magicSendPos, this.leftPlayerHead.magicSendPos, this.rightPlayerHead.magicSendPos, this.oppositePlayerHead.magicSendPos, this.myPlayerHead.magicGetPos, this.leftPlayerHead.magicGetPos, this.rightPlayerHead.magicGetPos, this.oppositePlayerHead.magicGetPos);

            myCardsTran = transform.Find("MyHandCard");
            myCardsVertical = transform.Find("MyHandCardVertical");
            // Builds the column map from every child of myCardsVertical except the lock template.
            // Dictionary.Add throws if two columns share a name, so column names must be unique
            // and must never contain "suo".
            int verticalChildCount = myCardsVertical.childCount;
            for (int i = 0; i < verticalChildCount; i++)
            {
                Transform transItem = myCardsVertical.GetChild(i);
                if (!IsSuoPaiParent(transItem))
                {
                    cardsVerticalChildDic.Add(transItem.name, myCardsVertical.GetChild(i));
                }
            }
            // Must be found after the loop above. It is looked up by name and is not part of the
            // map.
            _suoTemp = myCardsVertical.Find("suoTemp");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            // Attaches the sort-and-lock component, which receives this view at Init.
            _liPaiCom = transform.Find("BottomParent/bottomRight/liPai").gameObject.TryAddComponent<DDZGuanEggLiPai>();
            _liPaiCom.Init(this);

            // The team panel is shown only in team mode.
            teamupCom = transform.Find("GuanEggTeamup").GetComponent<DDZGuanEggTeamupComponent>();
            if(MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
            {
                teamupCom.gameObject.SetActiveEx(true);
            }
            else{
                teamupCom.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Called when returning from settlement. It sets tip and top to state 199 and resets
        /// refund state on all four heads. In team mode it also returns to the team panel and
        /// clears the table.
        /// </summary>
        void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
            if(MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
            {
                teamupCom.BackToTeam();
                ClearTable();
            }
        }

        /// <summary>
        /// Called when a new match search starts. It closes popups and settlement, resets every
        /// operation panel and head, sets the top, tip and bottom components to state 99, and then
        /// runs ClearDatas, which sets the seat ids to 0 and destroys the hand cards.
        /// </summary>
        void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            if(MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
            {
                teamupCom.Matching();
            }
            else{
                teamupCom.gameObject.SetActiveEx(false);
            }
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            tipCom.ShowRoomDesc();
            ClearDatas();
        }

        /// <summary>
        /// Ends a team match search by putting tip and top back to state 10 and showing the team
        /// panel again.
        /// </summary>
        void StopSupei(){
            tipCom.UpdateState(10);
                topCom.UpdateState(10);
                teamupCom.BackToTeam();
        }

        /// <summary>
        /// Turns the current selection into a play request. The cards are checked against the
        /// table's top cards, or against nothing on a new round. A play that can be read as more
        /// than one group opens the chooser instead of being sent. A play that fails the check
        /// shows a tip and clears the selection.
        /// </summary>
        void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            List<int> cards = new List<int>();
            foreach (GuanEggCardEndgameClickable item in myVerticalSelectCardList)
            {
                cards.Add(item.cardnum);
            }
            // On a new round there is nothing to beat, so both the hint list and lastType are
            // empty or zero. Type 15 from the server is compared as 13.
            List<int> HintCards = MonoSingleton<DDZGuanEggManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<DDZGuanEggManager>.Instance.topcards;
            int lastType = HintCards.Count == 0 ? 0 : MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId;
            int lastBoomType = 0;
            if (lastType == 15)
            {
                lastType = 13;
            }
            DDZGuanEggCardHelper.ConvertServerCardNumToLocal(HintCards);
            // This call is used only for its out value, lastBoomType, the bomb type of the cards
            // on the table.
            DDZGuanEggCardHelper.GetCardType(HintCards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out lastBoomType, lastType);
            int typeLocal = 0;
            int cardType = DDZGuanEggCardHelper.GetCardType(cards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out typeLocal, lastType);
            bool isTongHuaS;
            // CanSend also reports through isTongHuaS whether the selection is a tong hua group,
            // and that turns the sent type into 15 below.
            if (DDZGuanEggCardHelper.CanSend(cards, HintCards, cardType, lastType, typeLocal, lastBoomType, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out isTongHuaS))
            {
                bool bCanCheckSendCard = true;
                // Only a new-round lead is checked for more than one reading. When GetAllCardGroup
                // returns two or more groups, the choice is left to selectDiverseOutCard and the
                // selected cards stay selected in case the player cancels.
                if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                {
                    List<EggCardGroup> allCardGroupList = DDZGuanEggCardHelper.GetAllCardGroup(cards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                    if (allCardGroupList.Count > 1)
                    {
                        bCanCheckSendCard = false;//弹窗的时候不要隐藏选中的牌，万一点了取消还要用
                        _selectableAllCardGroup = allCardGroupList;
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                    }
                }
                if (bCanCheckSendCard)
                {
                    if (isTongHuaS)
                        cardType = 15;
                    // Collects the lock id of each lock group that supplied a selected card. The
                    // id is the text after '_' in the parent's name; for example "suoTempBomb_7"
                    // gives 7. Each id is added once, however many cards came from that group.
                    List<int> suoPaiList = new List<int>();
                    for (int i = 0; i < myVerticalSelectCardList.Count; i++)
                    {
                        Transform transTemp = myVerticalSelectCardList[i].transform.parent;
                        if (IsSuoPaiParent(transTemp))
                        {
                            int unLockId = int.Parse(transTemp.name.Split('_')[1]);
                            if (!suoPaiList.Contains(unLockId))
                            {
                                suoPaiList.Add(unLockId);
                            }
                        }
                    }

                    // The card list is rewritten for sending according to cardType and typeLocal,
                    // and the request carries the current ccrc and the lock ids collected above.
                    cards = DDZGuanEggCardHelper.GetSendCardList(cards, cardType, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, typeLocal);
                    TableMsgSender.Instance.SendMsg_PlayCard(cards, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZGuanEggManager>.Instance.ccrc, cardType, suoPaiList);
                }
                
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                ClearVerticalSelectCards();
            }
        }

        /// <summary>
        /// Selects the next hint group. If the hint equals a whole lock group, that group's cards
        /// are selected. Otherwise each card is first searched for in its number column and then in
        /// the lock parents. tipIndex then moves on and wraps: with 3 hints, presses use 0, 1, 2
        /// and then 0 again.
        /// </summary>
        void TipCards()
        {
            ClearVerticalSelectCards();
            _isReadySendSuoPai = false;
            // Nothing is selected if there are no hints or tipIndex is out of range.
            if (tipCard.Count > 0 && tipIndex < tipCard.Count && tipIndex > -1)
            {
                int unlockIndex;
                List<GuanEggCardEndgameClickable> outSuopaiList = GetOutSuoPaiGroup(tipCard[tipIndex], out unlockIndex, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                if (outSuopaiList.Count > 0)
                {
                    for (int i = 0; i < outSuopaiList.Count; i++)
                    {
                        if (outSuopaiList[i].gameObject.activeSelf && !outSuopaiList[i].IsSelecting())
                        {
                            outSuopaiList[i].SetSelecting(true);
                            myVerticalSelectCardList.Add(outSuopaiList[i]);
                        }
                    }
                    _isReadySendSuoPai = true;
                }
                else
                {
                    foreach (int num in tipCard[tipIndex])
                    {
                        bool isSelected = false;
                        // Hint values are server numbers; the column is found through their sorted
                        // number.
                        int numTemp = EggCardInfo.GetSortedNumByServerNum(num, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                        Transform transTemp = cardsVerticalChildDic[numTemp.ToString()];
                        int transChildCount = transTemp.childCount;
                        for (int j = 0; j < transChildCount; j++)
                        {
                            GuanEggCardEndgameClickable itemTemp = transTemp.GetChild(j).GetComponent<GuanEggCardEndgameClickable>();
                            // Only a visible card that is not already selected can be taken, so
                            // two equal cards in a hint select two different card objects.
                            if (itemTemp.cardnum == num && itemTemp.gameObject.activeSelf && !itemTemp.IsSelecting())
                            {
                                itemTemp.SetSelecting(true);
                                myVerticalSelectCardList.Add(itemTemp);
                                isSelected = true;
                                break;
                            }
                        }
                        // Fallback when the column has no free copy of the card. The search stops
                        // at the first lock parent that supplies it and marks the selection as
                        // coming from a lock group.
                        if (!isSelected && _suoPaiParentList.Count > 0)
                        {
                            foreach (Transform suoItem in _suoPaiParentList)
                            {
                                int itemChildCount = suoItem.childCount;
                                for (int k = 0; k < itemChildCount; k++)
                                {
                                    GuanEggCardEndgameClickable itemTemp = suoItem.GetChild(k).GetComponent<GuanEggCardEndgameClickable>();
                                    if (itemTemp.cardnum == num && itemTemp.gameObject.activeSelf && !itemTemp.IsSelecting())
                                    {
                                        itemTemp.SetSelecting(true);
                                        myVerticalSelectCardList.Add(itemTemp);
                                        isSelected = true;
                                        break;
                                    }
                                }
                                if (isSelected)
                                {
                                    _isReadySendSuoPai = true;
                                    break;
                                }
                            }
                        }

                    }
                }
                // Wraps to 0 after the last hint. An index outside the list is also reset to 0.
                if (tipIndex < tipCard.Count - 1 && tipIndex >= 0)
                {
                    tipIndex += 1;
                }
                else
                {
                    tipIndex = 0;
                }
            }
        }

        /// <summary>
        /// Called each time the view is enabled. It sizes the bottom bar to the screen width,
        /// aligns the tiaofu object with the view's left offset and starts resource loading. It
        /// relies on bottomCom already being set by initView.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<DDZGuanEggManager>.Instance.IsShowedLoading = true;
            this.gameObject.AddComponent<UIViewResize>();
            float x = this.transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 145);

            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            RealNameVerifiedMgr.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // The card effect helper loads its resources in parallel, and initData gives it the
            // hand and fire transforms.
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());

            ScenesMgr.Instance.closeBlur();
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            // The current play mode is copied from the selected session only when there is one.
            if(MonoSingleton<RoomMgr>.Instance.selectedSession !=null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
        }

        /// <summary>
        /// Loads resources one after another, yielding a frame between loads. Message handling
        /// starts as soon as the three card prefabs are loaded. The effect camera, the post-process
        /// object and the pooled effects come after that, and the tou you and jie feng effect
        /// prefabs are loaded last.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_HAND_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardHandPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            });

            yield return null;

            // Update starts processing messages from the next frame on.
            isinitfinsh = true;
            canNext = true;

            var cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                // The effect camera is placed under this view's Camera node at the UI camera's
                // position. Setting playingEffectCount to 0 runs the setter, which leaves it
                // disabled until an effect plays.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });

            // Effect preloading runs as a separate coroutine, so LoadRes goes on to the next
            // prefabs without waiting for it.
            StartCoroutine(PreLoadAllEffect());

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject), (pref) =>
            {
                _touyouEffectPrefab = pref as GameObject;
            }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(JIE_FENG_PREFAB, typeof(GameObject), (pref) =>
            {
                _jiefengEffectPrefab = pref as GameObject;
            }, false);

        }

        /// <summary>
        /// Pool of preloaded effect instances keyed by prefab path. It is static, so all instances
        /// of this view share it until OnRemoveListener sets it to null.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        /// <summary>
        /// UI layer index set in initView and given to preloaded effect children by
        /// Set3DeffectLayer.
        /// </summary>
        private int LayerUI;
        private GuanEggCardEndgameClickable idnexCards;
        private GuanEggCardEndgameClickable endindexCards;
        /// <summary>
        /// Highest lock id known on this client. UpdateSuoIDIndex raises it to the largest server
        /// lockId, and each new lock request uses the next number. Example: server groups 3 and 5
        /// give 5, so HandleSuoPai asks for id 6.
        /// </summary>
        private int suoIdx;
        /// <summary>
        /// Reset to -1 by ResetMyCards.
        /// </summary>
        private int perBombValue = -1;
        /// <summary>
        /// Fills the static pool once. If the map already has entries it returns at once. Otherwise
        /// it requests one effect per frame, and entries appear only as each load callback
        /// finishes.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if(bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (bbEffectDict.Count > 0)
                yield break;

            effectPoolTrans = transform.Find("EffectPool");
            // The pool canvas draws on the Effect sorting layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            PreLoadOneEffect("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab");
            yield return null;
            PreLoadOneEffect("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab");
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.GANG_BAN_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.N_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.TIAN_WANG_ZHA_PREFAB);
            yield return null;



            PreLoadOneEffect(UITableGuanEgg.TONG_HUA_SHUN_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.SI_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.WU_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.LIU_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.QI_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.BA_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.JIU_XING_ZHA_PREFAB);
            yield return null;
            PreLoadOneEffect(UITableGuanEgg.SHI_XING_ZHA_PREFAB);
        }

        /// <summary>
        /// Asynchronously loads one effect. The instance is created under the pool, hidden,
        /// re-sorted by Set3DeffectLayer and stored under its path. A load that finishes after the
        /// pool or map has gone is dropped.
        /// </summary>
        public void PreLoadOneEffect(string path)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go == null || effectPoolTrans == null)
                {
                    return;
                }
                GameObject obj = Instantiate(go, effectPoolTrans);
                if (obj == null)
                {
                    return;
                }
                obj.SetActiveEx(false);

                Set3DeffectLayer(obj.transform);
                if(bbEffectDict!=null)
                    bbEffectDict.Add(path, obj);
            });
        }

        /// <summary>
        /// Normalizes the draw order of an effect so it sits just above the UI. The first pass
        /// finds the lowest sortingOrder among enabled particle renderers, canvases and mesh
        /// renderers and any skinned mesh renderer, and moves children to the UI layer. The second
        /// pass subtracts that minimum, and the third adds 10. Example: orders 3 and 7 become 0 and
        /// 4, then 10 and 14.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            // 设置层级
            Transform[] childTrans = parent.GetComponentsInChildren<Transform>(true);
            // 10000 is the starting minimum, so any real order found is lower.
            int minOrder = 10000;
            foreach (Transform child in childTrans)
            {
                var p = child.GetComponent<ParticleSystem>();
                if (p != null)
                {
                    var pre = p.GetComponent<Renderer>();
                    if (!pre.enabled)
                        continue;
                    int rendererSortingOrder = pre.sortingOrder;
                    if (rendererSortingOrder < minOrder)
                    {
                        minOrder = rendererSortingOrder;
                        continue;
                    }
                }

                var canvas = child.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    int canvasSortingOrder = canvas.sortingOrder;
                    if (canvasSortingOrder < minOrder)
                    {
                        minOrder = canvasSortingOrder;
                        continue;
                    }
                }

                var r = child.GetComponent<MeshRenderer>();
                if (r != null && r.enabled)
                {
                    int rendererSortingOrder = r.sortingOrder;
                    if (rendererSortingOrder < minOrder)
                    {
                        minOrder = rendererSortingOrder;
                        continue;
                    }
                }
                var r1 = child.GetComponent<SkinnedMeshRenderer>();
                if (r1 != null)
                {
                    int rendererSortingOrder = r1.sortingOrder;
                    if (rendererSortingOrder < minOrder)
                    {
                        minOrder = rendererSortingOrder;
                        continue;
                    }
                }
                // A child is moved to the UI layer only when its loop body reaches this line; a
                // child whose order just lowered the minimum is skipped by the continue above.
                child.gameObject.layer = LayerUI;
            }
            foreach (Transform child in childTrans)
            {
                var p = child.GetComponent<ParticleSystem>();
                if (p != null)
                {
                    var pre = p.GetComponent<Renderer>();
                    if (pre.enabled)
                    {
                        int rendererSortingOrder = pre.sortingOrder;
                        // After this pass the lowest order found in the first pass becomes 0.
                        pre.sortingOrder = rendererSortingOrder - minOrder;
                        continue;
                    }
                }

                var canvas = child.GetComponent<Canvas>();
                if (canvas != null)
                {
                    if (canvas.enabled)
                    {
                        int canvasSortingOrder = canvas.sortingOrder;
                        canvas.sortingOrder = canvasSortingOrder - minOrder;
                        continue;
                    }
                }

                var r = child.GetComponent<MeshRenderer>();
                if (r != null)
                {
                    if (r.enabled)
                    {
                        int rendererSortingOrder = r.sortingOrder;
                        r.sortingOrder = rendererSortingOrder - minOrder;
                        continue;
                    }
                }
                var r1 = child.GetComponent<SkinnedMeshRenderer>();
                if (r1 != null)
                {
                    if (r1.enabled)
                    {
                        int rendererSortingOrder = r1.sortingOrder;
                        r1.sortingOrder = rendererSortingOrder - minOrder;
                        continue;
                    }
                }
            }

            // The final +10 goes to a child's enabled Renderer, or to its enabled Canvas if it has
            // no enabled Renderer.
            foreach (Transform child in childTrans)
            {
                var pxr = child.GetComponent<Renderer>();
                if (pxr != null && pxr.enabled)
                {
                    pxr.sortingOrder += 10;
                }
                else
                {
                    var c = child.GetComponent<Canvas>();
                    if (c != null && c.enabled)
                        c.sortingOrder += 10;
                }
            }
        }

        /// <summary>
        /// Plays a pooled effect for a given time. A request for an effect that is already showing
        /// hides it and ends there. Otherwise the effect is moved, optionally flipped, started on
        /// its first or matching Spine animation, and hidden again after time seconds. A path
        /// missing from the pool only logs an error.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default(Vector3), bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];

                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }

                Transform tran = obj.transform;
                // The effect is parented to parentTrans just long enough to set localPosition in
                // that space, then moved back under the pool. Unity keeps the world position when
                // reparenting by default, so it stays at that point while belonging to the pool.
                if (parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }

                if (isLast) tran.SetAsLastSibling();


                yield return new WaitForSeconds(delay);
                // This one path picks its clip by cardNum: "zhadanBlast1" when cardNum is 0,
                // otherwise "zhadanBlast".
                if(name == "ZhadanEff/BombBlast.prefab")
                {
                    UnityEngine.Animation anim = obj.GetComponent<UnityEngine.Animation>();
                    if (cardNum == 0)
                        anim.clip = anim.GetClip("zhadanBlast1");
                    else
                        anim.clip = anim.GetClip("zhadanBlast");
                }

                // Flipping mirrors on X. Otherwise the absolute X scale is restored so an earlier
                // flip does not stay.
                if (isfanzhuan) tran.localScale = new Vector3(-1, 1, 1);
                else tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                playingEffectCount++;
                obj.SetActive(true);
                SkeletonGraphic skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
                if (skeletonGraphic != null)
                {
                    // The star-bomb effect plays an animation named from cardNum; for example
                    // cardNum 5 plays "5xing". Other SkeletonGraphic effects play their first
                    // animation once.
                    if(UITableGuanEgg.N_XING_ZHA_PREFAB == name)
                    {
                        string animName = string.Format("{0}xing", cardNum);
                        skeletonGraphic.AnimationState.SetAnimation(0, animName, false);
                    }
                    else
                        skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
                }
                else
                {
                    SkeletonAnimation skeletonAnimation = obj.GetComponent<SkeletonAnimation>();
                    if (skeletonAnimation != null)
                    {
                        // SkeletonAnimation effects are reset to the pool origin, which overrides
                        // the position set above.
                        obj.transform.localPosition = Vector3.zero;
                        ExposedList<Spine.Animation> aniList = skeletonAnimation.skeleton.Data.Animations;
                        // With one animation, that animation is played. With several, the first
                        // whose name contains "pad" is played on pad screens, and the first
                        // without "pad" on other screens. The FengHuang effect is also scaled to
                        // 0.56 on pads.
                        if (aniList.Count == 1)
                        {
                            string finalAni = "";
                            foreach (Spine.Animation ani in aniList)
                            {
                                finalAni = ani.Name;
                            }
                            skeletonAnimation.AnimationState.SetAnimation(0, finalAni, false);
                        }
                        else
                        {
                            string deviceType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                            if (name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                            {
                                if (GameCommon.IsPadScreen())
                                {
                                    skeletonAnimation.transform.localScale = new Vector3(0.56f, 0.56f, 1);
                                }
                                else
                                {
                                    skeletonAnimation.transform.localScale = Vector3.one;
                                }
                            }
                            foreach (Spine.Animation ani in aniList)
                            {
                                string anitype;
                                if (ani.Name.Contains("pad"))
                                {
                                    anitype = "pad_ani";
                                }
                                else
                                {
                                    anitype = "normal_ani";
                                }
                                if (anitype.Equals(deviceType))
                                {
                                    skeletonAnimation.AnimationState.SetAnimation(0, ani.Name, false);
                                    break;
                                }
                            }
                        }
                    }
                }
                // The count is lowered and the object hidden after time seconds, whether or not
                // the Spine animation has finished.
                yield return new WaitForSeconds(time);
                playingEffectCount--;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// Raises suoIdx to the largest lockId among the current server groups and never lowers it,
        /// so ids made on this client keep counting upward.
        /// </summary>
        private void UpdateSuoIDIndex()
        {
            if (_lockCardsGroupList.Count == 0)
                return;
            foreach(var groupItem in _lockCardsGroupList)
            {
                if(groupItem.lockId>suoIdx)
                {
                    suoIdx = groupItem.lockId;
                }
            }
        }

        /// <summary>
        /// The per-frame driver. Messages wait in actionList until loading has finished.
        /// </summary>
        void Update()
        {
            if (!isinitfinsh) return;
            HandleMessage();
        }
        /// <summary>
        /// Takes at most one message per frame, and only when canNext is true. Handlers that start
        /// a coroutine set canNext to false first, and the coroutine sets it to true when it ends.
        /// Types not handled below reach default, which just reopens the gate.
        /// </summary>
        void HandleMessage()
        {
            if (MonoSingleton<DDZGuanEggManager>.Instance.actionList.Count > 0)
            {
                if (!canNext)
                    return;
                TMsgBody msg = MonoSingleton<DDZGuanEggManager>.Instance.actionList.Dequeue();
                // Full table snapshot, sent on entry or reconnect. It stores the seats and maps
                // them around the local player, sets up heads, clocks and recorder counts, keeps
                // the server lock groups and unlocked cards, and then runs TableinfoHandler, which
                // reopens canNext.
                if (msg.Name.Equals("table_info"))
                {
                    MonoSingleton<DDZGuanEggManager>.Instance.innerTable = 1;
                    
                    canNext = false;
                    MonoSingleton<DDZGuanEggManager>.Instance.inQuene = false;
                    TableInfo result = ((TableInfoPackage)msg.registerObj).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP,result.tableKindId);
                    MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan = false;
                    MonoSingleton<DDZGuanEggManager>.Instance.tableInfo = result;
                    MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum = result.jipai;
                    MonoSingleton<DDZGuanEggManager>.Instance.callModeGrab = result.config.grab == 1;
                    // Seats are keyed 1 to 4, matching the seat ids used by every lookup in this
                    // class.
                    MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict.Add(1, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict.Add(2, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict.Add(3, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.seat3);
                    MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict.Add(4, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.seat4);

                    // Seats are mapped around the local player. Right is the next seat, opposite
                    // the one after it, and left the one after that, wrapping from 4 to 1.
                    // Example: seat 3 gives right 4, opposite 1 and left 2.
                    if (result.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.mySeatId = 1;
                        MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId = 4;
                    }
                    else if (result.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.mySeatId = 2;
                        MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId = 1;
                        MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId = 4;
                    }
                    else if (result.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.mySeatId = 3;
                        MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId = 4;
                        MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId = 2;
                        MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId = 1;
                    }

                    else if (result.seat4.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.mySeatId = 4;
                        MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId = 3;
                        MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId = 2;
                    }

                    // Keys 1001 to 1004 pair with my, left, right and opposite seats in that
                    // order. The clock decorations below and UpdateDecoratin use the same pairing.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId]);
                    EventCenter.Instance.SendEvent(4206);
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);

                    MonoSingleton<DDZGuanEggManager>.Instance.myGender = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].sex;
                    MonoSingleton<DDZGuanEggManager>.Instance.leftGender = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DDZGuanEggManager>.Instance.rightGender = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId].sex;
                    MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId].sex;

                    CardPlayerMgr.Instance.MyDayCardRecorderCount = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].cardNote;
                    CardPlayerMgr.Instance.MyTimeCardRecorderCount = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].cardNoteByTimes;
                    CardPlayerMgr.Instance.MyInfiniteCardRecorderCount = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].cardNoteInfinite;

                    tipCom.ShowRoomDesc();

                    // On reconnect the multiplier is rebuilt as basemulti plus bombMulti, and
                    // finish ranks are redrawn. completeList holds zero-based seat indexes in
                    // finishing order, so entry i gets rank i + 1.
                    if (result.isReconnect)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.multi = result.config.basemulti + result.stat.bombMulti;
                        tipCom.SetJiPaiTipShowReconnect();
                        if (result.completeList != null && result.completeList.Count > 0)
                        {
                            var count = result.completeList.Count;
                            for (var i = 0; i < count; i++)
                            {
                                int completeIndex = result.completeList[i] + 1;
                                if (completeIndex == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
                                {
                                    myoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (completeIndex == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (completeIndex == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.DisplayYouPic(i + 1);
                                }
                                else if (completeIndex == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.DisplayYouPic(i + 1);
                                }
                            }
                        }

                        List<int> cardListMy = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].card;
                        List<int> cardListOpposite = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId].card;

                        // If the local hand is empty but the partner still has cards, the
                        // partner's sorted cards are shown. If the local hand still has cards, the
                        // old vertical cards are destroyed so TableinfoHandler can rebuild them.
                        if (cardListMy.Count == 0 && cardListOpposite.Count > 0)
                        {
                            int oppositeCardNumTemp = cardListOpposite.Count;
                            List<EggCardInfo> oppositeEggCardList = new List<EggCardInfo>();
                            for (int i = 0; i < oppositeCardNumTemp; i++)
                            {
                                oppositeEggCardList.Add(new EggCardInfo(cardListOpposite[i], MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
                            }

                            oppositeEggCardList = CardCommon.GetEggCardListSorted(oppositeEggCardList);
                            ShowTeamCardList(oppositeEggCardList);

                            _teamCardTip.SetActiveEx(true);
                        }
                        else if (cardListMy.Count > 0)
                        {
                            ClearVerticalSelectCards();
                            DestroyAllMyCards();
                        }
                        bool isXianShou = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].isXianshou;
                        MonoSingleton<DDZGuanEggManager>.Instance.isMyTeamXianShou = isXianShou;
                        
                    }

                    myPlayerHead.SetMySeatInfo();

                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].uid, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId].uid, MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId].uid, MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId);
                    oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId].uid, MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);
                    // The lock groups and unlocked cards must be stored before TableinfoHandler,
                    // since SetCardList builds the hand from them.
                    _lockCardsGroupList = result.lockCardsGroups;
                    unLockCards = result.unlockCards;
                    StartCoroutine(TableinfoHandler(result));

                    MonoSingleton<DDZGuanEggManager>.Instance.ccrc = result.stat.ccrc;

                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    if(MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
                        teamupCom.Playing();
                }
                else if (msg.Name.Equals("table_call"))
                {
                    // The table's base multiplier. The card action adds bombMulti to it.
                    int bottomPoint = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.config.basemulti;
                    string actionName = msg.ActionName;
                    switch (actionName)
                    {
                        // Stores the new turn state. NextHandler, which sets canNext back to true,
                        // runs only when the server state is 20.
                        case "next":
                            canNext = false;
                            TableCallNext callNext = ((TableCallNextPackage)msg.registerObj).result;
                            MonoSingleton<DDZGuanEggManager>.Instance.ccrc = callNext.stat.ccrc;
                            MonoSingleton<DDZGuanEggManager>.Instance.called = callNext.stat.call;
                            MonoSingleton<DDZGuanEggManager>.Instance.calledGrab = MonoSingleton<DDZGuanEggManager>.Instance.called >= 1;
                            MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
                            MonoSingleton<DDZGuanEggManager>.Instance.topcards = callNext.stat.topcard;
                            if (callNext.stat.state == 20)
                            {
                                StartCoroutine(NextHandler(callNext));
                            }

                            break;
                        // Shows another seat's call and plays its voice. Negative calls count as 0
                        // for the voice. callModeGrab, set from table_info, picks grab voices or
                        // score voices.
                        case "call":
                            TableCallCAll call = ((TableCallCAllPackage)msg.registerObj).result;
                            int callornotC = call.call < 0 ? 0 : call.call;
                            string voice = "";
                            if (MonoSingleton<DDZGuanEggManager>.Instance.callModeGrab)//抢地主模式
                            {
                                if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
                                {

                                    myoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZGuanEggManager>.Instance.myGender, callornotC == 1, MonoSingleton<DDZGuanEggManager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
                                {

                                    leftoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, callornotC == 1, MonoSingleton<DDZGuanEggManager>.Instance.called);


                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, callornotC == 1, MonoSingleton<DDZGuanEggManager>.Instance.called);

                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowGrab(call.call);

                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, callornotC == 1, MonoSingleton<DDZGuanEggManager>.Instance.called);
                                }

                            }
                            else
                            {   // 叫分模式
                                if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
                                {

                                    myoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZGuanEggManager>.Instance.myGender, callornotC, MonoSingleton<DDZGuanEggManager>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
                                {

                                    leftoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, callornotC, MonoSingleton<DDZGuanEggManager>.Instance.called);


                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, callornotC, MonoSingleton<DDZGuanEggManager>.Instance.called);

                                }
                                else if (call.seatId == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.OutShowCall(call.call);

                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, callornotC, MonoSingleton<DDZGuanEggManager>.Instance.called);
                                }
                            }

                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }


                            break;
                        // Starts a hand. It sets in-game flags and ccrc and moves the components
                        // to states 20 and 30. The dealt seatCards become both mycards and the
                        // unlocked cards with no lock groups, and the hand is built by
                        // DelaySetCardsList after 1.5 seconds.
                        case "game_start":
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            MonoSingleton<DDZGuanEggManager>.Instance.inGame = true;
                            MonoSingleton<DDZGuanEggManager>.Instance.innerTable = 1;
                            _isCanClickTongHua = true;
                            TableCallGameStart start = ((TableCallGameStartPackage)msg.registerObj).result;
                            MonoSingleton<DDZGuanEggManager>.Instance.ccrc = start.stat.ccrc;

                            MonoSingleton<DDZGuanEggManager>.Instance.canShowDesignationAni = false;
                            MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum = start.jipai;
                            tipCom.UpdateState(20);
                            tipCom.StartShowJiPaiAni();
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);
                            oppositeoperaCom.UpdateState(30);
                            MonoSingleton<DDZGuanEggManager>.Instance.isMyTeamXianShou = start.isXianshou;

                            myPlayerHead.ShowNongMinTag(false);
                            oppositePlayerHead.ShowNongMinTag(true);
                            leftPlayerHead.ShowNongMinTag(false);
                            rightPlayerHead.ShowNongMinTag(false);


                            mycards = start.seatCards;
                            unLockCards = start.seatCards;
                            _lockCardsGroupList = new List<SuperGuanEggLockCardsGroup>();

                            DDZGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);

                            StartCoroutine(DelaySetCardsList(mycardslist, false));

                            CardPlayerMgr.Instance.cardPlayRecordList = start.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                            break;
                        // Start of doubling. The operation panels get optime after a 0.5 second
                        // delay in StartJiabeiHandler.
                        case "start_jiabei":
                            canNext = false;
                            TableCallStartJiabei startJiabei = ((TableCallStartJiabeiPackage)msg.registerObj).result;
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            break;
                        // A seat has played. The round is new when the top seat is the seat now to
                        // act, or when there is no top seat (topseat 0). The played cards are
                        // drawn in that seat's area and its hand count is updated. canNext is
                        // reopened at the end of this case.
                        case "card":
                            canNext = false;
                            MonoSingleton<DDZGuanEggManager>.Instance.isMyOutTurn = false;
                            TableCallCard cardInfo = ((TableCallCardPackage)msg.registerObj).result;
                            MonoSingleton<DDZGuanEggManager>.Instance.ccrc = cardInfo.stat.ccrc;
                            MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId = cardInfo.topCardTypeId;

                            // Server bomb types above 2 move up by one; see
                            // ConverServerBombTypeToLocal.
                            int topBombTypeId = ConverServerBombTypeToLocal(cardInfo.topBombTypeId);
                            MonoSingleton<DDZGuanEggManager>.Instance.isNewRound = cardInfo.stat.topseat == cardInfo.stat.nowop || cardInfo.stat.topseat == 0;
                            // The local panel is raised above the hand only when the local player
                            // made this play, and lowered again if the hand is now empty.
                            SetOperatingBtnAboveHandcard(cardInfo.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
                            long surplusCount = 0;
                            if (cardInfo.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
                            {
                                if (cardInfo.handCards.Count == 0)
                                    SetOperatingBtnAboveHandcard(false);
                                // The local hand is replaced with the server's remaining cards.
                                // The played cards are drawn from myVerticalCardsList, and the
                                // selection, the chooser and the fire effect are cleared.
                                mycards = cardInfo.handCards;
                                DDZGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
                                surplusCount = mycards.Count;
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(cardInfo.cards, myVerticalCardsList, _cardPrefab_M,MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId,topBombTypeId,true, false, cardInfo.issvr);
                                ClearVerticalSelectCards();
                                UpdateMyHandCards(cardInfo.handCards);

                                selectDiverseOutCard.gameObject.SetActiveEx(false);
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                bottomCom.SetImgCantAffordState(false);
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                                this.showSelectCardsTypeAni();
                                // Rank 1 plays the tou you effect; any other rank shows a rank
                                // picture and its voice.
                                if (cardInfo.completeRank == 1)
                                {
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab,_touYouAniNode);
                                }
                                else
                                {
                                    myoperaCom.DisplayYouPic(cardInfo.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.myGender, cardInfo.completeRank));
                                }

                            }
                            else if (cardInfo.seatId == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(cardInfo.cards, _cardPrefab_M, MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId, topBombTypeId);
                                // Other seats' panels go to the raised parent while their cards
                                // are shown.
                                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);

                                tipCom.leftSeatCard = cardInfo.handCards.Count;
                                surplusCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                // The recorder keeps the latest play groups per seat: left in
                                // outCardsLastPerson, right in outCardsNextPerson, opposite in
                                // outCardsOppositePerson. Each is cleared and refilled.
                                CardPlayerMgr.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < cardInfo.outCards.Count; i++)
                                {
                                    List<CardInfo> ics = CardCommon.ConvertServerNumList2CardInfoList(cardInfo.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsLastPerson.Add(ics);
                                }
                                if (cardInfo.completeRank == 1)
                                {
                                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                }
                                else
                                {
                                    leftoperaCom.DisplayYouPic(cardInfo.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, cardInfo.completeRank));
                                }
                            }
                            else if (cardInfo.seatId == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(cardInfo.cards, _cardPrefab_M, MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId, topBombTypeId);
                                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);

                                tipCom.rightSeatCard = cardInfo.handCards.Count;
                                surplusCount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                CardPlayerMgr.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < cardInfo.outCards.Count; i++)
                                {
                                    List<CardInfo> ics = CardCommon.ConvertServerNumList2CardInfoList(cardInfo.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsNextPerson.Add(ics);
                                }
                                if (cardInfo.completeRank == 1)
                                {
                                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                }
                                else
                                {
                                    rightoperaCom.DisplayYouPic(cardInfo.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, cardInfo.completeRank));
                                }
                            }
                            else if (cardInfo.seatId == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                oppositeoperaCom.ClearOutCards();
                                oppositeoperaCom.OutCardsHandler(cardInfo.cards, _cardPrefab_M, MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId, topBombTypeId);
                                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);

                                tipCom.oppositeSeatCard = cardInfo.handCards.Count;
                                surplusCount = tipCom.oppositeSeatCard;
                                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                                CardPlayerMgr.Instance.outCardsOppositePerson.Clear();
                                for (int i = 0; i < cardInfo.outCards.Count; i++)
                                {
                                    List<CardInfo> ics = CardCommon.ConvertServerNumList2CardInfoList(cardInfo.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsOppositePerson.Add(ics);
                                }
                                if (cardInfo.completeRank == 1)
                                {
                                    oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                }
                                else
                                {
                                    oppositeoperaCom.DisplayYouPic(cardInfo.completeRank);
                                    SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, cardInfo.completeRank));
                                }

                                // When the server sends the partner's cards with the opposite
                                // seat's play, they are shown sorted in the local hand area.
                                if (cardInfo.teamUserCards != null && cardInfo.teamUserCards.Count > 0)
                                {
                                    int cardNumTemp = cardInfo.teamUserCards.Count;
                                    List<EggCardInfo> eggCardList = new List<EggCardInfo>();
                                    for (int i = 0; i < cardNumTemp; i++)
                                    {
                                        eggCardList.Add(new EggCardInfo(cardInfo.teamUserCards[i], MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
                                    }

                                    eggCardList = CardCommon.GetEggCardListSorted(eggCardList);
                                    ShowTeamCardList(eggCardList);
                                    _teamCardTip.SetActiveEx(true);
                                }
                            }
                            // Background music switches when the acting seat has 1 to 10 cards
                            // left.
                            if (surplusCount <= 10 && surplusCount > 0)
                            {
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                            }
                            // For plays with topCardTypeId 13 or higher, the multiplier is updated
                            // only while no one has finished or when this play finished first. Its
                            // animation is delayed 1.2 seconds to follow the card effects.
                            if (MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId >= 13 && cardInfo.cards.Count > 0)
                            {
                                if (cardInfo.completeList.Count == 0 || cardInfo.completeRank == 1)
                                {
                                    float delayTime = 1.2f;
                                    MonoSingleton<DDZGuanEggManager>.Instance.multi = bottomPoint + cardInfo.stat.bombMulti;

                                    // 延时到最后一张牌动效之后
                                    GameCommon.DelayExecute(delayTime, delegate (object[] obj)
                                    {
                                        tipCom.SetBrightMultipleAni(cardInfo.cardMulti.ToString(), MonoSingleton<DDZGuanEggManager>.Instance.multi);
                                    });
                                }
                            }
                            CardPlayerMgr.Instance.cardPlayRecordList = cardInfo.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                            canNext = true;

                            break;
                        // Game over. The local team wins when the first seat in seatRanksIndex,
                        // zero-based and then +1, is the local or opposite seat. Coin totals come
                        // from index 1 of each seat's array, and all jiabei values are reset to 1.
                        case "game_win":
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            UIJiesuanMgr.Instance.shouldPlayPartnerVoice = true;
                            canNext = false;
                            _isCanClickTongHua = false;
                            DDZGuanEggJiesuanMgr.Instance.isKeepWin = false;
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            TableCallGameWin win = ((TableCallGameWinPackage)msg.registerObj).result;

                            MonoSingleton<DDZGuanEggManager>.Instance.gameWinData = win;

                            HideTargetTask();

                            var winSeatIndex = win.seatRanksIndex[0] + 1;

                            // Example: seatRanksIndex[0] = 2 gives seat 3, which wins for seat 1,
                            // since seat 1's opposite is 3.
                            if (winSeatIndex == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId || winSeatIndex == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                MonoSingleton<DDZGuanEggManager>.Instance.selfIsWin = true;
                            }
                            else
                            {
                                MonoSingleton<DDZGuanEggManager>.Instance.selfIsWin = false;
                            }
                            DDZGuanEggJiesuanMgr.Instance.winType = win.winType;
                            EventCenter.Instance.SendEvent(2109);

                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            oppositePlayerHead.ChangeAiHeadShow(false);

                            switch (MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat1[1]));
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat2[1]));
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat3[1]));
                                    break;
                                case 4:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat4[1]));
                                    break;
                                default:
                                    // Do nothing
                                    break;
                            }

                            switch (MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat1[1]));
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat2[1]));
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat3[1]));
                                    break;
                                case 4:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat4[1]));
                                    break;
                                default:
                                    // Do nothing
                                    break;
                            }

                            switch (MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                case 1:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat1[1]));
                                    break;
                                case 2:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat2[1]));
                                    break;
                                case 3:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat3[1]));
                                    break;
                                case 4:
                                    oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(win.seat4[1]));
                                    break;
                                default:
                                    // Do nothing
                                    break;
                            }

                            // Each seat's panel reads its own rank from the same win data before
                            // GameWinHandler shows the remaining cards.
                            myoperaCom.GameWinCheckRankInfo(win, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
                            leftoperaCom.GameWinCheckRankInfo(win, MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId);
                            rightoperaCom.GameWinCheckRankInfo(win, MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId);
                            oppositeoperaCom.GameWinCheckRankInfo(win, MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);
                            StartCoroutine(GameWinHandler());

                            MonoSingleton<DDZGuanEggManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<DDZGuanEggManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<DDZGuanEggManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<DDZGuanEggManager>.Instance.rightSeatJiabei = 1;
                            MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatJiabei = 1;
                            break;
                        // robots is indexed by seatId - 1, and each entry counts as true when its
                        // string form is "true" in any letter case.
                        case "rb":
                            TableCallRobot trobot = ((TableCallRbPackage)msg.registerObj).result;
                            bool isMyTuoguan = trobot.robots[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";

                            MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan = isMyTuoguan;

                            TuoguanStateSet(isMyTuoguan);

                            myPlayerHead.ChangeAiHeadShow(isMyTuoguan);

                            bool isLeftAi = trobot.robots[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(isLeftAi);
                            bool isRightAi = trobot.robots[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(isRightAi);
                            bool isOppositeAi = trobot.robots[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
                            oppositePlayerHead.ChangeAiHeadShow(isOppositeAi);
                            canNext = true;
                            break;

                        // The server's new lock state. The hand is torn down and rebuilt from the
                        // lock groups and unlocked cards, then the lock button, hints and tong hua
                        // groups are refreshed. This case does not change canNext.
                        case "guandan_lock_cards_info":
                            // 更新牌是解锁状态
                            TableCallSuperGuanEggLockCardInfoResult result = ((TableCallSuperGuanEggLockCardInfoPackage)msg.registerObj).result;
                            _lockCardsGroupList = result.lockCardsGroups;
                            unLockCards = result.unlockCards;
                            myVerticalSelectCardList.Clear();
                            DestroyAllMyCards();
                            SetCardList(mycardslist, false);
                            ResetMyCards(myCardsTran);
                            SuoPaiVisibleHandler();
                            StartCoroutine(RefreshTipsData());
                            UpdateTongHuaTipData();

                            break;
                        // Unhandled table_call actions reopen the gate so the queue keeps moving.
                        default:
                            canNext = true;
                            break;
                    }

                }
            }
        }
        /// <summary>
        /// Called when the view is disabled. It switches music, detaches the manager's messages and
        /// destroys the old horizontal hand cards. It sends the leave event only when not moving
        /// straight from one table to another.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<DDZGuanEggManager>.Instance.inTable = true;
            SoundMgr.Instance.PlayBGAudio("bgm_hall");

            MonoSingleton<DDZGuanEggManager>.Instance.UNRegisterMsg();
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }

            _cardPrefab = null;
            _cardHandPrefab = null;
            _cardPrefab_M = null;

            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            mycardslist.Clear();
            MonoSingleton<DDZGuanEggManager>.Instance.inQuene = false;
            MonoSingleton<DDZGuanEggManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();

        }

        /// <summary>
        /// 清除所有弹窗
        /// </summary>
        void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        /// <summary>
        /// 清除所有局参数
        /// </summary>
        void ClearDatas()
        {
            // Setting the seat ids to 0 marks them unmapped until the next table_info. The call
            // flags, rank pictures and partner tip are also reset, and every hand card is
            // destroyed.
            MonoSingleton<DDZGuanEggManager>.Instance.mySeatId = 0;
            MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId = 0;
            MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId = 0;
            MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId = 0;

            MonoSingleton<DDZGuanEggManager>.Instance.calledGrab = false;
            MonoSingleton<DDZGuanEggManager>.Instance.called = 0;
            MonoSingleton<DDZGuanEggManager>.Instance.canShowDesignationAni = true;

            myoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            _teamCardTip.SetActiveEx(false);
            DestroyAllMyCards();
        }

        /// <summary>
        /// Opens the lobby only if a table snapshot has been received.
        /// </summary>
        void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo == null)
                return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        /// <summary>
        /// Runs after table_info. It waits for the match view showing every non-null seat, fills
        /// the heads of seats with a uid above 0, and then rebuilds play state according to the
        /// server state. canNext is set only at the end, so no message runs while this waits.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            List<XLSitInfo> playerInfoList = new List<XLSitInfo>();
            if(_tableInfo.seat1!=null)
            {
                XLSitInfo p1 = new XLSitInfo();
                p1.playerInfo = _tableInfo.seat1;
                playerInfoList.Add(p1);
            }
            if(_tableInfo.seat2!=null)
            {
                XLSitInfo p2 = new XLSitInfo();
                p2.playerInfo = _tableInfo.seat2;
                playerInfoList.Add(p2);
            }
            if(_tableInfo.seat3!=null)
            {
                XLSitInfo p3 = new XLSitInfo();
                p3.playerInfo = _tableInfo.seat3;
                playerInfoList.Add(p3);
            }

            if(_tableInfo.seat4!=null)
            {
                XLSitInfo p4 = new XLSitInfo();
                p4.playerInfo = _tableInfo.seat4;
                playerInfoList.Add(p4);
            }
            yield return UIMatchMgr.Instance.ShowMatchView(playerInfoList.ToArray());

            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId],
                myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);

            if (MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId],
                    rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId],
                    leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId],
                    oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
            }

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            // State 10 needs no extra work, and state 99 only updates the top, bottom and tip
            // components. State 20 restores an ongoing hand: round flags, recorder, hand cards,
            // played cards, auto-play, other seats' counts and, on the local turn, the hints.
            switch (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state)
            {
                case 10:

                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);
                    break;
                case 20:
                    MonoSingleton<DDZGuanEggManager>.Instance.inGame = true;

                    _isCanClickTongHua = true;

                    CardPlayerMgr.Instance.cardPlayRecordList = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.myCardNote;

                    MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<DDZGuanEggManager>.Instance.topcards = _tableInfo.stat.topcard;
                    MonoSingleton<DDZGuanEggManager>.Instance.isNewRound = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == 0 ||
                        MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop;

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    oppositeoperaCom.UpdateState(30);

                    topCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state);


                    mycards = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].card;
                    // The hand is rebuilt except on a reconnect with an empty local hand, where
                    // the partner's cards shown by the table_info handler stay.
                    if(!_tableInfo.isReconnect || mycards.Count != 0)
                    {
                        DDZGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
                        SetCardList(mycardslist);
                        UpdateTongHuaTipData();
                        ResetMyCards(myCardsTran);

                        yield return null;
                    }

                    // The columns start at width 44 and widen to 114.95 over 0.5 seconds with
                    // DOTween, fanning the hand out.
                    var vSpace = new Vector2(114.95f, 550f);
                    var myCardsGroup = myCardsVertical.GetComponent<GridLayoutGroup>();
                    myCardsGroup.cellSize = new Vector2(44f, 550f);
                    DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, vSpace, 0.5f);

                    MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId], MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M
                        );
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId], MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId], MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId], MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.state, _cardPrefab_M);


                    bool isTuoGuan = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId].robot == 1;

                    MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan = isTuoGuan;

                    TuoguanStateSet(isTuoGuan);

                    tipCom.leftSeatCard = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId].card.Count;

                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);

                    // Hints are needed only on the local turn when there are cards to beat.
                    if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId
                        && !MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                    {
                        yield return RefreshTipsData();
                    }
                    break;
                    
            }

            myPlayerHead.ShowNongMinTag(false);
            oppositePlayerHead.ShowNongMinTag(true);
            leftPlayerHead.ShowNongMinTag(false);
            rightPlayerHead.ShowNongMinTag(false);

            canNext = true;
        }

        /// <summary>
        /// Uses 27 for each other seat as a default, then takes counts from gameReady.cardsN, where
        /// index N is seatId - 1.
        /// </summary>
        void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;

            List<List<int>> cards = new List<List<int>>();
            cards.Add(gameReady.cards0);
            cards.Add(gameReady.cards1);
            cards.Add(gameReady.cards2);
            cards.Add(gameReady.cards3);
            for (int i = 0; i < cards.Count; i++)
            {
                if (i == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = cards[i].Count;
                }
                else if (i == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = cards[i].Count;
                }
                else if (i == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = cards[i].Count;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// Waits 0.5 seconds, starts jiabei timing on every panel, then reopens canNext.
        /// </summary>
        IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            oppositeoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        /// <summary>
        /// Starts the next seat's turn. On a new round the card recorder may show again. The local
        /// player gets opTime, and other seats get seenTime. A new round waits 0.5 seconds and
        /// clears every played area before the panel starts counting; otherwise only that seat's
        /// area is cleared.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            MonoSingleton<DDZGuanEggManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
            if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
            {
                CardPlayerMgr.Instance.cardRecorderCanShow = true;
                if (CardPlayerMgr.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            nextTime = 0;
            if (callNext.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
            {
                SetOperatingBtnAboveHandcard(true);
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }
            if (callNext.seatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
            {
                MonoSingleton<DDZGuanEggManager>.Instance.isMyOutTurn = true;

                // Hints restart from the first one, and TempSetOpTime marks when this turn began
                // for the chooser's clock.
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;

                if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZGuanEggManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // When canCatchCardsServer is 1, hints are rebuilt before the panel appears.
                    // When it is 0, the can't-afford image is shown instead.
                    if(MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer == 1)
                        yield return RefreshTipsData();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DDZGuanEggManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer);

                }

                if(MonoSingleton<DDZGuanEggManager>.Instance.canCatchCardsServer == 0)
                    bottomCom.SetImgCantAffordState(true);

                if (callNext.isJiefeng)
                {
                    myoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);

                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                if (callNext.isJiefeng)
                {
                    leftoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);

                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                if (callNext.isJiefeng)
                {
                    rightoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }
            else if (callNext.seatId == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);

                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);

                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }

                if (callNext.isJiefeng)
                {
                    oppositeoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                }
            }

            canNext = true;
        }

        /// <summary>
        /// Team panel, found in initView and shown only in team mode.
        /// </summary>
        DDZGuanEggTeamupComponent teamupCom;
        /// <summary>
        /// Settlement sequence. It closes popups and auto-play and shows each seat's remaining
        /// cards, or an effect at the head when a seat has none. It waits about 1 second, plus 1.5
        /// seconds for topCardTypeId 14 and 1.5 more for a bullet reward, then plays role effects
        /// and parses the result. Only then is canNext reopened and the hand destroyed.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            ClearWinds();

            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();

            MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan = false;
            TuoguanStateSet(false);

            // gameWinData.cards is indexed by seatId - 1.
            List<int> cards = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.cards[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                SetOperatingBtnAboveHandcard(false);
                // Requests unlocking of the selected lock groups, or of all of them when nothing
                // is selected, then waits a frame before drawing the remaining cards.
                HandleJiesuo(true);
                yield return null;
                myoperaCom.OutCardsHandler(cards, myVerticalCardsList, _cardPrefab_M, 0, 0, true, true, 1);
            }
            else
            {
                DDZGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f);
            }

            cards = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.cards[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DDZGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f);
            }

            cards = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.cards[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DDZGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",leftPlayerHead.fxHeadUiPos , 2f);
            }

            cards = MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.cards[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DDZGuanEggTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab",oppositePlayerHead.fxHeadUiPos, 2f);
            }

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.selfIsWin ? "victory" : "failure");
            yield return new WaitForSeconds(1.0f);
            float delay = 0;
            if(MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delay = 1.5f;
            }
            yield return new WaitForSeconds(delay);

            if(Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            yield return PlayJiesuanEffect(MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.roleEffects);

            DDZGuanEggJiesuanMgr.Instance.ParseMsgGameWin();
           

            canNext = true;
            _teamCardTip.SetActiveEx(false);
            DestroyAllMyCards();
            _liPaiCom.SetBtnColorGameWin();
        }

        /// <summary>
        /// Removes the grey tint from every active child of the given parent.
        /// </summary>
        void ResetMyCards(Transform ptrans)
        {
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    ptrans.GetChild(i).GetComponent<GuanEggCardEndgameClickable>().SetCardGray(false);
                    perBombValue = -1;
                }
            }
        }

        /// <summary>
        /// Waits 1.5 seconds, builds the hand at column width 44, refreshes the tong hua data one
        /// frame later and widens the columns to 114.95 over 0.5 seconds.
        /// </summary>
        IEnumerator DelaySetCardsList(List<GuanEggCardEndgameClickable> savelist, bool initShow = true)
        {
            yield return new WaitForSeconds(1.5f);
            var myCardsGroup = myCardsVertical.GetComponent<GridLayoutGroup>();
            myCardsGroup.cellSize = new Vector2(44f, 550f);
            SetCardList(savelist,initShow);
            yield return null;
            UpdateTongHuaTipData();
            Vector2 vSpace = new Vector2(114.95f, 550f);

            DOTween.To(() => myCardsGroup.cellSize, x => myCardsGroup.cellSize = x, vSpace, 0.5f);
        }
        
        /// <summary>
        /// Returns a hidden card in the matching column whose server number equals the given card,
        /// so it can be shown again; returns null if there is none.
        /// </summary>
        private GuanEggCardEndgameClickable GetExistedCardItem(EggCardInfo cardInfo)
        {
            Transform transTemp = cardsVerticalChildDic[cardInfo.SortedNum.ToString()];
            int childCount = transTemp.childCount;
            for (int i = 0; i < childCount; i++)
            {
                GuanEggCardEndgameClickable itemTemp = transTemp.GetChild(i).GetComponent<GuanEggCardEndgameClickable>();
                if (itemTemp.cardnum == cardInfo.ServerNum && !itemTemp.gameObject.activeSelf)
                    return itemTemp;
            }
            return null;
        }

        /// <summary>
        /// Auto-sorts the cards not yet in a lock group. Lipai splits them into groups, and each
        /// group is sent as a lock request with a new id counting up from suoIdx. The hand itself
        /// changes only when guandan_lock_cards_info arrives, and with no groups a tip is shown.
        /// </summary>
        public void HandleAutoLipai()
        {
            // 托管中不响应
            if (MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan)
                return;
            // 只对剩余未锁定的牌进行理牌
            List<EggCardInfo> needAutoSortCardList = new List<EggCardInfo>();
            for (int i = 0; i < unLockCards.Count; i++)
            {
                needAutoSortCardList.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
            }
            GameCommon.ColorDebug("devtester say needAutoSortCardList:" + string.Join("  ", unLockCards));
            List<List<int>> eggCardGroupsList = DDZGuanEggCardLiPaiHelper.Lipai(needAutoSortCardList, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
            if (eggCardGroupsList.Count > 0)
            {
                Dictionary<int, List<int>> lockList = new Dictionary<int, List<int>>();
                for (int i = 0; i < eggCardGroupsList.Count; i++)
                {
                    List<int> groupTemp = new List<int>();
                    for (int j = 0; j < eggCardGroupsList[i].Count; j++)
                    {
                        // A card equal to fengRenPeiNum is sent as that value plus 28;
                        // HandleSuoPai does the same.
                        if (eggCardGroupsList[i][j] == MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum)
                        {
                            groupTemp.Add(eggCardGroupsList[i][j] + 28);
                        }
                        else
                        {
                            groupTemp.Add(eggCardGroupsList[i][j]);
                        }
                    }
                    suoIdx++;
                    lockList.Add(suoIdx, groupTemp);
                }
                MonoSingleton<DDZGuanEggManager>.Instance.SendLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, lockList);
                SuoPaiVisibleHandler();
            }
            else
            {
                GameCommon.ShowTips("没有可以理的牌了");
                SuoPaiVisibleHandler();
            }
        }

        /// <summary>
        /// Shows the partner's cards in the local columns. If no partner cards exist yet, every
        /// card object is destroyed and the cards are created fresh. Otherwise the first
        /// oldCardCount are reused hidden cards, and only extra ones are created. These cards get
        /// no pointer listeners, so they cannot be selected.
        /// </summary>
        void ShowTeamCardList(List<EggCardInfo> cardInfoList)
        {
            if (cardInfoList == null || _cardHandPrefab == null)
                return;

            HideAllMyCards();
            GuanEggCardEndgameClickable itemCard;

            int newCardCount = cardInfoList.Count;
            int oldCardCount = teamVerticalCardsList.Count;
            if (oldCardCount == 0)
                DestroyAllMyCards();
            for (int i = 0; i < newCardCount; i++)
            {
                if (i < oldCardCount)
                {
                    itemCard = GetExistedCardItem(cardInfoList[i]);
                    
                }
                else
                {
                    Transform transTemp = Instantiate(_cardHandPrefab, cardsVerticalChildDic[cardInfoList[i].SortedNum.ToString()]).transform;
                    transTemp.LocalNormalize();
                    itemCard = transTemp.gameObject.AddComponent<GuanEggCardEndgameClickable>();
                    itemCard.SetCardInfoByNum(cardInfoList[i].ServerNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, true);
                    teamVerticalCardsList.Add(itemCard);
                }

                if (itemCard == null)
                    continue;
                itemCard.gameObject.SetActiveEx(true);
                itemCard.SetSelected(false);
            }
            SetVerticalCardsTransChildVisible();
            SetVerticalCardsGroupSpacing();
        }
        /// <summary>
        /// Builds one lock-group parent from a card list and its server lock id. It works out the
        /// card type (a bomb of second type 3 becomes tong hua type 15), orders the cards for
        /// display, hides matching selected column cards, clones _suoTemp, creates the cards in
        /// reverse order, and records the group so it is placed in order among the other groups.
        /// </summary>
        private void SingleCardSuoHandler(List<int> lockcards, int lockId)
        {
            int lockCount = lockcards.Count;
            int typeLocal = 0;
            int cardType = DDZGuanEggCardHelper.GetCardType(lockcards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out typeLocal);
            int bombType = 0;
            int secondTypeLocal = 0;
            int tongHuaColor = -1;
            if (cardType == 13)
            {
                secondTypeLocal = DDZGuanEggCardHelper.GetBombType(lockcards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out bombType, typeLocal);
                if (secondTypeLocal == 3)
                {
                    tongHuaColor = DDZGuanEggCardHelper.GetTongHuaColor(lockcards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                    cardType = 15;
                }
            }
            // Sorting the input list also reorders the caller's list, because it is the same
            // object.
            lockcards.Sort();
            string typeStr = GetCardTypeString(cardType, secondTypeLocal);
            // 存储数据，然后根据数据重新搭建锁牌区域
            // 因为手牌是按数值排好序的，所以只需把这些元素从手牌里划去，放在新的父节点下就好了。

            List<EggCardInfo> lockEggCardList = new List<EggCardInfo>();

            for (int i = 0; i < lockCount; i++)
            {
                lockEggCardList.Add(new EggCardInfo(lockcards[i], MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
            }
            lockEggCardList = CardCommon.GetEggCardListSorted(lockEggCardList);   
            lockEggCardList = DDZGuanEggCardHelper.SuoPaiCardsAgainSort(lockEggCardList, cardType, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, typeLocal);

            // Only column cards that are active and selected are hidden. When called from
            // SetCardList, after HideAllMyCards, nothing here matches.
            for (int i = 0; i < lockCount; i++)
            {
                var eggCardTemp = lockEggCardList[i];
                Transform transTemp = cardsVerticalChildDic[eggCardTemp.SortedNum.ToString()];
                int itemChildCount = transTemp.childCount;
                for (int j = 0; j < itemChildCount; j++)
                {
                    var childItem = transTemp.GetChild(j);
                    GuanEggCardEndgameClickable itemTemp = childItem.GetComponent<GuanEggCardEndgameClickable>();
                    if (itemTemp.cardnum == eggCardTemp.ServerNum && itemTemp.gameObject.activeSelf && itemTemp.IsSelecting())
                    {
                        itemTemp.SetSelecting(false);
                        myVerticalSelectCardList.Remove(itemTemp);
                        GameObjectEx.SetActiveEx(childItem.gameObject, false);
                        break;
                    }
                }
            }
            SetVerticalCardsTransChildVisible();
            // 新建一个父节点
            Transform newSuoParent = Instantiate(_suoTemp, myCardsVertical);
            // The parent is added to _suoPaiParentList before its cards exist, so searches of this
            // list see every group.
            _suoPaiParentList.Add(newSuoParent);

            for (int i = 0; i < lockCount; i++)
            {
                Transform transChild = Instantiate(_cardHandPrefab, newSuoParent).transform;

                transChild.LocalNormalize();
                GuanEggCardEndgameClickable itemCard = transChild.gameObject.AddComponent<GuanEggCardEndgameClickable>();
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerEnter += OnPointerEnter_Handler;
                // Cards are created from the end of the sorted list, and the last one created
                // carries the tag with the count and type label.
                itemCard.SetCardInfoByNum(lockEggCardList[lockCount - 1 - i].ServerNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, true);
                
                itemCard.gameObject.SetActiveEx(true);
                if (i == lockCount - 1)
                    itemCard.ShowSuoPaiTag(lockCount, typeStr);
                myVerticalCardsList.Add(itemCard);
            }
            newSuoParent.gameObject.SetActiveEx(true);
            // 存储该组数据
            SuoPaiCardGroup cardGroup = null;
            // 分插入方法
            if (cardType == 15)
            {
                // 一定是炸弹
                cardGroup = new SuoPaiCardGroup(13, secondTypeLocal, bombType);
                // Tong hua groups are stored as type 13 so they share the bomb list and its order,
                // with their color recorded for tie breaks.
                if (tongHuaColor != -1)
                {
                    cardGroup.SetTongHuaColor(tongHuaColor);
                }
            }
            else if (cardType == 13)
            {
                cardGroup = new SuoPaiCardGroup(cardType, secondTypeLocal, bombType);
            }
            else
            {
                cardGroup = new SuoPaiCardGroup(cardType, 0, typeLocal);
            }
            // Bomb groups (types 13 and 14) take the first sibling slots in the same order as
            // _suoPaiBombList. Normal groups sit after a fixed offset, and GetSuoNormalIndex turns
            // their slot back into a list index. The parent name ends in "_" plus lockId, which
            // the play and unlock code parse back into the id.
            var insertIndex = GetSuoPaiGroupTransInsertIndex(cardGroup);
            newSuoParent.SetSiblingIndex(insertIndex);
            if (cardGroup.CardType == 13 || cardGroup.CardType == 14)
            {
                _suoPaiBombList.Insert(insertIndex, cardGroup);
                newSuoParent.name = string.Format("suoTempBomb_{0}", lockId);
            }
            else
            {
                _suoPaiNormalList.Insert(GetSuoNormalIndex(insertIndex), cardGroup);
                newSuoParent.name = string.Format("suoTempNormal_{0}", lockId);
            }

            SetVerticalCardsTransChildVisible();
            SetVerticalCardsGroupSpacing();
        }
        /// <summary>
        /// Returns the Chinese label for a card type. For type 13 the label depends on the bomb
        /// type; types 15, 14 and 1 to 8 have fixed labels. Anything else, including a type-13 bomb
        /// type with no label, returns the empty string.
        /// </summary>
        private string GetCardTypeString(int cardType,int bombType)
        {
            if (cardType == 13)
            {
                if (bombType == 1)
                {
                    return "四星";
                }
                else if (bombType == 2)
                {
                    return "五星";
                }
                else if (bombType == 4)
                {
                    return "六星";
                }
                else if (bombType == 5)
                {
                    return "七星";
                }
                else if (bombType == 6)
                {
                    return "八星";
                }
                else if (bombType == 7)
                {
                    return "九星";
                }
                else if (bombType == 8)
                {
                    return "十星";
                }
            }
            if(cardType == 15)
            {
                return "同花顺";
            }
            else if(cardType == 14)
            {
                return "天王炸";
            }
            else if (cardType == 1)
            {
                return "单牌";
            }
            else if (cardType == 2)
            {
                return "对子";
            }
            else if (cardType == 3)
            {
                return "三张";
            }
            else if (cardType == 4)
            {
                return "三带一";
            }
            else if (cardType == 5)
            {
                return "三带二";
            }
            else if (cardType == 6)
            {
                return "顺子";
            }
            else if (cardType == 7)
            {
                return "连对";
            }
            else if (cardType == 8)
            {
                return "钢板";
            }
            return "";
        }
        /// <summary>
        /// Creates a lock-group parent for every server group, after converting each card with
        /// GetFixedServerNum.
        /// </summary>
        private void SetCardListSuo()
        {
            foreach(var groupItem in _lockCardsGroupList)
            {
                List<int> cardList= new List<int>();
                for(int i=0;i< groupItem.lockCards.Count;i++)
                {
                    cardList.Add(EggCardInfo.GetFixedServerNum(groupItem.lockCards[i]));
                }
                SingleCardSuoHandler(cardList, groupItem.lockId);
            }
        }

        /// <summary>
        /// Rebuilds the local hand. Everything is hidden, the lock groups are built, and then every
        /// unlocked card is created in its column in sorted order with pointer listeners. Columns
        /// and spacing are refreshed, and suoIdx is raised to the server's highest lock id.
        /// </summary>
        private void SetCardList(List<GuanEggCardEndgameClickable> savelist,bool initShow = true)
        {
            HideAllMyCards();

            savelist.Clear();
            SetCardListSuo();
            unLockCards.Sort();
            GuanEggCardEndgameClickable itemCard;
            int cardCount = unLockCards.Count;
            List<EggCardInfo> eggCardLists = new List<EggCardInfo>();
            for (int i = 0; i < cardCount; i++)
            {
                eggCardLists.Add(new EggCardInfo(unLockCards[i], MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
            }
            for (int i = 0; i < cardCount; i++)
            {
                Transform transTemp = Instantiate(_cardHandPrefab, cardsVerticalChildDic[eggCardLists[i].SortedNum.ToString()]).transform;
                transTemp.LocalNormalize();
                itemCard = transTemp.gameObject.AddComponent<GuanEggCardEndgameClickable>();
                // Down, up and enter listeners together give tap selection and drag selection; see
                // the handlers below.
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(itemCard.gameObject).onPointerEnter += OnPointerEnter_Handler;

                itemCard.SetCardInfoByNum(eggCardLists[i].ServerNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, initShow);

                myVerticalCardsList.Add(itemCard);

                if (itemCard == null)
                    continue;
                itemCard.gameObject.SetActiveEx(true);
                itemCard.SetSelected(false);
            }
            SetVerticalCardsTransChildVisible();
            SetVerticalCardsGroupSpacing();
            UpdateSuoIDIndex();

        }
        /// <summary>
        /// Pressing the background lowers every panel; releasing it raises them again.
        /// </summary>
        void OnPointerDown_BgHandler(GameObject go, PointerEventData eventData)
        {
            SetOperatingBtnAboveHandcard(false);
            leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeLeftNormalScreen);
            rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeRightNormalScreen);
            oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeOpNormalScreen);
        }
        void OnPointerUp_BgHandler(GameObject go, PointerEventData eventData)
        {
            SetOperatingBtnAboveHandcard(true);
            leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
            rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
            oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);
        }
        /// <summary>
        /// Handles a press on a hand card. In a lock group, tapping a card when no card of that
        /// group is selected selects the whole group and marks it ready to send. With some already
        /// selected, it adds only this card, and tapping a selected card deselects it. A normal
        /// card toggles and starts a drag.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            GuanEggCardEndgameClickable btnCard = go.GetComponent<GuanEggCardEndgameClickable>();
            Transform parentTrans = btnCard.gameObject.transform.parent;
            int itemChildCount = parentTrans.childCount;
            if (IsSuoPaiParent(parentTrans))
            {
                if (!btnCard.IsSelecting())
                {
                    SetOperatingBtnAboveHandcard(false);
                    leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeLeftNormalScreen);
                    rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeRightNormalScreen);
                    oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeOpNormalScreen);

                    // 选中一个锁牌的牌，视情况不是全锁。有非锁牌被选中，则不能一键解锁这组锁牌
                    bool isAllTuoguan = true;
                    for (int i = 0; i < itemChildCount; i++)
                    {
                        if (parentTrans.GetChild(i).GetComponent<GuanEggCardEndgameClickable>().IsSelecting())
                            isAllTuoguan = false;
                    }
                    if (isAllTuoguan)
                    {
                        _isReadySendSuoPai = true;
                        for (int i = 0; i < itemChildCount; i++)
                        {
                            GuanEggCardEndgameClickable itemCard = parentTrans.GetChild(i).GetComponent<GuanEggCardEndgameClickable>();
                            itemCard.SetSelecting(true);
                            myVerticalSelectCardList.Add(itemCard);
                        }
                        SetOperatingBtnAboveHandcard(true);

                        SuoPaiVisibleHandler();

                        return;
                    }

                    btnCard.SetSelecting(true);
                    myVerticalSelectCardList.Add(btnCard);

                    return;
                }
                // Deselecting starts a cancel drag, so moving onto other selected cards deselects
                // them as well.
                _isVerticalCancelSelectingCardsStart = true;
                btnCard.SetSelecting(false);
                myVerticalSelectCardList.Remove(btnCard);
                return;
            }

            if (btnCard.IsSelecting())
            {
                _isVerticalCancelSelectingCardsStart = true;
                btnCard.SetSelecting(false);
                myVerticalSelectCardList.Remove(btnCard);
            }
            else
            {
                SetOperatingBtnAboveHandcard(false);
                leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeLeftNormalScreen);
                rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeRightNormalScreen);
                oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingOldParent : _lowOrderOpeOpNormalScreen);

                // A press on a normal card starts drag selection and marks the selection as not
                // coming from a lock group.
                _isReadySendSuoPai = false;
                _isVerticalSelectingCardsStart = true;
                btnCard.SetSelecting(true);
                myVerticalSelectCardList.Add(btnCard);
                SuoPaiVisibleHandler();

            }
        }
        /// <summary>
        /// Ends a press. It plays the click sound, raises the panels again, ends both drag modes
        /// and refreshes the lock button.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            SoundMgr.Instance.PlayVoice("click_cards");
            SetOperatingBtnAboveHandcard(true);
            leftoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeLeftNormalScreen);
            rightoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeRightNormalScreen);
            oppositeoperaCom.SetDisplayParent(_isWideScreen ? _operatingNewParent : _highOrderOpeOpNormalScreen);
            if (_isVerticalSelectingCardsStart)
            {
                _isVerticalSelectingCardsStart = false;
            }
            if (_isVerticalCancelSelectingCardsStart)
            {
                _isVerticalCancelSelectingCardsStart = false;
            }
            SuoPaiVisibleHandler();
        }
        /// <summary>
        /// While a drag is active, entering a card selects it in select mode or deselects it in
        /// cancel mode. Each card is added or removed at most once, since membership is checked
        /// first.
        /// </summary>
        void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            GuanEggCardEndgameClickable btnCard = go.GetComponent<GuanEggCardEndgameClickable>();
            bool isExisted = myVerticalSelectCardList.IndexOf(btnCard) != -1;
            if (_isVerticalSelectingCardsStart && !isExisted)
            {
                btnCard.SetSelecting(true);
                myVerticalSelectCardList.Add(btnCard);
            }
            else if (_isVerticalCancelSelectingCardsStart && isExisted)
            {
                btnCard.SetSelecting(false);
                myVerticalSelectCardList.Remove(btnCard);
            }
        }
        /// <summary>
        /// Passes the auto-play state to the bottom bar and the pointer guard, and greys out or
        /// restores the cards in mycardslist.
        /// </summary>
        void TuoguanStateSet(bool state)
        {
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (GuanEggCardEndgameClickable cardItem in mycardslist)
            {
                cardItem.SetSelected(false, true);
                cardItem.SetCardGray(state);
            }
        }
        void ChangeBaseHideCardShow(int isShow)
        {

        }

        /// <summary>
        /// The head shows table chips plus the player's chips.
        /// </summary>
        void UpdateMyChipInfo()
        {
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        /// <summary>
        /// Sends the candidate group chosen in the chooser. Lock ids are taken from the selected
        /// cards' parents, as in SendCardsHandler, and the group type is converted to the server
        /// type by TableManager.
        /// </summary>
        void SelectedPlayCard(int selectedIndex)
        {
            List<int> suoPaiList = new List<int>();
            for (int i = 0; i < myVerticalSelectCardList.Count; i++)
            {
                Transform transTemp = myVerticalSelectCardList[i].transform.parent;
                if (IsSuoPaiParent(transTemp))
                {
                    int unLockId = int.Parse(transTemp.name.Split('_')[1]);
                    if (!suoPaiList.Contains(unLockId))
                    {
                        suoPaiList.Add(unLockId);
                    }
                }
            }

            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertEggCardInfoList2ServerNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, MonoSingleton<DDZGuanEggManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType), suoPaiList);
        }
        /// <summary>
        /// Runs only when DecorationMgr reports a wear change. It updates the local head, clock key
        /// 1001 and the top red point.
        /// </summary>
        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        /// <summary>
        /// Hides the fire effect, then shows it again when at least four cards in mycardslist are
        /// selected and they form a bomb, meaning GetBombType is not 0.
        /// </summary>
        void showSelectCardsTypeAni()
        {
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            var selectedCards = this.GetSelectCards();
            int cardCount = selectedCards.Count;
            if (cardCount < 4)
                return;
            int bombType;
            DDZGuanEggCardHelper.GetCardType(selectedCards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out int cardValue);
            if (DDZGuanEggCardHelper.GetBombType(selectedCards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out bombType, cardValue) != 0)
            {
                Vector3 firePos = GetFirePosition();
                MonoSingleton<DDZTableCardEff>.Instance.showZhaDanFire(firePos, cardCount);
            }
        }

        Vector3 GetFirePosition()
        {
            return new Vector3(-1, -1, -1);
        }

        List<int> GetSelectCards()
        {
            List<int> cards = new List<int>();
            foreach (GuanEggCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    cards.Add(card.cardnum);
                }
            }
            return cards;
        }
        
        /// <summary>
        /// Hides every card under every child of myCardsVertical, lock parents included. The column
        /// parents stay active until SetVerticalCardsTransChildVisible runs.
        /// </summary>
        void HideAllMyCards()
        {
            int parentLength = myCardsVertical.childCount;
            for (int i = 0; i < parentLength; i++)
            {
                Transform parentTrans = myCardsVertical.GetChild(i);
                int childLength = parentTrans.childCount;
                for (int j = 0; j < childLength; j++)
                {
                    parentTrans.GetChild(j).gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Destroys every card and lock parent at once. The cards are collected first, because
        /// destroying during the loop would shift child indexes. DestroyImmediate is used so code
        /// later in the same frame sees empty parents. All group lists are cleared too.
        /// </summary>
        private void DestroyAllMyCards()
        {
            var allItemList = new List<GameObject>();
            int parentLength = myCardsVertical.childCount;
            for (int i = 0; i < parentLength; i++)
            {
                Transform parentTrans = myCardsVertical.GetChild(i);
                int childLength = parentTrans.childCount;
                for (int j = 0; j < childLength; j++)
                {
                    allItemList.Add(parentTrans.GetChild(j).gameObject);
                }
            }

            int itemLength = allItemList.Count;
            for (int i = 0; i < itemLength; i++)
            {
                DestroyImmediate(allItemList[i]);
            }
            myVerticalCardsList.Clear();

            List<Transform> temp = new List<Transform>();
            int suoPaiLength = _suoPaiParentList.Count;
            for (int i = 0; i < suoPaiLength; i++)
            {
                temp.Add(_suoPaiParentList[i]);
            }
            for (int i = 0; i < suoPaiLength; i++)
            {
                _suoPaiParentList.Remove(temp[i]);
                DestroyImmediate(temp[i].gameObject);
            }
            _suoPaiParentList.Clear();
            _suoPaiBombList.Clear();
            _suoPaiNormalList.Clear();
            teamVerticalCardsList.Clear();
        }
        /// <summary>
        /// Refreshes the hand data after a local play; the column objects themselves are not
        /// rebuilt here.
        /// </summary>
        private void UpdateMyHandCards(List<int> cards)
        {
            // 出完牌之后就要更新一次自己的牌，不管电脑还是真人
            mycards = cards;
            DDZGuanEggCardHelper.ConvertServerCardNumToLocal(mycards);
            UpdateTongHuaTipData();
            ResetMyCards(myCardsTran);
        }
        /// <summary>
        /// A column is shown only if at least one of its cards is active, so empty numbers take no
        /// room in the grid.
        /// </summary>
        private void SetVerticalCardsTransChildVisible()
        {
            foreach (var itemPair in cardsVerticalChildDic)
            {
                bool isShow = false;
                Transform cardParent = itemPair.Value;
                int cardCount = cardParent.childCount;
                if (cardCount > 0)
                {
                    for (int i = 0; i < cardCount; i++)
                    {
                        if (cardParent.GetChild(i).gameObject.activeSelf)
                        {
                            isShow = true;
                            break;
                        }
                    }
                }
                GameObjectEx.SetActiveEx(cardParent.gameObject, isShow);
            }
        }

        /// <summary>
        /// Tightens the horizontal spacing as groups increase. The count is non-empty columns plus
        /// lock parents. Up to 14 gives -30, 15 to 16 gives -45, 17 to 20 gives -60 and 21 to 27
        /// gives -75. Above 27 the spacing is left unchanged. Example: 12 columns and 3 lock groups
        /// give 15, so -45.
        /// </summary>
        private void SetVerticalCardsGroupSpacing()
        {
            var verticalSpace = myCardsVertical.GetComponent<GridLayoutGroup>().spacing;
            int totalNum = 0;
            foreach (var itemPair in cardsVerticalChildDic)
            {
                Transform cardParent = itemPair.Value;
                int cardCount = cardParent.childCount;
                if (cardCount > 0)
                {
                    for (int i = 0; i < cardCount; i++)
                    {
                        if (cardParent.GetChild(i).gameObject.activeSelf)
                        {
                            totalNum++;
                            break;
                        }
                    }
                }
            }
            totalNum += _suoPaiParentList.Count;
            if (totalNum <= 14)
            {
                myCardsVertical.GetComponent<GridLayoutGroup>().spacing = new Vector2(-30, verticalSpace.y);
            }
            else if (totalNum <= 16)
            {
                myCardsVertical.GetComponent<GridLayoutGroup>().spacing = new Vector2(-45, verticalSpace.y);
            }
            else if (totalNum <= 20)
            {
                myCardsVertical.GetComponent<GridLayoutGroup>().spacing = new Vector2(-60, verticalSpace.y);
            }
            else if (totalNum <= 27)
            {
                myCardsVertical.GetComponent<GridLayoutGroup>().spacing = new Vector2(-75, verticalSpace.y);
            }
        }

        /// <summary>
        /// 更新同花顺牌型的提示数据
        /// </summary>
        private void UpdateTongHuaTipData()
        {
            // Uses a copy of mycards so the helper does not change the hand list; the four calls
            // fill categories 3, 2, 1 and 0.
            List<int> cardList = new List<int>();
            cardList.AddRange(mycards);
            _liPaiCom.UpdateData(3, DDZGuanEggCardHelper.GetTongHuaGroups(cardList, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, 3));
            _liPaiCom.UpdateData(2, DDZGuanEggCardHelper.GetTongHuaGroups(cardList, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, 2));
            _liPaiCom.UpdateData(1, DDZGuanEggCardHelper.GetTongHuaGroups(cardList, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, 1));
            _liPaiCom.UpdateData(0, DDZGuanEggCardHelper.GetTongHuaGroups(cardList, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, 0));
        }

        /// <summary>
        /// Selects the cards of one tong hua group. If the group matches a whole lock group, that
        /// group is selected. Otherwise each card is taken from its column first and then from a
        /// lock parent, as in TipCards. It is ignored outside a game and during auto-play.
        /// </summary>
        public void HandleTongHuaSelect(EggCardTongHuaShunGroup tongHuaGroup)
        {
            if (!_isCanClickTongHua)
                return;

            // 托管中不响应
            if (MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan)
                return;
            // 目标是本地查找可点击的牌，点中
            if (tongHuaGroup != null)
            {
                List<int> chooseCardList = tongHuaGroup.CardsServerNumList;
                ClearVerticalSelectCards();
                _isReadySendSuoPai = false;
                int unlockIndex;
                List<GuanEggCardEndgameClickable> outSuopaiList = GetOutSuoPaiGroup(chooseCardList, out unlockIndex, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                if (outSuopaiList.Count > 0)
                {
                    for (int i = 0; i < outSuopaiList.Count; i++)
                    {
                        if (outSuopaiList[i].gameObject.activeSelf && !outSuopaiList[i].IsSelecting())
                        {
                            outSuopaiList[i].SetSelecting(true);
                            myVerticalSelectCardList.Add(outSuopaiList[i]);
                        }
                    }
                    _isReadySendSuoPai = true;
                }
                else
                {
                    int cardCount = chooseCardList.Count;
                    for (int i = 0; i < cardCount; i++)
                    {
                        bool isSelected = false;
                        int cardTemp = chooseCardList[i];
                        int numTemp = EggCardInfo.GetSortedNumByServerNum(cardTemp, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum);
                        Transform transTemp = cardsVerticalChildDic[numTemp.ToString()];
                        int itemChildCount = transTemp.childCount;
                        for (int j = 0; j < itemChildCount; j++)
                        {
                            GuanEggCardEndgameClickable itemTemp = transTemp.GetChild(j).GetComponent<GuanEggCardEndgameClickable>();
                            if (itemTemp.cardnum == cardTemp && itemTemp.gameObject.activeSelf && !itemTemp.IsSelecting())
                            {
                                itemTemp.SetSelecting(true);
                                myVerticalSelectCardList.Add(itemTemp);
                                isSelected = true;
                                break;
                            }
                        }
                        if (!isSelected && _suoPaiParentList.Count > 0)
                        {
                            foreach (Transform suoItem in _suoPaiParentList)
                            {
                                int itemChildCount1 = suoItem.childCount;
                                for (int j = 0; j < itemChildCount1; j++)
                                {
                                    GuanEggCardEndgameClickable itemTemp = suoItem.GetChild(j).GetComponent<GuanEggCardEndgameClickable>();
                                    if (itemTemp.cardnum == cardTemp && itemTemp.gameObject.activeSelf && !itemTemp.IsSelecting())
                                    {
                                        itemTemp.SetSelecting(true);
                                        myVerticalSelectCardList.Add(itemTemp);
                                        isSelected = true;
                                        break;
                                    }
                                }
                                if (isSelected)
                                {
                                    _isReadySendSuoPai = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                SuoPaiVisibleHandler();
            }
        }

        /// <summary>
        /// Clears the selected state of every selected card and empties the list.
        /// </summary>
        private void ClearVerticalSelectCards()
        {
            int verticalSelectLen = myVerticalSelectCardList.Count;
            for (int i = 0; i < verticalSelectLen; i++)
            {
                myVerticalSelectCardList[i].SetSelecting(false);
            }
            myVerticalSelectCardList.Clear();
        }
        /// <summary>
        /// Decides which of two states _liPaiCom shows. With nothing selected, the state depends on
        /// whether any lock groups exist. With a selection, it depends on whether at least one
        /// selected card is not in a lock group.
        /// </summary>
        private void SuoPaiVisibleHandler()
        {
            if (myVerticalSelectCardList.Count == 0)
            {
                if (_suoPaiParentList.Count > 0)
                {
                    _liPaiCom.SetSuoPaiVisible(false);
                }
                else
                {
                    _liPaiCom.SetSuoPaiVisible(true);
                }
                return;
            }
            else
            {
                // 存在非锁牌，就不显示解锁按钮
                int normalHandCardNum = 0;
                int verticalSelectLen = myVerticalSelectCardList.Count;
                for (int i = 0; i < verticalSelectLen; i++)
                {
                    if (!IsSuoPaiItem(myVerticalSelectCardList[i]))
                    {
                        normalHandCardNum++;
                    }
                }
                if (normalHandCardNum > 0)
                {
                    _liPaiCom.SetSuoPaiVisible(true);
                }
                else
                {
                    _liPaiCom.SetSuoPaiVisible(false);
                }
                return;
            }
        }
        /// <summary>
        /// 手动理牌
        /// </summary>
        public void HandleSuoPai()
        {
            // 托管中不响应
            if (MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan)
                return;
            // Sends the selection as one new lock group. An empty selection or one that forms no
            // card type shows a tip instead. A card equal to fengRenPeiNum is sent as that value
            // plus 28.
            List<int> selectCards = new List<int>();
            int verticalSelectLen = myVerticalSelectCardList.Count;
            for (int i = 0; i < verticalSelectLen; i++)
            {
                GuanEggCardEndgameClickable btnCard = myVerticalSelectCardList[i];
                selectCards.Add(btnCard.cardnum);

            }
            if (selectCards.Count == 0)
            {
                GameCommon.ShowTips("请选择要手动组合的牌");
                SuoPaiVisibleHandler();
                return;
            }
            int symbolType = 0;
            int cardType = DDZGuanEggCardHelper.GetCardType(selectCards, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, out symbolType);
            
            if (cardType == 0)
            {
                GameCommon.ShowTips("选择的牌无法组成牌型");
                ClearVerticalSelectCards();
                SuoPaiVisibleHandler();
                return;
            }
            // suoIdx advances once per request, so the new id is higher than any server id seen so
            // far.
            suoIdx++;
            Dictionary<int, List<int>> lockList = new Dictionary<int, List<int>>();
            List<int> lockCardList = new List<int>();
            for (int i = 0; i < selectCards.Count; i++)
            {
                if (selectCards[i] == MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum)
                {
                    lockCardList.Add(selectCards[i] + 28);
                }
                else
                {
                    lockCardList.Add(selectCards[i]);
                }
            }
            lockList.Add(suoIdx, lockCardList);

            // Lists the lock ids of the groups the selected cards came from, read from the parent
            // name suffix, and sends them with the request.
            List<int> noNeedAgainSortParentList = new List<int>();
            for (int i = 0; i < myVerticalSelectCardList.Count; i++)
            {
                var itemCard = myVerticalSelectCardList[i];
                if (IsSuoPaiItem(itemCard))
                {
                    int realIndex = int.Parse((itemCard.gameObject.transform.parent).name.Split('_')[1]);
                    if (!noNeedAgainSortParentList.Contains(realIndex))
                    {
                        noNeedAgainSortParentList.Add(realIndex);
                    }
                }

            }
            GameCommon.ColorDebug("devtester say tonghua:" + string.Join("  ", lockCardList));
            MonoSingleton<DDZGuanEggManager>.Instance.SendLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, lockList, noNeedAgainSortParentList);
            SuoPaiVisibleHandler();
            SetVerticalCardsGroupSpacing();
        }
        /// <summary>
        /// 单个解锁，或者一键解锁
        /// 默认一键
        /// </summary>
        public void HandleJiesuo(bool isFinial = false)
        {
            // With nothing selected, asks the server to unlock every current lock group. Otherwise
            // it asks only for the groups that supplied a selected card. Each id appears once.
            List<int> allSuoIndexList = new List<int>();
            int verticalSelectLen = myVerticalSelectCardList.Count;
            if (verticalSelectLen == 0)
            {
                // 把所有锁牌区域的锁牌都提上去
                foreach (var lockItem in _lockCardsGroupList)
                {
                    allSuoIndexList.Add(lockItem.lockId);
                }
                
            }
            else if (verticalSelectLen > 0)
            {
                for (int i = 0; i < verticalSelectLen; i++)
                {
                    var itemCard = myVerticalSelectCardList[i];
                    if (IsSuoPaiItem(itemCard))
                    {
                        int realIndex = int.Parse((itemCard.gameObject.transform.parent).name.Split('_')[1]);
                        if (!allSuoIndexList.Contains(realIndex))
                        {
                            allSuoIndexList.Add(realIndex);
                        }
                    }
                }
            }

            MonoSingleton<DDZGuanEggManager>.Instance.SendUnLockCard(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, 
                MonoSingleton<DDZGuanEggManager>.Instance.mySeatId, allSuoIndexList);
        }
        /// <summary>
        /// A card counts as a lock card when its parent's name contains "suo", compared ordinally
        /// and case-sensitively. Column names must therefore never contain that text.
        /// </summary>
        private bool IsSuoPaiItem(GuanEggCardEndgameClickable item)
        {
            if (item == null)
            {
                return false;
            }
            string parentName = item.gameObject.transform.parent.name;
            // 有可能是手牌父节点，顺子，炸弹，动态生成的
            return parentName.IndexOf("suo", System.StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// Same name test as IsSuoPaiItem, but on a transform. It returns false for null.
        /// </summary>
        private bool IsSuoPaiParent(Transform trans)
        {
            if (trans == null)
            {
                return false;
            }
            // 有可能是手牌父节点，顺子，炸弹，动态生成的
            return trans.name.IndexOf("suo", System.StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// 给进来的必须是有序的
        /// 从锁牌父节点里找一样的牌组，找到则返回该组的牌，否则返回空列表
        /// </summary>
        private List<GuanEggCardEndgameClickable> GetOutSuoPaiGroup(List<int> cards, out int needDelIndex, int fengRenPeiNum)
        {
            // Maps card numbers above 53 to fengRenPeiNum, sorts them, and compares them with each
            // lock parent's sorted card numbers. The first group with the same count and the same
            // values wins. needDelIndex is that group's position in _suoPaiParentList, or -1 with
            // an empty result.
            needDelIndex = -1;
            if (cards != null && cards.Count > 0)
            {
                List<int> localTempList = new List<int>();
                foreach (int num in cards)
                {
                    if (num > 53)
                    {
                        localTempList.Add(fengRenPeiNum);
                    }
                    else
                    {
                        localTempList.Add(num);
                    }
                }
                localTempList.Sort();

                List<List<int>> suoList = new List<List<int>>();
                List<List<GuanEggCardEndgameClickable>> suoParentList = new List<List<GuanEggCardEndgameClickable>>();
                foreach (var parent in _suoPaiParentList)
                {
                    int indexChildCount = parent.childCount;
                    List<int> cardListTemp = new List<int>();
                    List<GuanEggCardEndgameClickable> cardItemList = new List<GuanEggCardEndgameClickable>();
                    for (int i = 0; i < indexChildCount; i++)
                    {
                        cardItemList.Add(parent.GetChild(i).GetComponent<GuanEggCardEndgameClickable>());
                        cardListTemp.Add(parent.GetChild(i).GetComponent<GuanEggCardEndgameClickable>().cardnum);
                    }
                    cardListTemp.Sort();
                    suoList.Add(cardListTemp);
                    suoParentList.Add(cardItemList);
                }
                int suoListTotalNum = localTempList.Count;
                for (int i = 0; i < suoList.Count; i++)
                {
                    List<int> suoPaiItemTemp = suoList[i];
                    if (suoPaiItemTemp.Count != suoListTotalNum)
                    {
                        continue;
                    }
                    bool isEqual = true;
                    for (int j = 0; j < suoListTotalNum; j++)
                    {
                        if (suoPaiItemTemp[j] != localTempList[j])
                        {
                            isEqual = false;
                            break;
                        }
                    }
                    if (isEqual)
                    {
                        needDelIndex = i;
                        break;
                    }
                }
                if (needDelIndex > -1)
                {
                    return suoParentList[needDelIndex];
                }
            }
            return new List<GuanEggCardEndgameClickable>();
        }
        /// <summary>
        /// The local panel is raised above the hand or put back under its original parent.
        /// </summary>
        private void SetOperatingBtnAboveHandcard(bool isAbove)
        {
            if (isAbove)
            {
                myoperaCom.gameObject.transform.SetParent(_MyOperatingVerticalParent);
            }
            else
            {
                myoperaCom.gameObject.transform.SetParent(_operatingOldParent);
            }
        }
        /// <summary>
        /// Server bomb types above 2 gain one, and lower ones are unchanged. Example: 2 stays 2,
        /// and 3 becomes 4.
        /// </summary>
        private int ConverServerBombTypeToLocal(int serverBombType)
        {
            if (serverBombType > 2)
            {
                return serverBombType + 1;
            }
            return serverBombType;
        }
        /// <summary>
        /// Rebuilds tipCard for the current top cards. Type 15 is searched as 13 with the tong hua
        /// flag. The top cards and each lock group are copied before conversion, so manager and
        /// server lists are not changed. The helper's results are deduplicated with Distinct.
        /// </summary>
        IEnumerator RefreshTipsData()
        {
            int topCardTypeTemp = MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId;

            bool isTonghuashun = false;
            if (topCardTypeTemp == 15)
            {
                topCardTypeTemp = 13;
                isTonghuashun = true;
            }

            List<int> topcardsTemp = new List<int>();
            topcardsTemp.AddRange(MonoSingleton<DDZGuanEggManager>.Instance.topcards);
            DDZGuanEggCardHelper.ConvertServerCardNumToLocal(topcardsTemp);

            List<List<int>> lockCardsGroupTemp = new List<List<int>>();
            for (int i = 0; i < _lockCardsGroupList.Count; i++)
            {
                List<int> lockTemp = new List<int>();
                for (int j = 0; j < _lockCardsGroupList[i].lockCards.Count; j++)
                {
                    lockTemp.Add(_lockCardsGroupList[i].lockCards[j]);
                }
                DDZGuanEggCardHelper.ConvertServerCardNumToLocal(lockTemp);
                lockCardsGroupTemp.Add(lockTemp);
            }

            yield return DDZGuanEggCardHelperIE.Tips(mycards, unLockCards, lockCardsGroupTemp, topcardsTemp, topCardTypeTemp, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, isTonghuashun);
            tipCard = DDZGuanEggCardHelperIE.allTips.Distinct().ToList();
        }

        /// <summary>
        /// Finds the sibling slot for a new lock group. Type 14 goes first. Other bombs are ordered
        /// by higher bomb type first, then higher card value, and tong hua ties by color. Normal
        /// groups come after the bombs plus a fixed offset of 17, ordered by type ascending and
        /// then value descending.
        /// </summary>
        private int GetSuoPaiGroupTransInsertIndex(SuoPaiCardGroup group)
        {
            if (group.CardType == 14)
            {
                return 0;
            }
            else if (group.CardType == 13)
            {
                if (_suoPaiBombList.Count == 0)
                {
                    return 0;
                }
                // 区分同花顺的炸弹
                // 找小于等于的位置
                for (int i = 0; i < _suoPaiBombList.Count; i++)
                {
                    // Example: existing bombs with bomb types 4 and 2 and a new bomb of type 2.
                    // Slot 0 has a higher type, slot 1 has an equal type and a value not above the
                    // new one, so the index is 1.
                    SuoPaiCardGroup item = _suoPaiBombList[i];
                    if (item.CardType == 14)
                        continue;
                    // 同花顺逻辑
                    if (item.TongHuaColor > 0 && group.TongHuaColor > 0)
                    {
                        // Between two tong hua groups a larger value stays ahead. Equal values are
                        // ordered by color, and a smaller value falls through to the bomb type
                        // test below.
                        if (item.CardValue > group.CardValue)
                        {
                            continue;
                        }
                        else if (item.CardValue == group.CardValue)
                        {
                            if (item.TongHuaColor > group.TongHuaColor)
                            {
                                return i;
                            }
                            else
                            {
                                return i + 1;
                            }
                        }
                        // 依次往后
                    }

                    if (item.BombType < group.BombType)
                    {
                        return i;
                    }
                    else if (item.BombType == group.BombType)
                    {
                        if (item.CardValue > group.CardValue)
                        {
                            continue;
                        }
                        return i;
                    }
                }
                return _suoPaiBombList.Count;
            }
            else
            {
                if (_suoPaiNormalList.Count == 0)
                {
                    // With no normal groups yet, the slot is the bomb count plus 17. Example: 2
                    // bomb groups give 19.
                    return _suoPaiBombList.Count + 16 + 1;
                }
                // 找大于等于的位置
                for (int i = 0; i < _suoPaiNormalList.Count; i++)
                {
                    SuoPaiCardGroup item = _suoPaiNormalList[i];
                    // A new group goes before the first group of a higher type, or before the
                    // first group of the same type whose value is not above its own.
                    if (item.CardType > group.CardType)
                    {
                        return i + _suoPaiBombList.Count + 16 + 1;
                    }
                    else if (item.CardType == group.CardType)
                    {
                        if (item.CardValue <= group.CardValue)
                        {
                            return i + _suoPaiBombList.Count + 16 + 1;
                        }
                    }
                }
                return _suoPaiNormalList.Count + _suoPaiBombList.Count + 16 + 1;
            }
        }

        /// <summary>
        /// 将index转换成_suoPaiNormalList.count的index
        /// 当前给进来的是效果插List的index
        /// </summary>
        /// <param name="originalIndex"></param>
        /// <returns></returns>
        private int GetSuoNormalIndex(int originalIndex)
        {
            // Reverses the offset from GetSuoPaiGroupTransInsertIndex. Example: slot 19 with 2
            // bomb groups gives list index 0.
            return originalIndex - _suoPaiBombList.Count - 16 - 1;
        }
        
        #region 任务相关
        /// <summary>
        /// Hides the task node; called at game_win.
        /// </summary>
        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// True when at least one active selected card is not inside a lock group.
        /// </summary>
        private bool GetIsNormalHandCardsSelect()
        {
            if (myVerticalSelectCardList.Count > 0)
            {
                foreach (var item in myVerticalSelectCardList)
                {
                    if (item.gameObject.activeSelf && item.IsSelecting() && !IsSuoPaiItem(item))
                    {
                        return true;

                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 重置牌桌，有时候会有用，比如桌子解散，但是不会立刻退出至大厅
        /// </summary>
        void ClearTable()
        {
            
            // Resets the operation panels, heads, rank pictures, partner tip and ji pai tip
            // without leaving the view; ReturnFakeTable calls it in team mode.
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            
            myoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            _teamCardTip.SetActiveEx(false);

            tipCom.HideJiPaiTipCard();
        }

    }
}
