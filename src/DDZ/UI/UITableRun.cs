/*
 * Drives a three-seat card table view: initView attaches the top, bottom, tip and per-seat panel
 * components to children found by path, and LoadRes loads the two card prefabs. After that, Update
 * takes one server action at a time from PaodekuaiManager.actionList and dispatches it by name to
 * update the panels, the player's hand and the effects. Actions that animate clear canNext and
 * start a coroutine that sets it back, so queued messages play strictly in order. Seat ids, top
 * cards, tips and ccrc live on the PaodekuaiManager singleton and are read and written here
 * directly. The player's own input (drag selection, tip cycling and playing cards) works on
 * mycardslist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

using QTable = DDZ.Table;
using UnityEngine.EventSystems;
using DG.Tweening;
using DDZ;
using DDZ.UI;

namespace DDZ.UI
{
/// <summary>
/// The fields below hold three kinds of state: view references looked up in initView, the per-seat
/// panel components, and the player's card-selection state. Game data itself is kept on the manager
/// singletons, not in this class.
/// </summary>
public class UITableRun : UITableBaseView
{
    #region functions

    /// <summary>
    /// Prefab for each card in the player's own hand. SetCardList instantiates it and returns early
    /// while it is still null, so hand cards can only be built once LoadRes has finished.
    /// </summary>
    private const string CARD_PREFAB = "UI/Prefabs/Common/EndGameCardPrefab.prefab";
    /// <summary>
    /// Prefab handed to the seat panels' OutCardsHandler and UpdateByTableSeat for drawing played
    /// cards.
    /// </summary>
    private const string CARD_PREFAB_M = "UI/Prefabs/Common/CardEndOutPrefab.prefab";

    private GameObject _cardPrefab;
    private GameObject _cardPrefab_M;
    /// <summary>
    /// Bomb-count display root and its four children. They are looked up in initView and driven by
    /// jizhaeff, which shows at most one child per deal.
    /// </summary>
    public GameObject zhaparentObj;
    public GameObject zha1Obj;
    public GameObject zha2Obj;
    public GameObject zha3Obj;
    public GameObject zha4Obj;
    private GameObject mytabelObj;               //加载的我的模型--用于判断是否销毁
    private GameObject myuiObj;                           //自己的模型UI
    /// <summary>
    /// Only compared with null and destroyed here. It is paired with rroleid, so the right seat's
    /// model is torn down only when that seat's avatar id changes.
    /// </summary>
    private GameObject rtabelObj;                           //加载的右方模型--用于判断是否销毁
    private GameObject ltabelObj;                             //加载的左方模型--用于判断是否销毁
    private Transform myCardsTran;
    /// <summary>
    /// Hand cards in the order SetCardList created them, which is the sorted order from
    /// CardCommon.GetCardListSorted. Drag selection treats positions in this list as a range, so
    /// the list must stay in display order. Entries whose gameObject is inactive are left out
    /// wherever the current hand is collected.
    /// </summary>
    private List<CardEndgameClickable> mycardslist = new List<CardEndgameClickable>();
    /// <summary>
    /// Server card numbers reported by PDKCardHelper.FindZhadanList for the current hand.
    /// SetCardList and ResetMyCards read this list without a null check, so it has to be assigned
    /// before either of them runs.
    /// </summary>
    private List<int> mycardZhaList;
    private Transform roleparent;                             //角色父节点
    private PDKTopComment topCom;
    private PDKBottomComment bottomCom;
    private PDKTipComment tipCom;
    private PDKMyPlayerComment myoperaCom;                    //自己的操作面板
    private PDKRightPlayerComment rightoperaCom;              //右方操作面板
    private PDKLeftPlayerComment leftoperaCom;                //左方操作面板
    /// <summary>
    /// Set by LoadRes once both card prefabs have loaded. Until then Update does not touch the
    /// message queue.
    /// </summary>
    private bool isinitfinsh = false;                         //是否初始化完成
    /// <summary>
    /// Gate for the message queue: HandleMessage only dequeues while this is true. Cases that start
    /// a coroutine set it to false and the coroutine sets it back, so the next server message waits
    /// until the current animation has finished.
    /// </summary>
    private bool canNext = false;                             //是否可以下一步
    /// <summary>
    /// Position in PaodekuaiManager.tips of the suggestion shown on the next tip-button press. It
    /// is reset to 0 whenever a new tips list is computed.
    /// </summary>
    private int tipsindex = 0;                                //提示下标
    /// <summary>
    /// Avatar id last applied to the right seat, 0 when none. TableinfoHandler compares against it
    /// to decide whether rtabelObj must be dropped.
    /// </summary>
    private int rroleid = 0;                                  //右边角色ID
    private int lroleid = 0;                                  //左边角色ID
    /// <summary>
    /// While true, drag selection and the background tap are ignored, and cards outside the chosen
    /// tip are grayed. It is set when exactly one tip exists and its card type is not 3 or 6. A
    /// card message, game_ready or a successful play clears it.
    /// </summary>
    private bool lockCards = false;                           //锁牌状态
    /// <summary>
    /// Mirrors the robots flag of the player's own seat. It blocks pointer selection and suppresses
    /// the automatic empty-play sends in TableinfoHandler and NextHandler.
    /// </summary>
    private bool tuoguan = false;                             //当前玩家是否处于托管状态

    /// <summary>
    /// Head objects that carry each seat's TableRunPlayerInfo. GameWinHandler also reads
    /// TableRunHeadBase from them to switch head clicks off.
    /// </summary>
    private GameObject leftPlayerHead;
    private GameObject rightPlayerHead;
    private GameObject myPlayerHead;

    #region 贴纸
    private UIMagicFaceCom magicFaceCom;//贴纸
    #endregion

    /// <summary>
    /// Marker for the first player. PlayFirstCardAni moves it to one of the three CardFixpos
    /// anchors below, depending on which seat leads.
    /// </summary>
    private Transform card3;                                  //先出三张牌块的父节点
    private Transform myFixUiPos;
    private Transform leftFixUiPos;
    private Transform rightFixUiPos;
    /// <summary>
    /// Full-screen transparent button. A tap sends UI_CLICK_TABLE_BG and deselects every hand card.
    /// </summary>
    private Button btnMaskBg;                                 // 点屏幕透明的按钮

    /// <summary>
    /// Created in Start. The bomb_charge case and GameWinHandler use it for the gold-flying effect,
    /// keyed 1001, 1002 and 1003.
    /// </summary>
    private PDKTableFxCtrl _pdkTableFxCtrl;

    /// <summary>
    /// Quick-buy panel under TopParent. ShowTableQuickBuyItempanel toggles it and skips the call
    /// while it is still null.
    /// </summary>
    private UIFakeTableBuyPanel _tableQuickBuyItemPanel = null;

    //破产礼包GetReward
    private TableBFGetReward tableBFGetReward;
    /// <summary>
    /// Node for the target-task button. initView shifts it 50 units left on wide screens, and
    /// HideTargetTask hides it at game_win.
    /// </summary>
    private Transform targetTaskNode;

    /// <summary>
    /// Each handler registered here has a matching Unregister in OnRemoveListener, so the two lists
    /// must be edited together. Two different close events both route to JinbibuzuClose.
    /// </summary>
    public override void OnAddListener()
    {
        base.OnAddListener();
        EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_RESTART_GAME, RestartGame);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_IN_SUPEI, StartSupei);
        EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
        EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, ReturnTable);
        EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
        EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
        EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
        EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_WINDOW, ShowBankruptWindow);
        EventCenter.Instance.Register(1312, QuickStartError);
    }

    public override void OnRemoveListener()
    {
        base.OnRemoveListener();
        EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_RESTART_GAME, RestartGame);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_IN_SUPEI, StartSupei);
        EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
        EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_SHOW_BF_REWARDS, ShowBFReward);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_FOREVER, BFChatGetForever);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BF_GET_TRY_OUT, BFChatGetTryOut);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, ReturnTable);
        EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
        EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY, RefrashBuyCoin);
        EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_WINDOW, ShowBankruptWindow);
        EventCenter.Instance.Unregister(1312, QuickStartError);
    }

    private void RefrashBuyCoin()
	{
        // paySeatIndex is zero-based while seat ids here start at 1, hence the +1. For example,
        // paySeatIndex 2 gives seat 3, and the coin update goes to whichever panel currently maps
        // to seat 3. A seat id that matches none of the three changes nothing.
        int paySeatId = MonoSingleton<PaodekuaiManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;
        if (paySeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
        {
            leftoperaCom.playerinfo.UpdatePlayerNormalGold(MonoSingleton<PaodekuaiManager>.Instance.tableBuyCoinInfo.finalChip, isSelf: false);
            return;
        }
        else if(paySeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
        {
            rightoperaCom.playerinfo.UpdatePlayerNormalGold(MonoSingleton<PaodekuaiManager>.Instance.tableBuyCoinInfo.finalChip, isSelf: false);
            return;
        }
        else if (paySeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
        {
            myoperaCom.playerinfo.UpdatePlayerNormalGold(MonoSingleton<PaodekuaiManager>.Instance.tableBuyCoinInfo.finalChip, isSelf: true);
            return;
        }
    }

    public void JinbibuzuClose()
    {
        // Shows the start button again when either close event it is registered for fires.
        tipCom.startBtn.gameObject.SetActive(true);
    }

    void ReturnTable()
    {
        // Clears refund markers on all three heads. RestartGame and table state 10 do the same.
        myoperaCom.playerinfo.ResetRefund();
        leftoperaCom.playerinfo.ResetRefund();
        rightoperaCom.playerinfo.ResetRefund();
    }

    void ShowBFReward()
    {
        // Does nothing if initView has not yet created tableBFGetReward.
        if (tableBFGetReward != null)
            tableBFGetReward.ShowReward();
    }

    void BFChatGetForever()
    {
    }

    void BFChatGetTryOut(int countdown)
    {
    }

    /// <summary>
    /// Builds the whole view by attaching components to children found by path, so the prefab
    /// hierarchy must keep these paths. Every later handler dereferences the components created
    /// here without null checks.
    /// </summary>
    public override void initView()
    {
        // Marks the table as entered. OnDisable clears this flag together with inQuene.
        MonoSingleton<PaodekuaiManager>.Instance.inTable = true;
        MonoSingleton<UILoadingView>.Instance.CloseLoading();

        // The reward widget is created hidden and only shown through ShowBFReward.
        tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
        tableBFGetReward.gameObject.SetActive(false);
        // Switches PaodekuaiManager's message registration on and calls the unregister method of
        // the eleven managers that follow. FriendTableManager uses UNDYRegisterMsg instead of
        // UNRegisterMsg.
        MonoSingleton<PaodekuaiManager>.Instance.RegisterMsg();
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

        zhaparentObj = transform.Find("jizha").gameObject;
        zha1Obj =transform.Find("jizha/BombCount_1").gameObject;
        zha2Obj =transform.Find("jizha/BombCount_2").gameObject;
        zha3Obj =transform.Find("jizha/BombCount_3").gameObject;
        zha4Obj =transform.Find("jizha/BombCount_4").gameObject;

        targetTaskNode = transform.Find("flyParent/taskNode");

        if (GameCommon.IsWideScreen())
        {
            targetTaskNode.localPosition += new Vector3(-50.0f, 0, 0);
        }

        // Top, bottom and tip bars. They receive the same numeric states the table uses, through
        // updateState or UpdateStat.
        topCom = transform.Find("TopParent").gameObject.AddComponent<PDKTopComment>();
        bottomCom = transform.Find("BottomParent").gameObject.AddComponent<PDKBottomComment>();
        tipCom = transform.Find("TipParent").gameObject.AddComponent<PDKTipComment>();
        _tableQuickBuyItemPanel = transform.Find("TopParent/TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
        _tableQuickBuyItemPanel.InitUI();
        // innerTable stays 0 until a table_info or game_ready message sets it to 1.
        MonoSingleton<PaodekuaiManager>.Instance.innerTable = 0;

        myCardsTran = transform.Find("MyHandCard");
        roleparent = transform.Find("BottomParent/uirole");
        myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<PDKMyPlayerComment>();
        rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<PDKRightPlayerComment>();
        leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<PDKLeftPlayerComment>();
        leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject;
        rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject;
        myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject;
        // Each seat panel takes its player-info component from a head object that lives elsewhere
        // in the hierarchy. The components are attached before the heads are reparented below and
        // move with their objects.
        myoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableRunPlayerInfo>(myPlayerHead);
        myoperaCom.fxHeadUiPosTran = transform.Find("BottomParent/FxHeadUiPos");
        leftoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableRunPlayerInfo>(leftPlayerHead);
        rightoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableRunPlayerInfo>(rightPlayerHead);
        myoperaCom.playerinfo.SetMyPlayerNormalInfo(false);

        #region 贴纸
        magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
        // UIMagicFaceCom gets send anchors and then receive anchors, each in my, left, right
        // order, with null in the fourth slot of both groups.
        magicFaceCom.Init(myoperaCom.playerinfo.magicSendPos, leftoperaCom.playerinfo.magicSendPos, rightoperaCom.playerinfo.magicSendPos, null,
            myoperaCom.playerinfo.magicGetPos, leftoperaCom.playerinfo.magicGetPos, rightoperaCom.playerinfo.magicGetPos, null);
        #endregion

        // The player panel's tip and play buttons route to TipsCardsHandler and sendCardsHandler.
        myoperaCom.tishiBtn.onClick.AddListener(TipsCardsHandler);
        myoperaCom.chupaiBtn.onClick.AddListener(sendCardsHandler);

        card3 = transform.Find("Card3");
        myFixUiPos = transform.Find("CardFixpos/my");
        leftFixUiPos = transform.Find("CardFixpos/left");
        rightFixUiPos = transform.Find("CardFixpos/right");
        btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
        GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
            // The background event is sent on every tap. Deselection is skipped when the hand is
            // empty or locked to a single forced tip.
            if (mycardslist.Count <= 0 || lockCards)
                return;
            foreach (var child in mycardslist)
            {
                child.SetSelected(false, true);
            }
        }, true, true);

        Transform diFenTiaoParent = null, chatBtnParent = null, oper_leftParent = null, oper_rightParent = null;
        var diFenPos = bottomCom.diFenObj.transform.localPosition;
        var chatBtnPos = bottomCom.chatBtn.transform.localPosition;
        // On wide screens the heads and panels stay where they are, and the base-score strip and
        // chat button shift 35 units left. On other screens both opponents' operation panels and
        // heads move under the NormalScreen parents. In both cases the player's own head is
        // reparented under the matching MyPlayer parent.
        if (GameCommon.IsWideScreen())
        {
            diFenTiaoParent = transform.Find("BottomParent/MyPlayerWideScreen");
            bottomCom.diFenObj.transform.localPosition = new Vector3(diFenPos.x - 35, diFenPos.y, diFenPos.z);
            bottomCom.chatBtn.transform.localPosition = new Vector3(chatBtnPos.x - 35, chatBtnPos.y, chatBtnPos.z);
        }
        else
        {
            diFenTiaoParent = transform.Find("BottomParent/MyPlayerNormalScreen");
            chatBtnParent = transform.Find("OtherHeadParent/LeftNormalScreen");
            Transform chatBtnParent2 = transform.Find("OtherHeadParent/RightNormalScreen");
            oper_leftParent = transform.Find("Operatings/LeftNormalScreen");
            oper_rightParent = transform.Find("Operatings/RightNormalScreen");

            leftoperaCom.transform.parent = oper_leftParent;
            rightoperaCom.transform.parent = oper_rightParent;
            leftPlayerHead.transform.parent = chatBtnParent;
            rightPlayerHead.transform.parent = chatBtnParent2;
        }

        myPlayerHead.transform.SetParent(diFenTiaoParent);

        // All three AI head markers start hidden; the rb message turns them on per seat.
        myoperaCom.playerinfo.ChangeAiHeadShow(false);
        leftoperaCom.playerinfo.ChangeAiHeadShow(false);
        rightoperaCom.playerinfo.ChangeAiHeadShow(false);

        // If the manager reports the player as already queued, StartSupei applies the queued look
        // (state 40). Otherwise the three bars get state 10, the quick-buy panel is shown, and the
        // quick-buy and state-0 events are sent.
        if (MonoSingleton<PaodekuaiManager>.Instance.inQuene)
        {
            StartSupei();
        }
        else
        {
            topCom.updateState(10);
            bottomCom.UpdateStat(10);
            tipCom.UpdateStat(10);            
            ShowTableQuickBuyItempanel(true);

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_QUICK_BUY_PRODUCT);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
        }
    }

    void Start()
    {
        // GetOrAddComponent reuses an existing controller on this object if there is one.
        _pdkTableFxCtrl = CommonTools.GetOrAddComponent<PDKTableFxCtrl>(gameObject);
    }

    void RestartGame()
    {
        // Clears the previous round's played cards, opponent card counts and room text, hides the
        // quick-buy panel and resets the refund markers.
        myoperaCom.ClearOutCards();
        leftoperaCom.ClearOutCards();
        rightoperaCom.ClearOutCards();
        tipCom.leftSeatCard = 0;
        tipCom.rightSeatCard = 0;
        tipCom.UpdateRoomDesc(0);

        ShowTableQuickBuyItempanel(false);

        myoperaCom.playerinfo.ResetRefund();
        leftoperaCom.playerinfo.ResetRefund();
        rightoperaCom.playerinfo.ResetRefund();
    }

    void StartSupei(int empty = 0)
    {
        // Puts the table into its queued look: closes in-game windows, resets the seat panels to
        // state 0, sets the bars to 40, and re-enables the designation animation through
        // ClearDatas.
        ClearWinds();
        myoperaCom.UpdateState(0);
        leftoperaCom.UpdateState(0);
        rightoperaCom.UpdateState(0);
        myoperaCom.ClearOutCards();
        leftoperaCom.ClearOutCards();
        rightoperaCom.ClearOutCards();
        topCom.updateState(40);
        bottomCom.UpdateStat(40);
        tipCom.UpdateStat(40);
        ShowTableQuickBuyItempanel(false);
        tipCom.ShowRoomDesc();
        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
        ClearDatas();
    }

    public void QuickStartError()
    {
        // Undoes the quick-start attempt by clearing isQuickStart, re-enabling the start button
        // and hiding the prompt.
        MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
        tipCom.UpdateBtnStartGameState(true);
        tipCom.UpdatePromptMsgState(false);
    }

    private void ClearDatas()
    {
        MonoSingleton<PaodekuaiManager>.Instance.canShowDesignationAni = true;
    }

    /// <summary>
    /// 出牌提示
    /// </summary>
    private void TipsCardsHandler()
    {
        // Cycles through PaodekuaiManager.tips. Each press selects the cards of tips[tipsindex]
        // and advances the index, wrapping to 0 past the end; with three tips, presses select tips
        // 0, 1, 2 and then 0 again. Nothing happens while the list is empty.
        if (MonoSingleton<PaodekuaiManager>.Instance.tips.Count < 1)
            return;

        // This also resets an index left over from a longer list after tips has been replaced by a
        // shorter one.
        if (tipsindex >= MonoSingleton<PaodekuaiManager>.Instance.tips.Count || tipsindex < 0)
            tipsindex = 0;

        List<int> tipCards = MonoSingleton<PaodekuaiManager>.Instance.tips[tipsindex];
        // Cards in the tip are ungrayed, cleared of their drag highlight and selected. The rest
        // are deselected, and grayed only while lockCards is set, so a locked hand shows just the
        // forced play.
        foreach (CardEndgameClickable childCard in mycardslist)
        {
            if (tipCards.IndexOf(childCard.cardnum) != -1)
            {
                childCard.SetCardGray(false);
                childCard.SetSelecting(false);
                childCard.SetSelected(true, true);
            }
            else
            {
                childCard.SetSelected(false, true);
                childCard.SetCardGray(lockCards);
            }
        }
        tipsindex++;
        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
        
        if (lockCards)
        {
            // Clears the stored drag start and end, so a drag begun before locking is not carried
            // over once the cards unlock.
            idnexCards = null;
            endindexCards = null;
        }
    }

    void sendCardsHandler()
    {
        // Collects the selected cards that are still active and the whole active hand, then lets
        // PDKCardHelper.CanSend judge them against topcards. topcards is null on a fresh lead,
        // because NextHandler only sets it when another seat's play is on top.
        List<int> needSendCards = new List<int>();
        foreach (CardEndgameClickable childCard in mycardslist)
        {
            if (childCard.IsSelected() && childCard.gameObject.activeSelf)
            {
                needSendCards.Add(childCard.cardnum);
            }
        }
        List<int> handCards = new List<int>();
        foreach (CardEndgameClickable childCard in mycardslist)
        {
            if (childCard.gameObject.activeSelf)
            {
                handCards.Add(childCard.cardnum);
            }
        }

        var canSend = PDKCardHelper.CanSend(needSendCards, MonoSingleton<PaodekuaiManager>.Instance.topcards, handCards);
        if (canSend)
        {

            // The play request carries the room, table, seat and the latest ccrc, which
            // table_info, game_start, card and next each update.
            TableMsgSender.Instance.SendMsg_PlayCard(needSendCards, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.roomId,
                         MonoSingleton<PaodekuaiManager>.Instance.tableInfo.tableId, MonoSingleton<PaodekuaiManager>.Instance.mySeatId, MonoSingleton<PaodekuaiManager>.Instance.ccrc);
            // On success the play buttons hide and every card is ungrayed and unlocked at once,
            // before the server's card message arrives.
            myoperaCom.TiChuPaiHide();
            lockCards = false;

            foreach (CardEndgameClickable childCard in mycardslist)
            {
                childCard.SetCardGray(false);
            }
        }
        else
        {
            // A rejected selection stays selected; only the tip text from ErrorCardsTipsMsg is
            // shown.
            tipCom.ShowNormalTip(PDKCardHelper.ErrorCardsTipsMsg(needSendCards));
        }
        SoundMgr.Instance.PlayVoice("btn_click_positive", null);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.gameObject.AddComponent<UIViewResize>();
        // Positions tiaofuObj at the view's left offset and sizes the bottom background to the
        // screen width. This reads bottomCom, which initView creates.
        var posX = transform.GetComponent<RectTransform>().offsetMin.x;
        bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX, 145.0f); 
        transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62.0f);

        Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
        SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
        // LoadRes runs as a coroutine, so the message gate stays shut for at least a frame after
        // enabling.
        StartCoroutine(LoadRes());
        StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
        MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        // A bpSwitch of -1 triggers a red-point request for balloonParty; any other value sends
        // nothing.
        if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");

        // The charge button is also reloaded at every game_ready.
        ShowSharkChargeIcon();
        MonoSingleton<TableManager>.Instance.CurPlayMode = "pdk";
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
    }

    IEnumerator LoadRes()
    {
        // Waits one frame, then loads the hand prefab and the played-card prefab one after the
        // other. The message gate opens only after both loads have completed, so no queued message
        // is processed before then.
        yield return null;

        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
        {
            _cardPrefab = pref as GameObject;
        }, true, false);
        yield return null;

        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (UnityEngine.Object pref) =>
        {
            _cardPrefab_M = pref as GameObject;
        }, true, false);

        isinitfinsh = true;
        canNext = true;
    }

    void Update()
    {
        // Runs every frame, but each HandleMessage call takes at most one action, so a burst of
        // server messages is spread over several frames.
        if (isinitfinsh)
        {//动作执行完成才执行action
            HandleMessage();
        }
    }

    public void HandleMessage()
    {
        // Dequeues only when the queue is non-empty and canNext is true. It dispatches on Name
        // and, for table_call, on ActionName. Each registerObj is cast with as to the package type
        // the name implies.
        if (MonoSingleton<PaodekuaiManager>.Instance.actionList.Count > 0 && canNext)
        {
            TMsgBody action = MonoSingleton<PaodekuaiManager>.Instance.actionList.Dequeue();
            if (action.Name.Equals("table_info"))
            {
                // A table_info action carries the full table snapshot. The seats are rebuilt, the
                // own seat is found by uid, and TableinfoHandler is started; the gate stays closed
                // until that coroutine ends.
                MonoSingleton<PaodekuaiManager>.Instance.innerTable = 1;
                ShowTableQuickBuyItempanel(false);
                canNext = false;
                MonoSingleton<PaodekuaiManager>.Instance.inQuene = false;
                TableInfo tableInfo = (action.registerObj as TableInfoPackage).result;
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, tableInfo.tableKindId);//提前发更新消息
                // The seat dictionary is replaced rather than merged, and it is keyed 1 to 3.
                MonoSingleton<PaodekuaiManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                MonoSingleton<PaodekuaiManager>.Instance.tableInfo = tableInfo;
                MonoSingleton<PaodekuaiManager>.Instance.tableseatDict.Add(1, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.seat1);
                MonoSingleton<PaodekuaiManager>.Instance.tableseatDict.Add(2, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.seat2);
                MonoSingleton<PaodekuaiManager>.Instance.tableseatDict.Add(3, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.seat3);
                // The right seat is the next seat id and the left seat the previous one, wrapping
                // between 3 and 1; seat 2, for example, gives right 3 and left 1. If the uid
                // matches no seat, the three ids keep their previous values.
                if (tableInfo.seat1.uid == UserData.Instance.userId)
                {//判断自己的座位
                    MonoSingleton<PaodekuaiManager>.Instance.mySeatId = 1;
                    MonoSingleton<PaodekuaiManager>.Instance.rightSeatId = 2;
                    MonoSingleton<PaodekuaiManager>.Instance.leftSeatId = 3;
                }
                else if (tableInfo.seat2.uid == UserData.Instance.userId)
                {
                    MonoSingleton<PaodekuaiManager>.Instance.mySeatId = 2;
                    MonoSingleton<PaodekuaiManager>.Instance.rightSeatId = 3;
                    MonoSingleton<PaodekuaiManager>.Instance.leftSeatId = 1;
                }
                else if (tableInfo.seat3.uid == UserData.Instance.userId)
                {
                    MonoSingleton<PaodekuaiManager>.Instance.mySeatId = 3;
                    MonoSingleton<PaodekuaiManager>.Instance.rightSeatId = 1;
                    MonoSingleton<PaodekuaiManager>.Instance.leftSeatId = 2;
                }

                // Throughout this view the keys 1001, 1002 and 1003 stand for the my, left and
                // right seats: in TableManager data, clock decorations and the gold-fly
                // dictionaries.
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId]);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId]);
                MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId]);
                EventCenter.Instance.SendEvent(4206);
                myoperaCom._tableClock.SetDecoration(1001);
                leftoperaCom._tableClock.SetDecoration(1002);
                rightoperaCom._tableClock.SetDecoration(1003);

                MonoSingleton<PaodekuaiManager>.Instance.myGender = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].sex;
                MonoSingleton<PaodekuaiManager>.Instance.leftGender = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].sex;
                MonoSingleton<PaodekuaiManager>.Instance.rightGender = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].sex;

                myoperaCom.playerinfo.SetMySeatInfo();
                myoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].uid, MonoSingleton<PaodekuaiManager>.Instance.mySeatId);
                leftoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].uid, MonoSingleton<PaodekuaiManager>.Instance.leftSeatId);
                rightoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].uid, MonoSingleton<PaodekuaiManager>.Instance.rightSeatId);
                MonoSingleton<PaodekuaiManager>.Instance.ccrc = tableInfo.stat.ccrc;

                MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].cardNote;
                Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].cardNoteByTimes;
                Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].cardNoteInfinite;
                EventCenter.Instance.SendEvent(2100);

                // Only state 30 restores the card recorder list from tableInfo.myCardNote.
                if (tableInfo.stat.state == 30)
                {//如果是断线游戏中
                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<PaodekuaiManager>.Instance.tableInfo.myCardNote;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                }

                if (tableInfo.refundCardInfo != null)
                {
                    // refundCardInfo is indexed by seat id minus one, like every per-seat array
                    // here; leftSeatId 1, for example, reads element 0. Only the own head passes
                    // true to ShowRefundCard.
                    if (tableInfo.refundCardInfo[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1].refundCard)
                        myoperaCom.playerinfo.ShowRefundCard(true);
                    if (tableInfo.refundCardInfo[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1].refundCard)
                        leftoperaCom.playerinfo.ShowRefundCard(false);
                    if (tableInfo.refundCardInfo[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1].refundCard)
                        rightoperaCom.playerinfo.ShowRefundCard(false);
                }
                StartCoroutine(TableinfoHandler(tableInfo));
            }
            else if (action.Name.Equals("table_call"))
            {
                switch (action.ActionName)
                {
                    case "game_ready":
                        // The deal message closes popups, sets every component to state 20, stores
                        // gameReady, resets each head's coin from tchip[seat-1] and starts
                        // GameReadyHandler, which reopens the gate.
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        GameStartClearWinds();
                        MonoSingleton<PaodekuaiManager>.Instance.inGame = true;
                        MonoSingleton<PaodekuaiManager>.Instance.innerTable = 1;
                        topCom.updateState(20);
                        bottomCom.UpdateStat(20);
                        tipCom.UpdateStat(20);
                        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                        myoperaCom.UpdateState(20);
                        leftoperaCom.UpdateState(20);
                        rightoperaCom.UpdateState(20);
                        canNext = false;
                        TableCallGameReady gameReady = (action.registerObj as TableCallGameReadyPackage).result;
                        MonoSingleton<PaodekuaiManager>.Instance.gameReady = gameReady;
                        myoperaCom.playerinfo.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1], true);
                        leftoperaCom.playerinfo.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1], false);
                        rightoperaCom.playerinfo.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1], false);
                        StartCoroutine(GameReadyHandler(gameReady));
                        // A new deal always starts with the hand unlocked.
                        lockCards = false;

                        MonoSingleton<TableManager>.Instance.CurPlayMode = "pdk";
                        MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                        ShowSharkChargeIcon();
                        Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                        break;
                    case "game_start":
                        // Takes the new ccrc and canJiabei, disables the designation animation and
                        // moves the seat panels to state 30. The gate is left open, so the next
                        // message runs on the following frame.
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                        TableCallGameStart gameStart = (action.registerObj as TableCallGameStartPackage).result;
                        MonoSingleton<PaodekuaiManager>.Instance.ccrc = gameStart.stat.ccrc;
                        MonoSingleton<PaodekuaiManager>.Instance.canJiabei = gameStart.canJiabei;
                        MonoSingleton<PaodekuaiManager>.Instance.canShowDesignationAni = false;
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                        myoperaCom.UpdateState(30);
                        leftoperaCom.UpdateState(30);
                        rightoperaCom.UpdateState(30);
                        break;
                    case "start_jiabei":
                        // Starts the doubling phase: opponents get a countdown clock and the own
                        // panel gets the doubling choice. The opponents' HeiSan markers from
                        // PlayFirstCardAni are hidden.
                        TableCallStartJiabei startJiabei = (action.registerObj as TableCallStartJiabeiPackage).result;
                        leftoperaCom.NaozhongShow(startJiabei.optime);
                        rightoperaCom.NaozhongShow(startJiabei.optime);
                        myoperaCom.JiabeiShow(startJiabei.optime);
                        leftoperaCom.HeiSanHide();
                        rightoperaCom.HeiSanHide();
                        break;
                    case "user_jiabei":
                        TableUserJiaBei userJiaBei = (action.registerObj as TableUserJiaBeiPackage).result;
                        // JiabeiEndHandler applies one seat's choice and closes the gate only for
                        // the final choice.
                        StartCoroutine(JiabeiEndHandler(userJiaBei));
                        break;
                    case "next":
                        // topcards is cleared before NextHandler runs, so afterwards it is
                        // non-null only if NextHandler finds another seat's play to beat.
                        canNext = false;
                        MonoSingleton<PaodekuaiManager>.Instance.topcards = null;
                        TableCallNext next = (action.registerObj as TableCallNextPackage).result;
                        StartCoroutine(NextHandler(next));
                        break;
                    case "card":
                        // A seat has played. ccrc and lockCards are refreshed, that seat's shown
                        // cards are replaced, and its remaining count comes from handCards.Count.
                        TableCallCard callCard = (action.registerObj as TableCallCardPackage).result;

                        MonoSingleton<PaodekuaiManager>.Instance.ccrc = callCard.stat.ccrc;
                        lockCards = false;
                        int outCardsnum = 0;

                        if (callCard.seatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                        {
                            // For the own seat, handCards is the server's remaining hand. Bombs
                            // are recomputed from it and re-marked by ResetMyCards, and the
                            // player's card objects themselves are passed to OutCardsHandler.
                            List<int> servercards = callCard.handCards;
                            outCardsnum = servercards.Count;
                            mycardZhaList = PDKCardHelper.FindZhadanList(servercards);
                            myoperaCom.ClearOutCards();
                            myoperaCom.TiChuPaiHide();
                            myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M);
                            bottomCom.updateCardsNum(callCard.handCards.Count);

                            List<CardInfo> cardList = new List<CardInfo>();
                            for (int i = 0; i < servercards.Count; i++)
                            {
                                cardList.Add(new CardInfo(servercards[i]));
                            }
                            cardList = CardCommon.GetCardListSorted(cardList);
                            ResetMyCards(cardList, myCardsTran);
                            myoperaCom.ShowLastCardsVoice(servercards.Count);
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                        }
                        else if (callCard.seatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                        {
                            leftoperaCom.ClearOutCards();
                            leftoperaCom.NaozhongHide();
                            tipCom.leftSeatCard = callCard.handCards.Count;
                            outCardsnum = tipCom.leftSeatCard;

                            leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M);
                            leftoperaCom.updateCardsNum(tipCom.leftSeatCard);
                            // Cards played from the left seat replace
                            // CardPlayerMgr.outCardsLastPerson; those from the right seat replace
                            // outCardsNextPerson. Each entry is converted to a CardInfo list.
                            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                var cardList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(cardList);
                            }
                        }
                        else if (callCard.seatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                        {
                            rightoperaCom.ClearOutCards();
                            rightoperaCom.NaozhongHide();
                            tipCom.rightSeatCard = callCard.handCards.Count;
                            outCardsnum = tipCom.rightSeatCard;

                            rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M);
                            rightoperaCom.updateCardsNum(tipCom.rightSeatCard);
                            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                            for (int i = 0; i < callCard.outCards.Count; i++)
                            {
                                var cardList = CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]);
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(cardList);
                            }
                        }
                        // A seat down to one or two cards switches the background music. A player
                        // left with 2 cards triggers it, while 3 or 0 do not. outCardsnum stays 0
                        // when the seat matches none of the three.
                        if (outCardsnum <= 2 && outCardsnum > 0)
                        {
                            SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                        }
                        //更新出牌记牌器
                        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                        canNext = true;
                        break;
                    case "game_win":
                        // Stores the result, passes the first winner's seat position to SetDicWin,
                        // hides the AI heads and starts GameWinHandler, which reopens the gate
                        // partway through its sequence.
                        Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                        MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                        HideTargetTask();
                        MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                        MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin = (action.registerObj as TableCallGameWinPackage).result;
                        canNext = false;
                        MonoSingleton<PaodekuaiManager>.Instance.SetDicWin(
                        MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.firstWinSeatId), null);
                        myoperaCom.playerinfo.ChangeAiHeadShow(false);
                        leftoperaCom.playerinfo.ChangeAiHeadShow(false);
                        rightoperaCom.playerinfo.ChangeAiHeadShow(false);
                        StartCoroutine(GameWinHandler());
                        break;
                    case "rb":
                        TableCallRobot pdkre = (action.registerObj as TableCallRbPackage).result;
                        // robots holds one flag per seat, read through ToString().ToLower() ==
                        // "true", so both a bool true and the string "True" count. The own flag
                        // always updates tuoguan, the panel and the AI head. The top button and
                        // card graying change only when the message's seatId is the own seat.
                        bool isMyTuoGuan = pdkre.robots[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                        myoperaCom.TuoguanHandler(isMyTuoGuan);
                        myoperaCom.playerinfo.ChangeAiHeadShow(isMyTuoGuan);
                        tuoguan = isMyTuoGuan;
                        if (pdkre.seatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                        {
                            topCom.TuoguanBtnHandler(isMyTuoGuan);
                            foreach (var childCard in mycardslist)
                            {
                                childCard.SetSelected(false, true);
                                childCard.SetCardGray(isMyTuoGuan);
                            }
                        }

                        bool leftTuoGuan = pdkre.robots[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                        leftoperaCom.playerinfo.ChangeAiHeadShow(leftTuoGuan);

                        bool rightTuoGuan = pdkre.robots[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                        rightoperaCom.playerinfo.ChangeAiHeadShow(rightTuoGuan);
                        canNext = true;
                        break;
                    case "bomb_charge":
                        // SetDicWin receives the first seat, checked in order 1 to 3, with a
                        // positive trueDelta; deltas of -20, 40 and -20, for example, pick seat 2.
                        // Each seat's delta is then keyed 1001, 1002 or 1003 for the gold-fly
                        // effect.
                        TableRunBombChargeCmdResult bombChargeCmdResult = (action.registerObj as TableRunBombChargePackage).result;
                        PDKBombChargeMgr.Instance.bombChargeInfos = bombChargeCmdResult.bombChargeInfo;

                        for (int i = 0; i < 3; i++)
                        {
                            if (bombChargeCmdResult.bombChargeInfo[i].trueDelta > 0)
                            {
                                MonoSingleton<PaodekuaiManager>.Instance.SetDicWin(
                                     MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(i + 1), bombChargeCmdResult);
                                break;
                            }
                        }
                        var tempDic = new Dictionary<int, long>();
                        for (int i = 0; i < 3; i++)
                        {
                            if (i + 1 == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                            {
                                tempDic[1001] = (bombChargeCmdResult.bombChargeInfo[i].trueDelta);
                            }
                            else if (i + 1 == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                            {
                                tempDic[1002] = (bombChargeCmdResult.bombChargeInfo[i].trueDelta);
                            }
                            else if (i + 1 == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                            {
                                tempDic[1003] = (bombChargeCmdResult.bombChargeInfo[i].trueDelta);
                            }
                        }
                        _pdkTableFxCtrl.PlayFx_ResultGoldFly(tempDic);
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_BOMB_JIESUAN);

                        // gameOver returns before bankruptcy handling. canNext was already true on
                        // entry, so the queue continues.
                        if (bombChargeCmdResult.gameOver)
                        {
                            return;
                        }
                        // Bankruptcy is handled per seat. The own seat opens UIBombChargeView with
                        // optime and both product offers; an opponent shows its charge state. Each
                        // bankrupt panel goes to state 40.
                        if (bombChargeCmdResult.bankrupt)
                        {
                            if (bombChargeCmdResult.bombChargeInfo[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1].bankrupt)
                            {
                                PDKBombChargeMgr.Instance.opTime = bombChargeCmdResult.optime;
                                PDKBombChargeMgr.Instance.productInfo = bombChargeCmdResult.productInfo;
                                PDKBombChargeMgr.Instance.diamondProductInfo = bombChargeCmdResult.diamondProduct;
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBombChargeView>();
                                myoperaCom.UpdateState(40);
                            }
                            if (bombChargeCmdResult.bombChargeInfo[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1].bankrupt)
                            {
                                leftoperaCom.ChongzhiHandler();
                                leftoperaCom.UpdateState(40);
                            }
                            if (bombChargeCmdResult.bombChargeInfo[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1].bankrupt)
                            {
                                rightoperaCom.ChongzhiHandler();
                                rightoperaCom.UpdateState(40);
                            }
                        }
                        canNext = true;
                        break;
                    case "bomb_charge_result":
                        // Handles the answer for one charging seat. A result of 0 calls
                        // RenshuHandler and sets state 50; any other result sets state 30. For the
                        // own seat, a 0 also closes UIBombChargeView if it is open. The seat's
                        // currScore is stored in BombChargeEndCoin under its seat id.
                        TableRunBombChargeResultCmdResult bombChargeResult = (action.registerObj as TableRunBombChargeResultPackage).result;
                        if (bombChargeResult.chargeSeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                        {
                            leftoperaCom.ChongzhiEndHandler();
                            if (bombChargeResult.result == 0)
                            {
                                leftoperaCom.RenshuHandler();
                                leftoperaCom.UpdateState(50);
                            }
                            else {
                                leftoperaCom.UpdateState(30);
                            }
                        }
                        if (bombChargeResult.chargeSeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                        {
                            rightoperaCom.ChongzhiEndHandler();
                            if (bombChargeResult.result == 0)
                            {
                                rightoperaCom.RenshuHandler();
                                rightoperaCom.UpdateState(50);
                            }
                            else {
                                rightoperaCom.UpdateState(30);
                            }
                        }
                        if (bombChargeResult.chargeSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                        {
                            if (bombChargeResult.result == 0)
                            {
                                myoperaCom.RenshuHandler();
                                myoperaCom.UpdateState(50);
                                //破产补充完关闭破产推广界面
                                if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBombChargeView>())
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBombChargeView>();
                            }
                            else {
                                myoperaCom.UpdateState(30);
                            }
                        }
                        MonoSingleton<PaodekuaiManager>.Instance.BombChargeEndCoin[bombChargeResult.chargeSeatId] = bombChargeResult.currScore;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_BOMB_CHONG_ZHI, bombChargeResult.chargeSeatId);
                        break;
                    default:
                        // Unknown table_call actions keep the gate open and are otherwise dropped.
                        canNext = true;
                        break;
                }
            }
        }
    }

    private IEnumerator jizhaeff(int num)
    {
        // Shows the bomb-count node matching num (1 to 4) with its long clip and two particle
        // effects, holds for 0.5 s, then hides the parent after another 0.4 s; num 2 hides
        // everything 0.9 s after the start. For 0 or less the parent is hidden at once. For values
        // above 4 the parent shows with no child for 0.4 s.
        zha1Obj.SetActive(false);
        zha2Obj.SetActive(false);
        zha3Obj.SetActive(false);
        zha4Obj.SetActive(false);
        if (num > 0)
        {
            zhaparentObj.SetActive(true);
        }
        else
        {
            zhaparentObj.SetActive(false);
        }

        // Each node's clip is first set to AnimBombC, taken from zha1Obj's Animation. Only the
        // node chosen in the switch below then gets its own AnimBombCLong clip.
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
            default:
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

    IEnumerator TableinfoHandler(TableInfo _tableInfo)
    {
        // Rebuilds the table from a snapshot. It shows the match view for every non-null seat (up
        // to four) and waits for it, fills the three heads, clears the old hand objects, and then
        // restores play according to stat.state. It ends by reopening canNext.
        List<XLSitInfo> sits = new List<XLSitInfo>();
        if (_tableInfo.seat1 != null)
        {
            XLSitInfo xlSitInfo = new XLSitInfo();
            xlSitInfo.playerInfo = _tableInfo.seat1;
            sits.Add(xlSitInfo);
        }
        if (_tableInfo.seat2 != null)
        {
            XLSitInfo xlSitInfo = new XLSitInfo();
            xlSitInfo.playerInfo = _tableInfo.seat2;
            sits.Add(xlSitInfo);
        }
        if (_tableInfo.seat3 != null)
        {
            XLSitInfo xlSitInfo = new XLSitInfo();
            xlSitInfo.playerInfo = _tableInfo.seat3;
            sits.Add(xlSitInfo);
        }
        if (_tableInfo.seat4 != null)
        {
            XLSitInfo xlSitInfo = new XLSitInfo();
            xlSitInfo.playerInfo = _tableInfo.seat4;
            sits.Add(xlSitInfo);
        }
        yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sits.ToArray());
        myoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId]
            , myPlayerHead.transform.parent, myPlayerHead.transform.localPosition);
        // Opponent heads are filled only when the seat's uid is above 0. An avatar id below 10001
        // falls back to 10001 for sex 0 and to 10002 otherwise, so currAvatar 0 with sex 1 becomes
        // 10002. A changed id destroys the old model and waits one frame.
        if (MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].uid > 0)
        {
            var gcnew = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].user_info.currAvatar;
            if (gcnew < 10001)
            {
                gcnew =
                    MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].user_info.sex == 0
                        ? 10001
                        : 10002;
            }
            if (rroleid != gcnew)
            {
            if (rtabelObj != null)
            {
                Destroy(rtabelObj);
            }
                rroleid = gcnew;
                yield return null;
            }
            rightoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId]
                , rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);

        }
        if (MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].uid > 0)
        {
            var gcnew = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].user_info.currAvatar;
            if (gcnew < 10001)
            {
                gcnew =
                    MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].user_info.sex == 0
                        ? 10001
                        : 10002;
            }
            if (lroleid != gcnew)
            {
                if (ltabelObj != null)
                {
                    Destroy(ltabelObj);
                }
                lroleid = gcnew;
                yield return null;
            }
            leftoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId]
                , leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);

        }

        // Old hand objects are destroyed and the list emptied before any new hand is built.
        foreach (var mycard in mycardslist)
        {
            Destroy(mycard.gameObject);
        }
        mycardslist.Clear();

        myoperaCom.playerinfo.SwitchHeadClick(true);

        // The multiplier comes from the current room info when there is one, and otherwise from
        // tableInfo.currBaseScore.
        var rommInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
        if (rommInfo != null)
        {
            bottomCom.tableMulti = rommInfo.roomMutil;
        }
        else
        {
            bottomCom.tableMulti = MonoSingleton<PaodekuaiManager>.Instance.tableInfo.currBaseScore;
        }

        // State 10 resets the room text and refunds, and state 40 only sets the bars. States 18
        // and 20 rebuild the hand, seat panels, card counts, robot state and current turn. Any
        // other state only reopens the gate.
        switch (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state)
        {
            case 10:
                tipCom.UpdateRoomDesc(bottomCom.tableMulti);
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                myoperaCom.playerinfo.ResetRefund();
                leftoperaCom.playerinfo.ResetRefund();
                rightoperaCom.playerinfo.ResetRefund();
                break;
            case 40:
                topCom.updateState(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);
                bottomCom.UpdateStat(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);
                tipCom.UpdateStat(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);
                tipCom.UpdateRoomDesc(bottomCom.tableMulti);
                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                break;
            case 18:
            case 20:
                if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state == 20)
                {
                    Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = false;
                }

                MonoSingleton<PaodekuaiManager>.Instance.inGame = true;
                topCom.updateState(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);
                bottomCom.UpdateStat(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);
                tipCom.UpdateStat(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state);

                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                // When TableLogicCtrl reports a reconnect, the bottom bar is set to 20 even if the
                // table state is 18.
                if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                {
                    bottomCom.UpdateStat(20);
                }
                List<int> mycards = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].card;
                mycardZhaList = PDKCardHelper.FindZhadanList(mycards);
                List<CardInfo> cardInfoList = new List<CardInfo>();
                for (int i = 0; i < mycards.Count; i++)
                {
                    cardInfoList.Add(new CardInfo(mycards[i]));
                }
                cardInfoList = CardCommon.GetCardListSorted(cardInfoList);
                SetCardList(cardInfoList, myCardsTran, mycardslist);
                yield return null;
                GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                // After a one-frame yield, the hand grid starts at 100-wide cells and widens to
                // 166 over 0.5 s with an OutBack ease, spreading the cards apart.
                myCardsGroup.cellSize = new Vector2(100, 214);
                DOTween.To(() =>
                {
                    return myCardsGroup.cellSize;
                }, x =>
                {
                    myCardsGroup.cellSize = x;
                }, new Vector2(166, 214), 0.5f).SetEase(Ease.OutBack);

                tipCom.ShowRoomDesc();
                MonoSingleton<PaodekuaiManager>.Instance.topcards = MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topcard;
                // DifenMulti is applied once per seat, with that seat's double value.
                bottomCom.DifenMulti(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].@double);
                bottomCom.DifenMulti(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].@double);
                bottomCom.DifenMulti(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].@double);
                tipCom.UpdateRoomDesc(bottomCom.tableMulti);
                // haveOutCards is true when the top play belongs to the seat now acting or there
                // is no top play. This is the same fresh-lead test that NextHandler calls isnew.
                bool haveOutCards = MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topseat == MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.nowop ||
                                  MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topseat == 0;
                myoperaCom.UpdateByTableSeat(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId], MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state, haveOutCards, _cardPrefab_M);
                leftoperaCom.UpdateByTableSeat(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId], MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state, haveOutCards, _cardPrefab_M);
                rightoperaCom.UpdateByTableSeat(MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId], MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state, haveOutCards, _cardPrefab_M);
                //当前玩家改为自动出牌
                bool istuoguan = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].robot == 1;
                myoperaCom.TuoguanHandler(istuoguan);
                topCom.TuoguanBtnHandler(istuoguan);
                tuoguan = istuoguan;
                foreach (var childCard in mycardslist)
                {
                    childCard.SetSelected(false, true);
                    childCard.SetCardGray(istuoguan);
                }
                bottomCom.updateCardsNum(mycards.Count);
                tipCom.leftSeatCard = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId].card.Count;
                tipCom.rightSeatCard = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId].card.Count;
                leftoperaCom.updateCardsNum(tipCom.leftSeatCard);
                rightoperaCom.updateCardsNum(tipCom.rightSeatCard);
                // On the player's own turn with a play to beat, tips are recomputed from the
                // seat's server card list. With no tip, an empty play request is sent at once
                // unless tuoguan is set. With exactly one tip whose type is not 3 or 6, the hand
                // is locked and the tip is preselected through TipsCardsHandler.
                if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.nowop == MonoSingleton<PaodekuaiManager>.Instance.mySeatId && !haveOutCards)
                {//当前是自己出牌
                    lockCards = false;
                    tipsindex = 0;
                    MonoSingleton<PaodekuaiManager>.Instance.tips = PDKCardHelper.Tips(
                        MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId].card, MonoSingleton<PaodekuaiManager>.Instance.topcards);
                    if (MonoSingleton<PaodekuaiManager>.Instance.tips == null || MonoSingleton<PaodekuaiManager>.Instance.tips.Count == 0)
                    {
                        QDebug.LogError("要不起");
                        if (!tuoguan)
                            TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<PaodekuaiManager>.Instance.tableInfo.roomId,
                                MonoSingleton<PaodekuaiManager>.Instance.tableInfo.tableId, MonoSingleton<PaodekuaiManager>.Instance.mySeatId, MonoSingleton<PaodekuaiManager>.Instance.ccrc);
                    }
                    else if (MonoSingleton<PaodekuaiManager>.Instance.tips != null &&
                             MonoSingleton<PaodekuaiManager>.Instance.tips.Count == 1)
                    {
                        var startIndex = 0;
                        var endIndex = 0;
                        var cardTypeFinal = 0;
                        cardTypeFinal = PDKCardHelper.GetCardType(MonoSingleton<PaodekuaiManager>.Instance.tips[0], out startIndex, out endIndex);
                        switch (cardTypeFinal)
                        {
                            case 3:
                            case 6:
                                break;
                            default:
                                GameCommon.ColorDebug("锁牌处理", null);
                                lockCards = true;
                                TipsCardsHandler();
                                break;
                        }
                    }
                }
                else if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.nowop == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                {
                    // On a fresh lead by the player, topcards is cleared, so CanSend judges the
                    // play without a top play.
                    MonoSingleton<PaodekuaiManager>.Instance.topcards = null;
                }
                break;
        }
        canNext = true;
        yield break;
    }

    /// <summary>
    /// 发牌
    /// </summary>
    IEnumerator GameReadyHandler(TableCallGameReady gameReady)
    {
        // Picks the own hand by seat: seat 1 reads cards0, seat 2 cards1 and seat 3 cards2. The
        // bomb count feeds jizhaeff, which runs alongside while the hand is rebuilt.
        List<int> mycards = null;

        if (MonoSingleton<PaodekuaiManager>.Instance.mySeatId == 1)
        {
            mycards = gameReady.cards0;
        }
        else if (MonoSingleton<PaodekuaiManager>.Instance.mySeatId == 2)
        {
            mycards = gameReady.cards1;
        }
        else if (MonoSingleton<PaodekuaiManager>.Instance.mySeatId == 3)
        {
            mycards = gameReady.cards2;
        }
        var zhaNum = PDKCardHelper.FindZhadanNum(mycards);
        StartCoroutine(jizhaeff(zhaNum));
        List<CardInfo> cardInfoList = new List<CardInfo>();
        for (int i = 0; i < mycards.Count; i++)
        {
            cardInfoList.Add(new CardInfo(mycards[i]));
        }
        cardInfoList = CardCommon.GetCardListSorted(cardInfoList);

        //清除上局的牌
        for (int i = 0; i < myCardsTran.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink inside
            // this loop and each old child is reached. mycardslist is emptied here as well.
            mycardslist.Clear();
            Destroy(myCardsTran.GetChild(i).gameObject);
        }

        mycardZhaList = PDKCardHelper.FindZhadanList(mycards);
        SetCardList(cardInfoList, myCardsTran, mycardslist);
        yield return null;
        GridLayoutGroup myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
        myCardsGroup.cellSize = new Vector2(100, 214);
        DOTween.To(() =>
        {
            return myCardsGroup.cellSize;
        }, x =>
        {
            myCardsGroup.cellSize = x;
        }, new Vector2(166, 214), 0.5f).SetEase(Ease.OutBack);

        SoundMgr.Instance.PlayVoice("mopai", null);

        tipCom.ShowRoomDesc();
        // Every deal starts with both opponents and the own count shown at 16 cards.
        tipCom.leftSeatCard = 16;
        tipCom.rightSeatCard = 16;
        bottomCom.updateCardsNum(16);
        leftoperaCom.updateCardsNum(tipCom.leftSeatCard);
        rightoperaCom.updateCardsNum(tipCom.rightSeatCard);
        Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
        PlayFirstCardAni(gameReady.firstSeat);
        // When another seat leads, the gate stays shut for 1 s, about the length of the
        // first-player animation. When the player leads, it opens as soon as the deal is laid out.
        if (gameReady.firstSeat != MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
        {
            yield return new WaitForSeconds(1f);
            canNext = true;
        }
        else
        {
            canNext = true;
        }
    }

    /// <summary>
    /// Resets card3 to opaque, position (0,110) and scale 0.6. It then grows to 1.03 in 0.3 s after
    /// a 0.1 s delay and settles to 1 in 0.05 s. Over a final 0.6 s it spins once, shrinks to 0.2,
    /// fades out and moves to the leading seat's anchor, about 1.05 s in all. Only an opponent lead
    /// also turns on that panel's HeiSan marker.
    /// </summary>
    void PlayFirstCardAni(int seat)
    {
        for (int i = 0; i < card3.childCount; i++)
        {
            card3.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        card3.localPosition = new Vector3(0, 110, 0);
        card3.localScale = Vector3.one * 0.6f;
        card3.DOScale(Vector3.one * 1.03f, 0.3f).SetEase(Ease.OutCubic).SetDelay(0.1f).OnComplete(() =>
        {
            card3.DOScale(Vector3.one, 0.05f).OnComplete(() =>
            {
                card3.DORotate(new Vector3(0, 0, 360), 0.6f, RotateMode.LocalAxisAdd)
                    .SetEase(Ease.Linear);
                card3.DOScale(Vector3.one * 0.2f, 0.6f);
                if (seat == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                {
                    card3.DOLocalMove(rightFixUiPos.localPosition, 0.6f);
                    rightoperaCom.HeiSanShow();
                }
                else if (seat == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                {
                    card3.DOLocalMove(leftFixUiPos.localPosition, 0.6f);
                    leftoperaCom.HeiSanShow();
                }
                else if (seat == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                {
                    card3.DOLocalMove(myFixUiPos.localPosition, 0.6f);
                }
                for (int i = 0; i < card3.childCount; i++)
                {
                    card3.GetChild(i).GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.6f);
                }
            });
        });
    }

    IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
    {
        // A multi of 1 plays the no-double voice and any other value the double voice. The
        // matching seat's panel, head, base-score multiplier and room text are updated.
        PDKTableVoiceHelper.JiaBeiType jiabeitype =
            userJiaBei.multi == 1 ? PDKTableVoiceHelper.JiaBeiType.BuJiaBei : PDKTableVoiceHelper.JiaBeiType.JiaBei;
        if (MonoSingleton<PaodekuaiManager>.Instance.mySeatId == userJiaBei.seatId)
        {
            myoperaCom.JiabeiHandler(userJiaBei.multi);
            myoperaCom.playerinfo.JudgeJiabeiFunc(userJiaBei.multi);
            bottomCom.DifenMulti(userJiaBei.multi);
            tipCom.UpdateRoomDesc(bottomCom.tableMulti);
            PDKTableVoiceHelper.JiaBei(MonoSingleton<PaodekuaiManager>.Instance.myGender, jiabeitype);
        }
        else if (MonoSingleton<PaodekuaiManager>.Instance.rightSeatId == userJiaBei.seatId)
        {
            rightoperaCom.JiabeiHandler(userJiaBei.multi);
            rightoperaCom.playerinfo.JudgeJiabeiFunc(userJiaBei.multi);
            bottomCom.DifenMulti(userJiaBei.multi);
            tipCom.UpdateRoomDesc(bottomCom.tableMulti);
            PDKTableVoiceHelper.JiaBei(MonoSingleton<PaodekuaiManager>.Instance.rightGender, jiabeitype);
        }
        else if (MonoSingleton<PaodekuaiManager>.Instance.leftSeatId == userJiaBei.seatId)
        {
            leftoperaCom.JiabeiHandler(userJiaBei.multi);
            leftoperaCom.playerinfo.JudgeJiabeiFunc(userJiaBei.multi);
            bottomCom.DifenMulti(userJiaBei.multi);
            tipCom.UpdateRoomDesc(bottomCom.tableMulti);
            PDKTableVoiceHelper.JiaBei(MonoSingleton<PaodekuaiManager>.Instance.leftGender, jiabeitype);
        }

        // On the final choice, the gate closes for 0.5 s before the panels leave the doubling
        // phase and the top bar returns to 20.
        if (userJiaBei.jiabei_end)
        {
            canNext = false;
            yield return new WaitForSeconds(0.5f);
            myoperaCom.JiabeiEnd();
            leftoperaCom.JiabeiEnd();
            rightoperaCom.JiabeiEnd();
            topCom.updateState(20);
            canNext = true;
        }
    }

    IEnumerator NextHandler(TableCallNext callNext)
    {
        // isnew is true when the top play belongs to the seat now acting or there is no top play.
        // On a fresh lead the recorder becomes showable and is auto-shown when that is enabled.
        // The acting seat's branch then waits 0.5 s before clearing all three table areas.
        var isnew = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
        if (isnew)
        {
            Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
            if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
            {
                Singleton<CardPlayerMgr>.Instance.AutoShowCardRecorder();
            }
        }
        if (callNext.seatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
        {
            if (isnew)
            {
                yield return new WaitForSeconds(0.5f);
                rightoperaCom.ClearOutCards();
                leftoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards();
            }
            myoperaCom.ClearOutCards();
            // Another seat's play is on top, so the player must beat it. Tips are built from the
            // still-active hand cards against topcard.
            if (callNext.stat.topseat != 0 && callNext.stat.topseat != MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
            {
                List<int> mycards = new List<int>();
                foreach (var childCard in mycardslist)
                {
                    if (childCard.gameObject.activeSelf)
                    {
                        mycards.Add(childCard.cardnum);
                    }
                }
                tipsindex = 0;
                MonoSingleton<PaodekuaiManager>.Instance.tips = PDKCardHelper.Tips(mycards, callNext.stat.topcard);
                if (MonoSingleton<PaodekuaiManager>.Instance.tips == null || MonoSingleton<PaodekuaiManager>.Instance.tips.Count == 0)
                {
                    // With nothing to beat the top play, a tip shows for 1 s, then an empty play
                    // request is sent unless tuoguan is set.
                    tipCom.ShowNormalTip("您的手牌无法大过上家");
                    yield return new WaitForSeconds(1f);
                    if (!tuoguan)
                        TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<PaodekuaiManager>.Instance.tableInfo.roomId,
                            MonoSingleton<PaodekuaiManager>.Instance.tableInfo.tableId, MonoSingleton<PaodekuaiManager>.Instance.mySeatId, MonoSingleton<PaodekuaiManager>.Instance.ccrc);
                }
                else
                {
                    // topcards is set only in this branch, and it is what sendCardsHandler's
                    // CanSend compares against.
                    MonoSingleton<PaodekuaiManager>.Instance.topcards = callNext.stat.topcard;
                    myoperaCom.TiChuPaiShow(true, callNext.opTime);

                    // The warning appears whenever the right seat holds exactly one card.
                    if (tipCom.rightSeatCard == 1)
                    {
                        tipCom.ShowNormalTip("小心放走包赔！");
                    }

                    if (MonoSingleton<PaodekuaiManager>.Instance.tips != null &&
                        MonoSingleton<PaodekuaiManager>.Instance.tips.Count == 1)
                    {
                        var startIndex = 0;
                        var endIndex = 0;
                        var cardTypeFinal = 0;
                        cardTypeFinal = PDKCardHelper.GetCardType(MonoSingleton<PaodekuaiManager>.Instance.tips[0], out startIndex, out endIndex);
                        switch (cardTypeFinal)
                        {
                            case 3:
                            case 6:
                                break;
                            default:
                                GameCommon.ColorDebug("锁牌处理", null);
                                lockCards = true;
                                TipsCardsHandler();
                                break;
                        }
                    }
                }
            }
            else
            {
                // No top play, or the player's own play is on top: the buttons are shown with
                // false and no tips are computed here.
                myoperaCom.TiChuPaiShow(false, callNext.opTime);
                if (tipCom.rightSeatCard == 1)
                {
                    tipCom.ShowNormalTip("小心放走包赔！");
                }
            }
        }
        else if (callNext.seatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
        {
            if (isnew)
            {
                yield return new WaitForSeconds(0.5f);
                leftoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards();
                rightoperaCom.ClearOutCards();
                rightoperaCom.NaozhongShow(callNext.opTime);
            }
            else
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.NaozhongShow(callNext.opTime);
            }
        }
        else if (callNext.seatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
        {
            if (isnew)
            {
                yield return new WaitForSeconds(0.5f);
                rightoperaCom.ClearOutCards();
                myoperaCom.ClearOutCards();
                leftoperaCom.ClearOutCards();
                leftoperaCom.NaozhongShow(callNext.opTime);
            }
            else
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.NaozhongShow(callNext.opTime);
            }
        }
        // ccrc is taken only after any waits, just before the gate opens.
        MonoSingleton<PaodekuaiManager>.Instance.ccrc = callNext.stat.ccrc;
        canNext = true;
        yield break;
    }

    IEnumerator GameWinHandler()
    {
        // Plays the end-of-round sequence. It reveals every seat's leftover cards, updates coins
        // and flies gold, then runs the optional baopei and quanguan steps, the settlement effect
        // and pops, and finally resets the table to state 10. The fixed waits total at least 3.5 s
        // (0.5, 1.5 and a final 1.5). Another 1.5 s is added for the bullet effect, 1.0 s for a
        // baopei seat and 3.0 s for quanguan.
        tuoguan = false;
        myoperaCom.TuoguanHandler(false);

        Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = false;

        // pdkGameWin.cards is indexed by seat id minus one; a null or empty list skips that seat.
        List<int> myCards = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1];
        if (myCards != null && myCards.Count > 0)
        {
            myoperaCom.ClearOutCards();
            myoperaCom.OutCardsHandler(myCards, mycardslist, _cardPrefab_M, true);
        }
        List<int> rightCards = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1];
        if (rightCards != null && rightCards.Count > 0)
        {
            rightoperaCom.ClearOutCards();
            rightoperaCom.OutCardsHandler(rightCards, _cardPrefab_M, true);
        }
        List<int> leftCards = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1];
        if (leftCards != null && leftCards.Count > 0)
        {
            leftoperaCom.ClearOutCards();
            leftoperaCom.OutCardsHandler(leftCards, _cardPrefab_M, true);
        }
        leftPlayerHead.GetComponent<TableRunHeadBase>().SwitchHeadClick(false);
        rightPlayerHead.GetComponent<TableRunHeadBase>().SwitchHeadClick(false);
        myPlayerHead.GetComponent<TableRunHeadBase>().SwitchHeadClick(false);
        yield return new WaitForSeconds(0.5f);
        //更新金币数
        switch (MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
        {
            case 1:
                leftoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat1[1]), isSelf: false);
                break;
            case 2:
                leftoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat2[1]), isSelf: false);
                break;
            case 3:
                leftoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat3[1]), isSelf: false);
                break;
        }
        switch (MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
        {
            case 1:
                rightoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat1[1]), false);
                break;
            case 2:
                rightoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat2[1]), false);
                break;
            case 3:
                rightoperaCom.playerinfo.ResetPlayerTCoin(Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat3[1]), false);
                break;
        }

        var tempDic = new Dictionary<int, long>();
        tempDic[1001] = (GetSeatScoreDelta(MonoSingleton<PaodekuaiManager>.Instance.mySeatId));
        tempDic[1002] = (GetSeatScoreDelta(MonoSingleton<PaodekuaiManager>.Instance.leftSeatId));
        tempDic[1003] = (GetSeatScoreDelta(MonoSingleton<PaodekuaiManager>.Instance.rightSeatId));
        _pdkTableFxCtrl.PlayFx_ResultGoldFly(tempDic);
        yield return new WaitForSeconds(1.5f);
        // 等待子弹获得长条页面关闭
        if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
        {
            yield return new WaitForSeconds(1.5f);
        }   

        // BaopeiSeatId returns -1 when no seat applies.
        if (MonoSingleton<PaodekuaiJiesuanManager>.Instance.BaopeiSeatId() != -1)
        {
            int baopeiSeatId = MonoSingleton<PaodekuaiJiesuanManager>.Instance.BaopeiSeatId();
            if (baopeiSeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                leftoperaCom.GameEndBaopei();
            if (baopeiSeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                rightoperaCom.GameEndBaopei();
            if (baopeiSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                myoperaCom.GameEndBaopei();
            yield return new WaitForSeconds(1.0f);
        }

        if (MonoSingleton<PaodekuaiJiesuanManager>.Instance.IsPdkQuanguan())
        {
            // quanguanParent holds the transform, so the async callback can check with Unity's
            // null test that the view still exists before instantiating. The effect destroys
            // itself after 3 s.
            var quanguanParent = transform;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_02.prefab", (pre) =>
            {
                if (pre != null && quanguanParent != null)
                {
                    var eff = GameObject.Instantiate(pre, quanguanParent);
                    if (eff != null)
                    {
                        var animTime = eff.AddComponent<DestroyByTime>();
                        animTime.destroyTime = 3f;
                    }
                }
            }, true, false, false);
            // A seat gets GameEndQuanguan when its leftover list still holds 16 cards, the deal
            // size shown in GameReadyHandler. The first winner's seat is never checked, so a win
            // by the player checks both opponents.
            if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.firstWinSeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1].Count == 16)
                    myoperaCom.GameEndQuanguan();
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1].Count == 16)
                    rightoperaCom.GameEndQuanguan();
            }
            else if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.firstWinSeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.mySeatId - 1].Count == 16)
                    myoperaCom.GameEndQuanguan();
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1].Count == 16)
                    leftoperaCom.GameEndQuanguan();
            }
            else
            {
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId - 1].Count == 16)
                    rightoperaCom.GameEndQuanguan();
                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.cards[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId - 1].Count == 16)
                    leftoperaCom.GameEndQuanguan();
            }
            yield return new WaitForSeconds(3.0f);            
        }

        ClearWinds();

        yield return PlayJiesuanEffect(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.roleEffects);

        MonoSingleton<PaodekuaiJiesuanManager>.Instance.DealPdkJiesuanPops();

        // The message gate reopens here, before the music and the final 1.5 s wait, so the next
        // message can be handled while the table is still resetting.
        canNext = true;
        EventCenter.Instance.SendEvent(2109);

        SoundMgr.Instance.MuteBGInTime(6f);

        SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
        // The victory voice plays only when the first winner is the own seat.
        bool b = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.firstWinSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
        SoundMgr.Instance.PlayVoice(b ? "victory" : "failure", null);
        yield return new WaitForSeconds(1.5f);
        bottomCom.UpdateStat(10);
        topCom.updateState(10);

        myoperaCom.UpdateState(0);
        leftoperaCom.UpdateState(0);
        rightoperaCom.UpdateState(0);

        //上局模型销毁
        try
        {
            // The round's models are destroyed and their avatar ids reset to 0, so the next
            // snapshot treats each avatar as changed. Exceptions are logged rather than ending the
            // coroutine.
            if (ltabelObj)
            {
                Destroy(ltabelObj);
                ltabelObj = null;
                lroleid = 0;
            }
            if (rtabelObj)
            {
                Destroy(rtabelObj);
                ltabelObj = null;
                rroleid = 0;
            }
        }
        catch(Exception ex)
        {
            Debug.LogError("[UITaleRun 1713]" + ex.Message);
        }
        if (_sharkChargeBtn != null)
        {
            _sharkChargeBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns element 0 of the matching seat array in the game-win result, converted to long. Any
    /// seat id outside 1 to 4 gives 0.
    /// </summary>
    private static long GetSeatScoreDelta(int seatId)
    {
        long delta = 0L;
        switch (seatId)
        {
            case 1:
                delta = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat1[0]);
                break;
            case 2:
                delta = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat2[0]);
                break;
            case 3:
                delta = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat3[0]);
                break;
            case 4:
                delta = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat4[0]);
                break;
        }
        return delta;
    }

    private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<CardEndgameClickable> savelist)
    {
        // Instantiates one card per entry under ptrans, appends it to savelist, and wires pointer
        // handlers only for the own hand. Every child of ptrans whose number is in mycardZhaList
        // then gets the bomb marker. Returns at once if the list or the hand prefab is null.
        if (cardInfoList == null || _cardPrefab == null)
            return;
        for (int i = 0; i < cardInfoList.Count; i++)
        {
            Transform card = GameObject.Instantiate(_cardPrefab, ptrans).transform;
            card.LocalNormalize();

            CardEndgameClickable clickable = card.gameObject.AddComponent<CardEndgameClickable>();
            savelist.Add(clickable);
            clickable.gameObject.SetActive(true);
            if (ptrans == myCardsTran)
            {
                EventTriggerListener.GetListener(clickable.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(clickable.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(clickable.gameObject).onPointerEnter += OnPointerEnter_Handler;
            }
            clickable.SetCardInfoByNum(cardInfoList[i].ServerNum);
            clickable.SetSelected(false, false);
            clickable.ResetLocalPosition();
            clickable.SetZhaShow(false);
        }

        for (int i = 0; i < ptrans.childCount; i++)
        {
            var tempCard = ptrans.GetChild(i).GetComponent<CardEndgameClickable>();
            for (var j = 0; j < mycardZhaList.Count; j++)
            {
                if (tempCard.cardnum == mycardZhaList[j])
                {
                    tempCard.SetZhaShow(true);
                }
            }
        }
    }

    protected override void OnDisable()
    {
        // Leaving the table unregisters the manager and sends the leave-scene event unless moving
        // from table to table. It also restores the hall music, drops both prefab references,
        // destroys the hand cards and models, and clears inQuene and inTable.
        base.OnDisable();

        MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();

        if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);

        SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
        _cardPrefab = null;
        _cardPrefab_M = null;
        foreach (var mycard in mycardslist)
        {
            Destroy(mycard.gameObject);
        }
        mycardslist.Clear();
        if (ltabelObj != null)
        {
            Destroy(ltabelObj);
        }
        if (rtabelObj != null)
        {
            Destroy(rtabelObj);
        }
        if (mytabelObj != null)
        {
            Destroy(mytabelObj);
        }
        if (myuiObj != null)
        {
            Destroy(myuiObj);
        }
        MonoSingleton<PaodekuaiManager>.Instance.inQuene = false;//整个退出，去除此标示
        MonoSingleton<PaodekuaiManager>.Instance.inTable = false;//整个退出，去除此标示
        QSequenceMgr.Instance.OnDestroy();
    }

    /// <summary>
    /// Drag start and end cards; both are null when no drag is in progress.
    /// </summary>
    CardEndgameClickable idnexCards = null;            //按下开始时保存的牌
    CardEndgameClickable endindexCards = null;         //按下最后的牌

    /// <summary>
    /// Pressing a hand card starts a drag and at once marks that card as the range. The press is
    /// ignored while the hand is locked or under tuoguan.
    /// </summary>
    public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
    {
        if (lockCards || tuoguan)
            return;

        idnexCards = go.GetComponent<CardEndgameClickable>();
        OnPointerEnter_Handler(go, eventData);
    }

    /// <summary>
    /// Releasing commits the drag through setSelectEndStat and plays the click sound.
    /// </summary>
    public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
    {
        if (lockCards || tuoguan)
            return;

        setSelectEndStat();
        SoundMgr.Instance.PlayVoice("click_cards", null);
    }

    private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
    {
        // Entering a card matters only during a drag, where it moves the end of the range.
        if (idnexCards == null)
            return;

        endindexCards = go.GetComponent<CardEndgameClickable>();
        setSelectStat();
    }

    // 最后确认
    void setSelectEndStat()
    {
        // Commits a drag from idnexCards to endindexCards. It does nothing when locked, under
        // tuoguan, or when either end is missing.
        if (lockCards || tuoguan)
            return;

        if (idnexCards == null || endindexCards == null)
            return;

        List<int> needSelectCards = new List<int>();
        List<int> hisIndex = new List<int>();
        List<int> hisNoSelectIndex = new List<int>();
        // Positions in mycardslist define the range in either direction; pressing at 5 and
        // releasing over 2 covers positions 2 to 5. Within the range, active unselected cards go
        // to needSelectCards and already-selected ones to hisNoSelectIndex. Every card loses its
        // drag highlight.
        int idnex = mycardslist.IndexOf(idnexCards);
        int lastindex = mycardslist.IndexOf(endindexCards);
        if (idnex > lastindex)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i <= idnex && i >= lastindex && mycardslist[i].gameObject.activeSelf)
                {
                    if (!mycardslist[i].IsSelected())
                    {
                        needSelectCards.Add(mycardslist[i].cardnum);
                        hisIndex.Add(i);
                    }
                    else
                    {
                        hisNoSelectIndex.Add(i);
                    }
                }
                mycardslist[i].SetSelecting(false);
            }
        }
        else
        {

            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i >= idnex && i <= lastindex && mycardslist[i].gameObject.activeSelf)
                {
                    if (!mycardslist[i].IsSelected())
                    {
                        needSelectCards.Add(mycardslist[i].cardnum);
                        hisIndex.Add(i);
                    }
                    else
                    {
                        hisNoSelectIndex.Add(i);
                    }
                }
                mycardslist[i].SetSelecting(false);
            }
        }
        // If GetStreakList finds a run among the newly picked cards, the whole hand's selection is
        // replaced by that run. Otherwise the range is toggled: picked cards become selected,
        // previously selected ones are deselected, and cards outside the range stay as they were.
        List<int> streakList = PDKCardHelper.GetStreakList(needSelectCards);
        if (streakList != null && streakList.Count > 0)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].SetSelected(streakList.IndexOf(mycardslist[i].cardnum) != -1, true);
            }
        }
        else
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (hisIndex.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true, true);
                }
                if (hisNoSelectIndex.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false, true);
                }
            }
        }

        // When the right seat has one card left and exactly one new card was picked, a tip warns
        // if IsMaxCard says that card is not the hand's highest.
        if (rightoperaCom.cardnum == 1 && needSelectCards.Count == 1)
        {
            List<int> handCards = new List<int>();
            foreach (var childCard in mycardslist)
            {
                if (childCard.gameObject.activeSelf)
                {
                    handCards.Add(childCard.cardnum);
                }
            }
            if (!PDKCardHelper.IsMaxCard(handCards, needSelectCards[0]))
            {
                tipCom.ShowNormalTip("您选择的牌不是最大的牌");
            }
        }
        idnexCards = null;
        endindexCards = null;
    }

    void setSelectStat()
    {
        // During a drag, highlights the cards between start and end with SetSelecting and clears
        // the highlight elsewhere. Unlike the commit, this pass includes inactive cards.
        if (lockCards || tuoguan)
            return;

        if (idnexCards == null || endindexCards == null)
            return;

        int idnex = mycardslist.IndexOf(idnexCards);
        int lastindex = mycardslist.IndexOf(endindexCards);
        if (idnex > lastindex)
        {
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i <= idnex && i >= lastindex)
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
                if (i >= idnex && i <= lastindex)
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

    void GameStartClearWinds()
    {
        // Runs at game_ready, closing reward popups and the bulletin and task views.
        UIRewardPopupsMgr.Instance.CloseWindowNormal();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
    }

    void ClearWinds()
    {
        // Closes the in-game windows, including the settlement and store views. It runs when
        // queuing and before the settlement effect in GameWinHandler.
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBombChargeView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
        UIRewardPopupsMgr.Instance.CloseWindowNormal();
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
    }

    /// <summary>
    /// 桌面外的再处理
    /// </summary>
    void Reconnect2Lobby_Handler()
    {
        // Does nothing without table info. Any state other than 10, 20 or 40 opens the lobby view
        // instead, so state 30 goes to the lobby. Otherwise the table is reset to its idle look,
        // the old models are destroyed, and the start button returns unless the player is queued.
        if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo == null)
            return;
        if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state != 20 &&
            MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state != 10 && MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.state != 40)
        {
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            return;
        }

        EventCenter.Instance.SendEvent(2109);
        bottomCom.UpdateStat(10);
        topCom.updateState(10);
        EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
        myoperaCom.UpdateState(0);
        leftoperaCom.UpdateState(0);
        rightoperaCom.UpdateState(0);

        //上局模型销毁
        if (ltabelObj != null)
        {
            Destroy(ltabelObj);
            ltabelObj = null;
            lroleid = 0;
        }

        if (rtabelObj != null)
        {
            Destroy(rtabelObj);
            ltabelObj = null;
            rroleid = 0;
        }

        if (!MonoSingleton<PaodekuaiManager>.Instance.inQuene)
        {
            tipCom.UpdateBtnStartGameState(true);
            tipCom.UpdatePromptMsgState(false);
        }
    }

    public void ShowTableQuickBuyItempanel(bool show)
    {
        // Does nothing until initView has created the panel.
        if (_tableQuickBuyItemPanel != null)
        {
            _tableQuickBuyItemPanel.ShowPanel(show);
        }
    }

    private void ResetMyCards(List<CardInfo> cardInfoList, Transform ptrans)
    {
        // Refreshes bomb markers on the existing hand objects without changing card faces. Active
        // cards are cleared once per entry of cardInfoList, then every child whose number is in
        // mycardZhaList is marked again.
        for (int i = 0; i < cardInfoList.Count; i++)
        {
            for (int j = 0; j < ptrans.childCount; j++)
            {
                if (ptrans.GetChild(j).gameObject.activeSelf)
                {
                    var tempCard = ptrans.GetChild(j).GetComponent<CardEndgameClickable>();
                    tempCard.SetZhaShow(false);
                }
            }
        }

        for (int i = 0; i < ptrans.childCount; i++)
        {
            var tempCard = ptrans.GetChild(i).GetComponent<CardEndgameClickable>();
            for (var j = 0; j < mycardZhaList.Count; j++)
            {
                if (tempCard.cardnum == mycardZhaList[j])
                {
                    tempCard.SetZhaShow(true);
                }
            }
        }
    }

    /// <summary>
    /// 换装备
    /// </summary>
    private void UpdateDecoratin()
    {
        // Reacts only when DecorationMgr reports that the worn items changed. It then refreshes
        // the own head, the own clock (key 1001) and the top red point.
        if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            return;

        myoperaCom.playerinfo.UpdateMyPlayerDecoratin();
        myoperaCom._tableClock.SetDecoration(1001);
        topCom.Updateredpoint();       
    }

    #region 闪电充值按钮

    private void ShowSharkChargeIcon()
    {
        // Loads the charge button prefab asynchronously under TopParent/SharkChargeBtn. Each
        // completed load destroys the previous instance, so repeated calls from OnEnable and
        // game_ready leave a single button. Nothing is created when the parent is missing. desc
        // shows when IsPrivilege is false and desc2 when it is true.
        Transform sharkParent = transform.Find("TopParent/SharkChargeBtn");

        MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab", typeof(GameObject), (prefab) =>
        {
            if (sharkParent == null)
            {
                return;
            }

            Button btn = ((GameObject)prefab).GetComponent<Button>();
            if (_sharkChargeBtn != null)
            {
                Destroy(_sharkChargeBtn.gameObject);
            }
            _sharkChargeBtn = Instantiate(btn, sharkParent);
            _sharkChargeBtn.transform.SetAsFirstSibling();

            //onClick
            _sharkChargeBtn.onClick.RemoveAllListeners();
            _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
            _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
            _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
        });
    }
    private void SharkChargeBtnFunc()
    {
        MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
    }

    /// <summary>
    /// Created by ShowSharkChargeIcon and hidden at the end of GameWinHandler.
    /// </summary>
    private Button _sharkChargeBtn;
    private bool _isCallSharkBtnInit = false;

    #endregion

    #region use TableTask
    #region targetTask
    public void CheckShowTargetTask()
    {
        // Shows the target-task node when a task exists. While the node has no children,
        // UITargetTaskBtnView is attached; once it has children, the existing view is refreshed
        // instead.
        if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
        {
            targetTaskNode.gameObject.SetActiveEx(true);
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
            targetTaskNode.gameObject.SetActiveEx(false);
        }
    }

    public void HideTargetTask()
    {
        targetTaskNode.gameObject.SetActiveEx(false);
    }
    #endregion

    #region 破产数据包
    private void ShowBankruptWindow()
    {
        // The startup fund request takes precedence over the bankrupt notice. The stored result is
        // cleared only when one of the two was acted on, so a result with neither flag set remains
        // for the next event.
        if (MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult == null)
        {
            return;
        }

        bool haveStartupFund = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.haveStartupFund;
        bool bankruptWindow = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.bankruptWindow;
        if (haveStartupFund) // 破产礼包弹窗
        {
            MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
        }
        else if (bankruptWindow) // 破产通知弹窗
        {
            GameCommon.ColorDebug("tester say 打开破产推送界面", null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();
        }

        if (haveStartupFund || bankruptWindow)
        {
            MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult = null;
        }
    }
    #endregion 破产数据包
    #endregion
    #endregion
}
}
