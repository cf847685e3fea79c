/*
 * Drives the left opponent seat's part of the card table: the cards it played, one status marker
 * at a time (pass, call, grab, double, score or countdown clock), its remaining-card count and a
 * warning light. Awake finds every child by fixed hierarchy paths, so the prefab layout must match
 * them. UpdateByTableSeat rebuilds the seat from a seat record and the table state, while
 * OutCardsHandler, UpdateCardsNum and the Opreate/OutShow methods apply live changes. All marker
 * changes go through ShowOutOp, and curStat, set by UpdateState or UpdateByTableSeat, decides
 * whether OutCardsHandler accepts a normal play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
public class TDLZLeftPlayerComment : MonoBehaviour
{
    /// <summary>
    /// Holds the card objects created for this seat's play; ClearOutCards destroys them and
    /// GrayOutAllCard expects each to carry a TDLZCardEndComponent.
    /// </summary>
    Transform outcardsTran;
    /// <summary>
    /// Anchor for the liandui, shunzi and rocket effects, found two levels up, so the seat must sit
    /// at that depth under the table.
    /// </summary>
    Transform fxUiPosTran;

    public int cardnum = 17;

    /// <summary>
    /// Parent of every status marker; ShowOutOp activates at most one of its children and hides the
    /// rest.
    /// </summary>
    Transform showOps;
    Transform buchuTrans;

    Transform jiabeiTrans;
    Transform bujiabeiTrans;
    Transform superJiabeiTrans;

    Transform bujiaoTrans;
    Transform jiaodizhuTrans;

    Transform buqiangTrans;
    Transform grabdizhuTrans;

    Transform fen1Trans;
    Transform fen2Trans;
    Transform fen3Trans;

    /// <summary>
    /// The clock is itself a ShowOps child, so showing it hides whichever marker was up.
    /// </summary>
    Transform naozhongTrans;

    GameObject paishuObj;
    GameObject jingshidengObj;
    Text cardNumTxt;

    public TableClock tableClock;

    /// <summary>
    /// Last count for which the warning-light logic ran; it keeps the low-card voice from repeating
    /// for an unchanged count.
    /// </summary>
    int localCardNumSave;
    /// <summary>
    /// Starts at -1 until the first UpdateState call in Awake sets it.
    /// </summary>
    int curStat = -1;//当前状态

    /// <summary>
    /// Every lookup must come before the UpdateState call below, because that call uses showOps,
    /// outcardsTran and both display objects.
    /// </summary>
    void Awake()
    {
        outcardsTran = transform.Find("outCardList");

        fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Left");

        showOps = transform.Find("ShowOps");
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
        // The clock component is added at runtime to the Clock child and initialised before any
        // countdown can start.
        tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
        tableClock.Init();

        paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
        cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

        jingshidengObj = transform.Find("jingshideng").gameObject;

        UpdateState(TiandilaiziManager.ST_IDLE);
        paishuObj.SetActive(false);
        jingshidengObj.SetActive(false);

        // Applies the current card back once, then keeps it in step through the decoration event.
        UpdateCardBack();
        OnAddListener();
    }

    /// <summary>
    /// Unregistering stops EventCenter from calling UpdateMyDecoration on a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        OnRemoveListener();
    }

    void OnAddListener()
    {
        EventCenter.Instance.Register(GlobalEvent.MyDecorationUpdate, UpdateMyDecoration);
    }

    void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(GlobalEvent.MyDecorationUpdate, UpdateMyDecoration);
    }

    void UpdateMyDecoration()
    {
        UpdateCardBack();
    }

    /// <summary>
    /// 修改地主牌背 以及 明牌灯背景
    /// </summary>
    public void UpdateCardBack()
    {
        // Looks the card-count object up again instead of using paishuObj, so it also works if
        // called before Awake has set that field.
        Image carNumImage = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
        if (carNumImage != null)
        {
            MonoSingleton<TableManager>.Instance.ChangeCardBg(carNumImage, false);
        }
    }

    /// <summary>
    /// Also hides every status marker. Each child is hidden first because Destroy only takes effect
    /// at the end of the frame; the deferral also keeps childCount steady while the loop indexes by
    /// i.
    /// </summary>
    public void ClearOutCards()
    {
        ShowOutOp(null);
        for (int i = 0; i < outcardsTran.childCount; i++)
        {
            outcardsTran.GetChild(i).gameObject.SetActive(false);
            Destroy(outcardsTran.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// In ST_IDLE or ST_READY the seat is emptied. In ST_PLAYING it is emptied and then rebuilt
    /// from tableState: calling phase, doubling phase or card play. Any other seat state only
    /// updates curStat.
    /// </summary>
    public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
    {
        curStat = tseat.state;
        switch (tseat.state)
        {
            case TiandilaiziManager.ST_IDLE:
            case TiandilaiziManager.ST_READY:
                ClearOutCards();
                ShowOutOp(null);

                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);

                break;
            case TiandilaiziManager.ST_PLAYING:
                ClearOutCards();
                ShowOutOp(null);

                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);

                #region 进入游戏之后牌桌状态

                // During calling, the seat whose turn it is (nowop) gets a 10-unit countdown
                // instead of a marker; otherwise the grab or call result is shown, depending on
                // the mode.
                if (tableState == TiandilaiziManager.TABLE_STATE_USER_DIZHU)
                {
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                    {
                        OpreateAll(10);
                        return;
                    }

                    if (MonoSingleton<TiandilaiziManager>.Instance.callModeGrab)
                    {
                        OutShowGrab(tseat.call2);
                    }
                    else
                    {
                        OutShowCall(tseat.call);
                    }
                }
                else if (tableState == TiandilaiziManager.TABLE_STATE_USER_JIABEI)
                {
                    // A double value of 0 means the seat has not chosen yet, so a 3-unit countdown
                    // is shown in place of a marker.
                    if (tseat.@double == 0)
                    {
                        OpreateAll(3);
                        return;
                    }
                    OutShowJiabei(tseat.@double);
                }
                else if (tableState == TiandilaiziManager.TABLE_STATE_PLAYING)
                {
                    // When it is this seat's turn, only the clock is shown and no played cards are
                    // rebuilt.
                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                    {
                        OpreateAll(10);
                        return;
                    }

                    if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                    {
                        // If this seat holds the top play, its cards are recreated from topcard.
                        // Here every card gets the landlord mark, unlike OutCardsHandler, which
                        // marks only the last card.
                        List<CardInfo> outList = CardCommon.GetCardListSorted(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topcard, false);
                        foreach (var item in outList)
                        {
                            GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                            tmpcopy.transform.LocalNormalize();
                            TDLZCardEndComponent bg = tmpcopy.AddComponent<TDLZCardEndComponent>();
                            bg.SetCardInfoByServerNum(item.ServerNum);
                            bg.SetDizhuShow(MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId);
                        }
                    }
                    else if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
                    {
                        // When the right seat holds the top play and it is the local player's
                        // turn, this seat is shown with the pass marker.
                        if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                        {
                            ShowOutOp(buchuTrans);
                        }
                    }
                }

                #endregion

                break;
        }
    }

    /// <summary>
    /// ST_IDLE and ST_READY hide everything and clear played cards. ST_FINAL hides markers, count
    /// and light but keeps the played cards. ST_PLAYING only records the state.
    /// </summary>
    public void UpdateState(int state)
    {
        curStat = state;
        switch (state)
        {
            case TiandilaiziManager.ST_IDLE:
                {
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);

                    ClearOutCards();
                }
                break;
            case TiandilaiziManager.ST_READY:
                {
                    ClearOutCards();
                    ShowOutOp(null);

                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                }
                break;
            case TiandilaiziManager.ST_FINAL:
                {
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                }
                break;
            case TiandilaiziManager.ST_PLAYING:
                break;
        }
    }

    //置灰所有牌
    public void GrayOutAllCard()
    {
        for (int i = 0; i < outcardsTran.childCount; i++)
        {
            outcardsTran.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);
        }
    }

    /// <summary>
    /// An empty or null list is a pass. With islast set, cards are grayed, laid out through
    /// OneCardShowLastAni, accepted outside ST_PLAYING, and given no marker, effect or voice.
    /// </summary>
    public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
    {
        string voiceName = "";
        // Normal plays arriving outside ST_PLAYING are dropped.
        if (curStat != TiandilaiziManager.ST_PLAYING && !islast)
        {
            return;
        }

        if (outcards == null || outcards.Count == 0)
        {
            ShowOutOp(null);

            if (!islast)
            {
                ShowOutOp(buchuTrans);

                // The pass voice is picked from the left player's gender, whether the right and
                // left seats are not the landlord, and the current top cards.
                bool hasrightcards = MonoSingleton<TiandilaiziManager>.Instance.rightSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
                bool hasleftcards = MonoSingleton<TiandilaiziManager>.Instance.leftSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;

                //声音
                voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<TiandilaiziManager>.Instance.leftGender, hasrightcards, MonoSingleton<TiandilaiziManager>.Instance.topcards, hasleftcards);
                if (voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
        }
        else
        {
            if (!islast)
            {
                // The group type worked out from the cards is used only by the bomb effect; the
                // choice of effect follows the outCardType argument.
                CardGroupType outCardType2 = CardUtil.GetCardGroupType(CardCommon.FixedCardListSorted(CardCommon.GetCardListSorted(outcards, false), CardGroupType.NULL), out int serverGroupType);
                switch (outCardType)
                {
                    // Pairs, triples and triples with attachments fall through with no effect or
                    // extra voice.
                    case (int)CardGroupType.DOUBLE_CARD:
                    case (int)CardGroupType.THREE_CARD:
                    case (int)CardGroupType.THREE_WITH_ONE_SINGLE:
                    case (int)CardGroupType.THREE_WITH_ONE_PAIR:
                        break;

                    #region 飞机 连对 顺子 炸弹 王炸 火箭 特效

                    case (int)CardGroupType.AIRCRAFT_CARD:
                    case (int)CardGroupType.AIRCRAFT_SINGLE_CARD:
                    case (int)CardGroupType.AIRCRAFT_DOUBLE_CARD:
                        // On wide screens the effect parent is found two levels up, otherwise
                        // three levels up.
                        MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), 3);
                        SoundMgr.Instance.PlayVoice("plane");
                        break;
                    case (int)CardGroupType.LIANDUI_CARD:
                        MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                        SoundMgr.Instance.PlayVoice("liandui");
                        break;
                    case (int)CardGroupType.SHUNZI_CARD:
                        MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                        SoundMgr.Instance.PlayVoice("shunzi");
                        break;
                    case (int)CardGroupType.BOMB_CARD:
                        MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outCardType2, outcards.Count);
                        SoundMgr.Instance.PlayVoice("bomb");
                        break;
                    case (int)CardGroupType.ROCKET:
                        MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice("rocket");
                        break;

                        #endregion
                }
            }

            // Cards are sorted, converted back to server numbers, then reordered by
            // OutCardsDoubleSort before objects are created in that order.
            List<CardInfo> orderList = CardCommon.GetCardListSorted(outcards, false);
            List<int> orderintList = new List<int>();
            for (var i = 0; i < orderList.Count; i++)
            {
                orderintList.Add(orderList[i].ServerNum);
            }

            orderintList = OutCardsDoubleSort(orderintList);

            int count = 0;
            foreach (int item in orderintList)
            {
                GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                tmpcopy.transform.LocalNormalize();
                TDLZCardEndComponent bg = tmpcopy.AddComponent<TDLZCardEndComponent>();
                bg.SetCardInfoByServerNum(item);
                bg.SetDizhuShow(false);
                // Final cards are grayed from creation on; normal plays stay in full colour.
                bg.SetGrayShow(islast);

                if (!islast)
                {
                    // Each card fades in from alpha 0 over 0.035 s while shrinking from 1.08 to
                    // OutCardNarrowScale, then eases to scale 1 over 0.1 s. Its Panel rises 4
                    // units in 0.035 s and returns in 0.1 s.
                    tmpcopy.transform.DOKill(false);
                    CanvasGroup _tmpCanvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                    _tmpCanvasGroup.alpha = 0;
                    tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                    _tmpCanvasGroup.DOFade(1, 0.035f);
                    tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate
                    {
                        tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                    };

                    Transform panel = tmpcopy.transform.Find("Panel");
                    float initPosY = panel.localPosition.y;
                    float panelPosY = panel.localPosition.y + 4f;
                    panel.DOKill(false);
                    panel.DOLocalMoveY(panelPosY, 0.035f).SetEase(Ease.Linear).onComplete += delegate
                    {
                        panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                    };
                }
                else
                {
                    OneCardShowLastAni(count, tmpcopy.transform.Find("Panel"), orderintList.Count);
                }
                ++count;
            }

            // Only the last child gets the landlord mark. That child is the last card created
            // above, since children still awaiting destruction come before it. The list is
            // non-empty in this branch.
            outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<TDLZCardEndComponent>().SetDizhuShow(MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId);

            if (!islast)
            {
                //出牌/管牌  语音
                if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound)
                {
                    voiceName = TableVoiceHelper.ChuPai(MonoSingleton<TiandilaiziManager>.Instance.leftGender, outcards, outCardType, 0);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
                else
                {
                    bool hasrightcards = MonoSingleton<TiandilaiziManager>.Instance.rightSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
                    bool hasleftcards = MonoSingleton<TiandilaiziManager>.Instance.leftSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;

                    voiceName = TableVoiceHelper.GuanPai(MonoSingleton<TiandilaiziManager>.Instance.leftGender, hasrightcards, MonoSingleton<TiandilaiziManager>.Instance.topcards, hasleftcards, outcards, outCardType, 0);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lays final cards in rows of nine. Column c = index % 9 shifts x by -43.8·c and row r = index
    /// / 9 shifts y by 46.5·r. These offsets are only start positions: the X tween carries each
    /// panel to original x + 10 and then back to original x.
    /// </summary>
    void OneCardShowLastAni(int index, Transform _panel, int allNum)
    {
        float _panelPosX = _panel.localPosition.x;
        float _panelPosY = _panel.localPosition.y;

        int cardshownum = 9;
        float addX = (index % cardshownum) * -43.8f;
        float addY = (index / cardshownum) * 46.5f;

        float _closeTime = 0.016f;
        // Index 0 gives 0.16 + 0 - 0.016 = 0.144 s. Index 10 (column 1, row 1) gives 0.16 + 0.016
        // - 0.016 = 0.16 s.
        float _my_cardwobbleTime = 0.16f + (index % cardshownum) * _closeTime - _closeTime;

        _panel.localPosition = new Vector3(_panelPosX + addX, _panelPosY + addY, _panel.localPosition.z);

        // Cards past the first row start hidden. After a delay of 0.33 s per row (index 10 waits
        // 0.33 s), a 0.01 s move returns them to the original y and shows them.
        if (index >= cardshownum)
        {
            _panel.gameObject.SetActive(false);

            _panel.DOKill(false);
            _panel.DOLocalMoveX(_panelPosX + 10, _my_cardwobbleTime).SetEase(Ease.Linear).SetDelay((index / cardshownum) * 0.33f).onComplete += delegate
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
            };
            _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / cardshownum) * 0.33f).onComplete += delegate
            {
                _panel.gameObject.SetActive(true);
            };
        }
        else
        {
            _panel.DOKill(false);
            _panel.DOLocalMoveX(_panelPosX + 10, _my_cardwobbleTime).SetEase(Ease.Linear).onComplete += delegate
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
            };
        }
    }

    /// <summary>
    /// The light shows only for 1 or 2 cards. The voice plays when the count enters or changes
    /// within that range: 3→2 plays, 2→2 does not, 2→1 plays. Any other count resets the saved
    /// value, so a later 1 or 2 plays again.
    /// </summary>
    public void UpdateCardsNum(int num)
    {
        paishuObj.gameObject.SetActive(true);
        cardNumTxt.text = num.ToString();
        if (num > 0 && num < 3)
        {
            jingshidengObj.SetActive(true);

            if (num != localCardNumSave)
            {
                localCardNumSave = num;
                string voiceName = TableVoiceHelper.BaoPai(MonoSingleton<TiandilaiziManager>.Instance.leftGender, num);
                if (voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
        }
        else
        {
            localCardNumSave = num;
            jingshidengObj.SetActive(false);
        }
    }

    #region 牌桌实时表现

    /// <summary>
    /// Clears the seat, shows only the clock and counts selfOpTime from now.
    /// </summary>
    public void OpreateAll(int selfOpTime)
    {
        ClearOutCards();
        ShowOutOp(naozhongTrans);

        tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }

    /// <summary>
    /// Counts from the manager's doubling start time instead of now, so time already spent is taken
    /// off the countdown.
    /// </summary>
    public void OpreateStartJiabei(int selfOpTime)
    {
        ClearOutCards();
        ShowOutOp(naozhongTrans);

        tableClock.PlayCountdown(MonoSingleton<TiandilaiziManager>.Instance.GetJiabeiStartTime, selfOpTime);
    }

    /// <summary>
    /// Scores 0–3 map to the no-call and score markers; any other value returns and leaves the
    /// current marker as it is.
    /// </summary>
    public void OutShowCall(int callScore)
    {
        switch (callScore)
        {
            default:
                return;
            case 0:
                ShowOutOp(bujiaoTrans);
                break;
            case 1:
                ShowOutOp(fen1Trans);
                break;
            case 2:
                ShowOutOp(fen2Trans);
                break;
            case 3:
                ShowOutOp(fen3Trans);
                break;
        }
    }

    /// <summary>
    /// Markers are hidden first, so values other than 0 or 1 leave nothing shown. calledGrab
    /// chooses between grab/no-grab and call/no-call markers.
    /// </summary>
    public void OutShowGrab(int callScore)
    {
        ShowOutOp(null);

        if (MonoSingleton<TiandilaiziManager>.Instance.calledGrab)
        {
            switch (callScore)
            {
                case 0://不抢
                    ShowOutOp(buqiangTrans);
                    break;
                case 1://抢地主
                    ShowOutOp(grabdizhuTrans);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (callScore)
            {
                case 0://不叫
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1://叫地主
                    ShowOutOp(jiaodizhuTrans);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only multiples 1, 2 and 4 have markers; other values leave the current marker unchanged.
    /// </summary>
    public void OutShowJiabei(int multi)
    {
        switch (multi)
        {
            default:
                return;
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
    /// Works out the group type of the cards. An unrecognised group is re-sorted with the true
    /// flag; a recognised one is reordered by FixedCardListSorted. Both return server numbers.
    /// </summary>
    List<int> OutCardsDoubleSort(List<int> outsortcards)
    {
        List<int> resultList;
        CardGroupType outCardType = CardUtil.GetCardGroupType(CardCommon.FixedCardListSorted(CardCommon.GetCardListSorted(outsortcards, false), CardGroupType.NULL), out int serverGroupType);
        if (outCardType == CardGroupType.NULL)//无序列
        {
            QDebug.LogError("有序排列");
            resultList = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.GetCardListSorted(CardCommon.ConvertServerNumList2CardInfoList(outsortcards), true));
        }
        else
        {
            resultList = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.FixedCardListSorted(CardCommon.ConvertServerNumList2CardInfoList(outsortcards), CardGroupType.NULL));
        }

        return resultList;
    }

    #endregion

    /// <summary>
    /// Compares each child with curOp by reference: null, or a transform that is not a direct
    /// child, hides all markers.
    /// </summary>
    void ShowOutOp(Transform curOp)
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
}
}
