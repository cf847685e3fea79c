/*
 * Builds and lays out the local player's hand from card numbers, reusing the existing child card
 * objects under a grid-layout transform and instantiating more from the prefab when there are too
 * few. It also runs drag selection on those cards. Pointer down records a start card, pointer
 * enter records an end card and highlights the range, and pointer up toggles the range and sends a
 * completion event. The shared fields mycardslist, idnexCards, endindexCards, lockCards, tuoguan
 * and mycardZhaDict link these steps. The selected cards then drive bomb pattern checks, fire
 * effects and the bomb multiplier display. The remaining helpers update table UI: refund marks,
 * seat card counts, chips, decorations and match results.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using QFramework;
using DDZ.UI;
using System.Linq;
using DG.Tweening;
using System.Collections;

namespace DDZ.UI
{
    public partial class UITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Instantiates one card from _cardPrefab as the last child of handCardsTrans, adds the
        /// clickable component and hides its "Panel" child. Only cards created under myCardsTran
        /// get pointer listeners, so other seats' cards cannot be drag-selected. The card starts
        /// unselected.
        /// </summary>
        GDYCardEndgameClickable CreateHandCard(Transform handCardsTrans)
        {
            Transform trans =
                Instantiate<GameObject>(_cardPrefab, handCardsTrans).transform;
            trans.LocalNormalize();
            GDYCardEndgameClickable card = trans.gameObject.AddComponent<GDYCardEndgameClickable>();
            card.transform.Find("Panel").SetTransActive(false);
            if (handCardsTrans == myCardsTran)
            {
                // These three listeners make up drag selection: down sets the start card, enter
                // moves the end card, and up commits the range.
                EventTriggerListener.GetListener(card.gameObject).onPointerDown += this.OnPointerDown_Handler;
                EventTriggerListener.GetListener(card.gameObject).onPointerUp += this.OnPointerUp_Handler;
                EventTriggerListener.GetListener(card.gameObject).onPointerEnter += this.OnPointerEnter_Handler;
            }
            card.SetSelected(false);
            return card;
        }

        /// <summary>
        /// Returns num cards, reusing children by index and creating the rest. Each created card
        /// becomes the next child, so list index and child index stay equal. For example, with 3
        /// children and num 5, children 0 to 2 are reused and 2 new cards are created. Cards are
        /// not activated here, and extra children are left as they were.
        /// </summary>
        List<GDYCardEndgameClickable> GetHandCardList(Transform handCardsTrans, int num)
        {
            List<GDYCardEndgameClickable> handCardsList = new List<GDYCardEndgameClickable>();
            for (int i = 0; i < num; i++)
            {
                GDYCardEndgameClickable card;
                if (i < handCardsTrans.childCount)
                {
                    card = handCardsTrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    card = CreateHandCard(handCardsTrans);
                }
                handCardsList.Add(card);
            }
            return handCardsList;
        }



        /// <summary>
        /// Reveals cards face up one at a time, 0.1 seconds apart. It expects ptrans to already
        /// have at least cardInfoList.Count children. It appends to savelist without clearing it
        /// first.
        /// </summary>
        IEnumerator ShowCardsFront(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist)
        {
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                GDYCardEndgameClickable card =
                    ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                savelist.Add(card);
                card.SetBackShow(false);
                card.SetCardInfoByNum(cardInfoList[i].ServerNum);
                card.gameObject.SetActive(true);
                card.ResetLocalPosition();
                card.SetSelected(false);
                card.transform.Find("Panel").SetTransActive(true);

                yield return new WaitForSeconds(0.1f);

            }
        }

        /// <summary>
        /// Fills ptrans with one active card per entry, in the order of cardInfoList, and rebuilds
        /// savelist in the same order. Without baseCardInfoList, every card is reset in place. With
        /// it, up to 4 cards whose server number matches a base card are left for AddBaseCards to
        /// animate. Layout scale and spacing are then chosen from the card count.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null)
            {
                return;
            }
            if (_cardPrefab == null)
                return;

            // All children of myCardsTran are hidden first, so children beyond the new count stay
            // hidden after the loop activates only the ones it uses.
            HideAllMyCards();

            // Clearing savelist keeps its indexes equal to child indexes, which the selection code
            // relies on when it calls IndexOf on mycardslist.
            savelist.Clear();
            int mySeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            int dizhuSeatId = MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            GDYCardEndgameClickable cardHandler;
            // Records the hand positions that matched a base card. It is capped at 4 entries and
            // later tells AddBaseCards which cards to animate.
            List<int> indexList = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    cardHandler = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    cardHandler = CreateHandCard(ptrans);
                }


                savelist.Add(cardHandler);
                cardHandler.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                cardHandler.SetCardGray(false);
                cardHandler.gameObject.SetActive(true);

                if (baseCardInfoList == null)
                {
                    cardHandler.ResetLocalPosition();
                    cardHandler.SetSelected(false);
                    cardHandler.transform.Find("Panel").SetTransActive(true);
                    cardHandler.SetBackShow(false);
                    
                }
                else
                {
                    // Each hand card matches at most one base entry, and that entry is removed
                    // from baseCardInfoList. Two hand copies of the same number therefore need two
                    // base entries to both match. The caller's list is modified by this step.
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {

                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum &&
                                    indexList.IndexOf(i) == -1 &&
                                    indexList.Count < 4)
                        {
                            cardHandler.SetSelected(false);
                            cardHandler.transform.Find("Panel").SetTransActive(false);
                            cardHandler.SetZhaShow(false);
                            indexList.Add(i);
                            baseCardInfoList.RemoveAt(j);
                            break;
                        }
                    }
                }
                // Point value used only to decide the wild tag.
                int pointOfCard = GDYCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum);
                
                // 财神牌标记属性
                if (!initShow)
                {
                    if (pointOfCard == GDYCardAnalyser.WILD_3_POINT ||
                        pointOfCard == GDYCardAnalyser.WILD_4_POINT)
                    {
                        cardHandler.SetWildTagShow(true);
                    }
                    else
                    {
                        cardHandler.SetWildTagShow(false);
                    }
                }
                else
                {
                    cardHandler.SetWildTagShow(false);
                }

                cardHandler.SetDizhuShow(false);
                cardHandler.SetAnDizhuShow(false);
                cardHandler.SetZhaShow(false);
                cardHandler.SetAnCardShow(false);
                // These are reset inside the loop, so an empty cardInfoList leaves them unchanged.
                perBombValue = -1;
                isShowAnCardSign = false;
            }

            if (baseCardInfoList != null)
            {
                // Starts the base-card animation only when a base list was given, including when
                // nothing matched and indexList is empty.
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, indexList));
            }

            // Layout is chosen by card count, and it is applied to myCardsTran whatever ptrans is.
            // Up to 16 cards: scale 1, spacing -100. 17 to 27 cards: 0.8 and -114. 28 to 32 cards:
            // 0.745 and -120. From 33 cards, spacing tightens by 1 per extra card; for example, 36
            // cards gives -120 - 4 = -124.
            float scale = 1;
            float space = -100;

            if (cardInfoList.Count >= 17 && cardInfoList.Count <= 27)
            {
                scale = 0.8f;
                space = -114;
            }

            else if (cardInfoList.Count >= 28 && cardInfoList.Count <= 32)
            {
                scale = 0.745f;
                space = -120;
            }

            else if (cardInfoList.Count >= 33)
            {
                scale = 0.745f;
                space = -120 - (cardInfoList.Count - 32);
            }

            myCardsTran.GetComponent<GridLayoutGroup>().spacing = new Vector2(space, 0);
            myCardsTran.localScale = Vector3.one * scale;

            // Uses the class-level wideSpace as the cell size. This is a different value from the
            // local of the same name in SetZhaSelectFrame.
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;

            // Clears the landlord and hidden-card markers from the last child. That child may be
            // an inactive leftover rather than the last visible card.
            if (ptrans.childCount > 0)
            {
                GDYCardEndgameClickable lastCard = ptrans.GetChild(ptrans.childCount - 1)?.GetComponent<GDYCardEndgameClickable>();
                lastCard?.SetDizhuShow(false);
                lastCard?.SetAnCardShow(false);
            }

        }


        /// <summary>
        /// Recomputes the wild tag for every child of myCardsTran, including inactive ones. Each
        /// child is expected to carry the clickable component.
        /// </summary>
        void SetWildTagForMyCards()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                GDYCardEndgameClickable card = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                int pointOfCard = GDYCardAnalyser.GetPointOfCard(card.cardnum);
                if (pointOfCard == GDYCardAnalyser.WILD_3_POINT ||
                    pointOfCard == GDYCardAnalyser.WILD_4_POINT)
                {
                    card.SetWildTagShow(true);
                }
                else
                {
                    card.SetWildTagShow(false);
                }
            }

        }


        /// <summary>
        /// Draws a blinking frame around each bomb group in the hand. It assumes the cards of a
        /// bomb sit next to each other in child order, starting at the first card whose key is in
        /// mycardZhaDict. Frames are built under ptrans and destroy themselves once their blink
        /// tween ends.
        /// </summary>
        void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            Transform cardHandler;
            Transform cardHandler2;
            Vector2 wideSpace;
            float wide, height, space;

            int zi = 0;
            int cnt = myBombSelectFrameTran.childCount;
            // Destroy is deferred to the end of the frame, so the children keep their indexes
            // during this loop and index zi stays valid as it rises.
            while (cnt != zi)
            {
                Destroy(myBombSelectFrameTran.GetChild(zi).gameObject);
                zi++;
            }

            Vector2 curSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            wideSpace = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            wide = curSize.x;
            height = curSize.y + 30;
            // Distance between card centers. For example, a 150-wide cell with -100 spacing puts
            // centers 50 apart.
            space = wide + wideSpace.x;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                cardHandler = cardsTran.GetChild(i);
                int cardKey = GDYCardHelperVersion2.GetCardKey(cardHandler.GetComponent<GDYCardEndgameClickable>().cardnum);
                if(mycardZhaDict.ContainsKey(cardKey))
                {

                    // Index of the bomb's last card. If it falls past the last child, the whole
                    // method stops, and later bombs get no frame.
                    int ti = i + mycardZhaDict[cardKey].Count - 1;
                    if (ti >= cardsTran.childCount)
                        return;


                    cardHandler2 = cardsTran.GetChild(ti);

                    //坐标是相对于GridLayout的坐标系的 
                    //即：机牌区
                    //所以这里需要设置机牌区的宽并且坐标也得以机牌区域为准
                    Vector3 startPos = cardHandler.localPosition;
                    Vector3 endPos = cardHandler2.localPosition;


                    Transform frameTran = Instantiate<Transform>(mySelectFrameTran, ptrans);
                    //输入炸弹选牌框宽度
                    float boradWide = endPos.x - startPos.x + wide;

                    // If another active card follows the bomb, it overlaps the bomb's last card.
                    // The width then becomes step times count, for example 50 * 4 = 200, so the
                    // frame does not cover the next card.
                    if (ti + 1 < cardsTran.childCount && cardsTran.GetChild(ti + 1).gameObject.activeSelf)
                    {
                        boradWide = space * mycardZhaDict[cardKey].Count;
                    }

                    //增加偏移值
                    boradWide += 22;

                    frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(boradWide, height);

                    // Places the frame from the first card's center, moved left by half a card
                    // width and 5 more units.
                    frameTran.localPosition = new Vector3(startPos.x - wide / 2 - 5, startPos.y, startPos.z);
                    frameTran.gameObject.SetActive(true);

                    var images = frameTran.GetComponent<Image>();
                    // The frame starts fully transparent. It fades to opaque and back in 6 yoyo
                    // loops, which is three blinks, and is then destroyed.
                    images.color = new Color(images.color.r, images.color.g, images.color.b, 0);

                    images.DOColor(new Color(images.color.r, images.color.g, images.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                    {
                        Destroy(frameTran.gameObject);
                    });

                    // Skips the rest of the group. The loop's i++ then moves on to the card after
                    // the bomb.
                    i = ti;

                }

            }

        }


        /// <summary>
        /// Runs after a 0.05 second delay. Cards not in basecardIndexList are reset in place.
        /// Matched base cards play the drop animation while fading from alpha 0 to 1 over 0.25
        /// seconds. The index list refers to ptrans children, which SetCardList has already
        /// created.
        /// </summary>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);

            //设置位置
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                GDYCardEndgameClickable card = 
                    ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if(basecardIndexList.IndexOf(i) == -1)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false);
                    card.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    card.SetBaseCardAniInitShow();
                    
                    CanvasGroup cv = card.gameObject.GetOrAddComponent<CanvasGroup>();
                    cv.alpha = 0;
                    DOTween.To(() => cv.alpha, (x) => cv.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    card.SetBaseCardDownAni();

                }
            }
            // Blocks the pointer handlers for 1.5 seconds so the hand cannot be selected while the
            // base cards drop in.
            lockCards = true;

            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        /// <summary>
        /// Only the landlord seat gets the marker. It goes on the last active card, found by
        /// scanning from the end past hidden leftovers.
        /// </summary>
        void ResetDizhuIconShow()
        {

            bool isDizhu = MonoSingleton<GDYManager_XL>.Instance.mySeatId == MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            if(!isDizhu)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetDizhuShow(isDizhu);
                    break;
                }
            }
        }
        /// <summary>
        /// Same as ResetDizhuIconShow, but for the hidden-landlord seat and its marker.
        /// </summary>
        void ResetAnDizhuIconShow()
        {

            bool isAnDizhu = MonoSingleton<GDYManager_XL>.Instance.mySeatId == MonoSingleton<GDYManager_XL>.Instance.anDizhuSeatId;
            if (!isAnDizhu)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetAnDizhuShow(isAnDizhu);
                    break;
                }
            }
        }

        #region Selected Card


        /// 鼠标按下第一张牌
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            //开局不允许操作手牌
            if (lockCards)
                return;
            // While auto-play is on, the hand ignores input; TuoguanStateSet also deselects and
            // grays the cards.
            if (tuoguan)
                return;
            // Calling the enter handler right away makes a single tap a one-card range, with start
            // and end on the same card.
            idnexCards = go.GetComponent<GDYCardEndgameClickable>();
            this.OnPointerEnter_Handler(go, eventData);
        }


        /// 鼠标抬起选中整组牌
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            //开局不允许操作手牌
            if (lockCards)
                return;
            if (tuoguan)
                return;

            // Commits the range before the event is sent, so listeners see the updated selection.
            setSelectEndStat();
            EventCenter.Instance.SendEvent(EventIdGDY.GDY_EVENT_ID_SELECT_CARD_COMPLETE);
            SoundMgr.Instance.PlayVoice("click_cards", null);
        }


        /// 鼠标光标移动到牌上时的反应
        void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            // Hovering does nothing unless a press started a drag; setSelectEndStat clears the
            // start card again.
            if (idnexCards == null)
                return;
            //开局不允许操作手牌
            if (lockCards)
                return;
            if (tuoguan)
                return;
            // The end card follows the pointer, and the highlight is recomputed on each enter.
            endindexCards = go.GetComponent<GDYCardEndgameClickable>();
            setSelectStat();
        }


        /// 选中整组牌
        void setSelectEndStat()
        {
            //開局不允許操作手牌
            if (lockCards)
                return;
            if (tuoguan)
                return;

            // Both ends must be set. After commit they are nulled, so a second pointer up does
            // nothing.
            if (idnexCards == null || endindexCards == null)
                return;

            // tupleList holds cards in the range that will become selected: active, unselected and
            // clickable. normalList holds active cards in the range that will be deselected,
            // whether already selected or not clickable. Dragging over 2..5 with card 3 already
            // selected selects 2, 4 and 5 and deselects 3.
            List<int> tupleList = new List<int>();
            List<int> normalList = new List<int>();
            int index = this.mycardslist.IndexOf(this.idnexCards);
            int item = this.mycardslist.IndexOf(this.endindexCards);
            // Both branches cover the same inclusive range from the lower to the higher index, so
            // dragging either way gives the same result. Each branch also clears the selecting
            // highlight on every clickable card.
            if (index > item)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= index && i >= item)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                            {
                                tupleList.Add(i);
                            }
                            else
                            {
                                normalList.Add(i);
                            }
                        }
                    }

                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= index && i <= item)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                            {
                                tupleList.Add(i);
                            }
                            else
                            {
                                normalList.Add(i);
                            }
                        }
                    }
                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (tupleList.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true,true);
                }
                if (normalList.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false,true);
                }
            }
            // Resets the drag so the next press starts fresh.
            this.idnexCards = null;
            this.endindexCards = null;
            // Syncs the manager's selection when exactly four cards end up selected.
            this.CheckSelectCardsNum();
        }


        /// <summary>
        /// Highlights the live drag range without changing the real selection. Clickable cards in
        /// the range are marked selecting and those outside are unmarked. Each non-clickable card
        /// in the range shows a tip every time the pointer enters a new card.
        /// </summary>
        void setSelectStat()
        {
            if (tuoguan)
                return;

            if (idnexCards == null || endindexCards == null)
                return;

            int index = mycardslist.IndexOf(idnexCards);
            int item = mycardslist.IndexOf(endindexCards);
            if (index > item)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= index && i >= item)
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(true);
                        }
                        else
                        {
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(false);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= index && i <= item)
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(true);
                        }
                        else
                        {
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else
                    {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(false);
                        }
                    }
                }
            }

        }

        #endregion



        /// <summary>
        /// Turning auto-play on or off deselects every card and sets the gray state to match.
        /// Pointer handlers check the tuoguan flag.
        /// </summary>
        void TuoguanStateSet(bool state)
        {
            bottomCom.TuoguanHandler(state);
            this.tuoguan = state;
            foreach (GDYCardEndgameClickable card in mycardslist)
            {
                card.SetSelected(false, true);
                card.SetCardGray(state);
            }
        }


        void ChangeBaseHideCardShow(int isShow)
        {
        }

        /// <summary>
        /// In replay mode the chip display is left as it is. Otherwise it shows table chips plus
        /// chips.
        /// </summary>
        void UpdateMyChipInfo()
        {
            if (!MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
        }


        /// <summary>
        /// Sends the cards of the current selectable streak pattern with the chosen start point,
        /// then hides the bomb multiplier display.
        /// </summary>
        private void SelectedPlayCard(int startPoint)
        {
            TableMsgSender.Instance.SendMsg_PlayCard(
                       _selectableStreakPattern.PatternCards,
                        MonoSingleton<RoomMgr>.Instance.curRoomId,
                       MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId,
                       MonoSingleton<GDYManager_XL>.Instance.mySeatId,
                       MonoSingleton<GDYManager_XL>.Instance.ccrc, startPoint,null);

            myoperaCom.ShowBombMultiRoot(0, 0, false);
        }



        /// <summary>
        /// Shows base cards only when a parameter was given and basecardShow has entries. It passes
        /// the base multiplier on to both the top bar and the multiplier panel.
        /// </summary>
        void SetBaseCardShow(object param)
        {
            ShowBaseCardParam realParam = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;

                topCom.SetBaseCardShow(basecardShow, realParam.bcdesc, realParam.bcmulti);

                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<GDYManager_XL>.Instance.tableInfo.config.basemulti, realParam.bcmulti);
            }
        }

        /// <summary>
        /// Refreshes head, clock and red-dot decorations only when the decoration manager reports
        /// that worn items changed.
        /// </summary>
        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }


        /// <summary>
        /// Coroutine that does its work before its single yield, so the effect changes as soon as
        /// it starts. It checks the selected cards against all wild cards.
        /// </summary>
        IEnumerator ResetBombStandbyFx()
        {
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager_XL>.Instance.allWildSet, -1);

            // Counts as a bomb if the pattern is a bomb, or an all-wild pattern marked as a bomb.
            if (pattern as BombPattern != null || (pattern as AllWildPattern != null && ((AllWildPattern)pattern).IsBomb))
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
            }

            else
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            }
            yield return null;
        }

        /// <summary>
        /// 显示选牌类型的炸弹表现
        /// </summary>
        void showSelectCardsTypeAni()
        {
            // Hides the previous fire effect first. If the selected cards form a bomb, it plays
            // the standby effect and fire at the first selected card, grouped by runs of adjacent
            // hand indexes. It then shows the multiplier only if the bomb beats the cards on the
            // table.
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager_XL>.Instance.allWildSet, -1);
            if (pattern as BombPattern != null || (pattern as AllWildPattern != null && ((AllWildPattern)pattern).IsBomb))
            {
                int _selectCount = GetSelectCards().Count;
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
                Vector3 firePosition = GetFirePosition();
                List<List<int>> ll = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(_selectCount, firePosition, ll, true);

                List<int> cards = new List<int>();
                foreach (GDYCardEndgameClickable card in mycardslist)
                {
                    if (card.IsSelected() && card.gameObject.activeSelf)
                    {
                        cards.Add(card.cardnum);
                    }
                }

                // At the start of a new round there is nothing to beat, so the top cards are empty
                // and the point is -1.
                List<int> topCards = MonoSingleton<GDYManager_XL>.Instance.isNewRound ? new List<int>() : MonoSingleton<GDYManager_XL>.Instance.topcards;
                int topPoints = topCards.Count == 0 ? -1 : MonoSingleton<GDYManager_XL>.Instance.topCardPoint;
                bool isGreater = GDYCardAnalyser.IsGreater(pattern, cards, mycardslist.Count, topCards, topPoints, MonoSingleton<GDYManager_XL>.Instance.allWildSet);

                if (isGreater)
                {
                    if(MonoSingleton<GDYManager_XL>.Instance.tableBombSettle != null && MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo != null)
                    {
                        int _bombNumber = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber;
                        float _baseMulti = 0;

                        // Multiplier from bomb size: 2 cards gives 4; otherwise it is 2 to the
                        // power of (count - 2), so 3 cards gives 2, 4 gives 4 and 5 gives 8. With
                        // earlier bombs, it is multiplied by at least 1 from totalMulti. For
                        // example, 5 cards with totalMulti 3 and bombNumber 2 shows bomb 3 at 24
                        // times.
                        if (_selectCount == 2)
                        {
                            _baseMulti = 4;
                        }
                        else
                        {
                            _baseMulti = Mathf.Pow(2, _selectCount - 2);
                        }

                        int _extraMutli = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo.totalMulti;
                        _baseMulti *= Mathf.Max(1, _extraMutli);
                        _bombNumber++;
                        myoperaCom.ShowBombMultiRoot(_bombNumber, (int)_baseMulti, true);
                    }
                    else
                    {
                        // When the table has no bomb settle record, this bomb counts as the first,
                        // with no extra multiplier.
                        int _bombNumber = 1;
                        float _baseMulti = 0;

                        if (_selectCount == 2)
                        {
                            _baseMulti = 4;
                        }
                        else
                        {
                            _baseMulti = Mathf.Pow(2, _selectCount - 2);
                        }

                        myoperaCom.ShowBombMultiRoot(_bombNumber, (int)_baseMulti, true);
                    }

                    
                    
                    return;
                }

                // The bomb does not beat the table cards, so the multiplier is hidden.
                myoperaCom.ShowBombMultiRoot(0, 0, false);
                return;
            }
            GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            myoperaCom.ShowBombMultiRoot(0, 0, false);
        }


        /// <summary>
        /// Splits a list into runs where each value is one more than the previous one. For example,
        /// [1,2,3,6,7,9] becomes [[1,2,3],[6,7],[9]]. It expects ascending input, which
        /// GetSelectCardsIndexes provides.
        /// </summary>
        private static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> result = new List<List<int>>();

            if (inputList.Count == 0)
                return result;

            List<int> currentList = new List<int> { inputList[0] };
            for (int i = 1; i < inputList.Count; i++)
            {
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentList.Add(inputList[i]);
                }
                else
                {
                    result.Add(currentList);
                    currentList = new List<int> { inputList[i] };
                }
            }

            result.Add(currentList);

            return result;
        }



        /// <summary>
        /// 获取选中的序列号
        /// </summary>
        /// <returns>The select cards indexes.</returns>
        private List<int> GetSelectCardsIndexes()
        {
            // Indexes of active, selected cards, in ascending hand order.
            List<int> objo = new List<int>();
            for (int i = 0; i < this.mycardslist.Count; i++)
            {
                GDYCardEndgameClickable card = this.mycardslist[i];
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    objo.Add(i);
                }
            }
            return objo;
        }


        /// <summary>
        /// Classifies the selection with a rule helper, discarding its key value and
        /// consecutive-triple count outputs.
        /// </summary>
        private int checkSelectCardType()
        {
            int keyValue;
            int feijiCount;
            return DDZJDCardHelper.GetCardType(this.GetSelectCards(), out keyValue, out feijiCount, 0);
        }


        /// <summary>
        /// Finds the first active, selected card whose number equals the first selected card's
        /// number and that has an effect anchor. It returns (-1,-1,-1) when nothing is selected or
        /// no such card exists.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 result = new Vector3(-1f, -1f, -1f);
            List<int> list = this.GetSelectCards();
            if (list.Count > 0)
            {
                foreach (GDYCardEndgameClickable card in mycardslist)
                {
                    if (list[0] == card.cardnum && card.IsSelected() && card.gameObject.activeSelf && card.EffPos != null)
                    {
                        result = card.EffPos.position;
                        break;
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Card numbers of active, selected cards in hand order. Hidden (already played) cards are
        /// skipped even if still flagged selected.
        /// </summary>
        public List<int> GetSelectCards()
        {
            List<int> cards = new List<int>();
            foreach (GDYCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    cards.Add(card.cardnum);
                }
            }
            return cards;
        }

        private List<int> GetSelectCardsIndex()
        {
            List<int> objo = new List<int>();
            for (int i = 0; i < this.mycardslist.Count; i++)
            {
                GDYCardEndgameClickable card = this.mycardslist[i];
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    objo.Add(i);
                }
            }
            return objo;
        }

        /// <summary>
        /// Each listed number hides one active card with that number. A hidden card no longer
        /// matches, so [5,5] hides two different copies.
        /// </summary>
        private void HideMyCard(List<int> cards)
        {
            foreach (int card in cards)
            {
                foreach (GDYCardEndgameClickable script in mycardslist)
                {
                    if (script.cardnum == card && script.gameObject.activeSelf)
                    {
                        script.gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every child of myCardsTran, including any not held in mycardslist.
        /// </summary>
        private void HideAllMyCards()
        {
            for (int i = 0; i < this.myCardsTran.childCount; i++)
            {
                this.myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only an exact count of four replaces the manager's selectCards. Any other count leaves
        /// its previous contents in place.
        /// </summary>
        void CheckSelectCardsNum()
        {
            int selectNum = 0;
            foreach (GDYCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectNum++;
                }
            }
            if (selectNum == 4)
            {
                MonoSingleton<GDYManager_XL>.Instance.selectCards.Clear();
                foreach (GDYCardEndgameClickable card in mycardslist)
                {
                    if (card.IsSelected() && card.gameObject.activeSelf)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.selectCards.Add(card.cardnum);
                    }
                }
            }
        }

        /// <summary>
        /// Seat ids are 1-based, so each seat's refund flag is read at seatId - 1. The local head
        /// is called with true and the other three with false.
        /// </summary>
        void OnDealRefund(Table.TableInfo _tableInfo)
        {
            if (_tableInfo.refundCardInfo != null)
            {
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1].refundCard)
                {
                    myPlayerHead.ShowRefundCard(true);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1].refundCard)
                {
                    leftPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1].refundCard)
                {
                    rightPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1].refundCard)
                {
                    oppositePlayerHead.ShowRefundCard(false);
                }
            }
        }

        /// <summary>
        /// Stores and shows the card count for one of the three other seats. The local seat or an
        /// unknown seat id is ignored.
        /// </summary>
        void UpdatePlayerCardNum(int seat, int cardNum)
        {
            if (seat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                tipCom.leftSeatCard = cardNum;
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                tipCom.rightSeatCard = cardNum;
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                tipCom.oppositeSeatCard = cardNum;
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
            }
        }



        /// <summary>
        /// Replaces the held card numbers and rebuilds the bomb groups that SetZhaSelectFrame later
        /// reads. It then lays out the hand with initShow false, so wild tags show, before
        /// ResetMyCards runs.
        /// </summary>
        void UpdateMyHandCards(List<int> cards)
        {
            mycards = cards;
            List<CardInfo> cardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(mycards[i]));
            }

            // Must run before any frame drawing, because SetZhaSelectFrame looks up card keys in
            // this dictionary.
            mycardZhaDict = GDYCardHelper.FindZhadanList(mycards);
            SetCardList(cardInfoList, myCardsTran, mycardslist, false);
            ResetMyCards(myCardsTran);
        }


        /// <summary>
        /// Result 0 closes the matching radar and opens the failure window, 1 opens the matching
        /// window and 2 opens the matched window. The radar view is closed in every case, including
        /// other result values.
        /// </summary>
        void SniperAnchorMatchResult()
        {
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if(result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>(true);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>(null, null);
            }

            else if (result.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>(null, null);
            }

            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>(null, null);
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>(true);
        }


        void SniperAnchorGameResult()
        {
            // Waits 4.5 seconds before running the result handling.
            GameCommon.DelayExecute(4.5f, (object[] obj) =>
            {
                SniperAnchorGameResultImp();
            });
        }
    }
}
