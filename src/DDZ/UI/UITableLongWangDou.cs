/*
 * Drives the table screen for the LongWangDou card mode: it builds the table layout, wires button
 * and event handlers, and reacts to anchor-match and anchor-result events by opening the matching
 * pop-up windows. initView must run first; it finds the child nodes by path, attaches the top,
 * tip, bottom, operating and head components, and hands LongWangDou table messages to LWDManager
 * while the other modes' managers listed there stop listening. OnAddListener and OnRemoveListener
 * form a pair: each event registered in one is unregistered in the other, and both call the base
 * class first. Most handlers read their data from singleton managers rather than from event
 * arguments, so those managers must already hold the result before the event fires. The effect
 * counter is shared by all effect senders through one event, and its setter switches the effect
 * camera on and off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using Spine;
using Spine.Unity;

namespace DDZ.UI
{
    /// <summary>
    ///        桌子功能模块(同桌娱乐)。
    /// </summary>
    public partial class UITableLongWangDou : UITableBaseView
    {
        //界面常量
        private const string CARD_PREFAB = "UI/Prefabs/View/UITableLWD/LWDCardPrefab.prefab"; //卡牌预设路径
        /// <summary>
        /// Path of the out-card variant of the card prefab, kept next to CARD_PREFAB.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/View/UITableLWD/LWDCardOutPrefab.prefab"; //卡牌预设路径

        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        /// <summary>
        /// The "jizha" node and its four BombCount_1 to BombCount_4 children; initView looks them
        /// up by fixed path, so renaming those nodes makes the lookup fail during initView.
        /// </summary>
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        
        /// <summary>
        /// Selection frames for the own player, found by name in initView ("MyBombSelectFrame" and
        /// "MySelectFrame").
        /// </summary>
        private Transform myBombSelectFrameTran;
        private Transform mySelectFrameTran;
        
        private GameObject chaoyueVoiceObj;
        
        /// <summary>
        /// Clicking it closes open panels, stops the table guide, may send an empty play, and then
        /// clears the selection on every hand card; see its handler in initView.
        /// </summary>
        private Button btnMaskBg;
        /// <summary>
        /// 出牌火状态特效节点
        /// </summary>
        private Transform myCardsFireTran;
        /// <summary>
        /// 出牌是卡牌飞行的特效
        /// </summary>
        private Transform myCardsEffTran;

        private Transform myCardsTips;
        /// <summary>
        /// Root of the own hand's card objects ("MyHandCard"); myCardsTips is the sibling
        /// "MyHandCardTips" node.
        /// </summary>
        private Transform myCardsTran;

        private List<int> mycards = new List<int>();
        private List<int> mycardZhaList = new List<int>();

        private List<List<int>> tipCard = new List<List<int>>();
        private int tipIndex = 0;

        //公用组件
        private LWDTopComment topCom;
        /// <summary>
        /// Its startBtn is the button that JinbibuzuClose shows again.
        /// </summary>
        private LWDTipComment tipCom;

        private Text roomDesc;

        /// <summary>
        /// Its competitionInfo child is shown or hidden by RefrashCompetitionInfo.
        /// </summary>
        private LWDBottomComment bottomCom;

        private Transform effectPoolTrans;
        /// <summary>
        /// Static, so it is shared by every instance of this view, but initView replaces it with a
        /// new empty dictionary each time a table is set up.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;

        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// Count of effects playing right now; always change it through playingEffectCount so that
        /// the effect camera is switched along with it.
        /// </summary>
        private int _playingEffectCount = 0;
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            // The camera is only touched when it exists; when it is null, only the count is
            // stored.
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    // Quality below 2: the camera runs only while at least one effect plays.
                    // Example: the count goes from 0 to 1 and the camera turns on; it goes back to
                    // 0 and the camera turns off. At quality 2 or higher the camera stays off
                    // whatever the count.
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
        /// Per-seat components that handle played cards and the own player's buttons. initView adds
        /// them to the Operatings/MyPlayer, RightPlayer and LeftPlayer nodes.
        /// </summary>
        private LWDMyPlayerComment myoperaCom;
        private LWDRightPlayerComment rightoperaCom;
        private LWDLeftPlayerComment leftoperaCom;

        //玩家头像信息
        private LWDHeadPlayerInfo leftPlayerHead;
        /// <summary>
        /// Head panels for the other two seats and for the own seat. RefrashBuyCoin, the magic-face
        /// setup and the sniper effect choose among them by seat.
        /// </summary>
        private LWDHeadPlayerInfo rightPlayerHead;
        private LWDHeadPlayerInfo myPlayerHead;
        //魔法表情
        private UIMagicFaceCom magicFaceCom;

        private UIDizhuMaoFly dizhuMaoFlyCom;

        private bool isinitfinsh = false;
        private bool canNext = false;//是否可以进入下一个界面
        private bool tuoguan = false;//是否托管状态

        /// <summary>
        /// initView sets it up with Init and then hides it.
        /// </summary>
        private LWDSelectDiverseOutCard selectDiverseOutCard;
        private List<CardGroup> _selectableAllCardGroup;

        private System.DateTime TempSetOpTime = new System.DateTime(1970, 1, 1);
        private int nextTime = 8;

        /// <summary>
        /// Effect controller on this same GameObject; initView gives it a back-reference to this
        /// view.
        /// </summary>
        private LWDTableFxCtrl _lwdTableFxCtrl;
        
        private bool lockCards = false;
        
        private bool _usedBaseCardItem;

        //桌上新手引导
        private TableGuide tableGuide;

        //免费获取钻石
        private TableBFGetReward tableBFGetReward;

        /// <summary>
        /// Public flag for whether the player chose the advanced combo-bomb effect.
        /// </summary>
        public bool comboBombAdvancedEffect;//玩家是否选择使用连炸高级特效
        
        /// <summary>
        /// The "Fx" node. It holds the template for the sniper-anchor effect and is also where that
        /// effect's flight starts.
        /// </summary>
        private Transform FXBox;//特效脚本
        /// <summary>
        /// Inactive template, found under FXBox in initView; SniperAnchorPlaySniperEffect clones
        /// it.
        /// </summary>
        private GameObject sniperAnchorFx;//算命主播特效的预制体
        /// <summary>
        /// The only live clone of sniperAnchorFx; the old one is destroyed before a new one is
        /// made.
        /// </summary>
        private GameObject sniperAnchorObj;//算命主播特效的实例
        private Transform TiPaiTeXiaoLongGObj;//踢牌特效的挂载
        private Transform TiPaiTeXiaoZhouBianGObj;//踢牌特效的周边的挂载
        private Coroutine tableInfoHandlerCoroutine;
        private bool isBombGoGo;
        private bool isBombGoLaizi;
        Transform lastbombTrans;

        private List<Sequence> sequences = new List<Sequence>();
        
        private List<List<int>> mycardZhaDict = new List<List<int>>();
        /// <summary>
        /// Anchor for flying task items; on wide screens initView moves it 50 units left.
        /// </summary>
        private Transform targetTaskNode;//任务飞行的挂载

        
        /// <summary>
        /// Every event registered here is unregistered in OnRemoveListener. A new handler needs
        /// both lines, or it stays subscribed after the view is removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            //开启当前界面的事件监听
            EventCenter.Instance.Register(EEventId.OnShowSelectCardType, showSelectCardsTypeAni);
            EventCenter.Instance.Register(EEventId.OnStartSupei, StartSupei);

            //强制掉线情况下，重连时到桌子，又切回大厅
            EventCenter.Instance.Register(EEventId.OnReconnect2Lobby, Reconnect2Lobby_Handler);
            
            EventCenter.Instance.Register(EEventId.OnReturnFakeTable, ReturnFakeTable);//用于从真实桌子返回购买桌
            // Both OnRefrashTableBuyCoinPanel and OnCloseTableBuyCoinPanel lead to JinbibuzuClose,
            // so either one shows the start button again.
            EventCenter.Instance.Register(EEventId.OnRefrashTableBuyCoinPanel, JinbibuzuClose);
            EventCenter.Instance.Register(EEventId.OnChangeBaseHideCardShow, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EEventId.OnPackUpdateSelfMoney, UpdateMyChipInfo);
            EventCenter.Instance.Register(EEventId.OnOutCardSelectedCard, SelectedPlayCard);//是否自动选择牌
            EventCenter.Instance.Register(EEventId.OnChoiceBaseHideCardShow, SetBaseCardShow);//设置是否显示明牌
            
            EventCenter.Instance.Register(EEventId.OnShowScoreboardBtn, ShowScoreboardBtn);//显示记分按钮
            EventCenter.Instance.Register(EEventId.OnGuideCantAfford, GuideCantAfford);//引导不起
            EventCenter.Instance.Register(EEventId.OnGuideReSelectCards, GuideReSelectCards);//重新出牌
            EventCenter.Instance.Register(EEventId.OnDecorationLoadOK, UpdateDecoratin);//顶牌装饰加载完成
            EventCenter.Instance.Register(EEventId.OnShowBFReward, ShowBFReward);//新手引导结束，打开免费获取钻石
            EventCenter.Instance.Register(EEventId.OnBFChatGetForever, BFChatGetForever);//调用免费钻石接口
            EventCenter.Instance.Register(EEventId.OnBFChatGetTryOut, BFChatGetTryOut);//调用免费体验接口
            
            EventCenter.Instance.Register(EEventId.OnCloseTableBuyCoinPanel, JinbibuzuClose);
            EventCenter.Instance.Register(EEventId.OnSniperAnchorMatchResult, SniperAnchorMatchResult);
            EventCenter.Instance.Register(EEventId.OnSniperAnchorGameResult, SniperAnchorGameResult);
            EventCenter.Instance.Register(EEventId.OnSniperAnchorPlaySniperEffect, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(EEventId.OnShowRadarEmpty, ShowRadarEmpty);
            
            EventCenter.Instance.Register(EEventId.OnTableBuyCoinSuccess, RefrashBuyCoin);
            
            EventCenter.Instance.Register(EEventId.OnCompetitoinAnchorTableInfo, RefrashCompetitionInfo);
            // Any sender can raise or lower the effect count through this event by passing a
            // positive or negative int.
            EventCenter.Instance.Register(EEventId.OnAddPlayingEffectCount, AddPlayingEffectCount);
            EventCenter.Instance.Register(EEventId.OnUpdateSystemCompetIsOpen, UpdateSystemComRank);
            EventCenter.Instance.Register(EEventId.OnSendSystemCompetInfo, SendSystemComInfo);
            EventCenter.Instance.Register(EEventId.OnDefendingAnchorMatchResult, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Register(EEventId.OnDefendingAnchorPlayEffect, DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(EEventId.OnDefendingAnchorGameResult, DefendingAnchorGameResult);
            EventCenter.Instance.Register(EEventId.OnReConnectGameUi, ReLoadAllEffect);

        }

        /// <summary>
        /// 关闭事件监听。
        /// </summary>
        public override void OnRemoveListener()
        {
            // Unregisters the same handler for each event registered in OnAddListener, one for
            // one.
            base.OnRemoveListener();
            
            EventCenter.Instance.Unregister(EEventId.OnRefrashTableBuyCoinPanel, JinbibuzuClose);
            EventCenter.Instance.Unregister(EEventId.OnCloseTableBuyCoinPanel, JinbibuzuClose);
            EventCenter.Instance.Unregister(EEventId.OnShowSelectCardType, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(EEventId.OnStartSupei, StartSupei);
            EventCenter.Instance.Unregister(EEventId.OnReconnect2Lobby, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EEventId.OnReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Unregister(EEventId.OnChangeBaseHideCardShow, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EEventId.OnPackUpdateSelfMoney, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EEventId.OnOutCardSelectedCard, SelectedPlayCard);//是否自动选择牌
            
            EventCenter.Instance.Unregister(EEventId.OnChoiceBaseHideCardShow, SetBaseCardShow);//设置是否显示明牌
            EventCenter.Instance.Unregister(EEventId.OnShowScoreboardBtn, ShowScoreboardBtn);//显示记分按钮
            EventCenter.Instance.Unregister(EEventId.OnGuideCantAfford, GuideCantAfford);//引导不起
            EventCenter.Instance.Unregister(EEventId.OnGuideReSelectCards, GuideReSelectCards);//重新出牌
            EventCenter.Instance.Unregister(EEventId.OnDecorationLoadOK, UpdateDecoratin);//顶牌装饰加载完成
            EventCenter.Instance.Unregister(EEventId.OnShowBFReward, ShowBFReward);//新手引导结束，打开免费获取钻石
            EventCenter.Instance.Unregister(EEventId.OnBFChatGetForever, BFChatGetForever);//调用免费钻石接口
            EventCenter.Instance.Unregister(EEventId.OnBFChatGetTryOut, BFChatGetTryOut);//调用免费体验接口
            
            EventCenter.Instance.Unregister(EEventId.OnSniperAnchorMatchResult, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(EEventId.OnSniperAnchorGameResult, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(EEventId.OnSniperAnchorPlaySniperEffect, SniperAnchorPlaySniperEffect);
            
            
            EventCenter.Instance.Unregister(EEventId.OnTableBuyCoinSuccess, RefrashBuyCoin);
            
            EventCenter.Instance.Unregister(EEventId.OnCompetitoinAnchorTableInfo, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(EEventId.OnShowRadarEmpty, ShowRadarEmpty);
            EventCenter.Instance.Unregister(EEventId.OnAddPlayingEffectCount, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(EEventId.OnUpdateSystemCompetIsOpen, UpdateSystemComRank);
            EventCenter.Instance.Unregister(EEventId.OnSendSystemCompetInfo, SendSystemComInfo);
            EventCenter.Instance.Unregister(EEventId.OnDefendingAnchorMatchResult, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Unregister(EEventId.OnDefendingAnchorPlayEffect, DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(EEventId.OnDefendingAnchorGameResult, DefendingAnchorGameResult);
            EventCenter.Instance.Unregister(EEventId.OnReConnectGameUi, ReLoadAllEffect);
        }
        
        /// <summary>
        /// Goes through the property setter, so the effect camera is switched too. A caller passes
        /// 1 when an effect starts and -1 when it ends; after two starts and one end the count is 1
        /// and the camera stays on (when quality is below 2).
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }
        
        private bool RocketStandByState = false;

        /// <summary>
        /// The competition panel is hidden only when both the new-year and the anchor competitions
        /// are closed. If either one is open, the same panel is shown and refreshed through
        /// UISelfBuiltComAnchorInTable.
        /// </summary>
        void RefrashCompetitionInfo()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == CompetitionState.Closed)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == CompetitionState.Closed)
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
        /// 刷新买币桌的购买状态
        /// </summary>
        void RefrashBuyCoin()
        {
            // paySeatIndex counts from 0 and seat ids count from 1, so 1 is added. Example:
            // paySeatIndex 2 gives seat 3, and the head whose seat id is 3 gets finalChip. If no
            // seat matches, nothing changes.
            int seatId = MonoSingleton<LWDManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            if (seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<LWDManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<LWDManager>.Instance.tableBuyCoinInfo.finalChip);
            }
            else if (seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
            {
                // Only the own head gets the extra true argument.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<LWDManager>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }

        /// <summary>
        /// 金币不足关闭按钮，只记录一次，刷新界面的时候不显示
        /// </summary>
        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("devtester say 显示开始按钮");
            // Runs whenever either buy-coin panel event fires, so the start button comes back each
            // time.
            tipCom.startBtn.gameObject.SetActive(true);
        }

        public void ShowRoomDesc()
        {
            // Does nothing unless both the current room and the text exist. Otherwise it shows the
            // room name followed by 底分 and the room multiplier in display form.
            var curRoom = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            if (curRoom != null && roomDesc != null)
            {
                roomDesc.gameObject.SetActiveEx(true);
                roomDesc.text = string.Format("{0}  底分{1}",
                    curRoom.name,
                    GameCommon.ConvertLongNum2DisplayStrStore(curRoom.roomMutil));

            }
        }

        private void test(List<int> bombTable)
        {
            int i = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                LWDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.Find("BottomParent/FxPai") ,bombTable[i]);
                i++;
            });
        }
        /// <summary>
        /// 初始界面
        /// </summary>
        public override void initView()
        {
            // Setup order matters: the 3D table, the effect pool and the fx controller come first,
            // then message routing, then UI components. The handlers attached later rely on those
            // components.
            MonoSingleton<DDZ3DTableMgr>.Instance.SetTableActive(GameConstDefine.GameType.DDZLongWangDou);

            List<int> bombTable = new List<int>()
            {
                4,9,15,18
            };
            test(bombTable);

            // Resets the static effect dictionary on every table setup.
            bbEffectDict=new Dictionary<string, GameObject>();
            effectPoolTrans = transform.Find("EffectPool");

            MonoSingleton<LWDManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // The controller is reused if it is already attached, and it gets its back-reference
            // before any effect is played.
            _lwdTableFxCtrl = CommonTools.GetOrAddComponent<LWDTableFxCtrl>(transform.gameObject);
            _lwdTableFxCtrl._uiTableLWD = this;
            
            //新手桌引导
            tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
            
            tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            tableBFGetReward.gameObject.SetActive(false);
            
            // Among the managers listed here, only LWDManager keeps receiving table messages; each
            // of the others has its handlers unregistered.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.RegisterMsg();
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
            
            MonoSingleton<UILoadingView>.Instance.CloseLoading();

            MonoSingleton<ScenesMgr>.Instance.EnterTable();
            // Asks both competition managers for fresh table info; the answer arrives later
            // through OnCompetitoinAnchorTableInfo and RefrashCompetitionInfo.
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            TiPaiTeXiaoZhouBianGObj = transform.Find("TiPaiTeXiaoZhouBianGObj");
            TiPaiTeXiaoLongGObj = transform.Find("TiPaiTeXiaoLongGObj");
            targetTaskNode = transform.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }
            //逻辑
            topCom = transform.Find("TopParent").gameObject.AddComponent<LWDTopComment>();
            // The top and bottom parts start in the idle state; the tip part's state is set
            // further down, depending on inQuene.
            topCom.UpdateState(LWDManager.TABLE_STATE_IDLE);

            tipCom = transform.Find("TipParent").gameObject.AddComponent<LWDTipComment>();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            ShowRoomDesc();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<LWDBottomComment>();
            // tiaofuObj is set before Init so that Init can use it.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState(LWDManager.TABLE_STATE_IDLE);

            EventCenter.Instance.SendEvent(EEventId.OnLWDHideMingEffect);

            //出牌特效控制获取
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<LWDMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<LWDRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<LWDLeftPlayerComment>();

            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<LWDHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<LWDHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<LWDHeadPlayerInfo>();
            // Sets up the own head's normal info with false before it is moved under the
            // screen-specific parent below.
            myPlayerHead.SetMyPlayerNormalInfo(false);
            
            FXBox = transform.Find("Fx");
            // Kept as a template only; the live effect is always a clone made in
            // SniperAnchorPlaySniperEffect.
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;

            //打牌交互
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            // The hint button plays the click sound first, then runs TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            selectDiverseOutCard = CommonTools.GetOrAddComponent<LWDSelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                EventCenter.Instance.SendEvent(EEventId.OnHideAllPanel);
                tableGuide.ToStopGuide();
                // Sends an empty card list only when it is my turn, this is not a new round, and
                // canCatchCardsServer is 0. In every other case the click just closes panels and
                // clears the selection.
                if (MonoSingleton<LWDManager>.Instance.isMyOutTurn && !MonoSingleton<LWDManager>.Instance.isNewRound && MonoSingleton<LWDManager>.Instance.canCatchCardsServer == 0)
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<LWDManager>.Instance.tableInfo.tableId, MonoSingleton<LWDManager>.Instance.mySeatId, MonoSingleton<LWDManager>.Instance.ccrc);

                // With an empty hand list there is nothing to deselect, so the handler stops here.
                if (mycardslist.Count <= 0)
                {
                    return;
                }
                foreach (var i in mycardslist)
                {
                    i.SetSelected(false);
                }

            });
            // On wide screens only the own head is moved. On normal screens the left and right
            // heads and operating parts also move to their NormalScreen parents.
            Transform myPlayerParent;
            if (GameCommon.IsWideScreen())
            {
                myPlayerParent = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerParent = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftParent = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightParent = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform leftOpParent = transform.Find("Operatings/LeftNormalScreen");
                Transform rightOpParent = transform.Find("Operatings/RightNormalScreen");
                leftoperaCom.transform.SetParent(leftOpParent);
                rightoperaCom.transform.SetParent(rightOpParent);
                
                leftPlayerHead.transform.SetParent(leftParent);
                rightPlayerHead.transform.SetParent(rightParent);
            }
            myPlayerHead.transform.SetParent(myPlayerParent);

            // Not queued: the table shows idle, the down cards are hidden and the fake-table buy
            // panel opens. Queued: the tip part goes to the final state and the ming effect is
            // shown.
            if (!MonoSingleton<LWDManager>.Instance.inQuene)
            {
                //隐藏顶牌
                tipCom.UpdateState(LWDManager.TABLE_STATE_IDLE);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
                EventCenter.Instance.SendEvent(EEventId.OnLWDHideMingEffect);
            }
            else
            {
                tipCom.UpdateState(LWDManager.TABLE_STATE_FINAL);
                EventCenter.Instance.SendEvent(EEventId.OnLWDShowMingEffect);
            }

            MonoSingleton<LWDManager>.Instance.innerTable = 0;

            //魔法表情控制类
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Send and receive points for the own, left and right heads. The fourth slot is null
            // in both groups, which fits a three-seat table.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos,
                rightPlayerHead.magicSendPos, null,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos,
                rightPlayerHead.magicGetPos, null);

            dizhuMaoFlyCom = transform.gameObject.AddComponent<UIDizhuMaoFly>();

            myCardsTran = transform.Find("MyHandCard");
            // Nodes for the hand-card fire effect and the card-flight effect, under MyHandCardFire
            // and MyHandCardEff.
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            myCardsEffTran = transform.Find("MyHandCardEff/CardFire");
            myCardsTips = transform.Find("MyHandCardTips");
            // All three heads start without the AI head display.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");
            // Closes the sniper-anchor pop window that may still be open when the table starts.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        /// <summary>
        /// 匹配算命开奖结果
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            // Reads the result already stored by SniperAnchorMgr. Fail, Matching and Success each
            // open their own window; the radar window closes in every case, including any other
            // result value.
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (matchResult.result == SniperMatchResult.Fail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (matchResult.result == SniperMatchResult.Matching)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if(matchResult.result == SniperMatchResult.Success)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }
        /// <summary>
        /// 匹配专属主播主播开奖结果
        /// </summary>
        private void DefendingAnchorMatchResultHandler()
        {
            // queueResult 0 opens the fail view and also closes the matching radar, 1 opens the
            // matched view, and 2 opens the matching view. The main view and the sponsor rank view
            // are closed whatever the value.
            DefendingAnchorMatchResult matchResult = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            if (matchResult.queueResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
            }
            else if (matchResult.queueResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (matchResult.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
        }

        /// <summary>
        /// 匹配小号狙击开奖结果
        /// </summary>
        private void SniperAnchorGameResult()
        {
            // Result 0 opens the sniper-fail view. Result 1 opens the big-success view when count
            // is 0 and the normal success view otherwise. Results 2 and 3 open the defend-fail and
            // defend-success views. Any other value opens nothing.
            SniperResult resultData = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (resultData.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (resultData.result == 1)
            {
                if(resultData.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (resultData.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (resultData.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }
        /// <summary>
        /// 匹配专属主播开奖结果
        /// </summary>
        private void DefendingAnchorGameResult()
        {
            // gameResult 0 to 4 maps to defend success, defend fail, defend fail-out, challenge
            // success and challenge fail. Any other value opens no window.
            DefendingAnchorAttackResult resultData = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (resultData.gameResult == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (resultData.gameResult == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (resultData.gameResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (resultData.gameResult == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (resultData.gameResult == 4)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }
        /// <summary>
        /// 播放算命效果
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            // Returns with no effect when there is no match result yet.
            if(Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }
            Transform target = null;
            int streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            // Compares streamerId with the uid stored for the own, left and right seat ids in
            // tableseatDict, in that order, and picks that head's sniperAnchorPos as the target.
            if (streamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
            {
                target = myPlayerHead.sniperAnchorPos;
            }
            else if (streamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
            {
                target = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
            {
                target = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                target = rightPlayerHead.sniperAnchorPos;
            }
            // Destroys the previous clone, so at most one sniper effect is shown at a time.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
            // The clone is made a child of the target and keeps its world position, so it starts
            // where the template is and then flies.
            sniperAnchorObj = Instantiate(sniperAnchorFx, target, true);
            sniperAnchorObj.SetActive(true);
            var ani =sniperAnchorObj.GetComponent<Animator>();
            
            // Restarts the start animation from its beginning on layer 0.
            ani.Play("DDZ_UI_touxiang_jvjizhubo_start",0,0);
            
            // Tweens a value from 0 to 1 over one second with InSine easing. Each step places the
            // clone on Parabola from FXBox to the target with height 3, so at 0 it sits on FXBox
            // and at 1 on the target head.
            DOTween.To((value) =>
                {
                    sniperAnchorObj.transform.position =  Parabola(FXBox.transform.position, target.position, 3, value);
                }, 0, 1, 1).SetEase(Ease.InSine)
                .onComplete += () =>
            {
                ani.Play(0);
            };
        }
        
        private void DefendingAnchorPlayEffect()
        {
        }
        
        private LWDCardEndgameClickable idnexCards;
        private LWDCardEndgameClickable endindexCards;

        /// <summary>
        /// Index of the layer named "UI", looked up by name in initView.
        /// </summary>
        private int LayerUI;
    }
}
