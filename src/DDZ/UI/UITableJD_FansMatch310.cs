/*
 * Drives the three-seat card table for the fan-match mode: it builds the table's sub-components,
 * turns queued server messages into UI changes, and handles the player's own hand, card selection
 * and card plays. initView finds or adds the child components and hands message handling to
 * FansMatchJDManager310. OnEnable starts LoadRes, which loads the card prefabs and the effect
 * camera. Only after that does Update begin draining the manager's actionList, one message per
 * frame and only while canNext is true. A handler that starts an animation clears canNext, and the
 * coroutine it starts sets canNext again when it is done, so messages are shown strictly in order.
 * Seat ids 1..3 map to my, left and right views through mySeatId, leftSeatId and rightSeatId.
 * Effect instances are preloaded into the static bbEffectDict, which every instance of the view
 * shares.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// A UIBaseView whose listeners are attached in OnAddListener and detached in OnRemoveListener.
    /// Most of its state is mirrored on the FansMatchJDManager310 singleton, which other components
    /// read while the table is shown.
    /// </summary>
    public class UITableJD_FansMatch310 : UIBaseView
    {
        /// <summary>
        /// Prefab for the player's own hand cards. SetCardList instantiates it and does nothing
        /// until LoadRes has set _cardPrefab.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Prefab for played cards. It is handed to the three operation components whenever they
        /// draw cards laid on the table.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        /// <summary>
        /// Null until the first load in LoadRes completes, and set back to null in OnDisable.
        /// </summary>
        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;
        /// <summary>
        /// Container for the bomb-count banner. jizhaeff shows it only when the dealt hand has at
        /// least one bomb.
        /// </summary>
        public GameObject zhaparentObj;
        /// <summary>
        /// zha1Obj to zha4Obj are the banners for one to four bombs. initView finds them by path,
        /// and jizhaeff activates only the one matching the count.
        /// </summary>
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        /// <summary>
        /// Parent under which SetZhaSelectFrame places one cloned frame per bomb group. Its old
        /// children are destroyed first.
        /// </summary>
        private Transform myBombSelectFrameTran;
        /// <summary>
        /// Template that SetZhaSelectFrame clones for each bomb-group frame.
        /// </summary>
        private Transform mySelectFrameTran;
        private GameObject chaoyueVoiceObj;
        private Button btnMaskBg;
        private Transform myCardsFireTran;
        private Transform myCardsTran;
        private List<int> mycards;
        /// <summary>
        /// Card numbers that DDZJDCardHelper.FindZhadanList flags. SetCardList and ResetMyCards
        /// mark every child whose cardnum appears here.
        /// </summary>
        private List<int> mycardZhaList;
        /// <summary>
        /// Hint candidates produced by DDZJDCardHelperIE.Tips. Each inner list is one set of card
        /// numbers that TipCards selects.
        /// </summary>
        private List<List<int>> tipCard;
        /// <summary>
        /// Position of the next hint inside tipCard. NextHandler resets it to 0 at the start of
        /// each of my turns, and TipCards wraps it back to 0 after the last candidate.
        /// </summary>
        private int tipIndex;
        private FansMatchJDTopComment310 topCom;
        private FansMatchJDTipComment310 tipCom;
        private FansMatchJDBottomComment310 bottomCom;
        private Transform effectPoolTrans;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        private FansMatchJDMyPlayerComment310 myoperaCom;
        private FansMatchJDRightPlayerComment310 rightoperaCom;
        private FansMatchJDLeftPlayerComment310 leftoperaCom;
        private FansMatchJDHeadPlayerInfo310 leftPlayerHead;
        private FansMatchJDHeadPlayerInfo310 rightPlayerHead;
        private FansMatchJDHeadPlayerInfo310 myPlayerHead;
        private UIMagicFaceCom magicFaceCom;
        private UIDizhuMaoFly310 dizhuMaoFlyCom;
        /// <summary>
        /// Set only at the end of LoadRes. Until then Update ignores the message queue, so no
        /// handler can run before the card prefabs exist.
        /// </summary>
        private bool isinitfinsh;
        /// <summary>
        /// Gate for HandleMessage. A handler that starts an animated step sets it to false, and the
        /// coroutine or branch that finishes the step sets it back to true. If it stays false, the
        /// queue is not read again.
        /// </summary>
        private bool canNext;
        /// <summary>
        /// Mirrors my robot (auto-play) flag. While it is true, the pointer handlers ignore input,
        /// and TuoguanStateSet greys out every hand card.
        /// </summary>
        private bool tuoguan;
        private JDSelectDiverseOutCard selectDiverseOutCard;
        private FansMatchJDTableFxCtrl310 _jdTableFxCtrl;
        /// <summary>
        /// Set to true for 1.5 s in AddBaseCards while the base cards drop into the hand. Pointer
        /// handlers return early during that time.
        /// </summary>
        private bool lockCards;
        /// <summary>
        /// Records whether my seat already revealed the base cards with the base-card item during
        /// game_ready. game_start then skips revealing them again and resets the flag.
        /// </summary>
        private bool _usedBaseCardItem;
        private TableBFGetReward tableBFGetReward;
        /// <summary>
        /// True when playMode is "combo_bomb". It switches card typing and validation to
        /// DDZBoomGoCardHelper and enables the bomb-group frames.
        /// </summary>
        private bool isBombGoGo;
        /// <summary>
        /// True when playMode is "combo_bomb_laizi". It switches card typing to CardCommonGo groups
        /// and bypasses the streak auto-selection.
        /// </summary>
        private bool isBombGoLaizi;
        /// <summary>
        /// Bomb groups from DDZBoomGoCardHelper.CheckBomb. The first element of each inner list is
        /// matched against a hand card to find where the group starts.
        /// </summary>
        private List<List<int>> mycardZhaDict;
        private Transform targetTaskNode;
        private FansMatchTableNode310 fansMatchTableNode;
        private Transform FXBox;
        private GameObject fansMatchStartFx;
        private GameObject fansMatchStartTipsFx;
        private Text fansMatchStartTipsMulti;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        private Text eliminateScore;
        /// <summary>
        /// Operation transform of the seat that currently holds the top play. A card message passes
        /// its previous value to OutCardsHandler.
        /// </summary>
        private Transform lastbombTrans;
        /// <summary>
        /// Deal tweens created by SetCardList. Each is tagged with its index as a string, so
        /// ClearSendCardAni can kill them by id.
        /// </summary>
        private List<Sequence> sequences;
        /// <summary>
        /// Card under the pointer when a drag started. A non-null value means a drag-selection is
        /// in progress.
        /// </summary>
        private JDCardEndgameClickable idnexCards;
        /// <summary>
        /// Card most recently entered during the drag. Together with idnexCards it defines the
        /// inclusive index range to highlight.
        /// </summary>
        private JDCardEndgameClickable endindexCards;
        /// <summary>
        /// Preloaded effect instances, keyed by resource path. Because the dictionary is static,
        /// all instances share it. OnDisable sets it to null and PreLoadAllEffect creates it again.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict;
        /// <summary>
        /// Layer index of "UI", cached in initView and assigned by Set3DeffectLayer.
        /// </summary>
        private int LayerUI;

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener. JinbibuzuClose answers
        /// two events, and the coin update listens on the raw id 1100.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);    //选牌过程中刷新当前预计牌型动画
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_RECONNECT_TO_LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);//底牌隐藏
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);//金币更新响应
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, ShowFansMatchView);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLE_NEWGAME, MatchNewGame);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONANCHORMATCHEDCLOSE, ShowSniperEffects);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONRECONNECT, ReconnectOnMatching);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONLEAVETABLE, OnLeaveTable);
        }
        /// <summary>
        /// Must mirror OnAddListener exactly. A handler added there but not removed here would keep
        /// being called after the view is gone.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_RECONNECT_TO_LOBBY, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, SetBaseCardShow);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, SelectedPlayCard);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_COM_CARD_MAKER_SHOW, ChangeBaseHideCardShow);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, ShowFansMatchView);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLE_NEWGAME, MatchNewGame);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONANCHORMATCHEDCLOSE, ShowSniperEffects);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONRECONNECT, ReconnectOnMatching);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONLEAVETABLE, OnLeaveTable);
        }

        /// <summary>
        /// Count of effects currently playing on the effect camera. It changes only through the
        /// playingEffectCount property.
        /// </summary>
        private int _playingEffectCount;
        /// <summary>
        /// The setter turns the effect camera on only while at least one effect plays, and only at
        /// quality levels below 2. Example: at quality 1, a count of 1 enables the camera and a
        /// count of 0 disables it. At quality 2 or higher the camera stays off. Before LoadRes
        /// creates the camera, only the counter changes.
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
                if (null != _effectCamera)
                {
                    
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = (_playingEffectCount != 0);
                    }
                    else
                    {
                        _effectCamera.enabled = (false);
                    }
                }
            }
        }
        /// <summary>
        /// Listener for UI_CHENGHAO_ADD_BLOOM. SetRocketStandBy sends +1 when it shows the rocket
        /// effect and -1 when it hides it, so the counter stays balanced.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }
        //刷新锦标赛信息
        private void RefrashCompetitionInfo()
        {
            // The new-year competition takes precedence: a non-zero state shows and refreshes the
            // panel. When it is 0, the panel depends on the anchor competition state. Example:
            // new-year 0 and anchor 1 shows the panel, while both 0 hide it.
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                bottomCom.competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    bottomCom.competitionInfo.gameObject.SetActive(false);
                }
                else
                {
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
        //刷新购买筹码后的筹码数
        private void RefrashBuyCoin()
        {
            // The server numbers pay seats from 0 and this table numbers them from 1, so index 0
            // becomes seat 1. If no seat id matches, for instance while the ids are still 0, no
            // head is updated.
            int currentBuySeatId = MonoSingleton<FansMatchJDManager310>.Instance.tableBuyCoinInfo.paySeatIndex + 1; //服务器从0号开始
 
            if (currentBuySeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
            {
                leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager310>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (currentBuySeatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
            {
                rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager310>.Instance.tableBuyCoinInfo.finalChip, false);
            }
            else if (currentBuySeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<FansMatchJDManager310>.Instance.tableBuyCoinInfo.finalChip, true);
            }
        }

        /// <summary>
        /// Hides the start button. Both the low-coin close event and the ShengChang close event
        /// land here.
        /// </summary>
        public void JinbibuzuClose()
        {
            GameCommon.ColorDebug("devuser say 显示开始按钮");
            tipCom.startBtn.gameObject.SetActive(false);
        }

        private void test(List<int> bombTable)
        {
            var i = 0;
            transform.Find("Btntest").GetComponent<Button>().onClick.AddListener(() =>
            {
                FansMatchJDTableFxCtrl310.Instance.PlayFx_PlayCardBomb2D(1001, transform.Find("BottomParent/FxPai"), bombTable[i]);
                i++;
            });
        }
        /// <summary>
        /// Order matters here. Message handling moves to FansMatchJDManager310, then the child
        /// components are created, and later calls depend on earlier ones: magicFaceCom reads the
        /// head positions, and fansMatchTableNode is found under bottomCom. OnEnable uses
        /// bottomCom.tiaofuObj, so these components must exist before the view is enabled.
        /// </summary>
        public override void initView()
        {
            List<int> a = new List<int>();
            a.Add(4);
            a.Add(9);
            a.Add(15);
            a.Add(18);
            test(a);        
            // Cleared again in OnDisable, so the manager can tell whether this table view is
            // active.
            MonoSingleton<FansMatchJDManager310>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            // The effect controller keeps a back-reference to this view so its effect calls can
            // reach the view's members.
            _jdTableFxCtrl = this.gameObject.GetOrAddComponent<FansMatchJDTableFxCtrl310>();
            _jdTableFxCtrl._uiTableFansMatchJD = this;

            tableBFGetReward = transform.Find("BottomParent/UITableGetReward").gameObject.GetOrAddComponent<TableBFGetReward>();
            tableBFGetReward.gameObject.SetActive(false);

            // Unregisters the other game managers' messages and registers only
            // FansMatchJDManager310's, so only the fan-match manager fills the queue that
            // HandleMessage drains.
            MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<FansMatchJDManager310>.Instance.RegisterMsg();
            FriendTableManager.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<ScenesMgr>.Instance.EnterTable();

            // Asks for fresh competition data. The replies arrive later through
            // UI_ANCHOR_REFRASH_TABLE_INFOS and are shown by RefrashCompetitionInfo.
            Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
            Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            targetTaskNode = transform.Find("flyParent/taskNode");
            // Wide screens move the task button 50 units to the left.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }
            topCom = transform.Find("TopParent").gameObject.AddComponent<FansMatchJDTopComment310>();
            // State 10 is the idle state that topCom, bottomCom and tipCom all start in.
            // StartSupei and table_info later move them to 99 and 20.
            topCom.UpdateState(10);
            tipCom = transform.Find("TipParent").gameObject.AddComponent<FansMatchJDTipComment310>();

            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<FansMatchJDBottomComment310>();
            bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
            bottomCom.Init();
   
            bottomCom.UpdateState(10);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<FansMatchJDMyPlayerComment310>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<FansMatchJDRightPlayerComment310>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<FansMatchJDLeftPlayerComment310>();
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo310>();
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo310>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<FansMatchJDHeadPlayerInfo310>();
            myPlayerHead.SetMyPlayerNormalInfo(false);

            // All four play buttons, with or without the hint variant and active or not, lead to
            // the same send path.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.unactiveOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);
            myoperaCom.activeOutCardNotHintBtn.onClick.AddListener(SendCardsHandler);

            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TipCards();
            });

            selectDiverseOutCard = this.transform.Find("TableSelectDiverseOutCard").gameObject.GetOrAddComponent<JDSelectDiverseOutCard>();
            selectDiverseOutCard.Init();
            selectDiverseOutCard.gameObject.SetActive(false);

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Tapping the table background while it is my turn in an ongoing round, with
            // canCatchCardsServer at 0, sends an empty play, which the server receives as a pass.
            // In every case, every hand card is then deselected, unless the hand list is empty.
            GameCommon.RegisterButtonClickEvent(this.btnMaskBg, btn =>
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.isMyOutTurn && !MonoSingleton<FansMatchJDManager310>.Instance.isNewRound && MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer == 0)
                {
                    TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.tableId, MonoSingleton<FansMatchJDManager310>.Instance.mySeatId, MonoSingleton<FansMatchJDManager310>.Instance.ccrc);
                }

                if (this.mycardslist.Count <= 0) return;
                foreach (var data in this.mycardslist)
                {
                    data.SetSelected(false);
                }
            }, true);


            // On narrow screens the heads and operation panels are moved under the normal-screen
            // anchors. My head is moved under the anchor for the current screen width either way.
            Transform canvasNode = null;
            if (GameCommon.IsWideScreen())
            {
                canvasNode = transform.Find("BottomParent/MyPlayerWideScreen");
            }
            else
            {
                canvasNode = transform.Find("BottomParent/MyPlayerNormalScreen");
                Transform leftHeadCanvasNode = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightHeadCanvasNode = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform leftoperaParentNode = transform.Find("Operatings/LeftNormalScreen");
                Transform rightoperaParentNode = transform.Find("Operatings/RightNormalScreen");

                leftoperaCom.transform.SetParent(leftoperaParentNode);
                rightoperaCom.transform.SetParent(rightoperaParentNode);
                leftPlayerHead.transform.SetParent(leftHeadCanvasNode);  //调整左侧头像位置
                rightPlayerHead.transform.SetParent(rightHeadCanvasNode);//调整右侧头像位置
            }
            myPlayerHead.transform.SetParent(canvasNode); //调整底部头像位置

            tipCom.UpdateState(10);
            topCom.SwitchDownCardShow(false);

            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            // 0 while waiting, and set to 1 once game_ready arrives.
            MonoSingleton<FansMatchJDManager310>.Instance.innerTable = 0;
            magicFaceCom = this.transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, null, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos);

            dizhuMaoFlyCom = this.gameObject.AddComponent<UIDizhuMaoFly310>();

            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
            mySelectFrameTran = transform.Find("MySelectFrame");

            fansMatchTableNode = bottomCom.transform.Find("MatchNode").GetComponent<FansMatchTableNode310>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, true);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, true);
            
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
            FXBox = transform.Find("Fx");
            fansMatchStartFx = FXBox.Find("DDZ_ShuiYouSai_BiSaiKaiShi").gameObject;
            fansMatchStartTipsFx = FXBox.Find("DDZ_ShuiYouSai_BiSaiKaiShi_DiFen_tips").gameObject;
            fansMatchStartTipsMulti = fansMatchStartTipsFx.transform.Find("root/L/Text/02").GetComponent<Text>();
            // The match-start effect plays for 2.3 s only on a fresh entry. Resetting
            // isReconnectToFaketable right after means the suppression applies to one entry only.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<FansMatchManager310>.Instance.isReconnectToFaketable)
            {
                StartCoroutine(IEHide(fansMatchStartFx, 2.3f));
            }
 
            MonoSingleton<FansMatchManager310>.Instance.isReconnectToFaketable = false;

            tipCom.UpdateState(99);

            sniperAnchorFx = FXBox.Find("DDZ_UI_touxiang_jvjizhubo").gameObject;
            eliminateScore = transform.Find("eliminateScore/score").GetComponent<Text>();

        }

        /// <summary>
        /// Moves linearly from start to end and adds an arc to y. f(t) = 4h·t·(1−t) is 0 at t=0 and
        /// t=1 and equals h at t=0.5. Example: with height 3 and t=0.5, f = 4·(−0.75+1.5) = 3,
        /// added to the midpoint y.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            Func<float , float> f = x => 4 * (-height * x * x + height * x);
        
            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        /// <summary>
        /// Runs only if the reward panel component was created in initView.
        /// </summary>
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
        /// Resets the top and tip panels to state 199 and clears the refund marks on all three
        /// heads when the view returns from the settlement screen.
        /// </summary>
        void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
        }
        //进入发牌阶段
        void StartSupei(int enableBaseCardItem)
        {
            // Moves the table into the dealing state (99) and resets every head and operation
            // panel. When enableBaseCardItem is 1, the base-card row is hidden. ClearDatas runs
            // last and resets the seat ids to 0 and the landlord seat to -1 until the next
            // table_info.
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);
            tipCom.ShowRoomDesc();
            ClearDatas();
        }
        //开始出牌
        void SendCardsHandler()
        {
            // Plays the click sound, then validates and sends the selected cards.
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            SendCardsHandlerNormal();
        }
        /// <summary>
        /// Builds the play from the selected, active hand cards and types it for the current mode.
        /// It compares the play with the top play and then either sends it, opens the chooser for
        /// ambiguous cards, or rejects it. The local list shadows the mycards field, so the stored
        /// hand is not changed.
        /// </summary>
        void SendCardsHandlerNormal()
        {
            List<int> mycards = new List<int>();
            foreach (JDCardEndgameClickable jdc in mycardslist)
            {
                if (jdc.IsSelected() == true && jdc.gameObject.activeSelf == true)
                    mycards.Add(jdc.cardnum);
            }

            // At the start of a new round there is nothing to beat, so both the top cards and the
            // top type are empty.
            List<int> topCards = MonoSingleton<FansMatchJDManager310>.Instance.isNewRound ? new List<int>() : MonoSingleton<FansMatchJDManager310>.Instance.topcards;
            int topType = topCards.Count == 0 ? 0 : MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId;
            int cardType = 0;
            int cardValue = 0;
            int feijiCount = 0;
            cardType = GetCardTypeByMode(mycards, out cardValue, out feijiCount);

            // When following a play, a selection whose type is not clear is typed as the top
            // play's type if that type is 9 or 12. The exception is a play typed 13 in bomb mode,
            // which keeps its own type.
            if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound == false)
            {
                if (!((isBombGoGo && cardType == 13)))
                {
                    if (DDZJDCardHelper.IsNotClearCardType(mycards))
                    {
                        if (topType == 9 || topType == 12)
                        {
                            cardType = topType;
                        }
                    }
                }                
            }

            // A play typed 8 that answers a top play typed 9 with the same number of cards is
            // promoted to 9. Example: top play of 8 cards typed 9, my 8 cards typed 8, so 9 is
            // sent.
            if (topType == 9 && cardType == 8)
            {
                if (mycards.Count == topCards.Count)
                {
                    cardType = 9;
                }
            }

            bool canSend = false;
            // Bomb mode compares with DDZBoomGoCardHelper rules, and all other modes use
            // DDZJDCardHelper.
            if(isBombGoGo)
            {
                canSend = DDZBoomGoCardHelper.CanSend(mycards, topCards, cardType, topType);
            }
            else
            {
                canSend = DDZJDCardHelper.CanSend(mycards, topCards, cardType, topType);
            }
            if (canSend)
            {
                if (!((this.isBombGoGo && cardType == 13)))
                {
                    if (DDZJDCardHelper.IsNotClearCardType(mycards) && MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
                    {
                        this._selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroupGo(mycards);
                        selectDiverseOutCard.SetAllCandidateGroups(this._selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                        return;
                    }
                }
                TableMsgSender.Instance.SendMsg_PlayCard(mycards, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.tableId,
                    MonoSingleton<FansMatchJDManager310>.Instance.mySeatId, MonoSingleton<FansMatchJDManager310>.Instance.ccrc, cardType);
                return;
            }
            else
            {
                // A rejected play shows a tip and clears the whole selection, so the player starts
                // over.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (JDCardEndgameClickable jdc in mycardslist)
                {
                    jdc.SetSelected(false);
                }
                return;
            }
        }
        //提示牌 
        void TipCards()
        {
            // Clears the selection, then selects the hand cards of the current hint and moves to
            // the next one. Example: with 3 candidates, presses show hints 0, 1, 2, 0. An
            // out-of-range index is first reset to 0.
            foreach (JDCardEndgameClickable jdc in mycardslist)
            {
                jdc.SetSelected(false);
            }
            
            if (tipCard == null || tipCard.Count == 0)
            {
                //无匹配
                GameCommon.ShowTips("无匹配");
                return;
            }

            if (this.tipIndex < 0 || this.tipIndex > tipCard.Count - 1)
            {
                this.tipIndex = 0;
            }

            foreach (JDCardEndgameClickable jdc in mycardslist)
            {
                for (int i = 0; i < this.tipCard[this.tipIndex].Count; i++)
                {
                    if (jdc.cardnum == this.tipCard[this.tipIndex][i])
                    {
                        jdc.SetSelected(true);
                    }
                }
            }

            if (this.tipIndex == this.tipCard.Count - 1)
            {
                this.tipIndex = 0;
            }
            else
            {
                this.tipIndex += 1;
            }
        }
       
        protected override void OnEnable()
        {
            base.OnEnable();
            // Score matches hide the coin strip and the store button before the rest of the view
            // is set up.
            if (MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
            {
                this.SetScoreView();
            }
            this.gameObject.AddComponent<UIViewResize>();

            float x = transform.GetComponent<RectTransform>().offsetMin.x;

            // Places the coin strip at the view's left offset, 145 units up, and stretches the
            // bottom background to the screen width.
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 145.0f);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);

            
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // Resource loading starts here. Messages are not processed until this coroutine sets
            // isinitfinsh.
            StartCoroutine(LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }

            // A fresh analytics record for the game. The card and jiabei handlers write into it
            // during play, and GameWinHandler adds the leftover cards.
            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();

            if (RoomMgr.Instance.selectedSession != null)
            {
                TableManager.Instance.CurPlayMode = RoomMgr.Instance.selectedSession.playMode;
            }
        }

        /// <summary>
        /// Loads both card prefabs, then the effect camera and the post-process prefab under the
        /// Camera node. It yields a frame between steps to spread the work. isinitfinsh and canNext
        /// are set only after all four loads, so HandleMessage never runs before the prefabs exist.
        /// The effect preloading starts last.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                _cardPrefab = pref as GameObject;
            });
            
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), pref =>
            {
                _cardPrefab_M = pref as GameObject;
            });

            var cameraTrans = transform.Find("Camera");
            yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                // Setting playingEffectCount to 0 here applies the quality rule at once, so the
                // new camera starts disabled. It also sits at the UI camera's position.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });

            yield return ResourceMgr.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });

            isinitfinsh = true;
            canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Processes at most one queued message per frame, and only after LoadRes has finished.
        /// </summary>
        void Update()
        {
            if (isinitfinsh == true)
            {
                HandleMessage();
            }
        }
        /// <summary>
        /// Dequeues the next server message when the gate is open and dispatches it by Name and
        /// then ActionName. Branches with animation close the gate and reopen it when they finish.
        /// Branches with no coroutine either leave the gate as it was or reopen it. A coroutine
        /// started here runs up to its first yield before this method returns.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<FansMatchJDManager310>.Instance.actionList.Count > 0 && canNext == true)
            {
                TMsgBody msg = MonoSingleton<FansMatchJDManager310>.Instance.actionList.Dequeue();

                if (msg.Name.Equals("table_info"))
                {
                    // The gate stays closed until TableinfoHandler finishes rebuilding the table.
                    canNext = false;
                    MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId = -1;
                    dizhuMaoFlyCom.Reset();
                    myoperaCom.UpdateState(0);
                    leftoperaCom.UpdateState(0);
                    rightoperaCom.UpdateState(0);
                    leftPlayerHead.Reset();
                    rightPlayerHead.Reset();
                    myPlayerHead.MyHeadReset();
                    topCom.SwitchDownCardShow(false);
                    MonoSingleton<FansMatchManager310>.Instance.tableState = FansMatchTableState310.Playing;
                    DDZ.Table.TableInfo tableInfo = (msg.registerObj as TableInfoPackage).result;
                    // warningCount decides how many remaining cards switch the music. A missing
                    // config or a value below 1 falls back to 2. Example: warningCount 0 gives 2,
                    // and 3 gives 3.
                    MonoSingleton<FansMatchJDManager310>.Instance.showSpecialBgMusicThreshold = tableInfo.config == null || tableInfo.config.warningCount < 1 ? 2 : tableInfo.config.warningCount;
                    
                    MonoSingleton<FansMatchJDManager310>.Instance.tableInfo = tableInfo;
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD_FansMatch310>())
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
                    }
                    // The start tips are skipped when the view was rebuilt after a reconnect.
                    if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()) 
                    {
                        ShowFansMatchStartTips(tableInfo);
                    }
                    tipCom.StopSupeiAni();
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg(tableInfo.defenceInfo != null);
                    Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                    Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                    // In grab mode, the bidding messages use the grab voices and buttons instead
                    // of the point-bidding ones.
                    MonoSingleton<FansMatchJDManager310>.Instance.callModeGrab = tableInfo.config != null && tableInfo.config.grab == 1;
                    if (tableInfo.jiabeiInfo != null)
                    {
                        for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                        {
                            if (tableInfo.jiabeiInfo[i].userId == UserData.Instance.userId)
                            {
                                MonoSingleton<FansMatchJDManager310>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                                break;
                            }
                        }
                    }

                    // Rebuilt on every table_info and keyed by seat id 1..3. Every later seat
                    // lookup goes through this dictionary.
                    MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();
                    MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict.Add(1, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.seat1);
                    MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict.Add(2, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.seat2);
                    MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict.Add(3, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.seat3);
                    // My seat determines the other two: right is the next seat up, wrapping from 3
                    // to 1, and left is the one after that. Example: seat 3 gives right 1 and left
                    // 2. The lookups below need one seat to match the current user.
                    if (tableInfo.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<FansMatchJDManager310>.Instance.mySeatId = 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId = 2;
                        MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId = 3;
                    }
                    else if (tableInfo.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<FansMatchJDManager310>.Instance.mySeatId = 2;
                        MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId = 3;
                        MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId = 1;
                    }
                    else if (tableInfo.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<FansMatchJDManager310>.Instance.mySeatId = 3;
                        MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId = 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId = 2;
                    }
                    isBombGoLaizi = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode == "combo_bomb_laizi";
                    isBombGoGo = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode == "combo_bomb";

                    //通知头像
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId]);

                    // Raw event id 4206, sent once the three seats' data are set.
                    EventCenter.Instance.SendEvent(4206);
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);

                    MonoSingleton<FansMatchJDManager310>.Instance.myGender = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].sex;
                    MonoSingleton<FansMatchJDManager310>.Instance.leftGender = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId].sex;
                    MonoSingleton<FansMatchJDManager310>.Instance.rightGender = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId].sex;
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount= MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].cardNoteInfinite;
                    tipCom.ShowRoomDesc();
                    myPlayerHead.SetMySeatInfo();
                    StartCoroutine(TableinfoHandler(tableInfo));
                    // ccrc from the table stat is sent back with every play, so it is refreshed
                    // from each message that carries a stat.
                    MonoSingleton<FansMatchJDManager310>.Instance.ccrc = tableInfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                    {
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
                    }
                    // refundCardInfo is indexed by seat id minus 1, so seat 1 reads element 0.
                    if (tableInfo.refundCardInfo != null)
                    {
                        if (tableInfo.refundCardInfo[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1].refundCard == true)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1].refundCard == true)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1].refundCard == true)
                        {
                            rightPlayerHead.ShowRefundCard(false);
                        }
                    }
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    SetRocketStandBy(false);
                }
                else if (msg.Name.Equals("table_call"))
                {
                    int baseMulti = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.config.basemulti;
                    // A call message without an action only reopens the gate.
                    if (msg.ActionName == null)
                    {
                        canNext = true;
                    }
                    else if (msg.ActionName.Equals("game_ready"))
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);

                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        topCom.StopAction();
                        MonoSingleton<FansMatchJDManager310>.Instance.innerTable = 1;
                        GameStartClearWinds();
                        MonoSingleton<FansMatchJDManager310>.Instance.inGame = true;
                        // A new game starts with no seat holding a top play, so the first card
                        // message passes no previous seat.
                        lastbombTrans = null;
                        topCom.UpdateState(20);
                        bottomCom.UpdateState(20);
                        tipCom.UpdateState(20);
                        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                        myoperaCom.UpdateState(20);
                        leftoperaCom.UpdateState(20);
                        rightoperaCom.UpdateState(20);
                        canNext = false;
                        DDZ.Table.TableCallGameReady result = (msg.registerObj as TableCallGameReadyPackage).result;
                        MonoSingleton<FansMatchJDManager310>.Instance.gameReady = result;
                        // tchip is indexed by seat id minus 1, like the other per-seat arrays in
                        // these messages.
                        myPlayerHead.ResetPlayerTCoin(result.tchip[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1], true);
                        leftPlayerHead.ResetPlayerTCoin(result.tchip[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1], false);
                        rightPlayerHead.ResetPlayerTCoin(result.tchip[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1], false);
                        // With the base-card item enabled, the multiplier shows the reveal bonus
                        // only if my seat has already revealed the base cards. Otherwise a bonus
                        // of 1 is shown. basecardShow is stored for a later showBaseCard reply.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            topCom.SwitchDownCardShow(false);
                            basecardShow = result.basecardShow;
                            _usedBaseCardItem = false;
                            topCom.ShowBaseCardShow(result.baseCardItem);

                            if (result.showBaseCardStates[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1] == true)
                            {
                                _usedBaseCardItem = true;
                                topCom.SetBaseCardShow(basecardShow, result.bcdesc, result.bcmulti);
                                bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, result.bcmulti);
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
                        TuoguanStateSet(false);
                        StartCoroutine(GameReadyHandler(result));

                        // Starting GameReadyHandler has already stored the new hand in mycards,
                        // because the coroutine runs up to its first yield. The bomb groups
                        // computed here are therefore for the new hand.
                        ResetLianZhaCards(myCardsTran);
                        TableManager.Instance.CurPlayMode = RoomMgr.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                    }
                    else if (msg.ActionName.Equals("next"))
                    {
                        canNext = false;
                        DDZ.Table.TableCallNext callNext = (msg.registerObj as TableCallNextPackage).result;
                        MonoSingleton<FansMatchJDManager310>.Instance.ccrc = callNext.stat.ccrc;
                        MonoSingleton<FansMatchJDManager310>.Instance.called = callNext.stat.call;
                        // calledGrab turns true once the call count reaches 1.
                        MonoSingleton<FansMatchJDManager310>.Instance.calledGrab = MonoSingleton<FansMatchJDManager310>.Instance.called >= 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer = callNext.canCatchCards;
                        MonoSingleton<FansMatchJDManager310>.Instance.topcards = callNext.stat.topcard;
                        // State 15 is handled inline: the seat to act gets its bidding timer,
                        // unless defenceInfo is set, and the gate reopens. State 20 hands off to
                        // NextHandler, which reopens the gate itself.
                        if (callNext.stat.state == 15)
                        {
                            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.defenceInfo == null)
                            {
                                int outTime = callNext.opTime;
                                if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                                {
                                    myoperaCom.OpreateCall(outTime);
                                }
                                else if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OpreateAll(outTime);
                                }
                                else if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OpreateAll(outTime);
                                }
                            }
                            bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, baseMulti, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode);
                            canNext = true;
                        }
                        else if (callNext.stat.state == 20)
                        {
                            StartCoroutine(NextHandler(callNext));
                        }
                    }
                    else if (msg.ActionName.Equals("call"))
                    {
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.defenceInfo == null)
                        {
                            DDZ.Table.TableCallCAll call = (msg.registerObj as TableCallCAllPackage).result;
                            // Negative call values are treated as 0 when choosing the voice line.
                            int ttA = call.call < 0 ? 0 : call.call;
                            string voice = "";
                            // Grab mode plays the grab-the-landlord lines, and the other mode
                            // plays the point-bid lines. Either way, only the seat that acted
                            // shows its choice.
                            if (MonoSingleton<FansMatchJDManager310>.Instance.callModeGrab)
                            {
                                if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<FansMatchJDManager310>.Instance.myGender, ttA == 1, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, ttA == 1, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(call.call);
                                    voice = TableVoiceHelper.QiangDiZhu(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, ttA == 1, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                            }
                            else
                            {
                                if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<FansMatchJDManager310>.Instance.myGender, ttA, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, ttA, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                                else if (call.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(call.call);
                                    voice = TableVoiceHelper.JiaoFen(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, ttA, MonoSingleton<FansMatchJDManager310>.Instance.called);
                                }
                            }
                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }
                        }
                    }
                    else if (msg.ActionName.Equals("game_start"))
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);

                        DDZ.Table.TableCallGameStart gameStart = (msg.registerObj as TableCallGameStartPackage).result;

                        //初始化融合的数据
                        Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                        Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();

                        MonoSingleton<FansMatchJDManager310>.Instance.ccrc = gameStart.stat.ccrc;
                        
                        MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId = gameStart.stat.dizhu;
                        List<int> allBaseCards = gameStart.stat.basecard;
                        myoperaCom.UpdateState(30);
                        leftoperaCom.UpdateState(30);
                        rightoperaCom.UpdateState(30);
                        MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni = false;
                        // If my seat already revealed the base cards with the item, they are not
                        // shown again. The flag is cleared for the next game.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            if (!_usedBaseCardItem)
                            {
                                topCom.SetBaseCardShow(allBaseCards, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            }
                            _usedBaseCardItem = false;
                        }
                        else
                        {
                            topCom.DownCardShow(allBaseCards, true);
                            topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                            var voice = TableVoiceHelper.KaiDiPai(MonoSingleton<FansMatchJDManager310>.Instance.myGender, allBaseCards, true);
                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }
                        }
                        if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)                      
                        {
                            myPlayerHead.ResetUserAvatar_AnonyMity(true);
                            if (!GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            List<CardInfoGo> otherCards = new List<CardInfoGo>();
                            for (int i = 0; i < allBaseCards.Count; i++)
                            {
                                otherCards.Add(new CardInfoGo(allBaseCards[i]));
                            }
                            otherCards = CardCommonGo.GetCardListSorted(otherCards);

                            List<CardInfoGo> allCards = new List<CardInfoGo>();
                            for (int i = 0; i < allBaseCards.Count; i++)
                            {
                                mycards.Add(allBaseCards[i]);
                            }
                            for (int i = 0; i < mycards.Count; i++)
                            {
                                allCards.Add(new CardInfoGo(mycards[i]));
                            }
                            allCards = CardCommonGo.GetCardListSorted(allCards);
                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                            GameCommon.ColorDebug("第1处刷新",Color.yellow);
                            this.SetCardList(allCards, myCardsTran, mycardslist, false, otherCards);
                            dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                            ResetLianZhaCards(myCardsTran);
                            SetRocketStandBy(false);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                        }
                        else
                        {
                            // The other landlord's count is set to 20, three more than the 17 set
                            // when the cards were dealt.
                            if (gameStart.stat.dizhu == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                            {
                                leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                tipCom.leftSeatCard = 20;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                            }
                            else if (gameStart.stat.dizhu == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                            {
                                rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                tipCom.rightSeatCard = 20;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                            }
                        }

                        // After a landlord is chosen, the bawang button is no longer offered.
                        myoperaCom.HideBawangCallBtn();
                        bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode);
                        
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        ShowSniperHunters();
                    }
                    else if (msg.ActionName.Equals("start_jiabei"))
                    {
                        // The gate stays closed until StartJiabeiHandler has shown the jiabei
                        // options.
                        canNext = false;
                        var st_jiabei = (msg.registerObj as TableCallStartJiabeiPackage).result;
                        StartCoroutine(StartJiabeiHandler(st_jiabei));
                    }
                    else if (msg.ActionName.Equals("user_jiabei"))
                    {
                        // The gate is not closed here. JiabeiEndHandler closes it only when
                        // jiabei_end is set and reopens it after the end animation.
                        var us_jiabei = (msg.registerObj as TableUserJiaBeiPackage).result;
                        StartCoroutine(JiabeiEndHandler(us_jiabei));
                        if (us_jiabei.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                        {
                            MonoSingleton<FansMatchJDManager310>.Instance.mySeatJiabei = us_jiabei.multi;
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.SetMulti(1001, us_jiabei.multi);
                        }
                        else if (us_jiabei.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            MonoSingleton<FansMatchJDManager310>.Instance.leftSeatJiabei = us_jiabei.multi;
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.SetMulti(1002, us_jiabei.multi);
                        }
                        else if (us_jiabei.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            MonoSingleton<FansMatchJDManager310>.Instance.rightSeatJiabei = us_jiabei.multi;
                            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.SetMulti(1003, us_jiabei.multi);
                        }
                        bottomCom.multiCom.RefreshMultiJiabei();
                    }
                    else if (msg.ActionName.Equals("card"))
                    {
                        // Applies one played hand: it updates the top-play state, redraws the
                        // cards of the seat that played and its card count, refreshes the
                        // multiplier and the card recorder, and then reopens the gate.
                        canNext = false;
                        MonoSingleton<FansMatchJDManager310>.Instance.isMyOutTurn = false;
                        DDZ.Table.TableCallCard callCard = (msg.registerObj as TableCallCardPackage).result;
                        MonoSingleton<FansMatchJDManager310>.Instance.ccrc = callCard.stat.ccrc;
                        MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId = callCard.topCardTypeId;
                        MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId = callCard.topBombTypeId;
                        // A new round is one in which the player to act also holds the top play,
                        // or in which no one does (topseat 0).
                        MonoSingleton<FansMatchJDManager310>.Instance.isNewRound = callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;
                        bool isDizhuCard = callCard.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                        topCom.CardChangeGray(callCard.outCards, isDizhuCard);    //上局出牌变灰
                        MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.outCardsDic[callCard.seatId - 1] = callCard.outCards;
                        int cardNumTemp = 0;
                        // The previous holder of the top play is kept so its played cards can be
                        // handled. It is cleared below when the same seat plays again.
                        Transform lastbombTransTemp = lastbombTrans;

                        // lastbombTrans moves to the operation panel of the seat that now holds
                        // the top play. A topseat that matches none of the three seats is only
                        // logged.
                        if (callCard.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                        {
                            lastbombTrans = myoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            lastbombTrans = leftoperaCom.transform;
                        }
                        else if (callCard.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            lastbombTrans = rightoperaCom.transform;
                        }
                        else
                        {
                            Debug.LogError("未匹配");
                        }
                        if (callCard.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                        {
                            SetRocketStandBy(false);
                            if (lastbombTransTemp == myoperaCom.transform)
                            {
                                lastbombTransTemp = null;
                            }
                            // My hand is replaced by the server's remaining cards, and the bomb
                            // marks are recomputed from it.
                            mycards = callCard.handCards;
                            cardNumTemp = mycards.Count;

                            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                            myoperaCom.ClearOutCards();
                            myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId, MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId, false, lastbombTransTemp, myPlayerHead, callCard.handCards, callCard.issvr);
                            ResetDizhuIconShow();
                            // More than 17 cards on a narrow screen use the tighter card spacing.
                            if (callCard.handCards.Count > 17 && !GameCommon.IsWideScreen())
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                            }
                            else
                            {
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                            }

                            List<CardInfoGo> otherCards = new List<CardInfoGo>();
                            for (int i = 0; i < mycards.Count; i++)
                            {
                                otherCards.Add(new CardInfoGo(mycards[i]));
                            }
                            otherCards = CardCommonGo.GetCardListSorted(otherCards);
                            ResetMyCards(otherCards, myCardsTran);
                            ResetLianZhaCards(myCardsTran);
                            selectDiverseOutCard.gameObject.SetActive(false);
                            myoperaCom.ShowLastCardsVoice(mycards.Count);                               
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                            

                            // Plays typed 8, 9 or 10 trigger the aircraft animation, and any other
                            // type hides it.
                            int resultcardType = GetCardTypeByMode(callCard.cards, out int mycardvalue, out int myfeijicount);
                            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                            if (resultcardType == 8 || resultcardType == 9 || resultcardType == 10)
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                            }
                            else
                            {
                                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                            }
                        }
                        else if (callCard.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            if (lastbombTransTemp == leftoperaCom.transform)
                            {
                                lastbombTransTemp = null;
                            }
                            leftoperaCom.ClearOutCards();
                            leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId, MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId, false, lastbombTransTemp, leftPlayerHead, callCard.handCards, callCard.issvr);
                            tipCom.leftSeatCard = callCard.handCards.Count;
                            cardNumTemp = tipCom.leftSeatCard;
                            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                            // The cards the left seat played are recorded as the last person's and
                            // those of the right seat as the next person's. Each list is cleared
                            // before it is filled.
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                var outCard = CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(outCard);
                            }
                        }
                        else if (callCard.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            if (lastbombTransTemp == rightoperaCom.transform)
                            {
                                lastbombTransTemp = null;
                            }
                            rightoperaCom.ClearOutCards();
                            rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId, MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId, false, lastbombTransTemp, rightPlayerHead, callCard.handCards, callCard.issvr);
                            tipCom.rightSeatCard = callCard.handCards.Count;
                            cardNumTemp = tipCom.rightSeatCard;
                            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                var outCard = CardCommonGo.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(outCard);
                            }
                        }

                        // The music switches when the player who just played has at most the
                        // threshold left but at least one card. Example: with threshold 2, two or
                        // one card left switch it, and zero left does not.
                        if (cardNumTemp <= MonoSingleton<FansMatchJDManager310>.Instance.showSpecialBgMusicThreshold && cardNumTemp > 0)//剩余牌数较少时切换背景音乐
                        {
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                        }

                        bottomCom.multiCom.RefreshMultiWithStat(callCard.stat, baseMulti, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode);
                        // For top types of 13 and above, the multiplier animation waits for the
                        // play effect. A normal bomb type or type 0 waits 1.2 s, type 2 waits 2 s,
                        // type 18 waits 3 s, and any other type waits 2.5 s. Below 13, the
                        // multiplier updates at once.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId >= 13 && callCard.cards.Count > 0)
                        {
                            float showDelayTime = 2.5f;
                            if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId) || MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId == 0)
                            {
                                showDelayTime = 1.2f;
                            }
                            else if (MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId == 2)
                            {
                                showDelayTime = 2f;
                            }
                            else if (MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId == 18)
                            {
                                showDelayTime = 3f;
                            }
                            GameCommon.DelayExecute(showDelayTime, (obj) =>
                            {
                                bottomCom.SetBrightMultipleAni(callCard.cardMulti.ToString(), MonoSingleton<FansMatchJDManager310>.Instance.multi);
                            });
                        }
                        else
                        {
                            bottomCom.multiCom.ChangeMultiNum(MonoSingleton<FansMatchJDManager310>.Instance.multi);
                        }
                        
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        canNext = true;
                    }
                    else if (msg.ActionName.Equals("game_win"))
                    {
                        // The settlement data are applied inside a try. If any step throws, the
                        // message is sent to the analytics tracker and the rest of the block is
                        // skipped, but GameWinHandler still starts.
                        MonoSingleton<FansMatchJDManager310>.Instance.inGame = false;
                        try
                        {
                            Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                            MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;

                            leftPlayerHead.HideRankNode();
                            rightPlayerHead.HideRankNode();

                            SniperEnd();
                            HideTargetTask();
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            canNext = false;

                            MonoSingleton<FansMatchJDJiesuanMgr310>.Instance.isKeepWin = false;
                            DDZ.Table.TableCallGameWin result = (msg.registerObj as TableCallGameWinPackage).result;
                            MonoSingleton<FansMatchJDManager310>.Instance.gameWinData = result;

                            
                            myPlayerHead.JiesuanUpdateTitle(result.userTitleInfo.title, UserData.Instance.userName);
                            EventCenter.Instance.SendEvent(2109);
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            // Each seat array holds the final chips at index 1, and the array is
                            // chosen by the seat id of each view position.
                            switch (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                            {
                                case 1:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat1[1]), false);
                                    break;
                                case 2:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat2[1]), false);
                                    break;
                                case 3:
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat3[1]), false);
                                    break;
                            }
                            switch (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                            {
                                case 1:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat1[1]), false);
                                    break;
                                case 2:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat2[1]), false);
                                    break;
                                case 3:
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat3[1]), false);
                                    break;
                            }
                            switch (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                            {
                                case 1:
                                    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat1[1]), true);
                                    break;
                                case 2:
                                    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat2[1]), true);
                                    break;
                                case 3:
                                    myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(result.seat3[1]), true);
                                    break;
                            }
                            
                            int times = 1;
                            if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                            {
                                times = result.seatmulti[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1] * (result.seatmulti[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1] + result.seatmulti[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1]);
                            }
                            else
                            {
                                times = result.seatmulti[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1] * result.seatmulti[MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId - 1];
                            }
                            MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni = true;
                            bottomCom.multiCom.RefreshMultiWin(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.publicmulti, MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.basemulti, times);
                        }
                        catch (Exception e)
                        {
                            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "errorSend", new string[] { "card1", e.Message});
                        }
                        
                        StartCoroutine(GameWinHandler());
                        // Jiabei values go back to 1 and the music threshold back to 2 for the
                        // next game.
                        MonoSingleton<FansMatchJDManager310>.Instance.showSpecialBgMusicThreshold = 2;
                        MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti = 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.mySeatJiabei = 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.leftSeatJiabei = 1;
                        MonoSingleton<FansMatchJDManager310>.Instance.rightSeatJiabei = 1;
                        
                    }
                    else if (msg.ActionName.Equals("rb"))
                    {
                        DDZ.Table.TableCallRobot callRobot = (msg.registerObj as TableCallRbPackage).result;//托管状态
                        // robots entries are compared as lowercase text with "true", so any value
                        // whose text reads "true" counts as robot-controlled.
                        bool robotMy = callRobot.robots[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                        TuoguanStateSet(robotMy);
                        myPlayerHead.ChangeAiHeadShow(robotMy);
                        bool robotLeft = callRobot.robots[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                        leftPlayerHead.ChangeAiHeadShow(robotLeft);
                        bool robotRight = callRobot.robots[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                        rightPlayerHead.ChangeAiHeadShow(robotRight);
                        canNext = true;
                    }
                    else if (msg.ActionName.Equals("showBaseCard"))
                    {
                        var callShowBaseCard = (msg.registerObj as TableCallShowBaseCardPackage).result;
                        // code 0 means the reveal succeeded and the bonus is applied. Any other
                        // code shows the server's info text.
                        if (callShowBaseCard.code == 0)
                        {
                            ShowBaseCardParam param = new ShowBaseCardParam();
                            param.bcdesc = callShowBaseCard.bcdesc;
                            param.bcmulti = callShowBaseCard.bcmulti;
                            SetBaseCardShow(param);
                        }
                        else
                        {
                            GameCommon.ShowTips(callShowBaseCard.info);
                        }                            
                    }else if (msg.ActionName.Equals("bawang_call_start"))
                    {
                        // Starts the bawang button with the server's timer.
                        var bawangcallstart = (msg.registerObj as TableCallBawangCallStartPackage).result;
                        myoperaCom.ShowBawangCallBtn(bawangcallstart.timerSeconds);
                    }else if (msg.ActionName.Equals("bawang_call"))
                    {
                        // Hides my bawang and bidding controls, then plays the effect and voice
                        // for the seat that called. The shared effect sound plays only when a seat
                        // matched.
                        var bawangCall = (msg.registerObj as TableCallBawangCallPackage).result;
                        myoperaCom.HideBawangCallBtn();
                        myoperaCom.HideOps();
                        string voice = null;
                        if (bawangCall.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                        {
                            myoperaCom.ShowBawangCallEffect();
                            voice = TableVoiceHelper.BawangCall(MonoSingleton<FansMatchJDManager310>.Instance.myGender);
                        }
                        else if (bawangCall.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                        {
                            leftoperaCom.ShowBawangCallEffect();
                            voice = TableVoiceHelper.BawangCall(MonoSingleton<FansMatchJDManager310>.Instance.leftGender);
                        }
                        else if (bawangCall.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                        {
                            rightoperaCom.ShowBawangCallEffect();
                            voice = TableVoiceHelper.BawangCall(MonoSingleton<FansMatchJDManager310>.Instance.rightGender);
                        }
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_bawangcall");
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                    else
                    {
                        // Unknown action names only reopen the gate, so they cannot stall the
                        // queue.
                        canNext = true;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes what enabling and playing set up. The music returns to the lobby track, the
        /// manager stops receiving messages, the prefabs and shared effects are dropped, my hand
        /// objects are destroyed, and queued messages are discarded so they are not replayed on the
        /// next table.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<FansMatchJDManager310>.Instance.UNRegisterMsg();
            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            if (null != myCardsTran)
            {
                for (int i = 0; i < myCardsTran.childCount; i++)
                {
                    Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }

            mycardslist.Clear();
            MonoSingleton<FansMatchJDManager310>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
            //清理融合的数据
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
            MonoSingleton<FansMatchJDManager310>.Instance.actionList.Clear();
        }
        //进入游戏主动关掉所有窗口
        private void GameStartClearWinds()
        {
            // Closes the pop-ups that would sit over the table when a game starts.
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        /// <summary>
        /// Closes every window that could cover the table, including a previous settlement and the
        /// loading screen.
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }
        private void ClearDatas()
        {
            // Seat ids 0 and landlord -1 mark the table as unseated. Any seat comparison fails
            // until the next table_info assigns real seats.
            MonoSingleton<FansMatchJDManager310>.Instance.mySeatId = 0;
            MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId = 0;
            MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId = 0;
            MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId = -1;
            MonoSingleton<FansMatchJDManager310>.Instance.calledGrab = false;
            MonoSingleton<FansMatchJDManager310>.Instance.called = 0;
            MonoSingleton<FansMatchJDManager310>.Instance.canShowDesignationAni = true;
        }
        /// <summary>
        /// Answers the reconnect-to-lobby event by opening the lobby with no follow-up action.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }
        #region  各种事件
        //桌子信息状态
        private IEnumerator TableinfoHandler(DDZ.Table.TableInfo _tableInfo)
        {
            // Rebuilds the whole table from one table_info. It fills in the heads, clears my hand,
            // and restores the in-game state for states 15, 18 and 20. It then refreshes the
            // multiplier, reopens the gate and shows either the reconnect sniper marks or the
            // anchor-matched view.
            myPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
            // The other seats are filled in only when their uid is positive, so empty seats keep
            // their reset heads.
            if (MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId].uid > 0)
            {
                rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            }
            if (MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId].uid > 0)
            {
                leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            }

            // The card objects are hidden rather than destroyed, and SetCardList reuses them by
            // index.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            switch (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state)
            {
                // State 10 only updates the top panel's status, and state 99 moves the three
                // panels to 99.
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    break;
                case 99:
                    topCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                // States 15, 18 and 20 all mean a game in progress. The whole in-game view is
                // rebuilt from the seat data.
                case 15:
                case 18:
                case 20:
                    MonoSingleton<FansMatchJDManager310>.Instance.inGame = true;
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.myCardNote;
                    MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topCardTypeId;
                    MonoSingleton<FansMatchJDManager310>.Instance.topBombTypeId = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topBombTypeId;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                    myoperaCom.UpdateState(30);
                    leftoperaCom.UpdateState(30);
                    rightoperaCom.UpdateState(30);
                    topCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);
                    tipCom.UpdateState(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state);

                    // After a reconnect, the bottom panel is forced to state 20 whatever the table
                    // state is.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()) bottomCom.UpdateState(20);
                    // My hand comes from my seat record. The bomb marks, the sorted card list and
                    // the bomb-group highlights are all derived from it.
                    mycards = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].card;

                    //检查炸弹
                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                    List<CardInfoGo> mycardsList22 = new List<CardInfoGo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        mycardsList22.Add(new CardInfoGo(mycards[i]));
                    }
                    mycardsList22 = CardCommonGo.GetCardListSorted(mycardsList22);
                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                    this.SetCardList(mycardsList22, myCardsTran, mycardslist, true);
                    ResetLianZhaCards(myCardsTran);
                    // The grid is resized one frame after the cards are rebuilt. The
                    // more-than-17-on-a-narrow-screen rule then picks the spacing.
                    yield return null;
                    GridLayoutGroup myGridGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    myGridGroup.cellSize = new Vector2(100, 214);

                    if (mycards.Count > 17 && !GameCommon.IsWideScreen())
                    {
                        myGridGroup.cellSize = narrowSpace;
                    }
                    else
                    {
                        myGridGroup.cellSize = wideSpace;
                    }

                    MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
                    myoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId], MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId], MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId], MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state, _cardPrefab_M);
                    // A robot flag of 1 puts my seat under auto-play, which greys and locks my
                    // hand.
                    bool isRobot = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].robot == 1;
                    TuoguanStateSet(isRobot);
                    tipCom.leftSeatCard = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId].card.Count;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                    // The base-card-item row is shown only during state 15, so later states hide
                    // it.
                    if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state != 15)
                    {
                        topCom.HideBaseCardShow();
                    }
                    var me = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId];
                        var left = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId];
                        var right = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId];

                        // Decides what the base-card row shows. With the item enabled in state 15
                        // and no reveal yet, the item button is offered again. In all other cases
                        // the base cards are shown, greyed where the landlord has played them,
                        // with their bonus text.
                        if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.enableBaseCardItem == 1)
                        {
                            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.state == 15)
                            {
                                if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.showBaseCardState)
                                {
                                    topCom.DownCardShow(_tableInfo.basecardShow, false);
                                    if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(me.outCards, true);
                                    }
                                    else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(left.outCards, true);
                                    }
                                    else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                    {
                                        topCom.CardChangeGray(right.outCards, true);
                                    }
                                    topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                                }
                                else
                                {
                                    topCom.SwitchDownCardShow(false);
                                    basecardShow = _tableInfo.basecardShow;
                                    _usedBaseCardItem = false;
                                    topCom.ShowBaseCardShow(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId].baseCardItem);
                                }
                            }
                            else
                            {
                                topCom.DownCardShow(_tableInfo.stat.basecard, false);
                                if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(me.outCards, true);
                                }
                                else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(left.outCards, true);
                                }
                                else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                                {
                                    topCom.CardChangeGray(right.outCards, true);
                                }
                                topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                            }
                        }
                        else
                        {
                            topCom.DownCardShow(_tableInfo.stat.basecard, false);
                            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(me.outCards, true);
                            }
                            else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(left.outCards, true);
                            }
                            else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId)
                            {
                                topCom.CardChangeGray(right.outCards, true);
                            }
                            topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
                        }
                        MonoSingleton<FansMatchJDManager310>.Instance.topcards = _tableInfo.stat.topcard;

                        // The landlord seat comes from the stat. The hat is placed without its fly
                        // animation.
                        MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.dizhu;
                    Debug.Log("---------------------------牌桌断线重连----------------------------------");
                    if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
                    }
                    else if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                    {
                        dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
                    }

                    MonoSingleton<FansMatchJDManager310>.Instance.isNewRound = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop;
                    if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId && !MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards,
                                MonoSingleton<FansMatchJDManager310>.Instance.topcards,
                                MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    // Jiabei marks are restored only once a landlord exists.
                    if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId > 0)
                    {
                        bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict);
                    }
                    break;
            }
            // Runs for every state. It reads config.basemulti and then reopens the gate.
            bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.playMode);
            canNext = true;

            // After a reconnect, the sniper marks and effects are restored and the reconnect flag
            // is cleared. Otherwise the anchor-matched view opens, unless the top panel is
            // refreshing.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                ShowSniperHunters();
                ShowSniperEffects();
                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            }
            else if(!topCom._isRefrashing)
            {
                ShowAnchorMatchedView();
            }
            // The elimination score is shown with the outScore value from fansMatchInfo.
            GameObjectEx.SetActiveEx(eliminateScore.transform.parent.gameObject, true);
            eliminateScore.text = $"当前淘汰分{_tableInfo.fansMatchInfo.outScore}";
        }
        //游戏开始斗地主准备状态
        private IEnumerator GameReadyHandler(DDZ.Table.TableCallGameReady gameReady)
        {
            // Deals my hand from game_ready: it picks the card array for my seat (seat 1 reads
            // cards0), plays the bomb-count banner, and lays out the sorted hand with the deal
            // animation. mySeatId must be 1..3, or mycards stays null.
            mycards = null;
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            int tmp = DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(tmp));
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            List<CardInfoGo> mycardsList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                mycardsList.Add(new CardInfoGo(mycards[i]));
            }
            mycardsList = CardCommonGo.GetCardListSorted(mycardsList);
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(mycardsList, myCardsTran, mycardslist);
            SoundMgr.Instance.PlayVoice("fapai");

            yield return null;

            // The bomb-group frames appear 1 s after dealing, once the deal tweens have settled.
            Sequence se = DOTween.Sequence();
            se.AppendInterval(1f);
            se.AppendCallback(() => SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran));

            SoundMgr.Instance.PlayVoice("mopai");
            tipCom.ShowRoomDesc();

            //经典场初始数量为17
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            // When another seat acts first, the gate stays closed for an extra second so the deal
            // can finish before that seat's prompt.
            if (gameReady.firstSeat != MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1.0f);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }
        /// <summary>
        /// Waits 0.5 s, shows my jiabei buttons and both opponents' timers, then reopens the gate
        /// that start_jiabei closed.
        /// </summary>
        private IEnumerator StartJiabeiHandler(DDZ.Table.TableCallStartJiabei startJiabei)
        {
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }
        /// <summary>
        /// Shows one seat's jiabei choice and plays its voice. A multi of 1, 2 or 4 picks the voice
        /// type, and any other value uses the no-jiabei voice. When the server marks the end of
        /// jiabei, the gate closes, and the wait is 1 s if anyone chose 4 and 0.5 s otherwise. Then
        /// every seat's jiabei UI closes and the gate reopens.
        /// </summary>
        private IEnumerator JiabeiEndHandler(DDZ.Table.TableUserJiaBei userJiaBei)
        {
            string voice = "";
            TableVoiceHelper.JiaBeiType ttB = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                case 1:
                    ttB = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    ttB = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    ttB = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
                default:
                    break;
            }
            if(userJiaBei.multi == 4)
            {
                MonoSingleton<FansMatchJDManager310>.Instance.hasSuperJiabei = true;
            }
            if (MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager310>.Instance.myGender, ttB);
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager310>.Instance.rightGender, ttB);
            }
            else if (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                voice = TableVoiceHelper.JiaBei(MonoSingleton<FansMatchJDManager310>.Instance.leftGender, ttB);
            }

            if (voice != null)
            {
                SoundMgr.Instance.PlayVoice(voice);
            }

            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<FansMatchJDManager310>.Instance.hasSuperJiabei)
                {
                    yield return new WaitForSeconds(1f);
                    MonoSingleton<FansMatchJDManager310>.Instance.hasSuperJiabei = false;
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
        //出牌状态
        private IEnumerator NextHandler(DDZ.Table.TableCallNext callNext)
        {
            // Prepares the turn of the seat to act. My own turn uses opTime and other seats use
            // seenTime. A new round waits 0.5 s and clears every seat's played cards before the
            // prompt. The gate reopens at the end.
            MonoSingleton<FansMatchJDManager310>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;

            // At the start of a new round the card recorder may be shown, and it is reset if it is
            // set to show itself.
            if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }
            if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                // Marks my turn for the background-tap pass. It resets the hint cycle and stores
                // the turn start for the chooser countdown.
                MonoSingleton<FansMatchJDManager310>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<FansMatchJDManager310>.Instance.isNewRound, nextTime, MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer);
                }
                else
                {
                    if (MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards,
                            MonoSingleton<FansMatchJDManager310>.Instance.topcards,
                            MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<FansMatchJDManager310>.Instance.isNewRound, nextTime, MonoSingleton<FansMatchJDManager310>.Instance.canCatchCardsServer);
                }
            }
            else
            {
                if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                {
                    if (MonoSingleton<FansMatchJDManager310>.Instance.isNewRound)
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
                else if (callNext.seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                {
                    if(MonoSingleton<FansMatchJDManager310>.Instance.isNewRound == true)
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
            }
            canNext = true;
        }
        //游戏结束状态
        private IEnumerator GameWinHandler()
        {
            // Runs the end of a game in a fixed order. It reveals everyone's leftover cards or
            // plays the empty-hand effect, plays the win or lose sound, waits for the bomb and
            // reward effects, plays the result effect and the role effects, and then hands over to
            // the settlement manager. The gate reopens only at the end.
            MonoSingleton<FansMatchManager310>.Instance.tableState = FansMatchTableState310.GameWin;
            MonoSingleton<FansMatchJDManager310>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            MonoSingleton<FansMatchJDManager310>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards;
            List<int> cards = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager310>.Instance.mySeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(cards, mycardslist, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                FansMatchJDTableFxCtrl310.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f, false);
            }
            cards = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                FansMatchJDTableFxCtrl310.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f, false);
            }
            cards = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.cards[MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(cards, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                FansMatchJDTableFxCtrl310.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f, false);
            }

            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceDzWin"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceDzLose"));
                }
            }
            else
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceNmLose"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceNmWin"));
                }
            }
            yield return new WaitForSeconds(1f);
            float delTimeBottomCardWin = 0f;
            // A final play typed 14 adds 1.5 s before the result effect.
            if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delTimeBottomCardWin = 1.5f;
            }
            yield return new WaitForSeconds(delTimeBottomCardWin);
            if(Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            bool selfWin = false;
            // A chuntian value above 1 lengthens the result effect from 0.6 s to 1.1 s and plays
            // the chuntian animation after the settlement is parsed.
            float effectWaitTime = MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
            if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.dizhuwin == 1)
                {
                    FansMatchJDTableFxCtrl310.Instance.PlayFx_HML(ThemeMgr.Instance.GetPathByName("dzWin"), this.transform, effectWaitTime, false);
                    selfWin = true;
                }
                else
                {
                    FansMatchJDTableFxCtrl310.Instance.PlayFx_HML(ThemeMgr.Instance.GetPathByName("dzLose"), this.transform, effectWaitTime, false);
                }
            }
            else
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.dizhuwin == 1)
                {
                    FansMatchJDTableFxCtrl310.Instance.PlayFx_HML(ThemeMgr.Instance.GetPathByName("nmLose"), this.transform, effectWaitTime, false);
                }
                else
                {
                    FansMatchJDTableFxCtrl310.Instance.PlayFx_HML(ThemeMgr.Instance.GetPathByName("nmWin"), this.transform, effectWaitTime, false);
                    selfWin = true;
                }
            }
            yield return new WaitForSeconds(effectWaitTime);
            yield return this.PlayJiesuanEffect(MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.roleEffects);
            MonoSingleton<FansMatchJDJiesuanMgr310>.Instance.ParseMsgGameWin();
            //春天动画
            if (MonoSingleton<FansMatchJDManager310>.Instance.gameWinData.stat.chuntian > 1)
            {
                FansMatchJDTableFxCtrl310.Instance.PlayFx_HML("chuntian/chuntian.prefab", this.transform, 2.5f, false);
                var voice = TableVoiceHelper.ChunTian(MonoSingleton<FansMatchJDManager310>.Instance.myGender, selfWin);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
            canNext = true;
        }
        /// <summary>
        /// Plays the role effects listed for the game. Each played entry is blanked so a second
        /// pass will not replay it. The wait is the delay of the last matching entry. Example:
        /// effects [defaultAll, default] wait 2.0 s, not 4.0 s.
        /// </summary>
        protected IEnumerator PlayJiesuanEffect(DDZ.Table.RoleEffects roleEffects)
        {
            if (roleEffects != null && roleEffects.effects != null && roleEffects.effects.Count > 0)
            {
                float delay = 0.1f;
                int len = roleEffects.effects.Count;
                for (int i = 0; i < len; i++)
                {
                    string effectType = roleEffects.effects[i];
                    if (effectType == SkillEffectType.effects_defaultAll)
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 1);
                        roleEffects.effects[i] = "";
                        delay = 4.0f;
                    }
                    else if (effectType == SkillEffectType.effects_default)
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 0);
                        roleEffects.effects[i] = "";
                        delay = 2.0f;
                    }
                }
                yield return new WaitForSeconds(delay);
            }
        }
        #endregion

        #region 界面操作
        //重置手牌
        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            // Clears the bomb mark on every active card, then marks each card whose number is in
            // mycardZhaList.
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        var jdcc = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        jdcc.SetZhaShow(false);
                    }
                }
            }            
            for (int i = 0; i < ptrans.childCount; i++)
            {
                var jdcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                for (int j = 0; j < mycardZhaList.Count; j++)
                {
                    if (jdcc.cardnum == mycardZhaList[j])
                    {
                        jdcc.SetZhaShow(true);
                    }
                }
            }
        }
        /// <summary>
        /// The deal tweens are tagged "0", "1", and so on by SetCardList, so killing the ids
        /// 0..Count−1 stops every one of them before a new layout starts.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (null != sequences && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString());
                }
                sequences.Clear();
            }
        }
        //设置牌 只有自己用到
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            // Lays out cardInfoList in the given parent. Existing children are reused by index and
            // new ones are created from the prefab, with the pointer handlers attached only at
            // creation. Children past the list count are left as they are. Without base cards
            // every card is shown with the deal animation. With base cards, up to three matching
            // cards are hidden and AddBaseCards animates them in.
            List<Transform> Pans = new List<Transform>();
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            savelist.Clear();
            JDCardEndgameClickable jdcc;
            bool isDizhu = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
            List<int> baseCardIndexList = new List<int>();
            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    Transform child = ptrans.GetChild(i);
                    var child2 = child.Find("Panel");
                    child2.DOComplete();
                    child2.LocalNormalize();
                    jdcc = child.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    Transform child = GameObject.Instantiate(_cardPrefab, ptrans).transform;
                    child.LocalNormalize();
                    jdcc = child.gameObject.AddComponent<JDCardEndgameClickable>();
                    if (ptrans == myCardsTran)
                    {
                        // Handlers are attached only to newly created cards, so a reused card is
                        // never subscribed twice.
                        EventTriggerListener.GetListener(jdcc.gameObject).onPointerDown += new EventTriggerListener.PointerEventDelegate(OnPointerDown_Handler);
                        EventTriggerListener.GetListener(jdcc.gameObject).onPointerUp += new EventTriggerListener.PointerEventDelegate(OnPointerUp_Handler);
                        EventTriggerListener.GetListener(jdcc.gameObject).onPointerEnter += new EventTriggerListener.PointerEventDelegate(OnPointerEnter_Handler);
                    }
                }
                savelist.Add(jdcc);
                jdcc.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                jdcc.gameObject.SetActive(true);

                if (baseCardInfoList == null)
                {
                    jdcc.ResetLocalPosition();
                    jdcc.SetSelected(false, false);
                    var child2 = jdcc.transform.Find("Panel");
                    Pans.Add(child2);
                    child2.SetTransActive(true);
                }
                else
                {
                    // Both lists are sorted, so the search starts after the base cards already
                    // matched, and at most three indices are recorded. Example: with base cards
                    // [x,y,z] and x already matched, the search for the next hand card starts at
                    // y.
                    for (int j = baseCardIndexList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum)
                        {
                            if (baseCardIndexList.IndexOf(i) == -1 && baseCardIndexList.Count < 3)
                            {
                                jdcc.SetSelected(false, false);
                                var child2 = jdcc.transform.Find("Panel");
                                child2.SetTransActive(false);
                                baseCardIndexList.Add(i);
                            }
                        }
                    }
                }
                jdcc.SetDizhuShow(false);
                jdcc.SetLanZhaShow(false);
                jdcc.SetZhaShow(false);
            }
            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{baseCardIndexList.Count}",Color.yellow);
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, baseCardIndexList));
            }
            int lastIndex = cardInfoList.Count - 1;
            if (lastIndex > -1 && lastIndex < ptrans.childCount)
            {
                ptrans.GetChild(lastIndex).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isDizhu);
            }
            //检查炸弹
            for (int i = 0; i < ptrans.childCount; i++)
            {
                jdcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (int j = 0; j < mycardZhaList.Count; j++)
                    {
                        if (jdcc.cardnum == mycardZhaList[j])
                        {
                            jdcc.SetZhaShow(true);
                        }
                    }
                }
            }
            // The deal animation is skipped after a reconnect, so the restored hand appears at
            // once.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                int count = Pans.Count;
                GameCommon.ColorDebug($"本次数量为{count}",Color.yellow);
                for (int i = 0; i < count; i++)
                {
                    Transform currentPanel = Pans[i];
                    Vector3 centerPos = Vector3.zero;
                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0,0,0,0);
                    Sequence se = DOTween.Sequence();
                    if (null == sequences)
                    {
                        sequences = new List<Sequence>();
                    }
                    sequences.Add(se);
                    // The start delay grows faster than linearly along the hand:
                    // 0.01·(i+10)·i^1.5/count. Example: with 17 cards, card 0 starts at once, card
                    // 4 after about 0.066 s and card 16 after about 0.98 s.
                    se.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / count);
                    Vector3[] path = new Vector3[3];
                    path[0] = centerPos - new Vector3(0, 300, 0);
                    path[1] = centerPos + new Vector3(20, 30, 0);
                    path[2] = centerPos;
                    // Each card panel travels from 300 units below, through a point 20 right and
                    // 30 up, to its slot in 0.3 s. It scales to 1.4 for 0.15 s and back to 1.
                    se.Append(currentPanel.DOLocalPath(path, 0.3f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.OutQuart));
                    se.Join(currentPanel.DORotate(new Vector3(0,0,0),0.3f));
                    se.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
                     {
                         currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f);
                     }));
                    se.SetId(i.ToString());
                    // The start pose is applied after the sequence is built, so every card begins
                    // 300 units low and tilted 40 degrees.
                    currentPanel.localPosition = path[0];
                    currentPanel.Rotate(0,0,-40);
                }
            }
            var myGridGroup = myCardsTran.GetComponent<GridLayoutGroup>();

            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                myGridGroup.cellSize = narrowSpace;
            }
            else
            {
                myGridGroup.cellSize = wideSpace;
            }
        }

        /// <summary>
        /// Waits 0.05 s for the layout, then resets the ordinary cards. The base cards fade in over
        /// 0.25 s with their drop animation. Card input stays locked for the next 1.5 s.
        /// </summary>
        private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            JDCardEndgameClickable jdcc;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                jdcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    jdcc.ResetLocalPosition();
                    jdcc.SetSelected(false, false);
                    Transform child2 = jdcc.transform.Find("Panel");
                    child2.SetTransActive(true);
                    child2.LocalNormalize();
                }
                else
                {
                    jdcc.SetBaseCardAniInitShow();
                    CanvasGroup cg = jdcc.gameObject.GetOrAddComponent<CanvasGroup>();
                    cg.alpha = 0;
                    DOTween.To(() => cg.alpha, x => cg.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    jdcc.SetBaseCardDownAni();
                }
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        /// <summary>
        /// Only the landlord's hand carries the mark. The loop scans from the end to find the last
        /// card still shown after a play.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            bool isDizhu = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
            if (!isDizhu)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(isDizhu);
                    break;
                }
            }
        }
        /// <summary>
        /// Starts a drag on the pressed card and highlights it at once through the enter handler.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (lockCards) return;
            
            if (tuoguan) return;
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }
        /// <summary>
        /// Ends the drag and commits the selection. The selection event is what refreshes the type
        /// preview.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (lockCards) return;
            
            if (tuoguan) return;
            setSelectEndStat();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }
        /// <summary>
        /// Entering a card counts only during a drag, so hovering without a press changes nothing.
        /// </summary>
        void OnPointerEnter_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (idnexCards == null) return;
            if (lockCards) return;
            
            if (tuoguan) return;
            endindexCards = go.GetComponent<JDCardEndgameClickable>();
            setSelectStat();
        }
        /// <summary>
        /// Commits a drag over the inclusive index range, in either direction. Unselected shown
        /// cards in the range become selected and selected ones become unselected. In the laizi
        /// mode the toggles are applied directly. In bomb mode a full 20-card selection typed 13 is
        /// taken as is. Otherwise, if the toggled-in cards form a streak, the whole hand's
        /// selection is replaced by that streak.
        /// </summary>
        private void setSelectEndStat()
        {
            if (lockCards) return;
            
            if (tuoguan) return;
            if (idnexCards == null || endindexCards == null) return;
            List<int> selectCards = new List<int>();
            List<int> selected = new List<int>();
            List<int> unselected = new List<int>();
            int idnexnumber = mycardslist.IndexOf(idnexCards);
            int endindexnumber = mycardslist.IndexOf(endindexCards);
            if (idnexnumber > endindexnumber)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= idnexnumber && i >= endindexnumber && mycardslist[i].gameObject.activeSelf)
                    {
                        //判断是否加入牌组
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selected.Add(i);
                        }
                        else
                        {
                            unselected.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= idnexnumber && i <= endindexnumber && mycardslist[i].gameObject.activeSelf)
                    {
                        //判断是否加入牌组
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selected.Add(i);
                        }
                        else
                        {
                            unselected.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            // The drag ends here, so a later enter event without a new press is ignored.
            idnexCards = null;
            endindexCards = null;
            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selected.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                    if (unselected.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false);
                    }
                }
                return;
            }
            List<int> streakList = DDZJDCardHelper.GetStreakList(selectCards);
            int type = GetCardTypeByMode(selectCards, out int mycardvalue, out int myfeijicount);
            if (isBombGoGo && selectCards.Count == 20 && type == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (selected.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true);
                    }
                }
            }
            else
            {
                if (!isBombGoGo && streakList != null && streakList.Count > 0)
                {
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        // The streak replaces the selection: cards outside it are deselected even
                        // if they were selected before the drag.
                        mycardslist[i].SetSelected(!(streakList.IndexOf(mycardslist[i].cardnum) == -1));
                    }
                }
                else
                {
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        if (selected.IndexOf(i) != -1)
                        {
                            mycardslist[i].SetSelected(true);
                        }
                        if (unselected.IndexOf(i) != -1)
                        {
                            mycardslist[i].SetSelected(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only shows the in-progress highlight over the inclusive range between the drag's start
        /// and current card. Nothing is selected until the pointer is released.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan) return;
            if (idnexCards == null || endindexCards == null) return;
            int idnexnumber = mycardslist.IndexOf(idnexCards);
            int endindexnumber = mycardslist.IndexOf(endindexCards);
            if (idnexnumber > endindexnumber)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= idnexnumber && i >= endindexnumber)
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
                    if (i >= idnexnumber && i <= endindexnumber)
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
        /// Hides all four banners, waits 1 s, and shows the container only if there is at least one
        /// bomb. It gives the banner for the count the long clip, plays its particles, and hides
        /// the container 0.9 s later. A count above 4 shows the container with no banner inside.
        /// </summary>
        private IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1);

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
        #endregion

        #region 操作方法

        //托管状态
        private void TuoguanStateSet(bool state)
        {
            // Entering or leaving auto-play clears the selection and sets the grey state of every
            // hand card, so a stale selection cannot be sent.
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (JDCardEndgameClickable jdcc in mycardslist)
            {
                jdcc.SetSelected(false, true);
                jdcc.SetCardGray(state);
            }
        }
        //底牌图片设置
        private void ChangeBaseHideCardShow(int isShow)
        {
            // Moves the base-card row to its alternate position when the value is 1.
            topCom.ChangeDownCardPos(isShow == 1);
        }
        #endregion

        #region 更新个人信息

        //金豆信息金豆只有自己
        private void UpdateMyChipInfo()
        {
            // Score matches keep their own score display, so the coin total, table chips plus
            // chips, is shown only in other matches.
            if (!MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
            {
                myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
            
        }
        /// <summary>
        /// Candidate groups for an ambiguous lead, filled by SendCardsHandlerNormal.
        /// SelectedPlayCard and GetMaxCardGroupGo read them by index.
        /// </summary>
        private List<CardGroupGo> _selectableAllCardGroup = null;
        /// <summary>
        /// Start of my current turn. The chooser's countdown uses it so its timer continues the
        /// turn's remaining time.
        /// </summary>
        private DateTime TempSetOpTime;

        /// <summary>
        /// Seconds allowed for the current turn: opTime on my turn and seenTime on other seats'
        /// turns.
        /// </summary>
        private int nextTime;//下一个玩家的出牌时间
        /// <summary>
        /// Sends the candidate group the player picked, converted to server card numbers, with its
        /// type converted by TableManager.
        /// </summary>
        private void SelectedPlayCard(int selectedIndex)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(this._selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.tableId,
                    MonoSingleton<FansMatchJDManager310>.Instance.mySeatId, MonoSingleton<FansMatchJDManager310>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(this._selectableAllCardGroup[selectedIndex].GroupType));
        }
        //设置摸底倍数
        private void SetBaseCardShow(System.Object param)
        {
            // Applies a successful reveal's bonus only when the base cards from game_ready or the
            // reconnect are known. It also marks the item as used, so game_start does not show the
            // cards again.
            ShowBaseCardParam baseCardParam = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, baseCardParam.bcdesc, baseCardParam.bcmulti);
                this.bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.config.basemulti, baseCardParam.bcmulti);
            }
        }

        private void UpdateDecoratin()
        {
            // Decorations are refreshed only when the decoration manager reports that what is worn
            // has changed.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }
        #endregion

        #region 选牌牌型动画
        /// <summary>
        /// Refreshes the selection preview. Exactly two selected cards typed 14 show the rocket
        /// stand-by effect. Fewer than four cards hide the fire and aircraft effects. Four or more
        /// play the type animation at the first selected card's position.
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            List<int> selctCards = GetSelectCards();
            int selctCardsNum = selctCards.Count;
            int type = checkSelectCardType();
            if (selctCardsNum == 2 && type == 14)
            {
                SetRocketStandBy(true);
            }
            else
            {
                SetRocketStandBy(false);
            }
            if (selctCardsNum < 4)
            {
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                return;
            }
            Vector3 fireQiujueUiPos = GetFirePosition();
            bool isesjs = !isBombGoLaizi;
            MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(type, fireQiujueUiPos, selctCardsNum, isesjs);
        }
        /// <summary>
        /// Types a card list for the current mode. In bomb mode it uses DDZBoomGoCardHelper. In the
        /// laizi mode it uses the largest valid CardCommonGo group, returning 0 when there is none
        /// and zero for value and feiji count. Otherwise it uses DDZJDCardHelper.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            int type = 0;
            if (isBombGoGo)
            {
                type = DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
            }
            else if (isBombGoLaizi)
            {
                var cardGroup = CardCommonGo.GetMaxValidCardGroupGo(selectCards, null);
                if (cardGroup != null)
                {
                     type = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroup.GroupType);
                }
                mycardvalue = 0;
                myfeijicount = 0;
            }
            else
            {
                type = DDZJDCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
            }
            return type;
        }
        /// <summary>
        /// The laizi mode types the selection against the current top play. The other modes type it
        /// on its own.
        /// </summary>
        private int checkSelectCardType()
        {
            if (this.isBombGoLaizi)
            {
                return this.checkSelectCardTypeGoLaizi();
            }
            return this.checkSelectCardTypeNormal();
        }

        private int checkSelectCardTypeNormal()
        {
            List<int> cardvalueList = GetSelectCards();
            return GetCardTypeByMode(cardvalueList, out int mycardvalue, out int myfeijicount);
        }

        /// <summary>
        /// Off a new round the selection is matched against the top cards and type. On a new round
        /// it is matched against nothing. No valid group gives 0.
        /// </summary>
        private int checkSelectCardTypeGoLaizi()
        {
            int type = 0;
            var cardvalueList = this.GetSelectCards();
            var topCards = MonoSingleton<FansMatchJDManager310>.Instance.isNewRound ? new List<int>() : MonoSingleton<FansMatchJDManager310>.Instance.topcards;
            int topType = MonoSingleton<FansMatchJDManager310>.Instance.isNewRound ? 0 : MonoSingleton<FansMatchJDManager310>.Instance.topCardTypeId;
            var cardGroup = CardCommonGo.GetMatchValidCardGroupGo(cardvalueList, topCards, topType);
            if (cardGroup != null)
            {
                type = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroup.GroupType);
            }
            return type;
        }

        /// <summary>
        /// Chooses the strongest candidate by GroupType, then by GroupLv. On a full tie the earlier
        /// group wins. The result is null unless there are at least two candidates.
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            if (null != this._selectableAllCardGroup && this._selectableAllCardGroup.Count > 1)
            {
                var currentMaxCardGroupGo = this._selectableAllCardGroup[0];
                for (var i = 1; i < this._selectableAllCardGroup.Count; i++)
                {
                    var cardGroupGo = this._selectableAllCardGroup[i];
                    if (cardGroupGo.GroupType > currentMaxCardGroupGo.GroupType)
                    {
                        currentMaxCardGroupGo = cardGroupGo;
                    }
                    else if (cardGroupGo.GroupType == currentMaxCardGroupGo.GroupType)
                    {
                        if (cardGroupGo.GroupLv > currentMaxCardGroupGo.GroupLv)
                        {
                            currentMaxCardGroupGo = cardGroupGo;
                        }
                    }
                }
                return currentMaxCardGroupGo;
            }
            return null;
        }

        /// <summary>
        /// Returns the effect anchor of the hand card whose number equals the first selected card.
        /// If more than one card matches, the last one wins. (-1,-1,-1) comes back when nothing is
        /// selected or nothing matches.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 result = new Vector3(-1f, -1f, -1f);
            List<int> selectCards = GetSelectCards();
            if (selectCards.Count > 0)
            {
                foreach (JDCardEndgameClickable data in mycardslist)
                {
                    if (selectCards[0] == data.cardnum && data.EffPos != null)
                    {
                        result = data.EffPos.position;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only cards that are both selected and shown count, so hidden leftover children are never
        /// included.
        /// </summary>
        private List<int> GetSelectCards()
        {
            List<int> selectCards = new List<int>();
            foreach (JDCardEndgameClickable currentCard in mycardslist)
            {
                if (currentCard.IsSelected() && currentCard.gameObject.activeSelf)
                {
                    selectCards.Add(currentCard.cardnum);
                }
            }
            return selectCards;
        }
        #endregion

        #region 特效播放

        /// <summary>
        /// Re-runs the preload when the table theme changes. Paths already in the dictionary are
        /// skipped, so only the new theme's paths are loaded.
        /// </summary>
        public void ReLoadAllEffect()
        {
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// 预加载常用UI特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator PreLoadAllEffect()
        {
            // Hides any playing effect, then queues the themed effects two per frame. The loads
            // finish asynchronously, so the dictionary fills in later frames.
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            if (transform == null) yield break;
            HideCurShowAni();
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect2"));
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect3"));
            yield return null;
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect4"));
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect5"));
            yield return null;
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("rocketReady"), new Vector3(100, 0, 0));
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("bombBlast"));
        }
        /// <summary>
        /// 隐藏所有展示动画特效
        /// </summary>
        public void HideCurShowAni()
        {
            // Depends on bbEffectDict having been created by PreLoadAllEffect.
            foreach (GameObject go in bbEffectDict.Values)
            {
                if (go)
                    GameObjectEx.SetActiveEx(go, false);
            }
        }
        /// <summary>
        /// 预加载单个特效
        /// </summary>
        /// <param name="path"></param>
        public void PreLoadOneEffect(string path, Vector3 offset = default)
        {
            // The load is asynchronous, so the key is checked both before and after it. Two
            // overlapping requests for one path still add a single instance. The instance starts
            // hidden, moved by offset, with its sorting orders normalized.
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                {
                    GameObject obj = Instantiate(go, effectPoolTrans);
                    if (obj != null)
                    {
                        GameObjectEx.SetActiveEx(obj, false);
                        RectTransform recttran = obj.GetComponent<RectTransform>();
                        if (recttran)
                        {
                            recttran.localPosition += offset;
                        }

                        Set3DeffectLayer(obj.transform);//3D特效层级设置
                        if (bbEffectDict != null)
                        {
                            bbEffectDict.Add(path, obj);
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Renumbers sorting orders so the effect sits above the UI. The lowest order among enabled
        /// renderers and canvases is subtracted and 10 is added. Example: orders 5, 7 and 12 become
        /// 10, 12 and 17. Transforms that do not lower the running minimum are also moved to the UI
        /// layer.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] targets = parent.GetComponentsInChildren<Transform>(true);
            int mincount = 10000;
            foreach (Transform a in targets)
            {
                ParticleSystem blobParticle = a.GetComponent<ParticleSystem>();
                if (blobParticle != null)
                {
                    Renderer pr = blobParticle.GetComponent<Renderer>();
                    if (!pr.enabled)
                    {
                        continue;
                    }
                    int pc = pr.sortingOrder;
                    if (pc < mincount)
                    {
                        mincount = pc;
                        continue;
                    }
                }
                Canvas canvasTemp = a.GetComponent<Canvas>();
                if (canvasTemp != null && canvasTemp.enabled)
                {
                    int sortingOrder = canvasTemp.sortingOrder;
                    if (sortingOrder < mincount)
                    {
                        mincount = sortingOrder;
                        continue;
                    }
                }

                MeshRenderer meshRenderer = a.GetComponent<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.enabled)
                {
                    int sortingOrder = meshRenderer.sortingOrder;
                    if (sortingOrder < mincount)
                    {
                        mincount = sortingOrder;
                        continue;
                    }
                }
                SkinnedMeshRenderer skinnedMeshRenderer = a.GetComponent<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer != null)
                {
                    int sortingOrder = skinnedMeshRenderer.sortingOrder;
                    if (sortingOrder < mincount)
                    {
                        mincount = sortingOrder;
                        continue;
                    }
                }
                a.gameObject.layer = LayerUI;
            }
            foreach (Transform a in targets)
            {
                ParticleSystem blobParticle = a.GetComponent<ParticleSystem>();
                if (blobParticle != null)
                {
                    Renderer pr = blobParticle.GetComponent<Renderer>();
                    if (pr.enabled)
                    {
                        int pc = pr.sortingOrder;
                        pr.sortingOrder -= mincount;
                        continue;
                    }
                }
                Canvas canvasTemp = a.GetComponent<Canvas>();
                if (canvasTemp != null && canvasTemp.enabled)
                {
                    int sortingOrder = canvasTemp.sortingOrder;
                    canvasTemp.sortingOrder -= mincount;
                    continue;
                }

                MeshRenderer meshRenderer = a.GetComponent<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.enabled)
                {
                    int sortingOrder = meshRenderer.sortingOrder;
                    meshRenderer.sortingOrder -= mincount;
                    continue;
                }
                SkinnedMeshRenderer skinnedMeshRenderer = a.GetComponent<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer != null && skinnedMeshRenderer.enabled)
                {
                    int sortingOrder = skinnedMeshRenderer.sortingOrder;
                    skinnedMeshRenderer.sortingOrder -= mincount;
                    continue;
                }
            }
            foreach (Transform a in targets)
            {
                Renderer pr = a.GetComponent<Renderer>();
                if (pr != null && pr.enabled)
                {
                    pr.sortingOrder += 10;
                }
                else
                {
                    Canvas canvasTemp = a.GetComponent<Canvas>();
                    if (null != canvasTemp && canvasTemp.enabled)
                    {
                        canvasTemp.sortingOrder += 10;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the current one. Each show therefore
        /// sends exactly one +1 to the effect counter and each hide one −1. Themed resources play
        /// the animator start state, and others play the legacy clip.
        /// </summary>
        public void SetRocketStandBy(bool isShow)
        {
            string path = ThemeMgr.Instance.GetPathByName("rocketReady");
            if (bbEffectDict.ContainsKey(path))
            {
                GameObject obj = bbEffectDict[path];
                if (null != obj && obj.activeSelf != isShow)
                {
                    obj.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            obj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0);
                            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha1"));
                        }
                        else
                        {
                            Animation rocketTmp = obj.GetComponent<Animation>();
                            if (null != rocketTmp)
                            {
                                rocketTmp.clip = (rocketTmp.GetClip("DDZ_Rocket_3"));
                                rocketTmp.Play();
                            }
                        }
                    }else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    }
                }
            }
        }
        /// <summary>
        /// Plays a pooled effect for a set time. If the effect is already showing, the call only
        /// hides it. Some prefabs replace the given time with their own length. The effect is
        /// positioned, optionally mirrored, counted as playing while shown, and hidden when the
        /// time ends.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
                    time = 2.4f;
                }else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }

                Transform tran = obj.transform;
                if (null != parentTrans)
                {
                    // Reparenting keeps world position by default, so the local position set under
                    // the target becomes a world spot. The effect keeps that spot after it returns
                    // to the pool canvas.
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    tran.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);
                // The bomb blast picks its clip by cardNum: 0 selects the first variant and any
                // other value the second.
                if (name == "ZhadanEff/BombBlast.prefab")	// 炸弹爆炸类型判断
                {
                    Animation tmpani1 = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        tmpani1.clip = tmpani1.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        tmpani1.clip = tmpani1.GetClip("zhadanBlast");
                    }
                }
                string aniname = CheckIsUnityAni(name);
                if (aniname != "")
                {
                    Animator animator = obj.GetComponent<Animator>();
                    if (null != animator)
                    {
                        animator.Play(aniname);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                if (isfanzhuan)
                {
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }

                ++playingEffectCount;
                obj.SetActive(true);
                DealSkeletonGraphicAndAnimation(obj);
                yield return new WaitForSeconds(time);

                --playingEffectCount;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }
        /// <summary>
        /// Shows a pooled themed effect and plays the named animator state only if the controller
        /// has a clip of that name. Unlike LoadEffectFromPool, it does not hide the effect later or
        /// touch the effect counter.
        /// </summary>
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
        {
            if (string.IsNullOrEmpty(name) || tran == null)
            {
                return;
            }
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);
                Animator animator = obj.GetComponent<Animator>();
                AnimationClip[] anClipArr = animator.runtimeAnimatorController.animationClips;
                for (int i = 0; i < anClipArr.Length; i++)
                {
                    if (anClipArr[i].name == aniName)
                    {
                        animator.Play(aniName, 0, 0);
                        break;
                    }
                }
                RectTransform recttran = obj.GetComponent<RectTransform>();
                if (recttran)
                {
                    recttran.localPosition += offset;
                }
                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }
        /// <summary>  处理spine动画，界面特效存在不同分屏动画时播放指定的动画  </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            // Starts the screen-appropriate Spine animation on the object and on every Spine
            // component below it, for both UI and world skeletons.
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<Spine.Unity.SkeletonGraphic>());
            Spine.Unity.SkeletonGraphic[] skeletonChild = obj.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>(true);
            for (int i = 0; i < skeletonChild.Length; i++)
            {
                DealSkeletonGraphic(skeletonChild[i]);
            }
            DealSkeletonAnimation(obj.GetComponent<Spine.Unity.SkeletonAnimation>());
            Spine.Unity.SkeletonAnimation[] bodChild = obj.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>(true);
            for (int i = 0; i < bodChild.Length; i++)
            {
                DealSkeletonAnimation(bodChild[i]);
            }
        }
        /// <summary>  处理spine UI的动画  </summary>
        private void DealSkeletonGraphic(Spine.Unity.SkeletonGraphic skeleton)
        {
            // A skeleton with one animation plays it. Otherwise only the first two animations are
            // checked, and one whose name contains "pad" counts as the pad variant. Example:
            // animations [normal, pad_x] on a pad screen play the second.
            if (skeleton == null)
            {
                return;
            }
            string type = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] anis = skeleton.SkeletonData.Animations.Items;
                if (anis.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, anis[0], false);
                    return;
                }
                for (int i = 0; i < 2; i++)
                {
                    string tmpStr;
                    if (anis[i].Name.Contains("pad"))
                    {
                        tmpStr = "pad_ani";
                    }
                    else
                    {
                        tmpStr = "normal_ani";
                    }
                    if (tmpStr.Equals(type))
                    {
                        skeleton.AnimationState.SetAnimation(0, anis[i], false);
                        break;
                    }
                }
            }
        }
        /// <summary>  处理spine动画  </summary>
        private void DealSkeletonAnimation(Spine.Unity.SkeletonAnimation skeAni)
        {
            // Same rule as the UI version, but every animation is checked and the first one whose
            // variant matches the screen is played.
            if (skeAni == null)
            {
                return;
            }
            if (skeAni != null)
            {
                string type = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                Spine.ExposedList<Spine.Animation> anis = skeAni.skeleton.Data.Animations;
                if (anis.Count == 1)
                {
                    string aniName = "";
                    foreach (var item in anis)
                    {
                        aniName = item.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, aniName, false);
                    return;
                }
                foreach (var item in anis)
                {
                    string tmpStr;
                    if (item.Name.Contains("pad"))
                    {
                        tmpStr = "pad_ani";
                    }
                    else
                    {
                        tmpStr = "normal_ani";
                    }
                    if (tmpStr.Equals(type))
                    {
                        skeAni.AnimationState.SetAnimation(0, item.Name, false);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Maps each of the four lianzha prefab paths to its animator state, with a pad variant for
        /// pad screens. Any other path gives an empty name, which tells LoadEffectFromPool not to
        /// drive the animator.
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
            string aniname = "";
            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", StringComparison.Ordinal))
            {
                aniname = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                aniname = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                aniname = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                aniname = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }
            return aniname;
        }
        /// <summary> 炸弹进场背景动画 </summary>
        private void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            // Bomb types 4, 9, 15 and 18 each have their own atmosphere state. Any other type, 0
            // included, plays nothing.
            if (bombType == 0)
            {
                return;
            }
            string animName = "";
            if (bombType == 4)
            {
                animName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)
            {
                animName = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)
            {
                animName = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)
            {
                animName = "DDZ_bigbang_effect_fenwei_long_Animation";
            }

            if (!string.IsNullOrEmpty(animName))
            {
                Animator animator = ptrans.GetComponent<Animator>();
                if (null != animator)
                {
                    animator.Play(animName);
                }
            }
        }
        /// <summary> 设置连炸牌高亮 </summary>
        private void ResetLianZhaCards(Transform ptrans)
        {
            // Runs only in the two bomb modes. It recomputes the bomb groups from mycards, clears
            // every shown card's group mark and grey state, then marks the first card of each
            // group with its size divided by four, rounded down. Example: 8 cards give 2 and 6
            // cards give 1.
            if (!isBombGoGo && !isBombGoLaizi)
            {
                return;
            }
            mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
            JDCardEndgameClickable jdcc;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    jdcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    jdcc.SetLanZhaShow(false);
                    jdcc.SetCardGray(false);
                }
            }
            foreach (List<int> list in mycardZhaDict)
            {
                for (int i = 0; i < ptrans.childCount; i++)
                {
                    jdcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (jdcc.gameObject.activeSelf && list[0] == jdcc.cardnum)
                    {
                        jdcc.SetLanZhaShow(true);
                        jdcc.SetZhaText((int)Math.Floor(list.Count / 4F));
                        break;
                    }
                }
            }
        }
        /// <summary> 炸弹框动画 </summary>
        private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            // Draws a fading frame around each bomb group, only in bomb mode and only when
            // defenceInfo is null. It relies on mycardZhaDict from ResetLianZhaCards. game_ready
            // fills it before this 1 s callback fires.
            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.defenceInfo != null)
            {
                return;
            }
            if (!isBombGoGo)
            {
                return;
            }
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }
            JDCardEndgameClickable jdcc;
            Vector2 cellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            // Frame height is the card height plus 30. overlapLen is the step from one card to the
            // next.
            float itemWidth = cellSize.x;
            float itemHeight = cellSize.y + 30;
            float overlapLen = itemWidth + spacing.x;
            int cardLength = 0;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                jdcc = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (jdcc.gameObject.activeSelf)
                {
                    ++cardLength;
                }
            }
            foreach (List<int> cardsList in mycardZhaDict)
            {
                for (int i = 0; i < cardsTran.childCount; i++)
                {
                    jdcc = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (jdcc.gameObject.activeSelf && cardsList[0] == jdcc.cardnum)
                    {
                        // A group that would run past the last child ends the whole method, so
                        // later groups get no frame.
                        int startIndex = i;
                        int endIndex = i + cardsList.Count - 1;
                        if (endIndex >= cardsTran.childCount)
                        {
                            return;
                        }
                        Transform cardBombEndTran = cardsTran.GetChild(endIndex);
                        Vector3 posStart = cardsTran.GetChild(startIndex).localPosition;
                        Vector3 posAfter = cardBombEndTran.localPosition;
                        Transform frameTran = Instantiate(mySelectFrameTran, ptrans);
                        float frameWidth = posAfter.x - posStart.x + itemWidth;
                        // A group before the end of the hand is framed as cards × step. The last
                        // group is measured from its first to its last card plus one card width.
                        // Both get 22 more. Example: with a 158-wide cell and step 158 + spacing,
                        // an 8-card inner group is 8·step + 22 wide.
                        if (endIndex != cardLength - 1)//判断不是最后一组
                        {
                            frameWidth = overlapLen * cardsList.Count;
                        }
                        frameWidth += 22;
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(frameWidth, itemHeight);
                        frameTran.localPosition = new Vector3(posStart.x - itemWidth / 2 - 5, posStart.y, posStart.z);
                        frameTran.gameObject.SetActive(true);
                        Image image = frameTran.GetComponent<Image>();
                        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                        // Fades in and out for six half-second loops, about 3 s, and then destroys
                        // the frame.
                        image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                        {
                            Destroy(frameTran.gameObject);
                        });
                        break;
                    }
                }
            }
        }
        #endregion

        public void CheckShowTargetTask()
        {
            // The task button component is added on first show and refreshed afterwards. The test
            // for first show is whether the node has no children yet.
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, true);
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
                GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
            }
        }

        public void HideTargetTask()
        {
            GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
        }

        /// <summary>
        /// 显示fansMatch信息面板
        /// </summary>
        public void ShowFansMatchView()
        {
            // Shows the match panel and, when the manager holds table-show data, puts its score on
            // my head.
            GameObjectEx.SetActiveEx(fansMatchTableNode.gameObject, true);
            fansMatchTableNode.RefreshData();

            FansMatchTableShowResult310 tableShowResult = MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow;
            if (tableShowResult != null)
            {
                myPlayerHead.UpdatePlayerNormalGold(tableShowResult.score, true);
            }
        }

        /// <summary>
        /// 显示计分赛信息面板
        /// </summary>
        public void SetScoreView()
        {
            // Scaling the strip to zero hides it without deactivating it.
            bottomCom.tiaofuObj.transform.localScale = Vector3.zero;
            myPlayerHead._storeBtn.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 开启新局
        /// </summary>
        public void MatchNewGame()
        {
            // Resets the table between games of a match. The gate closes while queued messages and
            // the played-card records are cleared, every panel returns to state 10, my hand
            // objects are hidden, and then the gate reopens.
            canNext = false;
            MonoSingleton<FansMatchJDManager310>.Instance.actionList.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);

            // 重置本地数据
            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
            HideTargetTask();
            ClearWinds();
            bottomCom.UpdateState(10);
            topCom.UpdateState(10);
            tipCom.UpdateState(10);
            tipCom.ShowRoomDesc();
        
            myPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            dizhuMaoFlyCom.Reset();

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            //重置经典场开启战绩
            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
            canNext = true;
        }

        /// <summary>
        /// 准备开始的时的提示动画
        /// </summary>
        /// <param name="tableInfo"></param>
        private void ShowFansMatchStartTips(DDZ.Table.TableInfo tableInfo)
        {
            // Shows the base score from fansMatchInfo on the start tips for 1.2 s. When
            // fansMatchInfo is null, the previous text stays.
            if (tableInfo.fansMatchInfo != null)
            {
                fansMatchStartTipsMulti.text = tableInfo.fansMatchInfo.baseScore.ToString();
            }
            StartCoroutine(IEHide(fansMatchStartTipsFx, 1.2f));
        }

        /// <summary>
        /// 等待一定时间后隐藏对象
        /// </summary>
        /// <param name="obj">目标物体</param>
        /// <param name="delay">一定时间</param>
        /// <returns></returns>
        private IEnumerator IEHide(GameObject obj, float delay, Action callback = null)
        {
            // Shows the object, hides it after the delay, then runs the optional callback.
            GameObjectEx.SetActiveEx(obj, true);
            yield return new WaitForSeconds(delay);
            GameObjectEx.SetActiveEx(obj, false);
            if (callback != null)
            {
                callback();
            }        
        }

        /// <summary>
        /// 延时后播放加倍动画
        /// </summary>
        /// <param name="delay">延时时间</param>
        /// <returns></returns>
        private IEnumerator IEShowBrightMultipleAni(float delay)
        {
            // Plays the multiplier animation with the label "5" after the delay, but only when the
            // match names an anchor who is seated at this table.
            if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.fansMatchInfo != null && MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.fansMatchInfo.anchorId != 0)
            {
                foreach (var item in MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict)
                {
                    if (MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.fansMatchInfo.anchorId == item.Value.uid)
                    {
                        yield return new WaitForSeconds(delay);
                        bottomCom.SetBrightMultipleAni("5", MonoSingleton<FansMatchJDManager310>.Instance.multi);
                        break;
                    }
                }
            }     
        }

        /// <summary>
        /// Delays the sniper effect by 1.2 s.
        /// </summary>
        private IEnumerator IEShowSniperStreamEffect(int streamId)
        {
            yield return new WaitForSeconds(1.2f);
            ShowSniperStreamEffect(streamId);
        }

        /// <summary>
        /// Flies the sniper effect to the head of the seat whose uid equals streamId, on an arc 3
        /// units high over 1 s from the effect box. A previous instance is destroyed first. An id
        /// of 0, or one not seated here, does nothing.
        /// </summary>
        private void ShowSniperStreamEffect(int streamId)
        {
            if (streamId == 0)
            {
                return;
            }
            Transform pos = null;
            foreach (var item in MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict)
            {
                var seatId = item.Key;
                var uid = item.Value.uid;
                if (streamId == uid)
                {
                    if (seatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId)
                    {
                        pos = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                    {
                        pos = leftPlayerHead.sniperAnchorPos;
                    }
                }
            }
            if (pos == null)
            {
                return;
            }

            
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
            }, 0f, 1f, 1f).SetEase(Ease.InSine).onComplete += () =>
            {
                animator.Play(0);
            };
        }

        /// <summary>
        /// 按地主与主播座位显示狙击主播标记
        /// </summary>
        private void ShowSniperHunters()
        {
            var info = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo;
            if (info.fansMatchInfo != null)
            {
                int anchorId = info.fansMatchInfo.anchorId;
                int dIZHUSeatId = MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId;
                Dictionary<int, DDZ.Table.TableSeat> playersInfo = MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict;
                int mySeatId = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId;
                int rightSeatId = MonoSingleton<FansMatchJDManager310>.Instance.rightSeatId;
                int leftSeatId = MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId;
                if (dIZHUSeatId == mySeatId)
                {
                    //自己是地主，右侧和左侧收到狙击主播信息
                    if (anchorId == playersInfo[mySeatId].uid)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if(anchorId == playersInfo[leftSeatId].uid || anchorId == playersInfo[rightSeatId].uid)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
                else if(dIZHUSeatId == rightSeatId)
                {
                    //右侧是地主，自己和左边收到狙击主播信息
                    if (anchorId == playersInfo[rightSeatId].uid)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (anchorId == playersInfo[leftSeatId].uid || anchorId == playersInfo[mySeatId].uid)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
                else if (dIZHUSeatId == leftSeatId)
                {
                    //左侧是地主，自己和右边收到狙击主播信息
                    if (anchorId == playersInfo[leftSeatId].uid)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if(anchorId == playersInfo[mySeatId].uid || anchorId == playersInfo[rightSeatId].uid)
                    {
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }

        private void SniperEnd()
        {
            // Clears all three hunter marks and any sniper effect.
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }

        /// <summary>
        /// Sniper effects need a positive anchor id. The multiplier animation is left out after a
        /// reconnect, since the game is already under way.
        /// </summary>
        private void ShowSniperEffects()
        {
            var info = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo;
            if (info.fansMatchInfo != null && info.fansMatchInfo.anchorId > 0)
            {
                StartCoroutine(IEShowSniperStreamEffect(info.fansMatchInfo.anchorId));

                if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                {
                    StartCoroutine(IEShowBrightMultipleAni(1.2f));
                }
            }
        }

        private void ShowAnchorMatchedView()
        {
            StartCoroutine(IEShowAnchorMatchedView(MonoSingleton<FansMatchJDManager310>.Instance.tableInfo));
        }

        private IEnumerator IEShowAnchorMatchedView(DDZ.Table.TableInfo _tableInfo)
        {
            if (_tableInfo.fansMatchInfo != null && _tableInfo.fansMatchInfo.anchorId > 0)
            {
                foreach (var item in MonoSingleton<FansMatchJDManager310>.Instance.tableseatDict)
                {
                    if (_tableInfo.fansMatchInfo.anchorId == item.Value.uid)
                    {
                        if (_tableInfo.fansMatchInfo.anchorId != UserData.Instance.userId)
                        {
                            yield return new WaitForSeconds(1.2f);
                            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFansMatchSettlementView310>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFansMatchAnchorMatchedView310>();
                            }
                            break;
                        }
                        else
                        {
                            ShowSniperEffects();
                        }
                    }
                }
            }
        }

        private void ReconnectOnMatching()
        {
            // Resets the table to the waiting state when reconnecting while still matching: no
            // landlord, hidden hand, reset panels and heads, multiplier 0 and no card recorder.
            MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId = -1;
            dizhuMaoFlyCom.Reset();
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            topCom.SwitchDownCardShow(false);
            tipCom.UpdateState(99);
            SniperEnd();
            bottomCom.multiCom.ChangeMultiNum(0);
            topCom.cardMakerCom.HideCardMaker();
            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;
            topCom.HideBaseCardShow();
        }

        private void OnLeaveTable()
        {
        }

        /// <summary>
        /// Cell sizes for my hand. The narrow one is used only for more than 17 cards on a non-wide
        /// screen.
        /// </summary>
        private Vector2 wideSpace = new Vector2(166,214);
        private Vector2 narrowSpace = new Vector2(158,214);    
        #region 数据
        /// <summary>
        /// Card components of my hand, in layout order. Drag-selection and tips rely on this order
        /// matching the sibling order of the shown cards.
        /// </summary>
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>(); //玩家自己的牌
        /// <summary>
        /// Base cards to reveal when the base-card item is used. It is set from game_ready or the
        /// reconnect data and read by SetBaseCardShow.
        /// </summary>
        public List<int> basecardShow = new List<int>();
        private int indes = 19;
        #endregion

    }
}
