/*
 * Drives the right-hand opponent's seat display in a table view: the cards it just played, its
 * call, grab and double labels, a countdown clock, a remaining-card counter and a low-card warning
 * light. Awake resolves every child transform once, and later calls reuse them. Table updates
 * reach the component through UpdateByTableSeat, UpdateState and OutCardsHandler, and most shared
 * match data is read from the FansMatchJDManager singleton. The curStat field links these paths:
 * OutCardsHandler draws cards only when the last recorded state is 30 or the call is a final
 * reveal. ShowOutOp keeps at most one label under ShowOps visible at a time.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class FansMatchJDRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Awake looks up the seat's child objects by fixed relative paths, so renaming a child in
        /// the prefab breaks the lookup here. The effect anchor is found two levels up the
        /// hierarchy, under the parent's parent. The clock component is added and initialised
        /// before UpdateState(0) runs, because that call and OpreateAll rely on showOps and its
        /// children already being set.
        /// </summary>
        private void Awake()
        {
            this.outcardsTran = base.transform.Find("outCardList");
            this.myoutCardEffTran = base.transform.Find("outCardEff/cardsEff");
            this.fxUiPosTran = base.transform.parent.parent.Find("BottomParent/FxUiPos_Right");
            this.showOps = base.transform.Find("ShowOps");
            this.buchuTrans = this.showOps.Find("buchu");
            this.jiabeiTrans = this.showOps.Find("jiabei");
            this.bujiabeiTrans = this.showOps.Find("bujiabei");
            this.superJiabeiTrans = this.showOps.Find("superJiabei");
            this.bujiaoTrans = this.showOps.Find("bujiao");
            this.jiaodizhuTrans = this.showOps.Find("jiaodizhu");
            this.buqiangTrans = this.showOps.Find("buqiang");
            this.grabdizhuTrans = this.showOps.Find("grabdizhu");
            this.fen1Trans = this.showOps.Find("1fen");
            this.fen2Trans = this.showOps.Find("2fen");
            this.fen3Trans = this.showOps.Find("3fen");
            this.naozhongTrans = this.showOps.Find("Clock");
            this.tableClock = this.naozhongTrans.gameObject.AddComponent<TableClock>();
            this.tableClock.Init();
            this.paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
            this.cardNumTxt = this.paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            this.jingshidengObj = base.transform.Find("jingshideng").gameObject;
            // The card back is applied once at startup; after that, theme events call
            // UpdateCardBack again through OnEnable's registrations.
            this.UpdateCardBack();
            // Sets curStat from its initial -1 to 0, hides all labels and clears any leftover
            // played cards.
            this.UpdateState(0);
            this.paishuObj.SetActive(false);
            this.jingshidengObj.SetActive(false);
        }

        private void OnEnable()
        {
            // Both theme notices end up in UpdateCardBack; the card-theme notice goes through the
            // UpdateMyDecoration wrapper.
            EventCenter.Instance.Register(EventTypeEnum.EvtModuleCommon_P2C_NoticeUpdateGameTheme, new EventCenter.EventNoneHandler(this.UpdateCardBack));
            EventCenter.Instance.Register(EventTypeEnum.EvtModuleCommon_P2C_NoticeUpdateCardTheme, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
        }

        private void OnDisable()
        {
            // Each unregister passes a newly created delegate; .NET delegates built from the same
            // target and method compare equal.
            EventCenter.Instance.Unregister(EventTypeEnum.EvtModuleCommon_P2C_NoticeUpdateGameTheme, new EventCenter.EventNoneHandler(this.UpdateCardBack));
            EventCenter.Instance.Unregister(EventTypeEnum.EvtModuleCommon_P2C_NoticeUpdateCardTheme, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
        }

        private void UpdateMyDecoration()
        {
            this.UpdateCardBack();
        }

        /// <summary>
        /// Skips the update while the UITableMatchJD window is active. Otherwise it looks up the
        /// card-count Image again by path and has TableManager restyle it as a card back.
        /// </summary>
        public void UpdateCardBack()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                return;
            }
            Image cardBackImage = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardBackImage != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(cardBackImage, false);
            }
        }

        /// <summary>
        /// Hides every op label and then removes each played card. Object.Destroy is deferred to
        /// the end of the frame, so childCount stays the same during the loop and every index is
        /// still valid. SetActive(false) hides each card at once, before the deferred destroy takes
        /// effect.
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
        /// Rebuilds the seat from a server seat snapshot, for example after reconnecting. Seat
        /// states 0 and 20 only reset the display. State 30 first resets and then restores whatever
        /// the current table phase requires, taken from tableState. Any other seat state still
        /// records curStat but leaves the display unchanged.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            this.curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        break;
                    }
                case 30:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        // Table phase 15: the clock is shown if the right seat is the current
                        // operator. Otherwise the seat's earlier answer is shown: call2 through
                        // the grab labels in grab mode, or call as a score label.
                        if (tableState == 15)
                        {
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
                            {
                                this.OpreateAll(10);
                                break;
                            }
                            if (MonoSingleton<FansMatchJDManager>.Instance.callModeGrab)
                            {
                                this.OutShowGrab(tseat.call2);
                                break;
                            }
                            this.OutShowCall(tseat.call);
                            break;
                        }
                        else if (tableState == 18)
                        {
                            // Table phase 18: a double value of 0 shows the clock with a countdown
                            // value of 3, and any other value is shown as the matching double
                            // label.
                            if (tseat.@double == 0)
                            {
                                this.OpreateAll(3);
                                break;
                            }
                            this.OutShowJiabei(tseat.@double);
                            break;
                        }
                        else if (tableState == 20)
                        {
                            // Table phase 20: the clock is shown while the right seat is acting.
                            // If the right seat holds the current top play, those cards are
                            // rebuilt face up, with the landlord mark when the right seat is the
                            // landlord.
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
                            {
                                this.OpreateAll(10);
                                break;
                            }
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
                            {
                                foreach (CardInfo cardInfo in CardCommon.GetCardListSorted(MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topcard, false))
                                {
                                    var cardObj = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
                                    cardObj.transform.LocalNormalize();
                                    var endCardComp = cardObj.AddComponent<JDCardEndComponent>();
                                    endCardComp.SetCardInfoByServerNum(cardInfo.ServerNum, false, false);
                                    endCardComp.SetDizhuShow(MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId ==
                                                             MonoSingleton<FansMatchJDManager>.Instance.rightSeatId);
                                }
                                break;
                            }
                            // When this client's seat holds the top play and the left seat is now
                            // acting, the right seat is shown as having passed, and a pass is
                            // counted for it.
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.topseat == MonoSingleton<FansMatchJDManager>.Instance.mySeatId && MonoSingleton<FansMatchJDManager>.Instance.tableInfo.stat.nowop == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
                            {
                                this.ShowOutOp(this.buchuTrans);
                                MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddPassNum(1003);
                                break;
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Records the state and applies a reset. States 0 and 20 clear the played cards and hide
        /// the labels, counter and warning light. State 199 hides the same things but leaves the
        /// played cards on screen. Any other value only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            this.curStat = state;
            switch (state)
            {
                case 0:
                    {
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        this.ClearOutCards();
                        break;
                    }
                case 20:
                    {
                        this.ClearOutCards();
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        break;
                    }
                case 199:
                    {
                        this.ShowOutOp(null);
                        this.paishuObj.SetActive(false);
                        this.jingshidengObj.SetActive(false);
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Every child of outcardsTran is expected to carry JDCardEndComponent; both card-building
        /// paths in this class add one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < this.outcardsTran.childCount; i++)
            {
                this.outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play by the right seat. A normal play requires curStat 30, and islast marks a
        /// final reveal that bypasses that check. A normal play triggers card-type effects, a
        /// landing animation and a voice line. A final reveal only lays the cards out in grey with
        /// a staggered slide. An empty or null card list means a pass on a normal play; on a final
        /// reveal it only clears the labels.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, FansMatchJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string voice = "";
            if (this.curStat != 30 && !islast)
            {
                return;
            }
            // For a pass, the pass voice takes the right player's gender, whether each of this
            // client and the right seat is a non-landlord, and the current top cards.
            if (outcards == null || outcards.Count == 0)
            {
                this.ShowOutOp(null);
                if (!islast)
                {
                    this.ShowOutOp(this.buchuTrans);
                    MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddPassNum(1003);
                    bool myIsNotDizhu = MonoSingleton<FansMatchJDManager>.Instance.mySeatId != MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
                    bool rightIsNotDizhu = MonoSingleton<FansMatchJDManager>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
                    voice = TableVoiceHelper.YaoBuQi(MonoSingleton<FansMatchJDManager>.Instance.rightGender, myIsNotDizhu, MonoSingleton<FansMatchJDManager>.Instance.topcards, rightIsNotDizhu);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice, null);
                    }
                }
                return;
            }
            if (!islast)
            {
                // Effects apply only to live plays. Types 6 and 7 play their named effect and
                // voice at the seat's effect anchor. Types 8 to 10 share one effect and voice
                // taken from the theme. Types 13 and 14 play bomb and rocket effects. Other types
                // play no extra effect.
                switch (outCardType)
                {
                    case 6:
                        {
                            FansMatchJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
                            SoundMgr.Instance.PlayVoice("shunzi", null);
                            break;
                        }
                    case 7:
                        {
                            FansMatchJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
                            SoundMgr.Instance.PlayVoice("liandui", null);
                            break;
                        }
                    case 8:
                    case 9:
                    case 10:
                        {
                            MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddPlanNum(1003);
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false), null);
                            // The effect parent is looked up one level higher in the hierarchy on
                            // narrow screens than on wide screens.
                            FansMatchJDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji", false), GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"), 3f, false, default(Vector3));
                            break;
                        }
                    case 13:
                        {
                            // In combo_bomb play mode, bombs of a special type are counted by
                            // their type; every other bomb is counted as a plain bomb.
                            if (MonoSingleton<FansMatchJDManager>.Instance.tableInfo.playMode == "combo_bomb" && MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddGogogoBombNum(1003, outBombType);
                            }
                            else
                            {
                                MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            }
                            FansMatchJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        }
                    case 14:
                        {
                            MonoSingleton<FansMatchJDManager>.Instance.gameFinishGaInfo.AddBombNum(1003);
                            FansMatchJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(this.fxUiPosTran, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"), false);
                            break;
                        }
                }
            }
            List<int> list = new List<int>();
            // Server-sent cards (issvr 1) and final reveals are sorted by CardCommonGo and then
            // regrouped by card type in OutCardsDoubleSort. Other lists are used in the order
            // given and are not copied.
            if (issvr == 1 || islast)
            {
                List<CardInfoGo> cardListSorted = CardCommonGo.GetCardListSorted(outcards, false);
                for (int i = 0; i < cardListSorted.Count; i++)
                {
                    list.Add(cardListSorted[i].ServerNum);
                }
                list = this.OutCardsDoubleSort(list, outCardType);
            }
            else
            {
                list = outcards;
            }
            // index counts cards in display order so OneCardShowLastAni can place each one in its
            // row and column.
            int index = 0;
            foreach (int serverNum in list)
            {
                var cardObj = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
                cardObj.transform.LocalNormalize();
                var endCardComp = cardObj.AddComponent<JDCardEndComponent>();
                endCardComp.SetCardInfoByServerNum(serverNum, false, false);
                endCardComp.SetDizhuShow(false);
                endCardComp.SetGrayShow(islast);
                if (islast)
                {
                    this.OneCardShowLastAni(index, cardObj.transform.Find("Panel"), list.Count);
                }
                index++;
            }
            // Instantiate with a parent appends the card as the last child, so the landlord mark
            // lands on the newest last card even if cards destroyed earlier in this frame still
            // exist. If list is empty here, GetChild(-1) throws; the empty check above keeps
            // inputs from reaching this line with no cards.
            this.outcardsTran.GetChild(this.outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId);
            if (!islast)
            {
                // The effect animation variant is chosen only when a hand list is passed and is
                // empty, so a null handsCards counts as cards still held.
                bool effAniType = handsCards != null && handsCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(effAniType, outCardType == 13 || outCardType == 14, new Vector3(56.9f, -44f, 0f), this.outcardsTran, this.myoutCardEffTran, outcards, "rightSeat", false);
                // Leading a new round uses the ChuPai voice. Beating a previous play uses GuanPai,
                // which also takes the team relationship and the current top cards.
                if (MonoSingleton<FansMatchJDManager>.Instance.isNewRound)
                {
                    voice = TableVoiceHelper.ChuPai(MonoSingleton<FansMatchJDManager>.Instance.rightGender, list, outCardType, outBombType);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice, null);
                        return;
                    }
                }
                else
                {
                    bool myIsNotDizhu2 = MonoSingleton<FansMatchJDManager>.Instance.mySeatId != MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
                    bool rightIsNotDizhu2 = MonoSingleton<FansMatchJDManager>.Instance.rightSeatId != MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId;
                    voice = TableVoiceHelper.GuanPai(MonoSingleton<FansMatchJDManager>.Instance.rightGender, myIsNotDizhu2, MonoSingleton<FansMatchJDManager>.Instance.topcards, rightIsNotDizhu2, list, outCardType, 0);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice, null);
                    }
                }
            }
        }

        /// <summary>
        /// Lays out final-reveal cards in rows of nine and slides each one in. Each card starts
        /// offset right by 43.8 per column remaining in its row and up by 46.5 per row, then tweens
        /// to 10 left of its base X and snaps back in 0.016. Example: index 0 starts 350.4 right,
        /// which is (9-1-0)*43.8, and moves for 0.16+8*0.016-0.016 = 0.272. Index 10 is column 1 of
        /// row 1: it starts 306.6 right and 46.5 up, moves for 0.256 and waits 0.33 first.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float panelPosY = _panel.localPosition.y;
            int rowSize = 9;
            float offsetX = (rowSize - 1 - index % rowSize) * 43.8f;
            float offsetY = index / rowSize * 46.5f;
            float _closeTime = 0.016f;
            float moveTime = 0.16f + (rowSize - 1 - index % rowSize) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + offsetX, panelPosY + offsetY, _panel.localPosition.z);
            // Cards after the first row stay hidden until their row delay ends. The Y tween then
            // returns them to the base row height in 0.01 and activates them on completion. DOKill
            // first stops any tween still running on the panel.
            if (index >= rowSize)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill(false);
                _panel.DOLocalMoveX(_panelPosX - 10f, moveTime, false).SetEase(Ease.Linear).SetDelay(index / rowSize * 0.33f).onComplete = delegate ()
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(panelPosY, 0.01f, false).SetDelay(index / rowSize * 0.33f).SetEase(Ease.Linear).onComplete = delegate ()
                {
                    _panel.gameObject.SetActive(true);
                };
                return;
            }
            // First-row cards have no Y offset, so they only need the X slide, which starts at
            // once.
            _panel.DOKill(false);
            _panel.DOLocalMoveX(_panelPosX - 10f, moveTime, false).SetEase(Ease.Linear).onComplete = delegate ()
            {
                _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
            };
        }

        /// <summary>
        /// The clock is the only visible label while counting down. The count starts from the
        /// current local time, with the length given by selfOpTime.
        /// </summary>
        public void OpreateAll(int selfOpTime)
        {
            this.ShowOutOp(this.naozhongTrans);
            this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Scores 0 to 3 map to the no-call label and the three score labels. Any other value
        /// returns without calling ShowOutOp, so the labels already showing stay as they are.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case 0:
                    {
                        this.ShowOutOp(this.bujiaoTrans);
                        break;
                    }
                case 1:
                    {
                        this.ShowOutOp(this.fen1Trans);
                        break;
                    }
                case 2:
                    {
                        this.ShowOutOp(this.fen2Trans);
                        break;
                    }
                case 3:
                    {
                        this.ShowOutOp(this.fen3Trans);
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// The manager's calledGrab flag chooses between the grab labels and the call labels, with
        /// 0 meaning decline and 1 meaning accept. Unlike OutShowCall, all labels are hidden first,
        /// so any other value leaves nothing shown.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            this.ShowOutOp(null);
            if (MonoSingleton<FansMatchJDManager>.Instance.calledGrab)
            {
                if (callScore == 0)
                {
                    this.ShowOutOp(this.buqiangTrans);
                    return;
                }
                if (callScore != 1)
                {
                    return;
                }
                this.ShowOutOp(this.grabdizhuTrans);
                return;
            }
            else
            {
                if (callScore == 0)
                {
                    this.ShowOutOp(this.bujiaoTrans);
                    return;
                }
                if (callScore != 1)
                {
                    return;
                }
                this.ShowOutOp(this.jiaodizhuTrans);
                return;
            }
        }

        /// <summary>
        /// Multipliers 1, 2 and 4 map to the no-double, double and super-double labels. Other
        /// values leave the current label unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case 1:
                    {
                        this.ShowOutOp(this.bujiabeiTrans);
                        break;
                    }
                case 2:
                    {
                        this.ShowOutOp(this.jiabeiTrans);
                        break;
                    }
                case 4:
                    {
                        this.ShowOutOp(this.superJiabeiTrans);
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        public void JiabeiEnd()
        {
            this.ShowOutOp(null);
        }

        /// <summary>
        /// The regrouping rule depends on the manager's isGoLaiziPlayMode flag, which is read on
        /// every call.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            if (MonoSingleton<FansMatchJDManager>.Instance.isGoLaiziPlayMode)
            {
                return this.OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
            }
            return this.OutCardsDoubleSortNormal(outsortcards, outCardType);
        }

        /// <summary>
        /// Card types 4, 5 and 9 are regrouped as sets of three with attachments, type 10 as runs
        /// of triples with pairs, and types 11 and 12 as sets of four with attachments. Every other
        /// type, including 14, returns the input list itself.
        /// </summary>
        private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
        {
            List<int> result = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    {
                        result = DDZJDCardHelper.SortSandai(outsortcards);
                        break;
                    }
                case 10:
                    {
                        result = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                        break;
                    }
                case 11:
                case 12:
                    {
                        result = DDZJDCardHelper.SortSidai(outsortcards);
                        break;
                    }
                case 14:
                default:
                    {
                        result = outsortcards;
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Type 0 returns the input list unchanged; any other type gets CardUtilGo's fixed display
        /// order for that type.
        /// </summary>
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> result = outsortcards;
            if (outCardType != 0)
            {
                result = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return result;
        }

        /// <summary>
        /// Activates only the child that is curOp and deactivates all the others. A null argument,
        /// or a transform that is not a direct child, hides every label.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < this.showOps.childCount; i++)
            {
                if (curOp == this.showOps.GetChild(i))
                {
                    this.showOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    this.showOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Always shows the counter. A count of 1 or 2 turns on the warning light, and the warning
        /// voice plays only when the count differs from the last one stored. For example, 2, then
        /// 2, then 1 plays the voice twice. Any other count turns the light off and stores the
        /// count, so a later drop to 2 plays the voice again.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            this.paishuObj.gameObject.SetActive(true);
            this.cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                this.jingshidengObj.SetActive(true);
                if (num != this.localCardNumSave)
                {
                    this.localCardNumSave = num;
                    string str = TableVoiceHelper.BaoPai(MonoSingleton<FansMatchJDManager>.Instance.rightGender, num);
                    if (str != null)
                    {
                        SoundMgr.Instance.PlayVoice(str, null);
                        return;
                    }
                }
            }
            else
            {
                this.localCardNumSave = num;
                this.jingshidengObj.SetActive(false);
            }
        }

        public int cardnum = 17;

        /// <summary>
        /// Parent of the played-card objects; both card-building paths add children here and
        /// ClearOutCards removes them.
        /// </summary>
        public Transform outcardsTran;

        private Transform myoutCardEffTran;

        private Transform fxUiPosTran;

        /// <summary>
        /// Holds the label children that ShowOutOp switches between, including the clock object.
        /// </summary>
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

        private Transform naozhongTrans;

        private GameObject paishuObj;

        private GameObject jingshidengObj;

        private Text cardNumTxt;

        /// <summary>
        /// Added to the clock object in Awake, so any value assigned in the inspector is replaced.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// Last count passed to UpdateCardsNum, used to avoid repeating the warning voice.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// Starts at -1 and is set to 0 in Awake; OutCardsHandler draws a live play only when this
        /// is 30.
        /// </summary>
        private int curStat = -1;
    }
}
