/*
 * Drives the display for the left-hand seat at a card table: the cards it played, its bid, double
 * and pass markers, its turn clock, its card count and warning light, and its finishing-order
 * badge and score fly-out. Awake looks up the child transforms and must run before any other
 * method, because they all read those cached references. A table controller then pushes state
 * through UpdateByTableSeat or UpdateState, which records the seat state in curStat.
 * OutCardsHandler accepts plays only while curStat is 30, unless islast is set. Marker display
 * always goes through ShowOutOp, which keeps at most one ShowOps child active.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
public class DLJDLeftPlayerComment : MonoBehaviour
{
    /// <summary>
    /// Default count; the shown code never reads or changes it.
    /// </summary>
    public int cardnum = 17;

    public Transform outcardsTran;

    /// <summary>
    /// Anchor passed to the play animation as the effect parent, next to outcardsTran.
    /// </summary>
    private Transform myoutCardEffTran;

    /// <summary>
    /// Particle anchor under the table's BottomParent, two levels above this seat, shared by
    /// several play effects.
    /// </summary>
    private Transform fxUiPosTran;

    private Transform showOps;
    private Transform buchuTrans;
		
    private Transform jiabeiTrans;
    private Transform bujiabeiTrans;
    private Transform superJiabeiTrans;

    private Transform bujiaoTrans;
    private Transform jiaodizhuTrans;

    private Transform buqiangTrans;
    private Transform grabdizhuTrans;
		
    private Transform fen1Trans;
    private Transform fen2Trans;
    private Transform fen3Trans;
		
    /// <summary>
    /// Clock child of ShowOps, so ShowOutOp treats it as one more marker and ShowOutOp(null) hides
    /// it.
    /// </summary>
    private Transform naozhongTrans;
    public GameObject paishuObj;
    private GameObject jingshidengObj;
    private Text cardNumTxt;
    public TableClock tableClock;
    /// <summary>
    /// Last card count seen by UpdateCardsNum, kept so the warning voice plays once per new count
    /// and not on every refresh.
    /// </summary>
    private int localCardNumSave = 0;
    /// <summary>
    /// Seat state from the latest UpdateByTableSeat or UpdateState call; -1 until Awake runs
    /// UpdateState(0).
    /// </summary>
    private int curStat = -1;
    private Transform _orderPic;

    private FlyScore flyScore;

    /// <summary>
    /// The lookups come first because UpdateState(0) calls ShowOutOp and ClearOutCards, which read
    /// showOps and outcardsTran; the clock is added and initialised before anything can call
    /// OpreateAll.
    /// </summary>
    private void Awake()
    {
        outcardsTran = base.transform.Find("outCardList");
        myoutCardEffTran = base.transform.Find("outCardEff/cardsEff");
        fxUiPosTran = base.transform.parent.parent.Find("BottomParent/FxUiPos_Left");  // 粒子特效位置
			
        showOps = base.transform.Find("ShowOps");
        buchuTrans = showOps.Find("buchu");
        jiabeiTrans = showOps.Find("jiabei");
        bujiabeiTrans = showOps.Find("bujiabei");
        superJiabeiTrans = showOps.Find("superJiabei");
			
        bujiaoTrans = showOps.Find("bujiao");
        jiaodizhuTrans = showOps.Find("jiaodizhu");

        buqiangTrans = showOps.Find("buqiang");
        grabdizhuTrans = showOps.Find("grabdizhu");
			
        fen1Trans = showOps.Find("1fen");
        fen2Trans = showOps.Find("2fen");
        fen3Trans = showOps.Find("3fen");
			
        naozhongTrans = showOps.Find("Clock");
        // The clock component is added at runtime, so each Awake gives this seat its own
        // TableClock.
        tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
        tableClock.Init();
			
        paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
        cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			
        jingshidengObj = base.transform.Find("jingshideng").gameObject;

        _orderPic = base.transform.Find("orderPic");
        
        flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
        flyScore.Init();
        
        // Starts in the cleared state 0, so every marker, the card count and the warning light
        // begin hidden and curStat is 0.
        this.UpdateState(0);

        this.paishuObj.SetActive(false);
        this.jingshidengObj.SetActive(false);
			
        UpdateCardBack();
        // Subscribes to the decoration event; OnDestroy removes the same handler, so a destroyed
        // seat no longer receives it.
        OnAddListener();
    }

    private void OnDestroy()
    {
        OnRemoveListener();
    }

    private void OnAddListener()
    {
        EventCenter.Instance.Register(4206, UpdateMyDecoration);
    }

    private void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
    }

    private void UpdateMyDecoration()
    {
        UpdateCardBack();
    }
    
    /// <summary>
    /// Looks up the card-count Image on every call and asks TableManager to apply the current card
    /// back; nothing happens if the Image is missing.
    /// </summary>
    public void UpdateCardBack()
    {
        Image img = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
        if (img != null)
        {
            DDZ.MonoSingleton<TableManager>.Instance.ChangeCardBg(img, false);
        }
    }
    
    /// <summary>
    /// Hides the markers, then removes every played card. Unity's Destroy takes effect at the end
    /// of the frame, so childCount stays fixed while the loop runs; deactivating first hides the
    /// cards at once.
    /// </summary>
    public void ClearOutCards()
    {
        this.ShowOutOp(null);
        for (int i = 0; i < this.outcardsTran.childCount; i++)
        {
            this.outcardsTran.GetChild(i).gameObject.SetActive(false);
            UnityEngine.Object.Destroy(this.outcardsTran.GetChild(i).gameObject);
        }
    }
    
    /// <summary>
    /// Rebuilds the seat from a server snapshot, for example after reconnecting. States 0 and 20
    /// clear everything; state 30 clears and then picks a display from tableState. tableState 15 is
    /// bidding, 18 is doubling and 20 is play; any other seat state leaves the display as it is.
    /// </summary>
    public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
    {
        curStat = tseat.state;
        switch (tseat.state)
        {
            case 0:
            case 20:
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
                break;
            case 30:
            {
                ClearOutCards();
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
                // Bidding: the clock runs for 10 if this seat is the current operator, otherwise
                // the recorded bid is shown in grab or score style, depending on callModeGrab.
                if (tableState == 15)
                {
                    if (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.leftSeatId)
                    {
                        OpreateAll(10);
                        break;
                    }

                    if (DLJingdianManager.Instance.callModeGrab)
                    {
                        OutShowGrab(tseat.call2);
                        break;
                    }

                    OutShowCall(tseat.call);
                    break;
                }
                else if (tableState == 18)
                {
                    // A double value of 0 is treated as not yet chosen, so the clock runs for 3
                    // instead of showing a marker.
                    if (tseat.@double == 0)
                    {
                        OpreateAll(3);
                        break;
                    }

                    OutShowJiabei(tseat.@double);
                    break;
                }
                else
                {
                    if (tableState != 20)
                    {
                        break;
                    }

                    if (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.leftSeatId)
                    {
                        OpreateAll(10);
                        break;
                    }

                    // When this seat holds the top play, those cards are rebuilt sorted, and each
                    // card gets the dizhu mark if the seat is the dizhu or double-dizhu seat; live
                    // plays in OutCardsHandler mark only the last card.
                    if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.leftSeatId)
                    {
                        List<CardInfo> topCards = CardCommon.GetCardListSorted(DLJingdianManager.Instance.tableInfo.stat.topcard);
                        foreach (var t in topCards)
                        {
                            var card = Instantiate(_cardPrefab_M, outcardsTran);
                            card.transform.LocalNormalize();
                            var jdComponent = card.AddComponent<JDCardEndComponent>();
                            jdComponent.SetCardInfoByServerNum(t.ServerNum, false, false);
                            bool showDizhu = DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.leftSeatId ||
                                        DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.leftSeatId;
                            jdComponent.SetDizhuShow(showDizhu);
                        }
                    }
                    else if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.rightSeatId
                             && DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.mySeatId)
                    {
                        ShowOutOp(buchuTrans);
                        DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1002);
                    }
                    break;
                }
            }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Local state change without server data. 0 and 20 clear everything, including the played
    /// cards, in a different order; 199 hides the markers, count and light but keeps the played
    /// cards. The value is stored in curStat even when no case matches.
    /// </summary>
    public void UpdateState(int state)
    {
        curStat = state;
        switch (state)
        {
            case 0:
                ShowOutOp(null);
                this.paishuObj.SetActive(false);
                this.jingshidengObj.SetActive(false);
                this.ClearOutCards();
                break;
            case 20:
                this.ClearOutCards();
                ShowOutOp(null);
                this.paishuObj.SetActive(false);
                this.jingshidengObj.SetActive(false);
                break;
            case 199:
                ShowOutOp(null);
                this.paishuObj.SetActive(false);
                this.jingshidengObj.SetActive(false);
                break;
        }
    }
    
    /// <summary>
    /// Every child of outcardsTran must carry JDCardEndComponent, which holds for the cards this
    /// class creates.
    /// </summary>
    public void GrayOutAllCard()
    {
        for (int i = 0; i < outcardsTran.childCount; i++)
        {
            outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
        }
    }

    
    /// <summary>
    /// Shows one play by this seat. An empty or null list means a pass; otherwise cards are sorted
    /// if needed, created under outcardsTran, and effects and voices follow. With islast set the
    /// cards are shown grayed and animated, with no effects, voices or counters, and the state gate
    /// is skipped.
    /// </summary>
    public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType,
        bool islast = false, Transform lastSeat = null, DLJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
    {
        string voice = "";
        if (curStat != 30 && !islast)
        {
            return;
        }
        
        // A pass clears the markers; outside the islast path it shows buchu, records a pass and
        // plays a voice line chosen from both seats' sides and the current top cards.
        if (outcards == null || outcards.Count == 0)
        {
            ShowOutOp(null);
            if (!islast)
            {
                ShowOutOp(buchuTrans);
                DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1002);
                // prePlayerIsFarmer is true when the right seat is on the farmer side; currentPlayerIsFarmer is the same check
                // for this left seat. The voice helper uses them to pick its line.
                bool prePlayerIsFarmer = DLJingdianManager.Instance.rightSeatId != DLJingdianManager.Instance.dizhuSeatId
                            && DLJingdianManager.Instance.rightSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                bool currentPlayerIsFarmer = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId
                             && DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                voice = TableVoiceHelper.YaoBuQi(DLJingdianManager.Instance.leftGender, prePlayerIsFarmer,
                    DLJingdianManager.Instance.topcards, currentPlayerIsFarmer);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
            return;
        }
        
        if (!islast)
        {
            // Effects and counters by play type: 6 and 7 play their prefab and voice, 8 to 10
            // count a plane and play the plane effect, 13 counts a bomb (a special combo_bomb kind
            // when the mode and bomb type match) and 14 counts a bomb and plays the rocket effect.
            // Other types get no effect here.
            switch (outCardType)
            {
                case 6:
                    DLJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f, false);
                    SoundMgr.Instance.PlayVoice("shunzi");
					break;
                case 7:
                    DLJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f, false);
                    SoundMgr.Instance.PlayVoice("liandui");
					break;
                case 8:
                case 9:
                case 10:
                    DLJingdianManager.Instance.gameFinishGaInfo.AddPlanNum(1002);
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false), null);
                    DLJDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji", false),
                        GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f, false);
					break;
                case 13:
                    if(DLJingdianManager.Instance.tableInfo.playMode == "combo_bomb" && DLJingdianManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
						DLJingdianManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1002, outBombType);
					else
						DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1002);
                    
                    DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
					break;
                case 14:
                    DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1002);
					DLJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran,GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), false);
                    break;
            }
        }
        
        // Server-sent or final plays are sorted by card order and then grouped by play type; live
        // plays use the caller's list as given, with the same list reference.
        List<int> oneFixedCards = new List<int>();
        if (issvr == 1 || islast)
        {
			List<CardInfoGo> infos = CardCommonGo.GetCardListSorted(outcards, false);
			for (int i = 0; i < infos.Count; i++)
			{
				oneFixedCards.Add(infos[i].ServerNum);
            }
            
            oneFixedCards = OutCardsDoubleSort(oneFixedCards, outCardType);
        }
        else
        {
            oneFixedCards = outcards;
        }

        int i2 = 0;
        foreach (int t in oneFixedCards)
        {
            var card = Instantiate(_cardPrefab_M, outcardsTran);
            card.transform.LocalNormalize();
            var jdComponent = card.AddComponent<JDCardEndComponent>();
            jdComponent.SetCardInfoByServerNum(t, false, false);
            jdComponent.SetDizhuShow(false);
            jdComponent.SetGrayShow(islast);
            // Passes the card's position in the play, so cards can be laid out in rows of nine.
            if (islast)
            {
                OneCardShowLastAni(i2, card.transform.Find("Panel"), oneFixedCards.Count);
            }

            i2++;
        }

        // Marks only the last card with the dizhu badge when this seat is the dizhu or
        // double-dizhu seat. outcards is non-empty here, so at least one card was just added.
        outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.leftSeatId
                                                                                                           || DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.leftSeatId);

        if (islast)
        {
            return;
        }

        // A non-null empty hand means this play emptied the hand; bombs (13) and rockets (14) get
        // the heavier animation.
        bool ifNowPlayerWin = handsCards != null && handsCards.Count < 1;
        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(ifNowPlayerWin,
            outCardType == 13 || outCardType == 14,
            new Vector3(-61.2f, -44, 0f), outcardsTran, myoutCardEffTran,
            outcards, "leftSeat");
        // The opening play of a round uses the ChuPai voice; otherwise GuanPai compares against
        // the right seat's top cards and the two seats' sides.
        if (DLJingdianManager.Instance.isNewRound)
        {
            voice = TableVoiceHelper.ChuPai(DLJingdianManager.Instance.leftGender, oneFixedCards, outCardType, outBombType);
            if (voice != null)
            {
                SoundMgr.Instance.PlayVoice(voice);
            }
        }
        else
        {
            bool prePlayerIsFarmer = DLJingdianManager.Instance.rightSeatId != DLJingdianManager.Instance.dizhuSeatId
                         && DLJingdianManager.Instance.rightSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
            bool currentPlayerIsFarmer = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId
                         && DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
            voice = TableVoiceHelper.GuanPai(DLJingdianManager.Instance.leftGender, prePlayerIsFarmer,
                DLJingdianManager.Instance.topcards, currentPlayerIsFarmer, oneFixedCards, outCardType, 0);
            if (voice != null)
            {
                SoundMgr.Instance.PlayVoice(voice);
            }
        }
    }
    
    /// <summary>
    /// Places a final-reveal card on a grid of nine per row, then slides it 10 units right and
    /// snaps it back. For index 10: column 1 gives an x offset of -43.8, row 1 gives a y offset of
    /// 46.5, tween time 0.16+0.016-0.016 = 0.16, and a start delay of 0.33.
    /// </summary>
    private void OneCardShowLastAni(int index, Transform _panel, int allNum)
    {
        float _panelPosX = _panel.localPosition.x;
        float _panelPosY = _panel.localPosition.y;
        int _line = 9;
        float _differ_posX = index % _line * -43.8f;
        float _differ_posY = index / _line * 46.5f;

        // The first card in each row gets the shortest slide: index 0 gives 0.144 and index 8
        // gives 0.272.
        float _tweenTime = 0.16f + index % _line * 0.016f - 0.016f;

        float _closeTime = 0.016f;

        _panel.localPosition = new Vector3(_panelPosX + _differ_posX, _panelPosY + _differ_posY, _panel.localPosition.z);
        // First-row cards animate right away; later rows stay hidden until their delay ends.
        if (index < _line)
        {
            // Kills running tweens so a repeated call does not stack moves on the same panel.
            _panel.DOKill();
            _panel.DOLocalMoveX(_panelPosX + 10f, _tweenTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
            });
        }
        else
        {
            _panel.gameObject.SetActive(false);
            _panel.DOKill();
            _panel.DOLocalMoveX(_panelPosX + 10f, _tweenTime).SetEase(Ease.Linear).SetDelay(index/_line * 0.33f).OnComplete(() =>
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
            });

            // A near-instant Y tween is used only as a timer: when it completes after the row
            // delay, the hidden card is shown.
            _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index/_line * 0.33f).OnComplete(() =>
            {
                _panel.gameObject.SetActive(true);
            });
        }
    }
    
    /// <summary>
    /// Turn display: clears played cards, shows only the clock and starts its countdown from now
    /// with the given length.
    /// </summary>
    public void OpreateAll(int selfOpTime)
    {
        ClearOutCards();
        ShowOutOp(naozhongTrans);
        tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }
    
    /// <summary>
    /// Scores 0 to 3 map to bujiao, 1fen, 2fen and 3fen; any other value returns without hiding the
    /// current marker.
    /// </summary>
    public void OutShowCall(int callScore)
    {
        switch (callScore)
        {
            case 0:
                ShowOutOp(bujiaoTrans);
                return;
            case 1:
                ShowOutOp(fen1Trans);
                return;
            case 2:
                ShowOutOp(fen2Trans);
                return;
            case 3:
                ShowOutOp(fen3Trans);
                return;
            default:
                return;
        }
    }
	
    /// <summary>
    /// Clears first, so a value other than 0 or 1 leaves nothing shown. calledGrab picks the
    /// buqiang/grab pair; otherwise the bujiao/jiaodizhu pair is used.
    /// </summary>
    public void OutShowGrab(int callScore)
    {
        ShowOutOp(null);
        if (DLJingdianManager.Instance.calledGrab)
        {
            switch (callScore)
            {
                case 0:
                    ShowOutOp(buqiangTrans);
                    break;
                case 1:
                    ShowOutOp(grabdizhuTrans);
                    break;
            }
        }
        else
        {
            switch (callScore)
            {
                case 0:
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(jiaodizhuTrans);
                    break;
            }
        }
    }
	
    /// <summary>
    /// Only 1, 2 and 4 have markers; other values leave the current marker as it is.
    /// </summary>
    public void OutShowJiabei(int multi)
    {
        switch (multi)
        {
            case 1:
                ShowOutOp(bujiabeiTrans);
                break;
            case 2:
                ShowOutOp(jiabeiTrans);
                break;
            case 4:
                ShowOutOp(superJiabeiTrans);
                break;
        }
    }
	
    public void JiabeiEnd()
    {
        ShowOutOp(null);
    }
    
    /// <summary>
    /// Chooses the grouping rules by play mode; in both branches the result only reorders cards for
    /// display.
    /// </summary>
    private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
    {
        return DLJingdianManager.Instance.isGoLaiziPlayMode ? 
            OutCardsDoubleSortGoLaizi(outsortcards, outCardType) : OutCardsDoubleSortNormal(outsortcards, outCardType);
    }

    /// <summary>
    /// Types 4, 5 and 9 use the three-with-kicker order, 10 the plane-with-pairs order, and 11 and
    /// 12 the four-with-kicker order; all others keep the sorted input.
    /// </summary>
    private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
    {
        List<int> fixedOut = new List<int>();
        switch (outCardType)
        {
            case 4:
            case 5:
            case 9:
                fixedOut = DDZJDCardHelper.SortSandai(outsortcards);
                break;
            case 10:
                fixedOut = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                break;
            case 11:
            case 12:
                fixedOut = DDZJDCardHelper.SortSidai(outsortcards);
                break;
            default:
                fixedOut = outsortcards;
                break;
        }
        return fixedOut;
    }
    
    /// <summary>
    /// Type 0 skips regrouping and returns the input list unchanged.
    /// </summary>
    private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
    {
        List<int> fixedOut = outsortcards;
        if (outCardType != 0)
        {
            fixedOut = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
        }
        return fixedOut;
    }
    
    /// <summary>
    /// Activates the matching ShowOps child and deactivates all others. Passing null, or a
    /// transform that is not a direct child, hides every marker and the clock.
    /// </summary>
    private void ShowOutOp(Transform curOp)
    {
        for (int i = 0; i < showOps.childCount; i++)
        {
            if (curOp == showOps.GetChild(i))
            {
                showOps.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                showOps.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Always shows the count. Counts 1 and 2 turn on the warning light and play the count voice
    /// only when the count differs from the saved one, so 2 then 2 speaks once and 2 then 1 speaks
    /// twice. Zero or three and above hide the light and reset the saved count.
    /// </summary>
    public void UpdateCardsNum(int num)
    {
        paishuObj.gameObject.SetActive(true);
        this.cardNumTxt.text = num.ToString();
        if (num > 0 && num < 3)
        {
            jingshidengObj.SetActive(true);
            if (num != this.localCardNumSave)
            {
                this.localCardNumSave = num;
                string voice = TableVoiceHelper.BaoPai(DLJingdianManager.Instance.leftGender, num);
                if (voice != null)
                {
                    SoundMgr.Instance.PlayVoice(voice);
                }
            }
        }
        else
        {
            this.localCardNumSave = num;
            this.jingshidengObj.SetActive(false);
        }
    }
    
    public void ShowTouYouAni(GameObject go, Transform goParent)
    {
        StartCoroutine(BeginShowTouYouAni(go, goParent));
    }

    /// <summary>
    /// Shows a first-place animation: waits 0.1s, instantiates a copy, plays the skeleton's first
    /// animation once and a voice, waits 2s, then shrinks and moves the copy onto the order badge
    /// over 0.5s, destroys it and shows badge 1.
    /// </summary>
    IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
    {
        if (go == null || goParent == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.1f);
        GameObject newGO = GameObject.Instantiate(go, goParent);
        newGO.SetActiveEx(true);

        SkeletonGraphic ing = newGO.GetComponent<SkeletonGraphic>();
        if (ing != null)
        {
            ing.AnimationState.SetAnimation(0, ing.SkeletonData.Animations.Items[0], false);
        }

        SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(DLJingdianManager.Instance.myGender, 1), null);

        yield return new WaitForSeconds(2.0f);

        newGO.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.5f);

		newGO.transform.DOMove(_orderPic.position, 0.5f).OnComplete(() =>
		{
			Destroy(newGO);
			if (_orderPic != null)
			{
				DisplayYouPic(1);
			}
		});
    }

    /// <summary>
    /// Orders 1, 2 and 3 get their own badge; order 4 keeps the default picture, and values outside
    /// 1 to 4 do nothing. The sprite loads asynchronously, so the callback checks again that the
    /// badge and the loaded object still exist.
    /// </summary>
    public void DisplayYouPic(int order)
    {
        if (order < 1 || order > 4)
        {
            return;
        }

        string PictureName = "guan_egg_head_mo_you.png";
        if (order == 1)
        {
            PictureName = "guan_egg_head_tou_you.png";
        }
        else if (order == 2)
        {
            PictureName = "guan_egg_head_er_you.png";
        }
        else if (order == 3)
        {
            PictureName = "guan_egg_head_san_you.png";
        }

        var picPath = "UI/Atlas/guanegg/" + PictureName;

        MonoSingleton<ResourceMgr>.Instance.LoadAsync(picPath, typeof(Sprite), delegate (UnityEngine.Object obj)
        {
            if (_orderPic == null || obj == null)
            {
                return;
            }

            // Assigns the sprite only when it differs from the one already shown.
            if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
            {
                _orderPic.GetComponent<Image>().sprite = obj as Sprite;
            }

            _orderPic.gameObject.SetActiveEx(true);
        }, true);
    }

    public void ClearOrderPic()
    {
        _orderPic.gameObject.SetActiveEx(false);
    }

    /// <summary>
    /// Mode 1 selects the larger fly-out style; the coroutine waits one second before flying.
    /// </summary>
    public void FlyScore(long num, int mode, int burstCount = 0)
    {
        StartCoroutine(IEFlyScore(num, mode == 1, burstCount));
    }

    public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
    {
        yield return new WaitForSeconds(1);

        // Positive amounts fly as wins with the burst count, negative ones as losses; zero shows
        // nothing.
        if (num > 0)
        {
            flyScore.FlyWinNumber(num, isMax, burstCount);
        }
        else if (num < 0)
        {
            flyScore.FlyLoseNumber(num, isMax);
        }
    }
}
}
