/*
 * Drives the double-landlord classic card table screen: it wires scene nodes to helper components,
 * routes server and UI events to handlers, and shows result windows and effects for the anchor
 * sniping and defending side events. initView must run first, because it looks up the child
 * transforms and attaches the top, tip, bottom, operating and head components that every later
 * handler uses. OnAddListener and OnRemoveListener subscribe and unsubscribe the same handler for
 * each event, so the handlers run only while the view is listening. Most handlers read state
 * already stored on manager singletons, not event arguments, and then open windows, refresh head
 * info or toggle objects. The count of playing effects is shared state: every change passes
 * through one property, which switches the separate effect camera on or off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DG.Tweening;
using DDZ;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using FMODUnity;
using Random = UnityEngine.Random;
using Sequence = DG.Tweening.Sequence;
using Coffee.UIExtensions;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {
        //卡牌预制体路径
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Resource path of the card prefab used for played-out cards, kept beside the hand-card
        /// path.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/tou_you/TableTouYouEffect.prefab";
        /// <summary>
        /// Effect prefab and the node it plays under; _touYouAniNode is found in initView under
        /// Operatings_vertical.
        /// </summary>
        private GameObject _touyouEffectPrefab;
        private Transform _touYouAniNode;
        //卡牌预制体
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        //炸弹个数显示
        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        //炸弹选择框
        private Transform myBombSelectFrameTran;
        //出牌选择框
        private Transform mySelectFrameTran;

        /// <summary>
        /// Full-screen mask button; initView wires its click to stop the guide, pass if allowed,
        /// and deselect all hand cards.
        /// </summary>
        private UnityEngine.UI.Button btnMaskBg;

        private Transform myCardsFireTran;
        //手牌父物体
        private Transform myCardsTran;
        //我的手牌数据
        private List<int> mycards;
        //手牌中的炸弹列表
        private List<int> mycardZhaList;
        //提示
        private List<List<int>> tipCard;
        //提示索引
        private int tipIndex;
        //头像和剩余牌数等
        private DLJDTopComment topCom;
        //提示按钮
        private DLJDTipComment tipCom;
        //卡牌和倍率等
        private DLJDBottomComment bottomCom;
        //播放特效位置
        private Transform effectPoolTrans;
        //特效摄像机对象
        private GameObject _effectCameraObj;
        //特效摄像机
        private Camera _effectCamera;

        //正在播放特效的个数
        private int _playingEffectCount;

        /// <summary>
        /// Every change to the effect count goes through this setter, so the camera state always
        /// follows the latest count.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                // The camera check comes first because _effectCamera may be unset; with no camera
                // only the count is stored.
                if (_effectCamera)
                {
                    //测试用，低端机特效主摄影机渲染，非低端机使用独立特效摄像机，在没特效的时候关闭独立特效摄像机，减少渲染次数
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        // Example: the count goes 0 to 1 and the camera turns on; when it drops
                        // back to 0 the camera turns off again.
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        // At quality 2 or above the separate camera stays off whatever the count
                        // is.
                        _effectCamera.enabled = false;
                    }
                }
            }
        }
        //操作倒计时
        private DLJDMyPlayerComment myoperaCom;
        //操作倒计时
        private DLJDRightPlayerComment rightoperaCom;
        //操作倒计时
        private DLJDLeftPlayerComment leftoperaCom;
        private DLJDHeadPlayerInfo leftPlayerHead;
        private DLJDHeadPlayerInfo rightPlayerHead;
        private DLJDHeadPlayerInfo myPlayerHead;
        //魔法表情
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly dizhuMaoFlyCom;
        /// <summary>
        /// State flags shared with the other parts of this partial class.
        /// </summary>
        private bool isinitfinsh;
        private bool canNext;
        private bool tuoguan;
        private JDSelectDiverseOutCard selectDiverseOutCard;
        private List<CardGroupGo> _selectableAllCardGroup;
        /// <summary>
        /// Shared with the rest of the partial class.
        /// </summary>
        private DateTime TempSetOpTime;
        private int nextTime;
        private DLJDTableFxCtrl _jdTableFxCtrl;
        private bool lockCards;
        private bool _usedBaseCardItem;
        private TableGuide tableGuide;
        private TableBFGetReward tableBFGetReward;
        private bool isBombGoGo;
        private bool isBombGoLaizi;
        /// <summary>
        /// Per-group bomb lists, kept separate from the flat mycardZhaList.
        /// </summary>
        private List<List<int>> mycardZhaDict;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private Transform targetTaskNode;
        private DoubleLandlord _doubleLandlordView;
        private Transform lastbombTrans;
        /// <summary>
        /// Tween sequences kept on the view so other members can reach them later.
        /// </summary>
        private List<Sequence> sequences;
        private JDCardEndgameClickable idnexCards;
        private JDCardEndgameClickable endindexCards;
        /// <summary>
        /// Static, so this effect dictionary is shared by every instance of the view and outlives
        /// any single table.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        /// <summary>
        /// Layer index of "UI", resolved once in initView.
        /// </summary>
        private int LayerUI;

        //注册监听事件
        public override void OnAddListener()
        {
            // The base registration runs first, then this view's own events are added.
            base.OnAddListener();
            // Each Register here has an Unregister with the same handler in OnRemoveListener; a
            // pair left unmatched keeps the handler alive after the view stops listening.
            EventCenter.Instance.Register(EventEnum.EVT_60001, showSelectCardsTypeAni);
            EventCenter.Instance.Register(EventEnum.EVT_20100, StartSupei);
            EventCenter.Instance.Register(EventEnum.EVT_1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventEnum.EVT_20101, ReturnFakeTable);
            EventCenter.Instance.Register(EventEnum.EVT_20130, ChangeBaseHideCardShow);
            EventCenter.Instance.Register(EventEnum.EVT_1100, UpdateMyChipInfo);

            EventCenter.Instance.Register(EventEnum.EVT_20203, SelectedPlayCard);
            EventCenter.Instance.Register(EventEnum.EVT_20131, SetBaseCardShow);
            EventCenter.Instance.Register(EventEnum.EVT_20301, ShowScoreboardBtn);
            EventCenter.Instance.Register(EventEnum.EVT_4201, GuideCantAfford);
            EventCenter.Instance.Register(EventEnum.EVT_4202, GuideReSelectCards);
            EventCenter.Instance.Register(EventEnum.EVT_12008, UpdateDecoratin);

            EventCenter.Instance.Register(EventEnum.EVT_40600, ShowBFReward);
            EventCenter.Instance.Register(EventEnum.EVT_40601, BFChatGetForever);
            EventCenter.Instance.Register(EventEnum.EVT_40602, BFChatGetTryOut);
            
            // Two different events go to the same handler, and both bring back the start button.
            EventCenter.Instance.Register(EventEnum.EVT_60003, JinbibuzuClose);
            EventCenter.Instance.Register(EventEnum.EVT_60004, JinbibuzuClose);

            //神枪手拉锚
            EventCenter.Instance.Register(EventEnum.EVT_49003, SniperAnchorMatchResult);
            EventCenter.Instance.Register(EventEnum.EVT_49004, SniperAnchorGameResult);
            EventCenter.Instance.Register(EventEnum.EVT_49005, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(EventEnum.EVT_49020, ShowRadarEmpty);
            
            //桌上购买金币
            EventCenter.Instance.Register(EventEnum.EVT_20302, RefrashBuyCoin);
            
            EventCenter.Instance.Register(EventEnum.EVT_71000, RefrashCompetitionInfo);
            //添加实时播放特效数量
            EventCenter.Instance.Register(EventEnum.EVT_71300, AddPlayingEffectCount);
            
            EventCenter.Instance.Register(EventEnum.EVT_71103, UpdateSystemComRank);
            EventCenter.Instance.Register(EventEnum.EVT_71104, SendSystemComInfo);
            
            EventCenter.Instance.Register(EventEnum.EVT_10412, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Register(EventEnum.EVT_10413, DefendingAnchorPlayEffect);
            EventCenter.Instance.Register(EventEnum.EVT_10414, DefendingAnchorGameResult);
            
            // Reloads the effects when this event fires.
            EventCenter.Instance.Register(EventEnum.EVT_15004, ReLoadAllEffect);

        }

        //移除监听事件
        public override void OnRemoveListener()
        {
            // The order of removal does not matter; only the same event and handler pairs must be
            // used as in OnAddListener.
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventEnum.EVT_60003, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventEnum.EVT_60004, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventEnum.EVT_60001, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(EventEnum.EVT_20100, StartSupei);
            EventCenter.Instance.Unregister(EventEnum.EVT_1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventEnum.EVT_20101, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventEnum.EVT_20130, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(EventEnum.EVT_1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(EventEnum.EVT_20203, SelectedPlayCard);
            EventCenter.Instance.Unregister(EventEnum.EVT_20131, SetBaseCardShow);
            EventCenter.Instance.Unregister(EventEnum.EVT_20301, ShowScoreboardBtn);
            EventCenter.Instance.Unregister(EventEnum.EVT_4201, GuideCantAfford);
            EventCenter.Instance.Unregister(EventEnum.EVT_4202, GuideReSelectCards);
            EventCenter.Instance.Unregister(EventEnum.EVT_12008, UpdateDecoratin);

            EventCenter.Instance.Unregister(EventEnum.EVT_40600, ShowBFReward);
            EventCenter.Instance.Unregister(EventEnum.EVT_40601, BFChatGetForever);
            EventCenter.Instance.Unregister(EventEnum.EVT_40602, BFChatGetTryOut);

            EventCenter.Instance.Unregister(EventEnum.EVT_49003, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(EventEnum.EVT_49004, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(EventEnum.EVT_49005, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(EventEnum.EVT_20302, RefrashBuyCoin);
            EventCenter.Instance.Unregister(EventEnum.EVT_71000, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(EventEnum.EVT_49020, ShowRadarEmpty);
            //移除实时播放特效数量
            EventCenter.Instance.Unregister(EventEnum.EVT_71300, AddPlayingEffectCount);
            
            EventCenter.Instance.Unregister(EventEnum.EVT_71103, UpdateSystemComRank);
            EventCenter.Instance.Unregister(EventEnum.EVT_71104, SendSystemComInfo);
            
            EventCenter.Instance.Unregister(EventEnum.EVT_10412, DefendingAnchorMatchResultHandler);
            EventCenter.Instance.Unregister(EventEnum.EVT_10413, DefendingAnchorPlayEffect);
            EventCenter.Instance.Unregister(EventEnum.EVT_10414, DefendingAnchorGameResult);
            
            EventCenter.Instance.Unregister(EventEnum.EVT_15004, ReLoadAllEffect);
        }

        /// <summary>
        /// Adds a delta, so callers pass +1 when an effect starts and -1 when it ends; the property
        /// setter then updates the effect camera.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }

        /// <summary>
        /// Shows the competition panel when either competition is active and hides it otherwise.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            if(Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)//最后互动阶段是1 其他阶段是0
            {
                // Hidden first, so the panel stays off unless the anchor competition state below
                // is nonzero.
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                }
                else
                {
                    // Visible panels are refreshed at once so that they never show stale data.
                    bottomCom.competitionInfo.gameObject.SetActive(true);
                    bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
                }
            }
            else
            {
                bottomCom.competitionInfo.gameObject.SetActive(true);
                bottomCom.competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
            }
        }

        private void  RefrashBuyCoin()
        {
            // The pay index is zero-based and seat ids are one-based, so paySeatIndex 0 maps to
            // seat 1.
            int repalceSeatId = MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
            // The payer is matched against left, right and then my seat; a seat that matches none
            // changes nothing.
            if(repalceSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip,false);
            }
            else if(repalceSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip,false);
            }
            else if(repalceSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                // Only the local player's head is updated with the true flag.
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DLJingdianManager>.Instance.tableBuyCoinInfo.finalChip,true);
            }
        }
        /// <summary>
        /// Brings back the start button so the player can try to start again.
        /// </summary>
        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("devname say 显示开始按钮");
            tipCom.startBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Binds the Btntest button to play a bomb effect; every click uses the next entry of
        /// bombTable through the captured index.
        /// </summary>
        private void test(List<int> bombTable)
        {
            var btn = transform.Find("Btntest").GetComponent<Button>();
            int index = 0;
            btn.onClick.AddListener(() =>
            {
                DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.Find("BottomParent/FxPai"), bombTable[index]);
                // The index lives in the closure, so it grows by one on each click: the first
                // click uses bombTable[0], the second bombTable[1].
                ++index;
            });
        }
        public override void initView()
        {
            // Bomb values passed to the Btntest button setup.
            var l = new List<int> { 4, 9, 15, 18 };
            
            test(l);
            // Marks the manager as being in a table before any message handling starts.
            MonoSingleton<DLJingdianManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // The effect controller gets a back-reference to this view so it can reach the view's
            // nodes.
            _jdTableFxCtrl = CommonTools.GetOrAddComponent<DLJDTableFxCtrl>(transform.gameObject);
            _jdTableFxCtrl._uiTableJD = this;
            //指引
            tableGuide = CommonTools.GetOrAddComponent<DDZ.UI.TableGuide>(transform.Find("UITableGuide").gameObject);
            //B房分享奖励抽屉
            tableBFGetReward = CommonTools.GetOrAddComponent<DDZ.UI.TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
            // The share reward drawer starts hidden.
            tableBFGetReward.gameObject.SetActive(false);
            // Only this mode's manager stays registered for messages; each other game mode's
            // manager unregisters, so its handlers do not also react to table messages.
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
            // Loading closes only after the message routing is set.
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            // Asks for fresh competition table info as soon as the table opens.
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
            // Every transform.Find path here must exist in the prefab; a missing node gives null
            // and fails on the first member access.
            zhaparentObj = transform.Find("jizha").gameObject;

            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;

            targetTaskNode = transform.Find("flyParent/taskNode");

            // On wide screens the task fly-to node moves 50 units left in local space.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition = targetTaskNode.localPosition + new Vector3(-50, 0, 0);
            }

            // Components are added at runtime to named children and start in the not-started
            // state.
            topCom = transform.Find("TopParent").gameObject.AddComponent<DLJDTopComment>();
            topCom.UpdateState((int) DLJingdianTableStatus.DLJDTABLE_NOSTART);
            topCom.SetDownCardCountAndPos();
            // The tip state is set later by the queue check, once all nodes are ready.
            tipCom = transform.Find("TipParent").gameObject.AddComponent<DLJDTipComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DLJDBottomComment>();
            // tiaofuObj is assigned before Init, so Init can use it.
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
            bottomCom.UpdateState((int) DLJingdianTableStatus.DLJDTABLE_NOSTART);
            
            EventCenter.Instance.SendEvent(EventEnum.EVT_30018);
            // One operating component for each seat: me, right and left.
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<DLJDMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<DLJDRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<DLJDLeftPlayerComment>();
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer")
                .gameObject.AddComponent<DLJDHeadPlayerInfo>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer")
                .gameObject.AddComponent<DLJDHeadPlayerInfo>();
            // My head sits under BottomParent, while the two others sit under OtherHeadParent.
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DLJDHeadPlayerInfo>();
            myPlayerHead.SetMyPlayerNormalInfo();
            FXBox = transform.Find("Fx");
            // Template for the sniper effect, cloned in SniperAnchorPlaySniperEffect.
            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            // All four out-card buttons, active and inactive and with or without hint, send the
            // selected cards through the same handler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            // The hint button plays the click sound and then moves through the hint groups with
            // TipCards.
            myoperaCom.unactiveHintBtn.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            selectDiverseOutCard = CommonTools.GetOrAddComponent<JDSelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);
            // Init runs while the object is still active, and only then is it hidden until it is
            // needed.
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();

            // Clicking the mask background sends an event, stops the guide, passes if the turn
            // allows it, and clears the card selection.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, delegate (UnityEngine.UI.Button btn)
            {
                EventCenter.Instance.SendEvent(EventEnum.EVT_2999);

                tableGuide.ToStopGuide();

                // A pass is sent only when it is my turn, the round is not new (so passing is
                // legal) and the server catch flag is 0.
                if (MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn&& !MonoSingleton<DLJingdianManager>.Instance.isNewRound && MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer == 0)
                {
                    // An empty card list is the pass message, sent with the room, table, seat and
                    // ccrc values.
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                        MonoSingleton<RoomMgr>.Instance.curRoomId,
                        MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId,
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId,
                        MonoSingleton<DLJingdianManager>.Instance.ccrc);
                }

                // With no hand cards there is nothing to deselect.
                if (mycardslist.Count <= 0)
                {
                    return;
                }

                // Every hand card is deselected, so the selection resets even after a pass.
                foreach (var item in mycardslist)
                {
                    item.SetSelected(false);
                }
            }, true);

            Transform myPlayerTran;
            // Wide and normal screens use different anchor nodes; only normal screens reparent the
            // side seats.
            if (GameCommon.IsWideScreen())
            {
                myPlayerTran = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                myPlayerTran = transform.Find("BottomParent/MyPlayerNormalScreen");
                var leftHeadTran = transform.Find("OtherHeadParent/LeftNormalScreen");
                var rightHeadTran = transform.Find("OtherHeadParent/RightNormalScreen");

                Transform leftOperTra = transform.Find("Operatings/LeftNormalScreen");
                Transform rightOperTra = transform.Find("Operatings/RightNormalScreen");

                // Setting Transform.parent keeps world position, so these objects keep where they
                // are on screen under the new normal-screen parents.
                leftoperaCom.transform.parent = leftOperTra;
                rightoperaCom.transform.parent = rightOperTra;

                leftPlayerHead.transform.parent = leftHeadTran;
                rightPlayerHead.transform.parent = rightHeadTran;
            }


            // SetParent without a second argument also keeps the world position.
            myPlayerHead.transform.SetParent(myPlayerTran);


            // Outside the queue the table shows the not-started state with the buy panel; in the
            // queue it goes straight to the playing state.
            if (!MonoSingleton<DLJingdianManager>.Instance.inQuene)
            {
                tipCom.UpdateState((int) DLJingdianTableStatus.DLJDTABLE_NOSTART);
                topCom.SwitchDownCardShow(false);
                topCom.fakeTableBuyPanel.ShowPanel(true);
                EventCenter.Instance.SendEvent(EventEnum.EVT_30018);
            }
            else
            {
                tipCom.UpdateState((int) DLJingdianTableStatus.DLJDTABLE_PLAYING);
                EventCenter.Instance.SendEvent(EventEnum.EVT_30019);
            }

            // The inner table flag is reset on each init.
            MonoSingleton<DLJingdianManager>.Instance.innerTable = 0;

            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // The send and receive anchors are passed in the order me, left, right; the fourth
            // slot is null because the table has three seats.
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos,
                null,
                myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, null);

            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly>();

            myCardsTran = transform.Find("MyHandCard");
            // Separate node for the fire effect on the hand cards.
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
            
            // All three heads start with the AI head hidden.
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            // Any sniper pop view still open is closed when the table opens.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
            
            // TryAddComponent is used for the DoubleLandlord view component.
            _doubleLandlordView = transform.Find("DoubleLandlord").gameObject.TryAddComponent<DoubleLandlord>();
            _touYouAniNode = transform.Find("Operatings_vertical/touYouAniNode");

        }
        
        //神枪手拉锚
        private void SniperAnchorMatchResult()
        {
            // Opens the window that matches the stored match result; a result that is none of the
            // three opens nothing.
            MatchResult resultData = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (resultData.result == (int)ESniperAnchorMatching.Fail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (resultData.result == (int)ESniperAnchorMatching.None)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (resultData.result == (int)ESniperAnchorMatching.Success)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            // The radar view is always closed, whatever the result.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>(true);
        }

        /// <summary>
        /// Same pattern for the defending match: a fail also closes the radar, while success or an
        /// ongoing match opens its own view.
        /// </summary>
        private void DefendingAnchorMatchResultHandler()
        {
            DefendingAnchorMatchResult resultData = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            if (resultData.queueResult == (int)EDefenderAnchorMatching.Fail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>(true);
            }
            else if (resultData.queueResult == (int)EDefenderAnchorMatching.Success)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (resultData.queueResult == (int)EDefenderAnchorMatching.Process)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }

            // Main and sponsor rank views close in every case, so that the match views come to the
            // front.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>(true);
        }

        /// <summary>
        /// A success with count 0 opens the big success view; any other count opens the normal
        /// success view.
        /// </summary>
        private void SniperAnchorGameResult()
        {
            SniperResult resultData = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (resultData.result == (int)ESniperMatching.Fail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (resultData.result == (int)ESniperMatching.Success)
            {
                if (resultData.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if(resultData.result == (int)ESniperMatching.RedeemedFail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if(resultData.result == (int) ESniperMatching.RedeemedSuccess)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        /// <summary>
        /// Maps each defend outcome to its window; a value outside these five opens nothing.
        /// </summary>
        private void DefendingAnchorGameResult()
        {
            DefendingAnchorAttackResult resultData = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (resultData.gameResult == (int)EDefenderAnchorGameResult.DefendSucc)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (resultData.gameResult == (int)EDefenderAnchorGameResult.DefendFail)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (resultData.gameResult == (int)EDefenderAnchorGameResult.DefendFailOut)
            { 
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (resultData.gameResult == (int)EDefenderAnchorGameResult.DefendSuccOnChallenge)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (resultData.gameResult == (int)EDefenderAnchorGameResult.DefendFailOnChallenge)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }

        }

        /// <summary>
        /// With no match result there is no streamer to aim at, so no effect plays.
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }

            Transform destroyPos = null;
            int streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            // Finds the seat whose uid equals the streamer id; seats are checked in the order me,
            // left, right.
            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
            {
                destroyPos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
            {
                destroyPos = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
            {
                destroyPos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                // When no seat matches, the effect still flies to the right head.
                destroyPos = rightPlayerHead.sniperAnchorPos;
            }

            // The old instance is destroyed first, so only one sniper effect exists at a time.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }

            

            // Cloned under the target anchor with world position kept, so it starts at the
            // template's spot in the Fx box.
            sniperAnchorObj = Instantiate(sniperAnchorFx, destroyPos, true);
            sniperAnchorObj.SetActive(true);
            Animator ani = sniperAnchorObj.GetComponent<Animator>();
            ani.Play("DDZ_UI_touxiang_jvjizhubo_start",0,0);
            // The tween drives a value from 0 to 1 over one second with InSine easing and moves
            // the effect along an arc of height 3 from the Fx box to the head.
            DOTween.To((float value) =>
                    {
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, destroyPos.position, 3, value);
                    }, 0, 1, 1)
                .SetEase(Ease.InSine)
                .onComplete = () =>
            {
                // When the flight ends the Animator is played again with Play(0).
                ani.Play(0);
            };
        }
        private void DefendingAnchorPlayEffect()
        {
          

        }
        /// <summary>
        /// Opens the radar view when this event fires.
        /// </summary>
        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }
        /// <summary>
        /// 绘制抛物线的数学公式
        /// </summary>
        /// <param name="t">t为0-1的值（开始-结束）</param>
        /// <returns></returns>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            // f(x) = 4h(x − x²) is 0 at x = 0 and x = 1 and peaks at h for x = 0.5; with h = 3 and
            // t = 0.5: 4·(−3·0.25 + 3·0.5) = 3.
            float Func(float x) => 4 * (-height * x * x + height * x);
        
            // x and z move in a straight line from start to end.
            var mid = Vector3.Lerp(start, end, t);
        
            // y is the straight-line height plus the arc offset, so the point rises h above the
            // straight-line midpoint at t = 0.5 and lands exactly on start and end at the two
            // ends.
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
    }
}
