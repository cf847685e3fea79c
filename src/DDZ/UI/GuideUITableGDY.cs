/*
 * Runs the guided tutorial table for this card game. initView finds the child objects, attaches
 * the top, tip, bottom, per-seat operation and head components, and wires the buttons. It also
 * unregisters the message handlers of the other game managers so that only GDYManager's handlers
 * stay registered. The out-card buttons gather the selected cards in mycardslist and check them
 * against the table's top cards before sending a play request. The hint button steps through
 * tipCard using tipIndex. OnEnable reads bottomCom.tiaofuObj, which only initView assigns, so
 * initView has to run before the view is enabled.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using TableState = DDZ.Table.TableState;

namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {
        private Vector2 wideSpace = new Vector2(170, 0);
        private Vector2 narrowSpace = new Vector2(90, 0);

        private Vector3 bombLevel1StandbyLoc = new Vector3(0, 250, 0);
        private Vector3 bombOthersStandbyLoc = new Vector3(400, 0, 0);

        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>
        {
            "王炸", "四条", "n星炸弹", "2205", "双王炸弹"
        };

        private const string CARD_PREFAB = "UI/Prefabs/Common/GDY/GDYCardPrefab.prefab";
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/GDY/GDYCardOutPrefab.prefab";


        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab";
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab";

        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";
        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab";

        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string>()
        {
            "DDZ_gandengyan_qiaozhuozi"
        };

        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab";
        public const string JUE_SHA_PREFAB = "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab";
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";

        private HashSet<string> GuanMenPrefabNames = new HashSet<string>()
        {
            "DDZ_gandengyan_guanmen",
            "DDZ_gandengyan_Zhadanfanzha"
        };

        /// <summary>
        /// The value of each of these constants equals its own name, so they act as lookup keys
        /// rather than asset paths like the constants above.
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";
        public const string QIAO_ZHUO_ZI_PREFAB_MY = "QIAO_ZHUO_ZI_PREFAB_MY";
        public const string QIAO_ZHUO_ZI_PREFAB_RIGHT = "QIAO_ZHUO_ZI_PREFAB_RIGHT";

        public const string QIAO_ZHUO_ZI_PREFAB_OPPOSITE = "QIAO_ZHUO_ZI_PREFAB_OPPOSITE";
        public const string QIAO_ZHUO_ZI_PREFAB_LEFT = "QIAO_ZHUO_ZI_PREFAB_LEFT";

        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;

        private Button btnMaskBg;

        private GameObject _effectCameraObj;
        private Camera _effectCamera;

        /// <summary>
        /// Backing field for playingEffectCount; assign through the property so the effect camera
        /// state is updated.
        /// </summary>
        private int _playingEffectCount;

        /// <summary>
        /// Every assignment re-evaluates the effect camera. When the quality setting is below 2,
        /// the camera renders only while the count is non-zero; at 2 or above it is switched off
        /// whatever the count. For example, at quality 1 a count going from 1 to 0 disables it,
        /// while at quality 2 a count of 3 still leaves it disabled.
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
                
                // Unity's bool conversion on the camera skips the toggle when the camera was never
                // assigned or has been destroyed.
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
        private Transform effectPoolBombStandbyTrans;
        private Transform effectPoolBombStandbyTransLeft;
        private Transform effectPoolBombStandbyTransTop;
        private Transform effectPoolBombStandbyTransRight;

        private Transform myCardsTran = null;
        private Transform myCardsFireTran = null;
        private Transform myBombSelectFrameTran = null;
        private Transform mySelectFrameTran = null;

        private List<int> mycards;
        private Dictionary<int, List<int>> mycardZhaDict;
        private List<List<int>> tipCard;
        /// <summary>
        /// Index in tipCard of the next hint group that TipCards will select; TipCards resets it to
        /// 0 once it has passed the last group.
        /// </summary>
        private int tipIndex;
        /// <summary>
        /// The hand card components on screen. The out-card handler, the hint handler and the mask
        /// button all walk this list, and only active cards count as still in hand.
        /// </summary>
        private List<GDYCardEndgameClickable> mycardslist = new List<GDYCardEndgameClickable>();
        private Transform lastCardTrans;
        private int dengyanSeatIndex;
        private GDYTopComment topCom;
        private GDYTipComment tipCom;
        private GDYBottomComment bottomCom;
        private Button tuoguanBtn;
        private GuideGDYMyPlayerComment myoperaCom;
        private GDYRightPlayerComment rightoperaCom;
        private GDYLeftPlayerComment leftoperaCom;
        private GDYOppositePlayerComment oppositeoperaCom;
        private GDYHeadPlayerInfo leftPlayerHead;
        private GDYHeadPlayerInfo rightPlayerHead;
        private GDYHeadPlayerInfo myPlayerHead;
        private GDYHeadPlayerInfo oppositePlayerHead;
        private UIMagicFaceCom magicFaceCom;
        public UIDizhuMaoFly dizhuMaoFlyCom;
        private GDYLandlordCard dizhuCardFlyCom;
        private bool isinitfinsh;
        private bool canNext;
        private bool tuoguan;


        /// <summary>
        /// Each Register here has a matching Unregister with the same handler in OnRemoveListener.
        /// A new subscription needs its counterpart added there too, or the handler stays
        /// registered after the view removes its listeners.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(LocalSocketEvent.UpdateSelectedCad, showSelectCardsTypeAni);
            EventCenter.Instance.Register(TableSocketEvent.CatchCat, StartSupei);
            EventCenter.Instance.Register(LocalSocketEvent.Reconnent2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(LocalSocketEvent.NewGameNotice, StartNewGame);
            EventCenter.Instance.Register(LocalSocketEvent.QuickStartError, QuickStartError);
            EventCenter.Instance.Register(LocalSocketEvent.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Register(TableSocketEvent.UpdateHideCardShow, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(LocalSocketEvent.RefreshMyChipInfo, UpdateMyChipInfo);
            EventCenter.Instance.Register(TableSocketEvent.WaitingPlayCard, SelectedPlayCard);

            EventCenter.Instance.Register(DDZEventType.GuideCantAfford, GuideCantAfford); //无法出完
            EventCenter.Instance.Register(DDZEventType.GuideReSelectCards, GuideReSelectCards); //检查牌型错误
            EventCenter.Instance.Register(UI_EVENT.REFRESH_DECORATION, UpdateDecoratin);

            EventCenter.Instance.Register(BFUIEvent.BF_GetReward, ShowBFReward);
            EventCenter.Instance.Register(BFUIEvent.BF_GetForever, BFChatGetForever);
            EventCenter.Instance.Register(BFUIEvent.BF_TryOut, BFChatGetTryOut);
            EventCenter.Instance.Register(TableSocketEvent.TableJinBiBuZu, JinbibuzuClose);

            EventCenter.Instance.Register(TableSocketEvent.StreamerRefreshCoin, RefrashBuyCoin);
            
            EventCenter.Instance.Register(UIEvent.SNIPER_ANCHOR_MATCH_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Register(UIEvent.SNIPER_ANCHOR_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEvent.SNIPER_ANCHOR_PLAY_SNIPER_EFFECT, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEvent.SNIPER_ANCHOR_SELECTABLE_EMPTY_TIP, ShowRadarEmpty);
            EventCenter.Instance.Register(Define.GuideEvents.SELECT_GUIDE_CARDS, SetGuideSelectCards);
        }


        /// <summary>
        /// Drops bbEffectDict first, then removes exactly the handlers that OnAddListener
        /// registered.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            bbEffectDict = null;
            EventCenter.Instance.Unregister(LocalSocketEvent.UpdateSelectedCad, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(TableSocketEvent.CatchCat, StartSupei);
            EventCenter.Instance.Unregister(LocalSocketEvent.Reconnent2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(LocalSocketEvent.NewGameNotice, StartNewGame);
            EventCenter.Instance.Unregister(LocalSocketEvent.QuickStartError, QuickStartError);
            EventCenter.Instance.Unregister(LocalSocketEvent.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Unregister(TableSocketEvent.UpdateHideCardShow, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(LocalSocketEvent.RefreshMyChipInfo, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(TableSocketEvent.WaitingPlayCard, SelectedPlayCard);
            
            EventCenter.Instance.Unregister(DDZEventType.GuideCantAfford, GuideCantAfford); //无法出完
            EventCenter.Instance.Unregister(DDZEventType.GuideReSelectCards, GuideReSelectCards); //检查牌型错误
            EventCenter.Instance.Unregister(UI_EVENT.REFRESH_DECORATION, UpdateDecoratin);

            EventCenter.Instance.Unregister(BFUIEvent.BF_GetReward, ShowBFReward);
            EventCenter.Instance.Unregister(BFUIEvent.BF_GetForever, BFChatGetForever);
            EventCenter.Instance.Unregister(BFUIEvent.BF_TryOut, BFChatGetTryOut);
            EventCenter.Instance.Unregister(TableSocketEvent.TableJinBiBuZu, JinbibuzuClose);
            
            EventCenter.Instance.Unregister(TableSocketEvent.StreamerRefreshCoin, RefrashBuyCoin);
            
            EventCenter.Instance.Unregister(UIEvent.SNIPER_ANCHOR_MATCH_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEvent.SNIPER_ANCHOR_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEvent.SNIPER_ANCHOR_PLAY_SNIPER_EFFECT, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(UIEvent.SNIPER_ANCHOR_SELECTABLE_EMPTY_TIP, ShowRadarEmpty);
            EventCenter.Instance.Unregister(Define.GuideEvents.SELECT_GUIDE_CARDS, SetGuideSelectCards);
        }

        /// <summary>
        /// paySeatIndex is shifted up by one before it is compared with GDYManager's seat ids. For
        /// example, a paySeatIndex of 2 matches the seat whose id is 3. Only the matching head has
        /// its gold set to finalChip, and the player's own head gets an extra true argument. If no
        /// seat id matches, no head changes.
        /// </summary>
        private void RefrashBuyCoin()
        {
            //赎金结算
            int payindex = MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (payindex == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip);
            }   else if (payindex == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip);
            }else if (payindex == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip,true);
            } else if (payindex == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip);
            }
        }

        /// <summary>
        /// Handler for TableJinBiBuZu; it only makes the start button visible again.
        /// </summary>
        public void JinbibuzuClose()
        {
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// tableGuide is assigned in initView; the null-conditional call turns this handler into a
        /// no-op if the event arrives before then.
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
        /// Same null-conditional pattern: nothing happens until initView has found the reward
        /// component.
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
        /// Keeps the new-round streak whose MinPoint and MaxPoint differ while the selector offers
        /// the player its candidate groups.
        /// </summary>
        private StreakPattern _selectableStreakPattern;
        
        private GDYTableFxCtrl _jdTableFxCtrl = null;

        private bool lockCards = false;

        private GDYSelectOutCard selectDiverseOutCard;

        public List<int> basecardShow = new List<int>() {0, 0, 0};
        private bool _usedBaseCardItem = false;

        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        private GDYChipBagEff _chipBagCom;

        private Transform targetTaskNode;


        System.DateTime TempSetOpTime = default(System.DateTime);
        int nextTime = -1;
        private int perBombValue = 0;
        private bool isShowAnCardSign = false;
        //狙神主播动画root节点
        private Transform FXBox = null;
        private GameObject sniperAnchorFx = null; //狙击动画资源
        private GameObject sniperAnchorObj = null; //狙击动画实例
        private GuideUIComment guideUIComment;

        private GameObject cardNumObj;
        private Text cardNumText;
        private Transform nodeDuobao;
        private Transform topLaizi;
        private Image topLaiziPoint;
        private Transform duobaoTitle;
        private Transform duobaoBg;
        private Transform duobaoTipTxt;
        private int LayerUI;
        private Transform _nodeCuoPai;
        private Transform _cardShow;
        private Transform _cardBack;
        private int cuopaiCardNum;
        public GameObject cuoPaiGo;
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
        public List<GameObject> guideSelectCards;
        private GDYCardEndgameClickable idnexCards;
        private GDYCardEndgameClickable endindexCards;

        /// <summary>
        /// Builds the view in order: table flags, fx controller, guide and reward panels, manager
        /// message registration, child components, button wiring, layout by screen width, and the
        /// last helper inits. Later steps use the components found earlier, for example
        /// magicFaceCom takes positions from all four heads.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<GDYManager>.Instance.inTable = true;
            // NameToLayer returns -1 if no layer is named "UI".
            LayerUI = LayerMask.NameToLayer("UI");

            _jdTableFxCtrl = CommonTools.GetOrAddComponent<GDYTableFxCtrl>(gameObject);
            // The fx controller has a slot for each table view type. The normal slot is cleared so
            // that the controller references only this guide view.
            _jdTableFxCtrl._uiTableGDY = null;
            _jdTableFxCtrl._guideUITableGDY = this;

            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);

            // Resets GDYManager, then removes the message handlers of every other game manager
            // listed and registers GDYManager's. This way only this mode's handlers react to
            // incoming table messages.
            MonoSingleton<GDYManager>.Instance.ResetInfo();
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.RegisterMsg(null);
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<XLManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            targetTaskNode = transform.Find("flyParent/taskNode");
            // On wide screens the task node is moved 50 units to the left of its prefab position.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }

            // These components are added with AddComponent rather than GetOrAddComponent, so
            // running initView a second time would add duplicate components to the same objects.
            topCom = transform.Find("TopParent").gameObject.AddComponent<GDYTopComment>();
            topCom.UpdateState((int)ViewState.Normal);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<GDYTipComment>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GDYBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState((int)ViewState.Normal);

            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            // Sends the cancel-robot message with the current room, table and own seat. It then
            // clears robot mode locally straight away, without waiting for a reply.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GDYManager>.Instance.mySeatId);
                SetRobot(false);
            });

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GuideGDYMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<GDYRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<GDYLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject
                .AddComponent<GDYOppositePlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject
                .AddComponent<GDYHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject
                .AddComponent<GDYHeadPlayerInfo>();
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject
                .AddComponent<GDYHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<GDYHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // Both the inactive and the active out-card buttons go to SendCardsHandler, so the
            // same validation applies whichever one is showing.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(delegate (){ SendCardsHandler();});
            myoperaCom.activeOutCardBtn.onClick.AddListener(delegate () { SendCardsHandler(); });

            myoperaCom.unactiveHintBtn.onClick.AddListener(delegate (){ TipCards();});

            // The candidate-group selector is initialised while active and then hidden. It stays
            // hidden until SendCardsHandler passes it a streak with several readings.
            selectDiverseOutCard = CommonTools.GetOrAddComponent<GDYSelectOutCard>(transform.Find("TableSelectOutCard").gameObject);
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();


            // Tapping the background stops the guide and may send a play request. It then hides
            // the selector and deselects every hand card.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                tableGuide.ToStopGuide();
                if(MonoSingleton<GDYManager>.Instance.isMyOutTurn && !MonoSingleton<GDYManager>.Instance.isNewRound && MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 0) //我要出牌，新一轮的时候，可以不出牌
                {
                    EventCenter.Instance.SendEvent(LocalSocketEvent.PlayCardRequest);
                }
                selectDiverseOutCard.gameObject.SetActive(false);

                // With an empty hand the early return comes only after the selector has already
                // been hidden.
                if (mycardslist.Count <= 0)
                    return;

                foreach (var item in mycardslist)
                {
                    item.SetSelected(false, true);
                }
            });

            Transform t;
            // Wide screens keep the other seats where the prefab puts them. Normal screens move
            // the three opponents' operation and head objects under the NormalScreen containers.
            // The player's own head is moved under the container chosen in both cases.
            if (GameCommon.IsWideScreen())
            {
                t = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                t = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform lChild = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rChild = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform oChild = transform.Find("OtherHeadParent/OppositeNormalScreen");
                Transform lOpChild = transform.Find("Operatings/LeftNormalScreen");
                Transform rOpChild = transform.Find("Operatings/RightNormalScreen");
                Transform oOpChild = transform.Find("Operatings/OppositeNormalScreen");

                leftoperaCom.transform.SetParent(lOpChild);
                rightoperaCom.transform.SetParent(rOpChild);
                oppositeoperaCom.transform.SetParent(oOpChild);
                leftPlayerHead.transform.SetParent(lChild);
                rightPlayerHead.transform.SetParent(rChild);
                oppositePlayerHead.transform.SetParent(oChild);
            }
            myPlayerHead.transform.SetParent(t);
            // When GDYManager is not queuing, the tip panel shows its normal state and the fake
            // table buy panel opens; otherwise the tip panel shows the querying state.
            if (!MonoSingleton<GDYManager>.Instance.inQuene)
            {
                tipCom.UpdateState((int)ViewState.Normal);
                topCom.fakeTableBuyPanel.ShowPanel(true);
            }
            else
            {
                tipCom.UpdateState((int)ViewState.Querying);
            }

            MonoSingleton<GDYManager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();

            // Send positions come first and receive positions second, each in the order own, left,
            // right, opposite.
            magicFaceCom.Init(myPlayerHead.magicSendPos,
                leftPlayerHead.magicSendPos,
                rightPlayerHead.magicSendPos,
                oppositePlayerHead.magicSendPos,

                myPlayerHead.magicGetPos,
                leftPlayerHead.magicGetPos,
                rightPlayerHead.magicGetPos,
                oppositePlayerHead.magicGetPos);

            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            dizhuCardFlyCom = transform.gameObject.AddComponent<GDYLandlordCard>();

            // Transform.Find returns null for a missing path, so these references are null if the
            // prefab lacks the node.
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<GDYChipBagEff>();

            // These helpers run after every component above exists, because they may use them.
            InitCardNum();
            InitDuoBao();
            InitCuoPai();
            InitSendCardTrans();

            //狙神主播
            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            // TryAddComponent reuses an existing GuideUIComment if there is one, and the object is
            // then forced active.
            guideUIComment = transform.Find("GuideUIComment").gameObject.TryAddComponent<GuideUIComment>();
            guideUIComment.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Reads the bomb count from the chip bag component, which is only set once initView has
        /// run.
        /// </summary>
        public int GetNowTrickBombNum()
        {
            return _chipBagCom.BombNum;
        }

        #region 收包处理

        /// <summary>
        /// Returns the table to its initial state: tip and top panels go to Init, all four heads
        /// reset their refund display, and the top wild marker and card count are hidden.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState((int)ViewState.Init);
            topCom.UpdateState((int)ViewState.Init);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            oppositePlayerHead.ResetRefund();
            HideTopLaizi();
            CloseCardNum();
        }

        /// <summary>
        /// Prepares the table for a new match. It closes windows and the result panel, puts all
        /// four operation panels into Normal, and resets heads and fly effects. It ends any sniper
        /// effect, switches the tip, bottom and top panels to Querying, and hides the fake table
        /// buy panel before clearing the round data.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            myoperaCom.UpdateState((int)ViewState.Normal);
            leftoperaCom.UpdateState((int)ViewState.Normal);
            rightoperaCom.UpdateState((int)ViewState.Normal);
            oppositeoperaCom.UpdateState((int)ViewState.Normal);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            dizhuCardFlyCom.Reset();
            SniperEnd();

            tipCom.UpdateState((int)ViewState.Querying);
            bottomCom.UpdateState((int)ViewState.Querying);
            topCom.UpdateState((int)ViewState.Querying);
            topCom.fakeTableBuyPanel.ShowPanel(false);

            ClearDatas();
            
            //检查是否需要弹窗
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
        }


        #endregion

        #region 界面事件

        /// <summary>
        /// Validates the selected cards before raising PlayCardRequest. On a play that fails
        /// validation, every card is deselected so the player starts the selection again.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Only cards that are both selected and active count, so cards already played and
            // hidden are ignored.
            List<int> selectedNums = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectedNums.Add(item.cardnum);
                }
            }
            // On a new round there is nothing to beat: the comparison list is empty and topPoint
            // becomes -1. Otherwise the current top cards and topCardPoint are used.
            List<int> topCardToCompare = MonoSingleton<GDYManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<GDYManager>.Instance.topcards;
            int topPoint = topCardToCompare.Count == 0 ? -1 : MonoSingleton<GDYManager>.Instance.topCardPoint;

            // The pattern is read with GDYManager's wild-card set, so the same card numbers can
            // produce different patterns depending on that set.
            CardPattern pattern = GDYCardAnalyser.GetPattern(selectedNums, MonoSingleton<GDYManager>.Instance.allWildSet);
            // On a new round, a streak whose MinPoint differs from MaxPoint can be read in more
            // than one way. It goes to the selector so the player can choose a group, and nothing
            // is sent yet.
            if (MonoSingleton<GDYManager>.Instance.isNewRound && pattern is StreakPattern)
            {
                var streakPattern = pattern as StreakPattern;
                if (streakPattern.MinPoint != streakPattern.MaxPoint)
                {
                    _selectableStreakPattern = streakPattern;
                    selectDiverseOutCard.SetAllCandidateGroups(streakPattern);
                    return;
                }
            }
            // IsGreater also receives the hand size. The request event carries no cards itself.
            if (GDYCardAnalyser.IsGreater(pattern, selectedNums, mycardslist.Count, topCardToCompare, topPoint,
                MonoSingleton<GDYManager>.Instance.allWildSet))
            {
                EventCenter.Instance.SendEvent(LocalSocketEvent.PlayCardRequest);
            }
            else
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false, true);
                }
            }
        }

        /// <summary>
        /// Each press first clears the selection, then selects the current hint group.
        /// </summary>
        private void TipCards()
        {
            foreach (var item in mycardslist)
            {
                item.SetSelected(false, true);
            }

            if (tipCard.Count > 0 && tipIndex < tipCard.Count)
            {
                // For each number in the group, the first active card with that number that is not
                // yet selected gets selected. A group of [5, 5] therefore picks two different
                // fives.
                foreach (var a in tipCard[tipIndex])
                {
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        if (mycardslist[i].cardnum == a && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected())
                        {
                            mycardslist[i].SetSelected(true, true);
                            break;
                        }
                    }
                }
                tipIndex += 1;
            }
            else
            {
                // Once every group has been shown, the next press only resets the index and
                // selects nothing. With two groups, presses select group 0, then group 1, then
                // nothing, then group 0 again.
                if (tipCard.Count > 0 && tipIndex == tipCard.Count)
                    tipIndex = 0;
            }
        }

        #endregion


        #region 动画重置

        /// <summary>
        /// Lays out the bottom strip, starts audio and resource loading, sets up the card effect
        /// manager and the play mode, then opens any pending sniper-anchor popups.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.TryAddComponent<UIViewResize>();
            // The view's left offset is used as the horizontal position of the bottom strip, which
            // sits at a height of 145.
            var width = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(width, 145f);
            // The bottom background is stretched to the full screen width at a fixed height of 62.
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta =
                new Vector2(Screen.width, 62f);
            bottomCom.tiaofuObj.SetActiveEx(false);

            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // Both loading coroutines are started here and run alongside each other; this method
            // does not wait for them.
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());

            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
	        
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<TableManager>.Instance.CurPlayMode = "gandengyan";

            //关闭主播界面
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            //检查是否需要弹窗
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            //检查 足迹匹配
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null &&
                Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }

            // Cleared after the check so that the miss popup does not open again on the next
            // enable unless new miss info is set.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        }
        #endregion
    }
}
