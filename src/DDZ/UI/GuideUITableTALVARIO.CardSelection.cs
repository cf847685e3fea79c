/*
 * Handles the player's hand on a guided card table. SetCardList fills `mycardslist` by reusing or
 * creating children of the hand transform. Drag gestures (pointer down, then enter, then up) mark
 * a range of cards as "selecting" and then toggle them selected, limited to the cards in
 * `guideSelectCards`. The selected cards feed the bomb-effect helpers and the four-card list on
 * the manager. Other methods animate score cards flying from the pile, update seat card counts and
 * refund marks, and open sniper-anchor result windows and effects; `lockCards` and `tuoguan` gate
 * all touch handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Linq;
using DDZ.Table;
using DDZ.UI;

namespace DDZ.UI
{
    public partial class GuideUITableTALVARIO : UITableBaseView
    {


        /// <summary>
        /// Each run dequeues at most four values as one wave. For each value it spawns an end-card
        /// at `cardNumObj`, moves it up 1.5 units, shrinks its panel and passes the panel to
        /// DoFlyGuangDian. After the wave it waits and starts a fresh copy of itself, so the chain
        /// ends only when a run finds the queue empty. Example: six queued values give waves of 4
        /// and 2, and the third run stops at once.
        /// </summary>
        IEnumerator GameWinFlyCardFromCardPile()
        {
            if (gameWinPileScoreQueue.Count == 0)
            {
                yield break;
            }
            int cardCount = Mathf.Min(gameWinPileScoreQueue.Count, 4);//最多四张飞行牌
            for (int i = 0; i < cardCount; i++)
            {
                int cardValue = gameWinPileScoreQueue.Dequeue();

                GameObject cardobj = Instantiate(_cardPrefab_M, transform);
                TALVARIOCardEndComponent cardcomponent = cardobj.AddComponent<TALVARIOCardEndComponent>();
                cardcomponent.SetCardInfoByServerNum(cardValue, cardValue);
                cardcomponent.SetAnDizhuShow(false);
                cardcomponent.SetDizhuShow(false);
                cardcomponent.SetGrayShow(false);

                // The move targets in each branch below are offsets from this pile position.
                cardobj.transform.position = cardNumObj.transform.position;
                // The wave size picks the horizontal spread: the start offsets are -0.5, -1 and
                // -1.5 for 2, 3 and 4 cards, with a 1.3 step. Example with 4 cards: x offsets of
                // -1.5, -0.2, 1.1 and 2.4. A single card only rises.
                if (cardCount == 1)
                {
                    cardobj.transform.DOMove(new Vector3(cardobj.transform.position.x, cardobj.transform.position.y + 1.5f, cardobj.transform.position.z), 0.2f);
                    Sequence mySequence = DOTween.Sequence();
                    mySequence.AppendInterval(0.3f);
                    mySequence.AppendCallback(() => { cardcomponent._panel.DOScale(0, 0.3f); });
                    mySequence.AppendInterval(0.1f);
                    // The fly starts 0.1s after the 0.3s shrink begins, so it overlaps the end of
                    // the shrink.
                    mySequence.AppendCallback(() => {
                        mySequence.Kill();
                        DoFlyGuangDian(cardcomponent._panel, 0);
                    });
                }
                else if (cardCount == 2)
                {
                    cardobj.transform.DOMove(new Vector3(cardobj.transform.position.x - 0.5f + i * 1.3f, cardobj.transform.position.y + 1.5f, cardobj.transform.position.z), 0.2f);
                    Sequence mySequence = DOTween.Sequence();
                    // Delay before shrinking is 0.3 + (cardCount - i) * 0.1, so later cards shrink
                    // first. Example with 2 cards: card 0 waits 0.5s and card 1 waits 0.4s. The
                    // single-card branch uses a flat 0.3s.
                    mySequence.AppendInterval(0.3f + ((float)cardCount - i) * 0.1f);
                    mySequence.AppendCallback(() => { cardcomponent._panel.DOScale(0, 0.3f); });
                    mySequence.AppendInterval(0.1f);
                    mySequence.AppendCallback(() => {
                        mySequence.Kill();
                        DoFlyGuangDian(cardcomponent._panel, 0);
                    });
                }
                else if (cardCount == 3)
                {
                    cardobj.transform.DOMove(new Vector3(cardobj.transform.position.x - 1f + i * 1.3f, cardobj.transform.position.y + 1.5f, cardobj.transform.position.z), 0.2f);
                    Sequence mySequence = DOTween.Sequence();
                    mySequence.AppendInterval(0.3f + ((float)cardCount - i) * 0.1f);
                    mySequence.AppendCallback(() => { cardcomponent._panel.DOScale(0, 0.3f); });
                    mySequence.AppendInterval(0.1f);
                    mySequence.AppendCallback(() => {
                        mySequence.Kill();
                        DoFlyGuangDian(cardcomponent._panel, 0);
                    });
                }
                else if (cardCount == 4)
                {
                    cardobj.transform.DOMove(new Vector3(cardobj.transform.position.x - 1.5f + i * 1.3f, cardobj.transform.position.y + 1.5f, cardobj.transform.position.z), 0.2f);
                    Sequence mySequence = DOTween.Sequence();
                    mySequence.AppendInterval(0.3f + ((float)cardCount - i) * 0.1f);
                    mySequence.AppendCallback(() => { cardcomponent._panel.DOScale(0, 0.3f); });
                    mySequence.AppendInterval(0.1f);
                    mySequence.AppendCallback(() => {
                        mySequence.Kill();
                        DoFlyGuangDian(cardcomponent._panel, 0);
                    });
                }
                // Staggers the spawn of cards within one wave by 0.05s.
                yield return new WaitForSeconds(0.05f);
            }
            // Pause before the next wave grows with the wave size, for example 0.8s after four
            // cards.
            yield return new WaitForSeconds(cardCount * 0.2f);//下一波延迟
            StartCoroutine(GameWinFlyCardFromCardPile());
        }


        /// <summary>
        /// Instantiates a hand card under the given parent, resets its local transform, attaches
        /// the clickable component and hides its "Panel" child. It returns the card unselected.
        /// Pointer handlers are hooked up only when the parent is `myCardsTran`, so cards under any
        /// other parent never respond to touch.
        /// </summary>
        TALVARIOCardEndgameClickable CreateHandCard(Transform handCardsTrans)
        {
            Transform card = Instantiate(_cardPrefab, handCardsTrans).transform;
            card.LocalNormalize();
            TALVARIOCardEndgameClickable dizhuCard = card.gameObject.AddComponent<TALVARIOCardEndgameClickable>();
            dizhuCard.transform.Find("Panel").SetTransActive(false);
            if (handCardsTrans == myCardsTran)
            {
                EventTriggerListener.GetListener(dizhuCard.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(dizhuCard.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(dizhuCard.gameObject).onPointerEnter += OnPointerEnter_Handler;
            }
            dizhuCard.SetSelected(false);
            return dizhuCard;
        }

        /// <summary>
        /// Maps `cardInfoList` onto children of `ptrans` by index, reusing existing children and
        /// creating new ones only past `childCount`, and rebuilds `savelist` in the same order.
        /// With no `baseCardInfoList`, each card is reset and shown at once. With a base list,
        /// cards that match a base entry are marked and hidden, and the rest wait for AddBaseCards
        /// to reset them. Returns without change if the list or prefab is null.
        /// </summary>
        void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<TALVARIOCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            // HideAllMyCards hides the children of `myCardsTran`. Children beyond
            // `cardInfoList.Count` stay inactive because only the reused indexes are reactivated
            // below.
            HideAllMyCards();//先隐藏所有card，为了missings card处理
            savelist.Clear();
            TALVARIOCardEndgameClickable card;
            List<int> selectIndexlist = new List<int>();

            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    card = ptrans.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                }
                else
                {
                    card = CreateHandCard(ptrans);
                }
                savelist.Add(card);
                card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                card.SetCardGray(false);

                card.gameObject.SetActive(true);
                if (baseCardInfoList == null)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false);
                    card.transform.Find("Panel").SetTransActive(true);
                    card.SetBackShow(false);
                }
                else
                {
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        // At most four hand cards are marked as base cards. Each matched entry is
                        // removed from the caller's `baseCardInfoList`, so duplicate values match
                        // once each. Example: base [x, x] with x at hand indexes 3 and 4 marks 3
                        // through the first entry and then 4 through the remaining one.
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && selectIndexlist.IndexOf(i) == -1 && selectIndexlist.Count < 4)
                        {
                            card.SetSelected(false);
                            card.transform.Find("Panel").SetTransActive(false);
                            selectIndexlist.Add(i);
                            baseCardInfoList.RemoveAt(j);
                            break;
                        }
                    }
                }
                // Shows the wild tag on any card whose point equals
                // `TALVARIOCardAnalyser.WILD_3_POINT`.
                if (TALVARIOCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum) == TALVARIOCardAnalyser.WILD_3_POINT)
                {
                    card.SetWildTagShow(true);
                }
                else
                {
                    card.SetWildTagShow(false);
                }
                //req：炸弹需求，手牌初始化时需要隐藏这三个标
                card.SetZhaShow(false);
                card.SetAnCardShow(false);

                // These are reset inside the loop, so after any non-empty list they end at -1 and
                // false. An empty list leaves them untouched.
                perBombValue = -1;
                isShowAnCardSign = false;
            }
            if (baseCardInfoList != null)
            {
                // Only the base-card path needs the delayed pass; the plain path finished every
                // card above.
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, selectIndexlist));
            }
        }

        /// <summary>
        /// After 0.05s, resets every non-base card and shows its panel. Each index in
        /// `basecardIndexList` instead runs the base-card intro, fades its CanvasGroup from 0 to 1
        /// over 0.25s and plays the drop animation. It reads `ptrans.GetChild(i)`, which lines up
        /// with `cardInfoList` because SetCardList assigned cards by child index.
        /// </summary>
        IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                TALVARIOCardEndgameClickable card = ptrans.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    card.ResetLocalPosition();
                    card.SetSelected(false);
                    card.transform.Find("Panel").SetTransActive(true);
                }
                else
                {
                    card.SetBaseCardAniInitShow();
                    var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(card.gameObject);
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.25f).SetEase(Ease.Linear);
                    card.SetBaseCardDownAni();
                }
            }
            // For 1.5s the pointer handlers and setSelectEndStat ignore input, which covers the
            // base-card animation.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }


        #region Touch event
        /// <summary>
        /// The `as` cast stores the list only when `param` is a `List&lt;GameObject&gt;`. Touch
        /// handlers below react only to cards contained in this list.
        /// </summary>
        public void SetGuideSelectCards(object param)
        {
            guideSelectCards = param as List<GameObject>;
        }
        /// <summary>
        /// Records the drag start card and runs the enter handler, so a tap highlights that single
        /// card straight away.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            if (!guideSelectCards.Contains(go))
                return;
            idnexCards = go.GetComponent<TALVARIOCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }
        /// <summary>
        /// Commits the dragged range, then raises the table select event and plays the click sound.
        /// The event and sound fire even when setSelectEndStat returns early.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
                return;
            if (!guideSelectCards.Contains(go))
                return;
            setSelectEndStat();

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
            SoundMgr.Instance.PlayVoice("click_cards");
        }
        /// <summary>
        /// Acts only between a pointer down and its pointer up, while `idnexCards` is set. It moves
        /// the drag end to the card under the pointer and refreshes the highlight.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan)
                return;
            if (!guideSelectCards.Contains(go))
                return;
            endindexCards = go.GetComponent<TALVARIOCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Takes the inclusive range between the start and end cards in `mycardslist`, in either
        /// direction. Example: start 5 and end 2 cover indexes 2 to 5. The highlight is cleared on
        /// every clickable card first. Within the range, cards that are guide-allowed and active
        /// are toggled: unselected clickable cards become selected, and already-selected or
        /// unclickable ones are deselected. It then clears the drag state, updates the manager's
        /// four-card list and reports the selected count.
        /// </summary>
        void setSelectEndStat()
        {
            if (lockCards || tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            List<int> selectCards = new List<int>();
            List<int> selectIndexlist = new List<int>();//需要选择的牌下标
            List<int> cancelIndexlist = new List<int>();//需要取消ui表现的牌下标
            int startIndex = mycardslist.IndexOf(idnexCards);
            int endIndex = mycardslist.IndexOf(endindexCards);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                    // The highlight is cleared before this check, so cards outside the guide list
                    // lose it too but are never toggled.
                    if (!guideSelectCards.Contains(mycardslist[i].gameObject))
                        continue;
                    if (i <= startIndex && i >= endIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selectIndexlist.Add(i);
                        }
                        else
                        {
                            cancelIndexlist.Add(i);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (mycardslist[i].IsCanClick())
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                    if (!guideSelectCards.Contains(mycardslist[i].gameObject))
                        continue;
                    if (i >= startIndex && i <= endIndex && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            selectIndexlist.Add(i);
                        }
                        else
                        {
                            cancelIndexlist.Add(i);
                        }
                    }
                }
            }

            // Toggles are applied only after the full scan, so every decision uses the selection
            // state from before this drag.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (selectIndexlist.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true, true);
                }
                if (cancelIndexlist.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false, true);
                }
            }
            idnexCards = null;
            endindexCards = null;
            CheckSelectCardsNum();


            // This count uses `isActiveAndEnabled`, which also needs the object active in the
            // hierarchy and the component enabled. The helpers below test only `activeSelf`.
            int selectCount = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].IsSelected() && mycardslist[i].isActiveAndEnabled)
                    selectCount++;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, selectCount);
        }

        /// <summary>
        /// Live highlight while dragging. Clickable cards inside the range are set selecting, and
        /// clickable cards outside it are cleared. Each unclickable card in the range shows a tip
        /// on every refresh. Unlike the commit step, it checks neither `lockCards` nor the guide
        /// list.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
            {
                return;
            }
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            int startIndex = mycardslist.IndexOf(idnexCards);
            int endIndex = mycardslist.IndexOf(endindexCards);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= startIndex && i >= endIndex)
                    {
                        if (mycardslist[i].IsCanClick())
                            mycardslist[i].SetSelecting(true);
                        else
                            GameCommon.ShowTips("地主牌不可以交换");
                    }
                    else
                    {
                        if (mycardslist[i].IsCanClick())
                            mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= startIndex && i <= endIndex)
                    {
                        if (mycardslist[i].IsCanClick())
                            mycardslist[i].SetSelecting(true);
                        else
                            GameCommon.ShowTips("地主牌不可以交换");
                    }
                    else
                    {
                        if (mycardslist[i].IsCanClick())
                            mycardslist[i].SetSelecting(false);
                    }
                }
            }
        }
        /// <summary>
        /// Sets `tuoguan`, which blocks every touch handler above. It deselects all hand cards and
        /// grays them while the state is on, then ungrays them when it is turned off.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (var item in mycardslist)
            {
                item.SetSelected(false, true);
                item.SetCardGray(state);
            }
        }
        #endregion

        private void ChangeBaseHideCardShow(int isShow)
        {
        }

        void UpdateMyChipInfo()
        {
            // The displayed coin value is the sum of table chips and regular chips.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);

        }

        /// <summary>
        /// Does nothing unless the decoration manager reports a change. Otherwise it refreshes the
        /// head decoration, the clock decoration and the top red point.
        /// </summary>
        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        #region BombFx
        /// <summary>
        /// Analyses the selected cards with the manager's wild set. It turns the bomb standby
        /// effect on with the pattern's star for a bomb pattern and off otherwise. All the work
        /// happens before the single yield.
        /// </summary>
        IEnumerator ResetBombStandbyFx()
        {
            TALVARIOCardPattern pattern = TALVARIOCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<TALVARIOManager>.Instance.allWildSet, false);
            if (pattern is TALVARIOBombPattern)
            {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(true, pattern.BombStar);
            }
            else
            {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false, 0);
            }
            yield return null;
        }
        /// <summary>
        /// Works like ResetBombStandbyFx, but first hides any fire effect. For a bomb it also
        /// places the fire at the first selected card and passes the selected indexes grouped into
        /// consecutive runs, along with the selected card count.
        /// </summary>
        void showSelectCardsTypeAni()
        {
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            TALVARIOCardPattern pattern = TALVARIOCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<TALVARIOManager>.Instance.allWildSet, false);
            if (pattern is TALVARIOBombPattern)
            {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(true, pattern.BombStar);
                Vector3 selectMaxPos = GetFirePosition();
                List<int> selectIndexlist = GetSelectCardsIndexes();
                List<List<int>> selectIndexGroup = GroupConsecutiveNumbers(selectIndexlist);
                int bombNum = GetSelectCards().Count;
                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireTALVARIO(bombNum,
                    selectMaxPos, selectIndexGroup);
            }
            else
            {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false, 0);
            }
        }
        #region

        /// <summary>
        /// Splits a list into runs where each value is one more than the previous one. Example:
        /// [1,2,3,6,7,9] gives [[1,2,3],[6,7],[9]]. An empty input gives an empty list. Order
        /// matters: [3,2] gives [[3],[2]], which is why the caller passes ascending indexes.
        /// </summary>
        private List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> groupedList = new List<List<int>>();

            if (inputList.Count == 0)
            {
                return groupedList; // 返回空列表
            }

            // 初始化当前组和上一个元素
            List<int> currentGroup = new List<int> { inputList[0] };

            for (int i = 1; i < inputList.Count; i++)
            {
                // 检查当前元素是否与上一个元素连续
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    // 否则，保存当前组并开始新的组
                    groupedList.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] }; // 开始新的组
                }
            }

            // 添加最后一个组
            groupedList.Add(currentGroup);

            return groupedList;
        }

        /// <summary>
        /// Returns the indexes of selected, active cards in ascending hand order.
        /// </summary>
        private List<int> GetSelectCardsIndexes()
        {
            List<int> indexList = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                TALVARIOCardEndgameClickable hand = mycardslist[i];
                if (hand.IsSelected() && hand.gameObject.activeSelf)
                {
                    indexList.Add(i);
                }
            }

            return indexList;
        }
        #endregion

        int checkSelectCardType()
        {
            int type;
            int secondCards;
            // Only the returned type is used; the two out values are discarded.
            int cardType = DDZJDCardHelper.GetCardType(GetSelectCards(), out type, out secondCards);
            return cardType;
        }

        /// <summary>
        /// Returns (-1,-1,-1) when nothing is selected or no matching card has `EffPos`. Otherwise
        /// it finds the earliest selected, active card whose number equals the first selected
        /// number and returns its effect anchor moved 2 units down.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 selectMaxPos = new Vector3(-1, -1, -1);
            List<int> selectcards = GetSelectCards();
            if (selectcards.Count > 0)
            {
                foreach (TALVARIOCardEndgameClickable handCard in mycardslist)
                {
                    if (selectcards[0] == handCard.cardnum && handCard.IsSelected() && handCard.gameObject.activeSelf && handCard.EffPos)
                    {
                        selectMaxPos = handCard.EffPos.position + new Vector3(0, -2, 0);
                        break;
                    }
                }
            }
            return selectMaxPos;
        }
        /// <summary>
        /// Card numbers of the selected, active cards, in hand order.
        /// </summary>
        private List<int> GetSelectCards()
        {
            List<int> selectCards = new List<int>();
            foreach (TALVARIOCardEndgameClickable handCard in mycardslist)
            {
                if (handCard.IsSelected() && handCard.gameObject.activeSelf)
                {
                    selectCards.Add(handCard.cardnum);
                }
            }
            return selectCards;
        }
        void HideAllMyCards()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only when exactly four active cards are selected does it rebuild the manager's
        /// `selectCards` from them. Any other count leaves that list as it was.
        /// </summary>
        void CheckSelectCardsNum()
        {
            int selectindex = 0;
            foreach (TALVARIOCardEndgameClickable handCard in mycardslist)
            {
                if (handCard.IsSelected() && handCard.gameObject.activeSelf)
                {
                    selectindex++;
                }
            }
            if (selectindex == 4)
            {
                MonoSingleton<TALVARIOManager>.Instance.selectCards.Clear();
                foreach (TALVARIOCardEndgameClickable handCard in mycardslist)
                {
                    if (handCard.IsSelected() && handCard.gameObject.activeSelf)
                    {
                        MonoSingleton<TALVARIOManager>.Instance.selectCards.Add(handCard.cardnum);
                    }
                }
            }
        }

        void OnDealRefund(TableInfo _tableInfo)
        {
            if (_tableInfo.refundCardInfo != null)
            {
                // Seat ids are 1-based, hence the -1 index. Only the player's own head passes true
                // to ShowRefundCard.
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1].refundCard)
                {
                    myPlayerHead.ShowRefundCard(true);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1].refundCard)
                {
                    leftPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1].refundCard)
                {
                    rightPlayerHead.ShowRefundCard(false);
                }
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1].refundCard)
                {
                    oppositePlayerHead.ShowRefundCard(false);
                }
            }
        }
        /// <summary>
        /// Stores the count in `tipCom` and refreshes that seat's counter. The player's own seat
        /// and unknown seats are ignored.
        /// </summary>
        void UpdatePlayerCardNum(int seat, int cardNum)
        {
            if (seat == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                tipCom.leftSeatCard = cardNum;
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            }
            else if (seat == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                tipCom.rightSeatCard = cardNum;
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            }
            else if (seat == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                tipCom.oppositeSeatCard = cardNum;
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
            }
        }
        void UpdateMyHandCards(List<int> cards)
        {
            // Keeps a reference to the caller's list, not a copy.
            mycards = cards;
            List<CardInfo> cardsInfos = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardsInfos.Add(new CardInfo(mycards[i]));
            }

            // Cards are filled face down (`initShow` false) with no base-card animation.
            SetCardList(cardsInfos, myCardsTran, mycardslist, false);
        }
        /// <summary>
        /// Result 0 closes the matching radar and shows the failure window. Result 1 opens the
        /// matching view and result 2 the matched view. The radar view is closed for every result.
        /// </summary>
        private void SniperAnchorMatchResult()
        {
            MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;

            //狙对方
            if (result.result == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (result.result == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (result.result == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }

            //加载隐藏狗头图标
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        private void SniperAnchorGameResult()
        {
            // The result windows open 4.5s after this call.
            GameCommon.DelayExecute(4.5f, (obj) =>
            {
                SniperAnchorGameResultImp();
            });
        }

        /// <summary>
        /// Results 0 and 1 are the anchor's outcomes; a count of 0 on result 1 picks the
        /// big-success window. Results 2 and 3 are the sniper's outcomes. Any other value opens
        /// nothing.
        /// </summary>
        private void SniperAnchorGameResultImp()
        {
            SniperResult result = Singleton<SniperAnchorMgr>.Instance.sniperResult;

            //自己是主播
            if (result.result == 0)
            {//主播失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (result.result == 1)
            {
                //狙击推荐统计，为0时为大成功
                if (result.count == 0)
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                else
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();

            }

            //自己是狙击手
            if (result.result == 2)
            {//防守失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (result.result == 3)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }


        /// <summary>
        /// A `streamId` of 0 means there is no streamer. Every seated player whose uid differs from
        /// it gets the hunter icon on the matching head. It never hides icons.
        /// </summary>
        void ShowSniperHunters(int streamId)
        {
            if (streamId == 0)
                return;

            foreach (var item in MonoSingleton<TALVARIOManager>.Instance.tableseatDict)
            {
                int seatId = item.Key;
                int uid = item.Value.uid;

                if (streamId != uid)
                {
                    if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId) {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the head of the seat whose uid equals `streamId`, and returns if none matches. It
        /// replaces any earlier effect, spawns the effect under that anchor while keeping its world
        /// position, plays the start clip and moves it over 1s. The opposite seat gets a straight
        /// move to the anchor; other seats follow a 3-unit parabola from `FXBox`.
        /// </summary>
        void ShowSniperStreamEffect(int streamId)
        {
            if (streamId == 0)
                return;
            Transform pos = null;

            foreach (var item in MonoSingleton<TALVARIOManager>.Instance.tableseatDict)
            {
                int seatId = item.Key;
                int uid = item.Value.uid;

                if (streamId == uid)
                {
                    if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                    {
                        pos = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                    {
                        pos = oppositePlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                    {
                        pos = leftPlayerHead.sniperAnchorPos;
                    }
                }
            }
            if (pos == null)
                return;
            if (sniperAnchorObj)
                Destroy(sniperAnchorObj);
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator anim = sniperAnchorObj.GetComponent<Animator>();
            anim.Play("DDZ_UI_touxiang_jvjizhubo_start",0,0);
            if (pos == oppositePlayerHead.sniperAnchorPos)
            {
                sniperAnchorObj.transform.DOMove(pos.transform.position, 1.0f).SetEase(Ease.InSine).onComplete = () =>
                {
                    anim.Play(0);
                };

            }
            else
            {
                DOTween.To((value) =>
                {
                    // The tween drives `value` from 0 to 1 and maps it to a point on the arc.
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3f, value);
                }, 0f, 1, 1).SetEase(Ease.InSine).onComplete = () =>
                {
                    anim.Play(0);
                };


            }
        }


        /// <summary>
        /// Does nothing until a match result exists; otherwise it plays the effect for that
        /// result's streamer.
        /// </summary>
        private void SniperAnchorPlaySniperEffect()
        {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) return;
            var streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            this.ShowSniperStreamEffect(streamId);
        }
        /// <summary>
        /// Moves linearly in x and z. The y value is the linear value plus an arc of 4·h·(t − t²),
        /// which is 0 at both ends and h at t = 0.5. Example with h = 3: the arc adds 2.25 at t =
        /// 0.25 and 3 at t = 0.5.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x)
            {
                return 4 * (-height * x * x + height * x);
            }

            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
        public void ShowRadarEmpty()
        {
            // Opens the sniper-anchor radar window, the same view SniperAnchorMatchResult closes.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }


        #endregion

    }
}
