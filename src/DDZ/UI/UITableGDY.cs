/*
 * Runs the view for a four-seat GDY card table. initView finds the child components and attaches
 * them: top, tip, bottom, the operation and head components for each seat, the guide, the chip bag
 * and the select panel. It also moves protocol registration from the other game managers over to
 * GDYManager and lays out the seats for wide or normal screens. OnAddListener and OnRemoveListener
 * wire the same set of EventCenter handlers, which then react to buy-coin, reconnect, matching,
 * guide and sniper-anchor events. The shared table state is read from
 * MonoSingleton<GDYManager>.Instance: seat ids, turn flags and the cards on the table. A play
 * starts at the out-card buttons and goes through SendCardsHandler, which collects the selected
 * cards, classifies them with GDYCardAnalyser, and then either sends them to the server or rejects
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public partial class UITableGDY : UITableBaseView
    {
        private Vector2 wideSpace; // 宽屏牌间距
        private Vector2 narrowSpace; // 小屏牌间距

        private Vector3 bombLevel1StandbyLoc;
        private Vector3 bombOthersStandbyLoc;

        /// <summary>
        /// Groups the three level-one bomb standby effect names into one set, so a single Contains
        /// call can tell them apart from the other bomb standby effects.
        /// </summary>
        private HashSet<string> BombLevel1StandbyNames = new HashSet<string>()
        {
            FxName.GDYBombEffect01Standby1,
            FxName.GDYBombEffect01Standby2,
            FxName.GDYBombEffect01Standby3,
        };

        // 各类常用预设 无需register
        private const string CARD_PREFAB =
            "UI/Prefabs/Common/GDY/GDYCardPrefab.prefab";

        private const string CARD_PREFAB_M =
            "UI/Prefabs/Common/GDY/GDYCardOutPrefab.prefab";

        /// <summary>
        /// Asset paths for table effects, declared public so that code outside this class can use
        /// the same paths.
        /// </summary>
        public const string N_XING_ZHA_PREFAB = "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab"; //N星炸特效
        public const string SHANG_LOU_PREFAB = "DDZ_GDY/shanglou2/TableShangLouEffect2.prefab"; //上楼特效
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab"; //瘦吃特效
        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab"; //关门特效
        public const string QIAO_ZHUO_ZI_PREFAB = "DDZ_GDY/qiaozhuozi/TableQiaoZhuoZiEffect.prefab"; //大敲/小桌子特效
        public const string BOMB_ARROW_PREFAB = "DDZ_GDY/bombarrow/TableBombArrowEffect.prefab"; //炸弹发牌
        public const string JUE_SHA_PREFAB = "DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab"; //本局最大炸弹(绝杀)
        public const string DENG_YAN_PREFAB = "DDZ_gandengyan_dengyan_biaoqing/DDZ_gandengyan_dengyan_biaoqing.prefab";


        /// <summary>
        /// These per-seat keys are not asset paths. Each value equals its own constant name, so
        /// they serve only as four distinct keys for the guan-men effect, one per seat.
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
        /// Collects the four per-seat qiao-zhuo-zi keys so one Contains call can test whether a key
        /// is any of the seat variants.
        /// </summary>
        private HashSet<string> QiaoZhuoZiPrefabNames = new HashSet<string>()
        {
            QIAO_ZHUO_ZI_PREFAB_MY,
            QIAO_ZHUO_ZI_PREFAB_RIGHT,
            QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
            QIAO_ZHUO_ZI_PREFAB_LEFT
        };

        private HashSet<string> GuanMenPrefabNames = new HashSet<string>()
        {
            GUAN_MEN_PREFAB_MY,
            GUAN_MEN_PREFAB_RIGHT,
            GUAN_MEN_PREFAB_OPPOSITE,
            GUAN_MEN_PREFAB_LEFT
        };

        /// <summary>
        /// 预订义卡牌Prefab
        /// </summary>
        private GameObject _cardPrefab;

        /// <summary>
        /// SendCardsHandler passes this prefab to OutCardsFront when it draws the cards the player
        /// has just played.
        /// </summary>
        private GameObject _cardPrefab_M;
        private Button btnMaskBg; //半透明阴影

        private GameObject _effectCameraObj; // 特效摄像机
        private Camera _effectCamera;

        /// <summary>
        /// Backing field for playingEffectCount. Write through the property, not this field, so
        /// that the effect camera is switched on or off along with the count.
        /// </summary>
        private int _playingEffectCount;

        private Transform effectPoolTrans;
        private Transform effectPoolBombStandbyTrans;
        private Transform effectPoolBombStandbyTransLeft;
        private Transform effectPoolBombStandbyTransTop;
        private Transform effectPoolBombStandbyTransRight;

        private Transform myCardsTran;
        private Transform myCardsFireTran;
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;

        private List<int> mycards;
        private Dictionary<int, List<int>> mycardZhaDict;
        private List<List<int>> tipCard;
        private int tipIndex;
        /// <summary>
        /// The card views of the player's own hand. SendCardsHandler reads which ones are selected,
        /// uses Count as the hand size for IsGreater, and clears the selection after a rejected
        /// play. The mask button also clears selection on every card.
        /// </summary>
        public List<GDYCardEndgameClickable> mycardslist;
        private Transform lastCardTrans;
        private int dengyanSeatIndex;

        private GDYTopComment topCom;
        private GDYTipComment tipCom;
        private GDYBottomComment bottomCom;
        private Button tuoguanBtn;
        private GameObject targetTask;
        private GameObject shanglouTip;
        private Text shanglouTipText;

        private GDYMyPlayerComment myoperaCom;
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
        private GDYSelectOutCard selectDiverseOutCard;
        private DateTime TempSetOpTime;
        private int nextTime;
        /// <summary>
        /// Set only when a new-round streak pattern has a MinPoint different from its MaxPoint. In
        /// that case the play is not sent, and the pattern is kept here while selectDiverseOutCard
        /// offers the candidate groups.
        /// </summary>
        private StreakPattern _selectableStreakPattern;
        private GDYTableFxCtrl _jdTableFxCtrl;
        private bool lockCards;
        public List<int> basecardShow;
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        private GDYChipBagEff _chipBagCom;
        private Transform targetTaskNode;
        private int perBombValue;
        private bool isShowAnCardSign;

        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private bool gamewin;
        private bool shouldShowTargetTask;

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

        private GDYCardEndgameClickable idnexCards;
        private GDYCardEndgameClickable endindexCards;

        /// <summary>
        /// Tracks how many effects are playing and switches the effect camera to match on every
        /// assignment.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                // Uses Unity's object truthiness, so a missing or destroyed camera counts as
                // false; in that case only the count is stored.
                if (_effectCamera)
                {
                    // At quality 2 or above the camera stays off whatever the count. Below that it
                    // runs only while the count is nonzero: going from 0 to 1 turns it on, and
                    // going from 1 back to 0 turns it off.
                    if (MonoSingleton<UISettingMgr>.Instance.Quality >= 2)
                    {
                        _effectCamera.enabled = false;
                    }
                    else
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                }
            }
        }



        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener. If a handler is added
        /// here without its pair there, the EventCenter singleton keeps calling it after this view
        /// is removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(ClientEvent.GDY_ShowSelectCardsTypeAniEvent,
                showSelectCardsTypeAni);
            // ResumeTable is routed to StartSupei, whose int parameter means this event is sent
            // with a value.
            EventCenter.Instance.Register(ClientEvent.ResumeTable, StartSupei);
            EventCenter.Instance.Register(ClientEvent.GDY_Reconnect2Lobby_Event, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(ClientEvent.GDY_Reconnect2Game_Event, StartNewGame);

            EventCenter.Instance.Register(ClientEvent.GDY_QuickStartError, QuickStartError);
            EventCenter.Instance.Register(ClientEvent.GDY_ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Register(ClientEvent.GDY_BaseHideCardShow, ChangeBaseHideCardShow);

            EventCenter.Instance.Register(ClientEvent.Info_ChipsChange, UpdateMyChipInfo);
            EventCenter.Instance.Register(ClientEvent.GDY_SelectCardPlayCard, SelectedPlayCard);

            //教学
            EventCenter.Instance.Register(ClientEvent.RegisterGuideCantAfford, GuideCantAfford);
            EventCenter.Instance.Register(ClientEvent.RegisterGuideReSelectCards, GuideReSelectCards);

            EventCenter.Instance.Register(ClientEvent.JIE_SHAN_RECEIVE, UpdateDecoratin);
            //爆发高手完成结算
            EventCenter.Instance.Register(ClientEvent.Bf_ReceiveFinalReward, ShowBFReward);
            //爆发高手拿到永久体验
            EventCenter.Instance.Register(ClientEvent.Bf_ReceiveForeverLuckGet, BFChatGetForever);
            EventCenter.Instance.Register(ClientEvent.Bf_ReceiveTryoutInfo, BFChatGetTryOut);

            EventCenter.Instance.Register(ClientEvent.JinbibuzuClose, JinbibuzuClose);
            EventCenter.Instance.Register(ClientEvent.RefrashBuyCoin, RefrashBuyCoin);
            EventCenter.Instance.Register(ClientEvent.SNIPER_ANCHOR_PUSH_MATCH_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Register(ClientEvent.SNIPER_ANCHOR_PUSH_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Register(ClientEvent.SNIPER_ANCHOR_PLAY_EFF, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(ClientEvent.SNIPER_ANCHOR_RADAR_EMPTY, ShowRadarEmpty);

            EventCenter.Instance.Register(ClientEvent.TargetTask_Show, ShowTargetTask);
            EventCenter.Instance.Register(ClientEvent.BANKRUPT_WINDOW, ShowBankruptWindow);
            EventCenter.Instance.Register(ClientEvent.BoomEmoteUpdate,UpdateMyDecoration);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // Drops bbEffectDict together with the listeners when the view stops listening.
            bbEffectDict = null;
            EventCenter.Instance.Unregister(ClientEvent.GDY_ShowSelectCardsTypeAniEvent,
                showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(ClientEvent.ResumeTable, StartSupei);
            EventCenter.Instance.Unregister(ClientEvent.GDY_Reconnect2Lobby_Event, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(ClientEvent.GDY_Reconnect2Game_Event, StartNewGame);
            EventCenter.Instance.Unregister(ClientEvent.GDY_QuickStartError, QuickStartError);
            EventCenter.Instance.Unregister(ClientEvent.GDY_ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Unregister(ClientEvent.GDY_BaseHideCardShow, ChangeBaseHideCardShow);

            EventCenter.Instance.Unregister(ClientEvent.Info_ChipsChange, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(ClientEvent.GDY_SelectCardPlayCard, SelectedPlayCard);

            //教学
            EventCenter.Instance.Unregister(ClientEvent.RegisterGuideCantAfford, GuideCantAfford);
            EventCenter.Instance.Unregister(ClientEvent.RegisterGuideReSelectCards, GuideReSelectCards);

            EventCenter.Instance.Unregister(ClientEvent.JIE_SHAN_RECEIVE, UpdateDecoratin);
            //爆发高手完成结算
            EventCenter.Instance.Unregister(ClientEvent.Bf_ReceiveFinalReward, ShowBFReward);
            //爆发高手拿到永久体验
            EventCenter.Instance.Unregister(ClientEvent.Bf_ReceiveForeverLuckGet, BFChatGetForever);
            EventCenter.Instance.Unregister(ClientEvent.Bf_ReceiveTryoutInfo, BFChatGetTryOut);

            EventCenter.Instance.Unregister(ClientEvent.JinbibuzuClose, JinbibuzuClose);
            EventCenter.Instance.Unregister(ClientEvent.RefrashBuyCoin, RefrashBuyCoin);
            EventCenter.Instance.Unregister(ClientEvent.SNIPER_ANCHOR_PUSH_MATCH_RESULT, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(ClientEvent.SNIPER_ANCHOR_PUSH_GAME_RESULT, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(ClientEvent.SNIPER_ANCHOR_PLAY_EFF, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(ClientEvent.SNIPER_ANCHOR_RADAR_EMPTY, ShowRadarEmpty);

            EventCenter.Instance.Unregister(ClientEvent.TargetTask_Show, ShowTargetTask);
            EventCenter.Instance.Unregister(ClientEvent.BANKRUPT_WINDOW, ShowBankruptWindow);
            EventCenter.Instance.Unregister(ClientEvent.BoomEmoteUpdate,UpdateMyDecoration);
        }

        private void RefrashBuyCoin()
        {
            // paySeatIndex is shifted up by one before it is compared with the seat ids. For
            // example, paySeatIndex 0 matches the seat whose id is 1. If no seat id matches, no
            // head is updated.
            int curSeat = MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (curSeat == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip); // 左家金币+
            }
            else if (curSeat == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip); // 右家金币+
            }
            else if (curSeat == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                // Only the player's own head gets the extra true argument; the other three seats
                // use the one-argument overload.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo.finalChip,
                    true);
            }
            else if (curSeat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<GDYManager>.Instance.tableBuyCoinInfo
                    .finalChip);
            }

        }

        public void JinbibuzuClose()
        {
            // When the not-enough-coins window closes, the start button is shown again and the tip
            // is hidden.
            tipCom.ShowStartBtnAndHideTip();
        }

        private void GuideCantAfford()
        {
            // The null-conditional calls let these guide and reward handlers run before initView
            // has assigned tableGuide and tableBFGetReward; until then they do nothing.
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

        /// <summary>
        /// Builds the table in a fixed order. Global state and message registration come first,
        /// then the child components are found and attached, then the seats are laid out for the
        /// screen width, then the components that depend on the head objects are set up.
        /// Replay-specific hiding comes last.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<GDYManager>.Instance.inTable = true;
            // NameToLayer gives -1 when the project has no layer named UI.
            LayerUI = LayerMask.NameToLayer("UI");

            // 相关的ui组件定位。
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<GDYTableFxCtrl>(gameObject);
            _jdTableFxCtrl._uiTableGDY = this;
            _jdTableFxCtrl._guideUITableGDY = null;
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            tableBFGetReward =
                CommonTools.GetOrAddComponent<TableBFGetReward>(
                    transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);

            // 清理数据
            MonoSingleton<GDYManager>.Instance.ResetInfo();
            // 反注册各种协议
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            //两副牌的牌桌
            MonoSingleton<GDYManager>.Instance.RegisterMsg(null);
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<XLManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();

            //斗地主4-能力牌局
            MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            targetTaskNode = transform.Find("flyParent/taskNode");
            // On wide screens the task node is moved 50 units left of its authored position.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50f, 0f, 0f);
            }
            topCom = transform.Find("TopParent").gameObject.AddComponent<GDYTopComment>();
            topCom.UpdateState((int)ViewState.Normal); //设置状态为进场
            // The target task prefab loads asynchronously, so targetTask stays null until the
            // callback runs. The callback anchors it to the top-right corner at (-250, -40) under
            // topCom and starts it hidden.
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.targetTaskPrefab,
                typeof(GameObject), obj =>
                {
                    targetTask = GameObject.Instantiate(obj as GameObject, topCom.transform);
                    var rect = targetTask.transform as RectTransform;
                    rect.anchorMin = new Vector2(1, 1);
                    rect.anchorMax = new Vector2(1, 1);
                    rect.anchoredPosition = new Vector2(-250f, -40f);
                    targetTask.SetActiveEx(false);
                }));
            tipCom = transform.Find("TipParent").gameObject.AddComponent<GDYTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GDYBottomComment>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState((int)ViewState.Normal);

            tuoguanBtn = transform.Find("BottomParent/BtnCancelRobot").GetComponent<Button>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig");
            // Sends the cancel-robot request and also clears the local robot state at once,
            // without waiting for a reply.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(
                    MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GDYManager>.Instance.mySeatId);
                SetRobot(false);
            });


            shanglouTip = transform.Find("BottomParent/FxPai/shanglouTip").gameObject;
            shanglouTipText = shanglouTip.transform.Find("Text").GetComponent<Text>();

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GDYMyPlayerComment>();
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
            myPlayerHead.SetMyPlayerNormalInfo();

            // Both the active and the inactive out-card buttons run the same handler, so whether a
            // play is accepted is decided only by the rule check in SendCardsHandler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => { SendCardsHandler(); });
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });
            selectDiverseOutCard = CommonTools.GetOrAddComponent<GDYSelectOutCard>(transform.Find("TableSelectOutCard")
                .gameObject);
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A click on the shaded mask closes any block, stops the guide, may send a play, and
            // then clears every card selection.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (Button btn) =>
            {
                EventCenter.Instance.SendEvent(ClientEvent.CLOSE_BLOCK);

                tableGuide.ToStopGuide();

                // The empty play is sent only when all three hold: it is my turn, the round is not
                // new, and the server flag canCatchCardsServer is 0. In that case the bomb
                // multiplier display is reset to zero.
                if (MonoSingleton<GDYManager>.Instance.isMyOutTurn &&
                    !MonoSingleton<GDYManager>.Instance.isNewRound &&
                    MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 0)
                {
                    // An empty card list is sent as the play, with the current ccrc from
                    // GDYManager.
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                        MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                        MonoSingleton<GDYManager>.Instance.mySeatId,
                        MonoSingleton<GDYManager>.Instance.ccrc);
                    myoperaCom.ShowBombMultiRoot(0, 0, false);
                }
                selectDiverseOutCard.gameObject.SetActive(false);
                // With no cards in hand the handler stops after hiding the select panel, because
                // there is no selection to clear.
                if (mycardslist.Count <= 0)
                {
                    return;
                }

                foreach (var card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
            }, true, true);

            // On wide screens only the player's own head is moved. On normal screens the other
            // three heads and their operation components are also moved under the NormalScreen
            // holders, which changes their positions on screen.
            Transform myPlayerHolder = null;
            if (GameCommon.IsWideScreen())
            {
                myPlayerHolder = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerHolder = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftHolder = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightHolder = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform oppositeHolder = transform.Find("OtherHeadParent/OppositeNormalScreen");

                Transform leftOpeHolder = transform.Find("Operatings/LeftNormalScreen");
                Transform rightOpeHolder = transform.Find("Operatings/RightNormalScreen");
                Transform oppositeOpeHolder = transform.Find("Operatings/OppositeNormalScreen");

                leftoperaCom.transform.SetParent(leftOpeHolder);
                rightoperaCom.transform.SetParent(rightOpeHolder);
                oppositeoperaCom.transform.SetParent(oppositeOpeHolder);

                leftPlayerHead.transform.SetParent(leftHolder);
                rightPlayerHead.transform.SetParent(rightHolder);
                oppositePlayerHead.transform.SetParent(oppositeHolder);
            }

            // This runs on both branches, so the player's own head always ends up under the holder
            // chosen for the screen width.
            myPlayerHead.transform.SetParent(myPlayerHolder);

            // 隐藏或显示相关组件
            if (!MonoSingleton<GDYManager>.Instance.inQuene)
            {
                tipCom.UpdateState((int)ViewState.Normal);
                if (!MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    topCom.fakeTableBuyPanel.ShowPanel(true);
                }
            }
            else
            {
                tipCom.UpdateState((int)ViewState.Querying);
            }

            MonoSingleton<GDYManager>.Instance.innerTable = 0;

            // 发送魔法道具表情相关
            magicFaceCom = transform.Find("MagicExpressionCom")
                .gameObject.AddComponent<UIMagicFaceCom>();
            // Must run after all four head components exist, because it reads the send and receive
            // magic positions from each of them.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
                oppositePlayerHead.magicSendPos, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos,
                rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);
            // 地主猫
            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();
            // 地主牌
            dizhuCardFlyCom = transform.gameObject.AddComponent<GDYLandlordCard>();

            // 有关loc的相关
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            oppositePlayerHead.ChangeAiHeadShow(false);

            _chipBagCom = transform.Find("ChipBag").gameObject.AddComponent<GDYChipBagEff>();

            //剩余牌数showobj
            InitCardNum();

            //夺宝奇兵回调
            InitDuoBao();

            //搓牌出来的地方
            InitCuoPai();

            // 初始化发牌位置
            InitSendCardTrans();

            // The sniper-anchor effect object is looked up by name under the Fx node, and any open
            // sniper-anchor popup is closed.
            FXBox = transform.Find("Fx");
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            // Replays hide the tip panel, the player's own head and the return button, since there
            // is no local player to act.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                tipCom.gameObject.SetActiveEx(false);
                myPlayerHead.gameObject.SetActiveEx(false);
                topCom.SetReturnBtnActive(false);
            }
        }

        /// <summary>
        /// 使用的牌局的子弹数量(用以给界面调用)
        /// </summary>
        public int GetNowTrickBombNum()
        {
            // Reads the bomb count from the chip bag component that initView creates. Called
            // before initView, _chipBagCom is null and this throws a NullReferenceException.
            return _chipBagCom.BombNum;
        }


        /// <summary>
        /// 玩家金币不够在牌桌返回 清理之前的评级
        /// </summary>
        private void ReturnFakeTable()
        {
            // Puts the tip and top views back into the Init state, clears the refund display on
            // all four heads, and hides the top laizi and the card-count display.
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
        /// 开始匹配
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            // Resets the table for a new match in order. First it closes the result windows, then
            // resets the operation components, heads and fly components, ends any sniper effect,
            // and switches the views to Querying before clearing the data. The radar view opens
            // only when a match result with a positive streamerId exists.
            ClearWinds(); //清理定局和结算界面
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
            tipCom.ShowRoomDesc();
            ClearDatas();
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>(null, null);
            }
        }

        private void SendCardsHandler()
        {
            // Turns the current selection into a play request, or refuses it, depending on the
            // GDYCardAnalyser checks against the cards on the table.
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var go = MonoSingleton<GDYManager>.Instance;
            List<int> outlist = new List<int>();
            foreach (var j in mycardslist)
            {
                // Cards that are selected but have an inactive GameObject are left out of the
                // play.
                if (j.IsSelected() && j.gameObject.activeSelf)
                {
                    outlist.Add(j.cardnum);
                }
            }

            CardPattern curPattern;
            // In a new round the cards on the table are ignored, so any valid pattern can lead.
            var cardsOnTable = go.isNewRound ? new List<int>() : go.topcards;

            // pid is -1 when nothing is on the table, and otherwise the top card point. For
            // example, in a new round the list is empty, so pid is -1 even if topCardPoint still
            // holds an old value.
            int pid = cardsOnTable.Count == 0 ? -1 : go.topCardPoint;
            // -1 is passed to GetPattern as the laizi argument, so the pattern is worked out only
            // from the selected cards and allWildSet.
            int laizi = -1;

            curPattern = GDYCardAnalyser.GetPattern(outlist, go.allWildSet, laizi);

            // When leading with a streak whose MinPoint and MaxPoint differ, nothing is sent. The
            // candidate groups go to selectDiverseOutCard and the pattern is kept in
            // _selectableStreakPattern.
            if (go.isNewRound && curPattern is StreakPattern)
            {
                var curStreakP = curPattern as StreakPattern;
                if (curStreakP.MinPoint != curStreakP.MaxPoint)
                {
                    _selectableStreakPattern = curStreakP;
                    selectDiverseOutCard.SetAllCandidateGroups(curStreakP);
                    return;
                }
            }


            // IsGreater gets the pattern, the selected cards, the current hand size, the cards on
            // the table, pid and the wild set. Only a true result sends the play.
            if (GDYCardAnalyser.IsGreater(curPattern, outlist, mycardslist.Count, cardsOnTable, pid, go.allWildSet))
            {
                TableMsgSender.Instance.SendMsg_PlayCard(outlist, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    go.tableInfo.tableId, go.mySeatId, go.ccrc);
                if (myoperaCom != null)
                {
                    // The played cards are drawn at once with the out-card prefab, without waiting
                    // for the server's reply.
                    myoperaCom.OutCardsFront(outlist, curPattern, mycardslist, _cardPrefab_M);
                }
            }
            else
            {
                // A refused play shows a tip and clears the selection on every hand card, so the
                // player starts choosing again.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var j in mycardslist)
                {
                    j.SetSelected(false, true);
                }
            }
        }
    }
}
