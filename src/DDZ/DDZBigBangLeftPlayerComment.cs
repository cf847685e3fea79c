/*
 * Drives the view of the seat the manager calls leftSeatId. Awake caches child transforms once.
 * After that, the component shows at most one status marker under ShowOps, spawns played cards
 * into outCardList, and keeps a card-count badge and warning light in step. UpdateByTableSeat
 * rebuilds the view from a seat snapshot, while OutCardsHandler animates each new play and picks a
 * voice line using seat ids held by the DDZBigBangManager singleton. curStat gates
 * OutCardsHandler, so UpdateState or UpdateByTableSeat has to set it first. Card-back art is
 * refreshed on the MyDecoration event, registered in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZBigBangLeftPlayerComment : MonoBehaviour
    {
        public int cardnum = 17;

        /// <summary>
        /// Stays -1 until Awake calls UpdateState(0). OutCardsHandler ignores a live play unless
        /// this equals ST_PLAYING or islast is set.
        /// </summary>
        private int curStat = -1;

        /// <summary>
        /// Holds the played-card objects. ClearOutCards empties it, and GrayOutAllCard expects
        /// every child here to carry DDZBigBangCardEndComponent.
        /// </summary>
        Transform outcardsTran;

        Transform fxUiPosTran;

        /// <summary>
        /// Parent of every status marker. ShowOutOp treats its children as mutually exclusive and
        /// activates at most one of them.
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
        Transform brightIdentity;
        Transform notBrightIdentity;
        Transform buqiTrans;

        Transform naozhongTrans;
       

        GameObject paishuObj;

        GameObject jingshidengObj;

        Text cardNumTxt;

        /// <summary>
        /// Resting scale a freshly played card settles at after its pop animation in
        /// OutCardsHandler.
        /// </summary>
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
        /// <summary>
        /// Awake adds this component to the Clock marker at runtime, so any reference assigned in
        /// the Inspector is replaced.
        /// </summary>
        public TableClock tableClock;

        void Awake()
        {
            outcardsTran = transform.Find("outCardList");

            // Resolved two levels up, so this component must sit under a grandparent that owns
            // BottomParent/FxUiPos_Left. It anchors the effects for out-card types 6, 7 and 14.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");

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

            brightIdentity = showOps.Find("brightIdentity");
            notBrightIdentity = showOps.Find("notBright");

            buqiTrans = showOps.Find("buqi");

            naozhongTrans = showOps.Find("Clock");
            // The clock is created here rather than looked up, and Init runs before any OpreateAll
            // call can start a countdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;

            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("jingshideng").gameObject;

            // Sets curStat to 0 and, if 0 matches a handled state constant, resets markers and
            // cards. The following lines hide the badge and warning light regardless.
            UpdateState(0);
            paishuObj.SetActive(false);

            jingshidengObj.SetActive(false);

            // The card back is applied once at startup and again on every MyDecoration event.
            UpdateCardBack();

            OnAddListener();
        }

        void OnDestroy()
        {
            OnRemoveListener();
        }
        /// <summary>
        /// Paired with OnRemoveListener in OnDestroy, so the event center stops calling into this
        /// component once it is destroyed.
        /// </summary>
        void OnAddListener()
        {
            EventCenter.Instance.Register(QCEvents.MyDecoration, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(QCEvents.MyDecoration, UpdateMyDecoration);
        }

        /// <summary>
        /// 更新自己的装扮
        /// </summary>
        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Looks up the CardCount node on each call rather than using paishuObj. If that node has
        /// no Image, nothing changes.
        /// </summary>
        public void UpdateCardBack()
        {
            var HeadTr = transform.Find("DisplayTrans/CardCount");
            Image HeadImage = HeadTr.GetComponent<Image>();
            if (HeadImage != null)
            {
                TableManager.Instance.ChangeCardBg(HeadImage);
            }
        }

        /// <summary>
        /// Each card is hidden before Destroy because Unity only destroys it at the end of the
        /// frame, and it would otherwise still render this frame. The loop index stays valid
        /// because childCount does not drop until then.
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
        /// Only the Idle, Ready and Playing seat states are handled. Any other state changes
        /// nothing but curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // curStat holds the seat state here and the value given to UpdateState there.
            // OutCardsHandler compares it against ST_PLAYING.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case SeatState.Idle:
                case SeatState.Ready:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case SeatState.Playing:
                    // Every Playing branch starts from an empty table and no marker, so the
                    // phase-specific marker chosen below is the only one visible.
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // In this phase the seat gets the countdown clock if it is the one to act;
                    // otherwise it shows its last call or grab answer.
                    if (tableState == TableState.DChoose)
                    {
                        if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId)//<TableInfo.stat的nowop是当前操作的位置
                        {
                            OpreateAll(10);//准备
                        }
                        else
                        {
                            // callModeGrab selects which seat field is read: call2 goes to
                            // OutShowGrab, call goes to OutShowCall.
                            if (MonoSingleton<DDZBigBangManager>.Instance.callModeGrab)
                            {
                                //抢地主的呼叫
                                OutShowGrab(tseat.call2);//--tseat.call2指城客户端的抢地主分数
                            }
                            else
                            {
                                //叫地主的呼叫
                                OutShowCall(tseat.call);//--tseat.call指城客户端的叫地主分数
                            }
                        }
                    }
                    else if (tableState == TableState.DDouble)
                    {
                        // A zero double value means this seat has not answered yet, so it gets a
                        // countdown of 3. Otherwise the value is passed on, and only 1, 2 and 4
                        // produce a marker.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == TableState.DOut)//再次状态之间更新的话，只会更新自己退出的时候的出牌
                    {
                        if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId)
                        {
                            OpreateAll(10);//准备
                        }
                        else
                        {
                            // When this seat holds the top play, its cards are redrawn from
                            // stat.topcard in sorted order. Every card gets the dizhu and an-dizhu
                            // flags, taken from dizhuSeatId and anDizhuSeatId.
                            if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId)
                            {
                                var cardArr = CardCommon.GetCardListSorted(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topcard);
                                foreach (var cardinfo in cardArr)
                                {
                                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                    tmpcopy.transform.LocalNormalize();
                                    DDZBigBangCardEndComponent tmpscp = tmpcopy.AddComponent(typeof(DDZBigBangCardEndComponent)) as DDZBigBangCardEndComponent;
                                    tmpscp.SetCardInfoByServerNum(cardinfo.ServerNum);
                                    tmpscp.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId);
                                    tmpscp.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId);
                                }
                            }
                            else
                            {
                                if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId &&
                                    MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.mySeatId &&
                                    MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the manager's ST_ constants; any other value only updates curStat. ST_FINAL
        /// keeps played cards on the table, while ST_IDLE and ST_READY clear them.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case DDZBigBangManager.ST_IDLE:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;

                case DDZBigBangManager.ST_READY:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;

                case DDZBigBangManager.ST_FINAL:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Expects every child of outCardList to carry DDZBigBangCardEndComponent, as added by
        /// OutCardsHandler and UpdateByTableSeat.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZBigBangCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// A null or empty list is treated as a pass. Otherwise the cards are sorted, reordered by
        /// type, instantiated under outCardList and animated. With islast, the cards are drawn
        /// grayed with a row-by-row reveal and no effect or voice, and the curStat gate is
        /// bypassed.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string voidPath = "";
            // Live plays are dropped outside ST_PLAYING, while islast still lets the cards be
            // drawn.
            if (curStat != DDZBigBangManager.ST_PLAYING && !islast)
            {
                return;
            }

            if (outcards == null || outcards.Count == 0)
            {
                // Hides every marker first. For islast the markers simply stay hidden; otherwise
                // only buchu is shown.
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    // Both flags are true when the named seat is not dizhuSeatId, and YaoBuQi
                    // receives them in that sense.
                    bool isOppositeDiz = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                    bool isLeftDiz = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                    voidPath = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZBigBangManager>.Instance.leftGender, isOppositeDiz,
                            MonoSingleton<DDZBigBangManager>.Instance.topcards, isLeftDiz);
                    if (voidPath != null)
                    {
                        SoundMgr.Instance.PlayVoice(voidPath);
                    }
                }
                return;
            }
            else
            {
                #region
                if (!islast)
                {
                    // Only these out-card types trigger a table effect. Types 8, 9 and 10 share
                    // one effect, and other types play none here but still get a voice from ChuPai
                    // or GuanPai below.
                    switch (outCardType)
                    {
                        case 6:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            // IsWideScreen decides whether FxPai is found two or three levels up,
                            // so the hierarchy depth differs between the two screen layouts.
                            DDZBigBangTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;


                        case 13:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayBomb2D(1002, GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
                            break;
                        case 14:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType);
                            break;

                    }
                }
                #endregion
                // Server numbers are turned into a sorted CardInfo list and back into server
                // numbers, so OutCardsDoubleSort always starts from sorted order.
                List<CardInfo> cardcopyArr = CardCommon.GetCardListSorted(outcards);
                List<int> cardcopyArr2 = new List<int>();
                for (int i = 0; i < cardcopyArr.Count; i++)
                {
                    cardcopyArr2.Add(cardcopyArr[i].ServerNum);
                }

                cardcopyArr2 = OutCardsDoubleSort(cardcopyArr2, outCardType);

                int tmpindex = 0;
                foreach (int value in cardcopyArr2)
                {
                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    DDZBigBangCardEndComponent tmpscp = tmpcopy.AddComponent(typeof(DDZBigBangCardEndComponent)) as DDZBigBangCardEndComponent;
                    tmpscp.SetCardInfoByServerNum(value);
                    tmpscp.SetDizhuShow(false);
                    tmpscp.SetAnDizhuShow(false);
                    tmpscp.SetGrayShow(islast);
                    if (!islast)
                    {
                        // DOKill stops any running tween before the pop. Alpha fades 0 to 1 and
                        // scale goes from 1.08 to OutCardNarrowScale in 0.035s, then to _scale
                        // (0.9) over 0.1s.
                        tmpcopy.transform.DOKill();
                        CanvasGroup normalCGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        normalCGroup.alpha = 0f;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        normalCGroup.DOFade(1f, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate
                        {
                            tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                        };
                        // The inner Panel hops 4 units up and back over 0.035s plus 0.1s. initPosY
                        // is captured first so the return lands on the original height.
                        Transform _panel = tmpcopy.transform.Find("Panel");
                        float initPosY = _panel.localPosition.y;
                        float posY = _panel.localPosition.y + 4f;
                        _panel.DOKill();
                        _panel.DOLocalMoveY(posY, 0.035f).SetEase(Ease.Linear).onComplete += () =>
                        {
                            _panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // tmpindex is the card's position in the reordered list, which sets its
                        // row and column in the grayed layout.
                        OneCardShowLastAni(tmpindex, tmpcopy.transform.Find("Panel"), cardcopyArr2.Count);
                    }
                    tmpindex++;
                }
                // Only the last card gets the dizhu flags here, unlike the UpdateByTableSeat
                // redraw, which flags each card. Instantiate appends, so the last child is the
                // newest card even while older ones are pending destroy.
                if (outcardsTran.childCount > 0)
                {
                    DDZBigBangCardEndComponent tmpscp = outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZBigBangCardEndComponent>();
                    tmpscp.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId);
                    tmpscp.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId);
                }

                if (!islast)
                {
                    // isNewRound selects ChuPai. Otherwise GuanPai is used, which also receives
                    // the current topcards.
                    if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound)
                    {
                        voidPath = TableVoiceHelper.ChuPai(MonoSingleton<DDZBigBangManager>.Instance.leftGender,
                                        outcards, outCardType, outBombType);
                        if (voidPath != null)
                        {
                            SoundMgr.Instance.PlayVoice(voidPath);
                        }
                    }
                    else
                    {
                        // Same sense as in the pass branch: true when the named seat is not
                        // dizhuSeatId.
                        bool isOppositeDiz = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        bool isLeftDiz = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        voidPath = TableVoiceHelper.GuanPai(MonoSingleton<DDZBigBangManager>.Instance.leftGender, isOppositeDiz,
                            MonoSingleton<DDZBigBangManager>.Instance.topcards, isLeftDiz,
                            outcards, outCardType, outBombType);
                        if (voidPath != null)
                        {
                            SoundMgr.Instance.PlayVoice(voidPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示一张牌的出牌动画
        /// </summary>
        /// <param name="index"></param>
        /// <param name="_panel"></param>
        /// <param name="allNum"></param>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            //一行9张牌
            int itemNum = 9;
            //计算X
            float pos_x = index % itemNum * (-43.8f);
            float pos_y = index / itemNum * 46.5f;
            //关闭一张牌的动画时间
            float _closeTime = 0.016f;
            // Column 0 gets 0.144s and each further column adds 0.016s, so longer travel takes
            // slightly longer.
            float _animationTime = 0.16f + index % itemNum * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + pos_x, _panelPosY + pos_y, _panel.localPosition.z);

            //一行,设置出现动画,关闭其他牌的动画
            if (index < itemNum)
            {
                _panel.DOKill();
                // The panel slides from its offset start to 10 past the prefab X, then back to the
                // prefab X in 0.016s. The column offset therefore only sets how far each card
                // travels.
                _panel.DOLocalMoveX(_panelPosX + 10f, _animationTime).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
            //大于一行设置出现动画,关闭动画
            else
            {
                // Rows after the first stay hidden for 0.33s per row. Then the Y tween drops them
                // back to prefab height and its callback re-enables them.
                _panel.gameObject.SetActive(false);

                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10f, _animationTime).SetEase(Ease.Linear).SetDelay(index / itemNum * 0.33f).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / itemNum * 0.33f).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
        }

        /// <summary>
        /// Clears played cards and shows only the clock, counting selfOpTime from the current local
        /// time. Callers in this class pass 10 or 3.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores outside 0 to 3 make no ShowOutOp call, so the previous marker keeps showing.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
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
        /// Clears first, so an unmatched score leaves no marker. calledGrab decides whether 0 and 1
        /// show buqiang and grabdizhu or bujiao and jiaodizhu.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (MonoSingleton<DDZBigBangManager>.Instance.calledGrab)    //如果已经抢过了 就显示不抢 或者抢地主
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
        /// Only 1, 2 and 4 are mapped. Any other value, including 0, keeps whatever marker was
        /// already showing.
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
        /// Reorders a sorted server-number list: types 4, 5 and 9 use SortSandai, 10 uses
        /// SortFeijiWithPair, and 11 and 12 use SortSidai. Any other type returns the same list
        /// instance unchanged.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> _sortRetList = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    _sortRetList = DDZBigBangCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    _sortRetList = DDZBigBangCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    _sortRetList = DDZBigBangCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    _sortRetList = outsortcards;
                    break;
            }

            return _sortRetList;
        }

        /// <summary>
        /// Compares each child of showOps by reference, so passing null or a transform outside
        /// showOps hides every marker.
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

        /// <summary>
        /// Shows the badge and number on every call; the warning light is on only for 1 or 2 cards.
        /// Example: going from 5 to 2 plays BaoPai once, a repeated 2 stays silent, then 1 plays
        /// again. A count of 0 or 5 turns the light off and stores the count.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                string voidPath = "";
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    voidPath = TableVoiceHelper.BaoPai(MonoSingleton<DDZBigBangManager>.Instance.leftGender, num);
                    if (voidPath != null)
                    {
                        SoundMgr.Instance.PlayVoice(voidPath);
                    }
                }

            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }


        /// <summary>
        /// Last count seen by UpdateCardsNum. It makes the warning voice play once per new count of
        /// 1 or 2 rather than on every repeat.
        /// </summary>
        private int localCardNumSave = 0;

        /// <summary>
        /// 0 clears the markers, 1 shows notBright and 2 shows brightIdentity. Any other value
        /// leaves the current marker in place.
        /// </summary>
        public void ShowBrightImage(int state)
        {
            if (state == 0)
            {
                ShowOutOp(null);
            }
            else if (state == 1)
            {
                ShowOutOp(notBrightIdentity);
            }
            else if (state == 2)
            {
                ShowOutOp(brightIdentity);
            }
        }

        /// <summary>
        /// 0 clears the markers and 1 shows buqi. Any other value leaves the current marker in
        /// place.
        /// </summary>
        public void ShowQiPaiImage(int state)
        {
            if (state == 0)
            {
                ShowOutOp(null);
            }
            else if (state == 1)
            {
                ShowOutOp(buqiTrans);
            }
        }
    }
}
