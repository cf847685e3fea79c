/*
 * Builds, lays out and drives the local player's hand of card objects for a guided table view, and
 * turns pointer drags into card selection. UpdateMyHandCards and SetCardList reuse or create child
 * card components and set each card's value, wild tag and cleared badges. They then scale and
 * space the grid by card count, and when a base card list is given, AddBaseCards animates the
 * matched cards. Pointer down records a start card, pointer enter records an end card and marks
 * the range as selecting, and pointer up commits that range through setSelectEndStat. Handlers
 * ignore input while lockCards or tuoguan is set, or when the card is not in guideSelectCards.
 * Other helpers read the selected cards to drive bomb effects and multipliers, and react to table
 * events such as refunds, seat card counts and match results.
 */
using DDZ;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Clears the selection of every child card with the second argument false. Only the card
        /// whose cardnum equals the manager's dizhuCardNum has its gray and click state changed;
        /// all other cards keep theirs. Every child is assumed to carry a GDYCardEndgameClickable.
        /// </summary>
        private void SetCardClickState(Transform ptrans, bool canClick)
        {
            for (int i = 0; i < ptrans.childCount; i++)
            {
                var cardCom = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                cardCom.SetSelected(false, false);
                if (cardCom.cardnum == MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum)
                {
                    cardCom.SetCardGray(!canClick);
                    cardCom.SetCanClick(canClick);

                }
            }
        }
        /// <summary>
        /// 创建一张手牌
        /// </summary>
        /// <returns></returns>
        private GDYCardEndgameClickable CreateHandCard(Transform handCardsTrans)
        {
            // The prefab is instantiated under the given parent, so it lands at the end of that
            // parent's child order.
            var cardTrans = UnityEngine.Object.Instantiate(_cardPrefab, handCardsTrans).transform;
            cardTrans.LocalNormalize();
            // The component is added at runtime on each new instance, and its "Panel" child starts
            // hidden.
            var comp = cardTrans.gameObject.AddComponent<GDYCardEndgameClickable>();
            comp.transform.Find("Panel").SetTransActive(false);
            // Only cards created under myCardsTran get pointer listeners, so cards under any other
            // parent are display-only.
            if (handCardsTrans == myCardsTran)
            {
                EventTriggerListener.GetListener(comp.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(comp.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(comp.gameObject).onPointerEnter += OnPointerEnter_Handler;

            }
            comp.SetSelected(false, false);
            return comp;
        }
        /// <summary>
        /// 不足num张将会扩展handCardsTrans的下级个数
        /// </summary>
        /// <param name="handCardsTrans"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private List<GDYCardEndgameClickable> GetHandCardList(Transform handCardsTrans, int num)
        {
            // Returns exactly num components. Existing children are reused by index and only the
            // shortfall is created; extra children are left untouched. Example: with 3 children
            // and num 5, children 0–2 are reused and 2 new cards are appended.
            var handCardList = new List<GDYCardEndgameClickable>();
            for (int i = 0; i < num; i++)
            {
                if (i < handCardsTrans.childCount)
                {
                    handCardList.Add(handCardsTrans.GetChild(i).GetComponent<GDYCardEndgameClickable>());
                }
                else
                {
                    handCardList.Add(CreateHandCard(handCardsTrans));
                }
            }
            return handCardList;
        }

        /// <summary>
        /// Reveals the cards one by one, face up, with 0.1 seconds between them, so 10 cards take
        /// about one second. ptrans must already hold at least cardInfoList.Count children, and
        /// savelist is appended to, not cleared.
        /// </summary>
        IEnumerator ShowCardsFront(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist)
        {
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                var cardCom = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                savelist.Add(cardCom);
                cardCom.SetBackShow(false);
                cardCom.SetCardInfoByNum(cardInfoList[i].ServerNum, true);
                cardCom.gameObject.SetActive(true);
                cardCom.ResetLocalPosition();
                cardCom.SetSelected(false, false);
                cardCom.transform.Find("Panel").SetTransActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }
        /// <summary>
        /// 根据服务端数据设置卡牌
        /// </summary>
        /// <param name="cardInfoList"></param>
        /// <param name="ptrans">承载卡牌的父节点</param>
        /// <param name="savelist">保存当前卡牌父节点已激活的子节点(卡牌)</param>
        /// <param name="initShow">初始状态显示背面还是前面，如果显示背面，不显示牌值，不播入场动效</param>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            // A null card list or missing prefab leaves the current hand and savelist unchanged.
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            // This hides every child of myCardsTran whatever ptrans is, and savelist is then
            // rebuilt in child order.
            HideAllMyCards();
            savelist.Clear();
            /*不足扩展子节点*/
            int mySeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            int dizhuSeatId = MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            GDYCardEndgameClickable cardObj;
            // Holds the hand indices matched to base cards. It is later handed to AddBaseCards to
            // decide which cards animate.
            List<int> findedit = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    cardObj = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    // Children are only added, never removed, so a shorter hand leaves extra
                    // children hidden from HideAllMyCards.
                    cardObj = CreateHandCard(ptrans);
                }
                savelist.Add(cardObj);
                /*设置牌数据显示牌值*/
                cardObj.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                cardObj.SetCardGray(false);
                /*设置牌数据显示牌值*/
                cardObj.gameObject.SetActive(true);
                // Without base cards every card is placed and shown at once. With base cards,
                // unmatched cards are placed later by AddBaseCards, after its 0.05-second wait.
                if (baseCardInfoList == null)
                {
                    cardObj.ResetLocalPosition();
                    cardObj.SetSelected(false, false);
                    cardObj.transform.Find("Panel").SetTransActive(true);
                    cardObj.SetBackShow(false);
                }
                else
                {
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        // Each base card matches at most one hand card because it is removed from
                        // the caller's baseCardInfoList once matched, and at most 4 matches are
                        // recorded. Example: hand [5,5,9] with base [5,9] matches index 0, leaving
                        // base [9], and then index 2, so findedit is [0,2].
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && findedit.IndexOf(i) == -1 && findedit.Count < 4)
                        {
                            cardObj.SetSelected(false, false);
                            cardObj.transform.Find("Panel").SetTransActive(false);
                            cardObj.SetZhaShow(false);
                            findedit.Add(i);
                            baseCardInfoList.RemoveAt(j);
                            break;
                        }
                    }
                }

                /*设置牌状态*/
                int pointVal = GDYCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum);
                // Wild tags appear only when initShow is false and the card's point equals either
                // wild point. Otherwise the tag is hidden.
                if (!initShow)
                {
                    if (pointVal == GDYCardAnalyser.WILD_3_POINT || pointVal == GDYCardAnalyser.WILD_4_POINT)
                    {
                        cardObj.SetWildTagShow(true);
                    }
                    else
                    {
                        cardObj.SetWildTagShow(false);
                    }
                }
                else
                {
                    cardObj.SetWildTagShow(false);
                }
                // Every badge is cleared on each card, and the per-hand flags perBombValue and
                // isShowAnCardSign are reset, so later calls must set them again.
                cardObj.SetDizhuShow(false);
                cardObj.SetAnDizhuShow(false);
                cardObj.SetZhaShow(false);
                cardObj.SetAnCardShow(false);
                perBombValue = -1;
                isShowAnCardSign = false;
            }
            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, findedit));
            }


            // Scale and spacing depend on the card count. Up to 16 cards use scale 1 and spacing
            // -100; 17–27 use 0.8 and -114; 28–32 use 0.745 and -120. From 33 up, the spacing
            // shrinks by one per extra card, so 35 cards give -123.
            float cardsize = 1;
            float interval = -100;
            if (cardInfoList.Count >= 17 && cardInfoList.Count <= 27)
            {
                cardsize = 0.8f;
                interval = -114;
            }
            else if (cardInfoList.Count >= 28 && cardInfoList.Count <= 32)
            {
                cardsize = 0.745f;
                interval = -120;
            }
            else if (cardInfoList.Count >= 33)
            {
                cardsize = 0.745f;
                interval = -120 - (cardInfoList.Count - 32);
            }
            // The layout is applied to myCardsTran even when ptrans is a different parent.
            myCardsTran.GetComponent<GridLayoutGroup>().spacing = new Vector2(interval, 0);
            myCardsTran.localScale = Vector3.one * cardsize;
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;



            //初始显示的是背面要在动效播完后调用
            if (ptrans.childCount > 0)
            {
                // This clears the badges on the last child of ptrans, which may be a leftover
                // hidden card rather than the last dealt one.
                ptrans.GetChild(ptrans.childCount - 1)?.GetComponent<GDYCardEndgameClickable>()?.SetDizhuShow(false);
                ptrans.GetChild(ptrans.childCount - 1)?.GetComponent<GDYCardEndgameClickable>()?.SetAnCardShow(false);
            }
        }

        private void SetWildTagForMyCards()
        {
            // Tags every child of myCardsTran, hidden ones included, by the same wild-point rule
            // SetCardList uses.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var cardCom = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                int pointVal = GDYCardAnalyser.GetPointOfCard(cardCom.cardnum);
                if (pointVal == GDYCardAnalyser.WILD_3_POINT || pointVal == GDYCardAnalyser.WILD_4_POINT)
                {
                    cardCom.SetWildTagShow(true);
                }
                else
                {
                    cardCom.SetWildTagShow(false);
                }
            }
        }

        private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            // Removes earlier frames from myBombSelectFrameTran. Destroy takes effect at the end
            // of the frame, so the child count does not shift during this loop.
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                GameObject.Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }

            Vector2 cardsize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 drag = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            // a is the cell width and b is the frame height, the cell height plus 30. c is the
            // step between cards, the cell width plus the usually negative spacing.
            float a = cardsize.x;
            float b = cardsize.y + 30;
            float c = a + drag.x;

            for (int i = 0; i < cardsTran.childCount; i++)
            {
                var ltrans = cardsTran.GetChild(i);

                //根据牌的类型找到与牌相同的牌
                int cardKey = GDYCardHelperVersion2.GetCardKey(ltrans.GetComponent<GDYCardEndgameClickable>().cardnum);
                // A bomb group's cards are assumed to sit next to each other, starting at the
                // first card found with that key.
                if (mycardZhaDict.ContainsKey(cardKey))
                {
                    // index is the last card of the group. Example: a group of 4 starting at i = 3
                    // ends at index 6.
                    int index = i + mycardZhaDict[cardKey].Count - 1;
                    //防止索引不小心添加到数组之外
                    if (index >= cardsTran.childCount)
                    {
                        // A group running past the last child stops the whole pass, so any later
                        // groups get no frame.
                        return;
                    }
                    var rtrans = cardsTran.GetChild(index);
                    var lpos = ltrans.localPosition;
                    var rpos = rtrans.localPosition;

                    var frameTran = UnityEngine.Object.Instantiate(mySelectFrameTran, ptrans);

                    // When the group ends on the last card, its width comes from the real
                    // positions plus one full cell. Otherwise it is the step c times the group
                    // size. Example: with a = 100 and spacing -60, c is 40, and a group of 4 gives
                    // 160, plus 22 makes 182.
                    float dist = rpos.x - lpos.x + a;


                    if (index != cardsTran.childCount - 1)
                    {

                        dist = c * mycardZhaDict[cardKey].Count;
                    }
                    dist += 22;
                    frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(dist, b);
                    // The frame's left edge sits half a cell plus 5 left of the first card's
                    // centre.
                    frameTran.localPosition = new Vector3(lpos.x - a / 2 - 5, lpos.y + 0, lpos.z);
                    frameTran.gameObject.SetActive(true);

                    var bombFrameImg = frameTran.GetComponent<Image>();
                    // The frame starts transparent and fades in and out over 0.5 seconds for 6
                    // yoyo loops, about 3 seconds in all. Then it destroys itself.
                    bombFrameImg.color = new Color(bombFrameImg.color.r, bombFrameImg.color.g, bombFrameImg.color.b, 0);
                    bombFrameImg.DOColor(new Color(bombFrameImg.color.r, bombFrameImg.color.g, bombFrameImg.color.b, 1), 0.5f)
                        .SetLoops(6, LoopType.Yoyo)
                        .OnComplete(() =>
                        {
                            GameObject.Destroy(frameTran.gameObject);
                        });
                    // Jumps to the group's last card, so the loop's increment resumes at the first
                    // card after the group.
                    i = index;
                }
            }
        }

        /// <summary>
        /// 地主加底牌
        /// </summary>
        /// <param name="ptrans"></param>
        /// <returns></returns>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            // The short wait lets SetCardList finish its layout before cards are repositioned.
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // ptrans must hold at least cardInfoList.Count children.
                var cardCom = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    cardCom.ResetLocalPosition();
                    cardCom.SetSelected(false, false);
                    cardCom.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    // Matched base cards play their intro, fade in alpha from 0 to 1 over 0.25
                    // seconds, and run their drop animation.
                    cardCom.SetBaseCardAniInitShow();
                    CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(cardCom.gameObject);
                    cg.alpha = 0;
                    DOTween.To(() => { return cg.alpha; }, x => cg.alpha = x, 1, 0.25f).SetEase(Ease.Linear);

                    cardCom.SetBaseCardDownAni();
                }
            }
            // lockCards blocks the pointer handlers for 1.5 seconds while the base-card animation
            // plays.
            this.lockCards = true;
            yield return new WaitForSeconds(1.5f);
            this.lockCards = false;
        }

        private void ResetDizhuIconShow()
        {
            // Only the seat matching dizhuSeatId gets the badge, placed on the last active card
            // found from the end of the hand. Nothing is cleared when the seat differs.
            bool setActive = MonoSingleton<GDYManager_XL>.Instance.mySeatId == MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            if (!setActive)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetDizhuShow(setActive);
                    return;
                }
            }
        }
        private void ResetAnDizhuIconShow()
        {
            // Works like ResetDizhuIconShow, but compares against anDizhuSeatId and sets the An
            // badge.
            bool setActive = MonoSingleton<GDYManager_XL>.Instance.mySeatId == MonoSingleton<GDYManager_XL>.Instance.anDizhuSeatId;
            if (!setActive)
            {
                return;
            }
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetAnDizhuShow(setActive);
                    return;
                }
            }
        }

        public void SetGuideSelectCards(object param)
        {
            // Cast with as, so anything that is not a List<GameObject> stores null. The pointer
            // handlers check each card against this list.
            guideSelectCards = param as List<GameObject>;
        }

        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (this.lockCards || tuoguan)
            {
                return;
            }
            if (!guideSelectCards.Contains(go))
            {
                return;
            }
            // The pressed card becomes both start and end through the enter handler, so a single
            // tap marks just that card as selecting.
            idnexCards = go.GetComponent<GDYCardEndgameClickable>();
            //重置选中状态
            OnPointerEnter_Handler(go, eventData);
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (this.lockCards || tuoguan)
            {
                return;
            }
            if (!guideSelectCards.Contains(go))
            {
                return;
            }
            // The range is committed only when the release happens over a card in
            // guideSelectCards; otherwise the start card stays recorded.
            setSelectEndStat();
            EventCenter.Instance.SendEvent(GameEvent.GuideSelectCard);
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            // Enter events do nothing until a pointer down has set a start card, so hovering
            // without pressing changes nothing.
            if (idnexCards == null)
            {
                return;
            }
            if (this.lockCards || tuoguan)
            {
                return;
            }
            if (!guideSelectCards.Contains(go))
            {
                return;
            }
            endindexCards = go.GetComponent<GDYCardEndgameClickable>();
            setSelectStat();
        }

        private void setSelectEndStat()
        {
            if (this.lockCards || tuoguan)
            {
                return;
            }
            // Both ends are cleared after each commit, so a second release without a new press
            // does nothing.
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            List<int> setlist = new List<int>();
            List<int> settrueindex = new List<int>();
            List<int> setfalseindex = new List<int>();
            // The range is inclusive between the two list positions in either order. Both branches
            // differ only in which index is the lower bound.
            int ixIndex = mycardslist.IndexOf(idnexCards);
            int edIndex = mycardslist.IndexOf(endindexCards);
            if (ixIndex > edIndex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Inside the range, active cards that are clickable and unselected become
                    // selected, and all others are deselected, so dragging over selected cards
                    // toggles them off. Example: with card 3 already selected, a drag from 4 to 2
                    // selects 2 and 4 and deselects 3.
                    if (i <= ixIndex && i >= edIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        //只有灰牌或没有选中的牌才添加
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            setlist.Add(mycardslist[i].cardnum);
                            settrueindex.Add(i);
                        }
                        else
                        {
                            setfalseindex.Add(i);
                        }
                    }
                    // The selecting highlight is cleared on every clickable card, inside or
                    // outside the range.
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
                    if (i >= ixIndex && i <= edIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        //只有灰牌或没有选中的牌才添加
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            setlist.Add(mycardslist[i].cardnum);
                            settrueindex.Add(i);
                        }
                        else
                        {
                            setfalseindex.Add(i);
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
                if (settrueindex.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true, true);
                }
                if (setfalseindex.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false, true);
                }
            }
            idnexCards = null;
            endindexCards = null;
            // After the change, exactly four selected cards are copied into the manager's
            // selectCards. The count of selected, active and enabled cards is then broadcast.
            CheckSelectCardsNum();
            int selectCardsCount = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].IsSelected() &&
                    mycardslist[i].isActiveAndEnabled)
                {
                    selectCardsCount++;
                }
            }
            EventCenter.Instance.SendEvent(GameEvent.UpdateCardsCount, selectCardsCount);
        }

        private void setSelectStat()
        {
            // Only tuoguan is checked here, and lockCards is left to the callers.
            if (tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            int ixIndex = mycardslist.IndexOf(idnexCards);
            int edIndex = mycardslist.IndexOf(endindexCards);
            if (ixIndex > edIndex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Clickable cards in the range get the selecting highlight. Each non-clickable
                    // card in the range shows a tip, so the tip repeats on every enter while that
                    // card stays in range.
                    if (i <= ixIndex && i >= edIndex)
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
                        // Cards outside the range lose the highlight, so shrinking a drag removes
                        // it from cards no longer covered.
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
                    if (i >= ixIndex && i <= edIndex)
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

        private void TuoguanStateSet(bool state)
        {
            // Turning the state on or off deselects every card in mycardslist and sets gray to
            // match the state. Switching it off also ungrays cards that SetCardClickState had
            // grayed.
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            /*卡牌状态*/
            foreach (var mycard in mycardslist)
            {
                mycard.SetSelected(false, true);
                mycard.SetCardGray(state);
            }
            /*卡牌状态*/
        }

        private void ChangeBaseHideCardShow(int isShow)
        {

        }
        private void UpdateMyChipInfo()
        {
            // The shown coin total is tableChip plus chip.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        #region/*出牌选牌*/
        private void SelectedPlayCard(int startPoint)
        {

        }
        #endregion/*出牌选牌*/
        #region /*设置底牌*/
        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam bcstr = (ShowBaseCardParam)param;
            // The call only acts with a parameter and a non-empty basecardShow. It then marks
            // _usedBaseCardItem, shows the base cards with the parameter's description and
            // multiplier, and refreshes the multiplier from the table's basemulti.
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, bcstr.bcdesc, bcstr.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<GDYManager_XL>.Instance.tableInfo.config.basemulti, bcstr.bcmulti);
            }

        }
        #endregion /*设置底牌*/
        private void UpdateDecoratin()
        {
            // Nothing refreshes unless the decoration manager reports a wear change.
            if (!DecorationMgr.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        /// <summary>
        /// 选择卡牌时重置炸弹动画
        /// </summary>
        private IEnumerator ResetBombStandbyFx()
        {
            // Classifies the selected values against the manager's allWildSet. A plain bomb or a
            // wild pattern flagged as a bomb plays the standby effect with its star value, and
            // anything else stops it.
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager_XL>.Instance.allWildSet, -1);
            if (pattern is BombPattern || (pattern is AllWildPattern && (pattern as AllWildPattern).IsBomb))
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
            }
            else
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            }
            // The work is done before the single yield, so the effect is already updated in the
            // frame the coroutine starts.
            yield return null;
        }

        /// <summary>
        /// 选择牌时显示选择牌的类型图片
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            // The previous fire effect is hidden first, so a selection that is no longer a bomb
            // leaves none on screen.
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager_XL>.Instance.allWildSet, -1);
            if (pattern is BombPattern || (pattern is AllWildPattern && (pattern as AllWildPattern).IsBomb))
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
                int bombLen = GetSelectCards().Count;
                Vector3 firePos = GetFirePosition();
                // The fire effect starts at the first selected card and is split into runs of
                // adjacent hand positions.
                List<List<int>> showAnim = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(bombLen, firePos, showAnim, true);

                if (MonoSingleton<GDYManager_XL>.Instance.tableBombSettle != null && MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo != null)
                {
                    int cnt = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber;
                    float multi = 0;
                    // The multiplier is 4 for 2 cards and 2^(n-2) otherwise, so 3 cards give 2, 4
                    // give 4 and 5 give 8.
                    if (bombLen == 2)
                    {
                        multi = 4;
                    }
                    else
                    {
                        multi = Mathf.Pow(2, bombLen - 2);
                    }
                    // With table bomb data, the multiplier is scaled by totalMulti, at least 1,
                    // and the count is the table's bombNumber plus this bomb. Example: 5 cards
                    // with totalMulti 3 show 24.
                    int totalMulti = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo.totalMulti;
                    multi *= Mathf.Max(1, totalMulti);
                    cnt += 1;
                    myoperaCom.ShowBombMultiRoot(cnt, (int)multi, true);
                }
                else
                {
                    // Without table bomb data the count is 1 and no table multiplier applies.
                    int cnt = 1;
                    float multi = 0;
                    if (bombLen == 2)
                    {
                        multi = 4;
                    }
                    else
                    {
                        multi = Mathf.Pow(2, bombLen - 2);
                    }
                    myoperaCom.ShowBombMultiRoot(cnt, (int)multi, true);
                }
            }
            else
            {
                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
            }
        }

        /// <summary>
        /// Splits the list into runs where each value is one more than the one before. Example:
        /// [1,2,3,6,7,9] gives [[1,2,3],[6,7],[9]]. Empty input gives an empty list, and a repeated
        /// value starts a new run.
        /// </summary>
        static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> result = new List<List<int>>();

            if (inputList.Count == 0)
            {
                return result;
            }

            List<int> currentGroup = new List<int> { inputList[0] };

            for (int i = 1; i < inputList.Count; i++)
            {
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    result.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }

            result.Add(currentGroup);

            return result;
        }

        /// <summary>
        /// 获取选中卡牌索引表
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectCardsIndexes()
        {
            // Positions in mycardslist of selected, active cards, in ascending order, which
            // GroupConsecutiveNumbers relies on.
            List<int> cardsIndex = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                GDYCardEndgameClickable item = mycardslist[i];
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    cardsIndex.Add(i);
                }
            }
            return cardsIndex;
        }

        /// <summary>
        /// 获取已选牌的牌型
        /// </summary>
        /// <returns></returns>
        private int checkSelectCardType()
        {
            int first;
            int count;
            // The first and count outputs are discarded and only the type code is returned.
            int type = DDZJDCardHelper.GetCardType(GetSelectCards(), out first, out count);
            return type;
        }
        /// <summary>
        /// 获取出牌点的位置点
        /// </summary>
        /// <returns></returns>
        private Vector3 GetFirePosition()
        {
            // (-1,-1,-1) is returned when nothing is selected or no matching card has an EffPos.
            Vector3 pos = new Vector3(-1, -1, -1);
            List<int> selectCards = GetSelectCards();
            if (selectCards.Count > 0)
            {
                foreach (GDYCardEndgameClickable item in mycardslist)
                {
                    // Matches the first selected value against selected, active cards with an
                    // effect anchor. Because values come in list order, this is normally the first
                    // selected card.
                    if (selectCards[0] == item.cardnum && item.IsSelected() && item.gameObject.activeSelf && item.EffPos != null)
                    {
                        pos = item.EffPos.position;
                        break;
                    }
                }
            }
            return pos;
        }

        /// <summary>
        /// 获取已选牌的牌值
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectCards()
        {
            // Values follow mycardslist order, and duplicate values are kept.
            List<int> selectCards = new List<int>();
            foreach (GDYCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selectCards.Add(item.cardnum);
                }
            }
            return selectCards;
        }

        /// <summary>
        /// 获取已选牌的索引
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectCardsIndex()
        {
            List<int> cardsIndex = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                GDYCardEndgameClickable item = mycardslist[i];
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    cardsIndex.Add(i);
                }
            }
            return cardsIndex;
        }

        private void HideMyCard(List<int> cards)
        {
            // Each listed value hides one active card with that value, so [7,7] hides two 7s.
            // Values with no active match are skipped.
            foreach (var card in cards)
            {
                foreach (var mycard in mycardslist)
                {
                    if (mycard.cardnum == card && mycard.gameObject.activeSelf)
                    {
                        mycard.gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏所有的手牌
        /// </summary>
        private void HideAllMyCards()
        {
            // Only the active flag changes; selection and badges stay as they were.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }

        private void CheckSelectCardsNum()
        {
            int selectedCount = 0;
            foreach (var card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectedCount++;
                }
            }
            // selectCards is replaced only when exactly four active cards are selected. Any other
            // count leaves its earlier contents in place.
            if (selectedCount == 4)
            {
                MonoSingleton<GDYManager_XL>.Instance.selectCards.Clear();
                foreach (var card in mycardslist)
                {
                    if (card.IsSelected() && card.gameObject.activeSelf)
                    {
                        MonoSingleton<GDYManager_XL>.Instance.selectCards.Add(card.cardnum);
                    }
                }
            }
        }
        #region EVENT
        private void OnDealRefund(Table.TableInfo _tableInfo)
        {
            if (_tableInfo.refundCardInfo != null)
            {
                // Seat ids are used 1-based, so seat n reads entry n-1. Only the local player's
                // head is passed true.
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
        private void UpdatePlayerCardNum(int seat, int cardNum)
        {
            // Seats other than left, right and opposite, including the local seat, are ignored.
            if (seat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                this.tipCom.leftSeatCard = cardNum;
                this.leftoperaCom.UpdateCardsNum(this.tipCom.leftSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                this.tipCom.rightSeatCard = cardNum;
                this.rightoperaCom.UpdateCardsNum(this.tipCom.rightSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                this.tipCom.oppositeSeatCard = cardNum;
                this.oppositeoperaCom.UpdateCardsNum(this.tipCom.oppositeSeatCard);
            }
        }

        private void UpdateMyHandCards(List<int> cards)
        {
            // The caller's list is kept by reference, and bomb groups are computed from the raw
            // values for SetZhaSelectFrame.
            this.mycards = cards;
            List<CardInfo> mycard = new List<CardInfo>();
            for (int i = 0; i < this.mycards.Count; i++)
            {
                mycard.Add(new CardInfo(this.mycards[i]));
            }
            this.mycardZhaDict = GDYCardHelper.FindZhadanList(this.mycards);
            // initShow false makes SetCardList show wild tags on the dealt cards.
            this.SetCardList(mycard, this.myCardsTran, this.mycardslist, false);
            ResetMyCards(myCardsTran);
        }

        private void SniperAnchorMatchResult()
        {
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // Result 0 closes the matching radar and opens the failure view, 1 opens the matching
            // view and 2 opens the matched view. The radar view is closed for every result.
            if (result.result == 0)
            {
                //显示匹配失败
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (result.result == 1)
            {
                //显示匹配范围
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (result.result == 2)
            {
                //显示匹配到用户
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }
        private void SniperAnchorGameResult()
        {
            // The result handling runs 4.5 seconds after this call.
            GameCommon.DelayExecute(4.5f, (obj) =>
            {
                SniperAnchorGameResultImp();
            });
        }
        #endregion
    }
}
