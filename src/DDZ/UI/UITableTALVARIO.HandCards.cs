/*
 * Drives the local player's hand and several other table effects for a four-seat table.
 * SetCardList binds card objects to server card numbers, reusing children of the parent transform
 * by index, and passes any matched base cards to AddBaseCards for a fade-in. Drag selection is
 * spread over three pointer handlers: pointer down stores the start card in idnexCards, pointer
 * enter stores the end card and highlights the range, and pointer up commits it in
 * setSelectEndStat and clears both fields. While lockCards or tuoguan is set, those handlers do
 * nothing. The file also flies end-of-game pile cards out in batches, updates seat card counts and
 * refund markers, opens the sniper-anchor result windows, and flies the stream effect along
 * Parabola.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
using System.Linq;

namespace DDZ.UI
{
	/// <summary>
	/// 经典玩法乡村斗地主牌桌
	/// </summary>
	public partial class UITableTALVARIO : UITableBaseView {
        /// <summary>
        /// Takes at most four card ids from gameWinPileScoreQueue per call and spawns a copy of
        /// each at cardNumObj. Each copy rises 1.5 units, shrinks, and then hands its panel to
        /// DoFlyGuangDian. After a pause the method starts a fresh copy of itself for the next
        /// batch. The loop ends when the queue is empty.
        /// </summary>
        private IEnumerator GameWinFlyCardFromCardPile() {
            
            // This is where the chain of self-restarting coroutines stops: the queue is drained,
            // so the final table multiplier from gameWinData is applied.
            if (gameWinPileScoreQueue.Count == 0) {
                SetTableScore(MonoSingleton<TALVARIOManager>.Instance.gameWinData.tableMulti, true, 0);
                yield break;
            }
            // Example: with 6 ids queued, the first call shows 4 cards, the next call shows 2, and
            // the third call finds the queue empty.
            int cardCount = Mathf.Min(gameWinPileScoreQueue.Count, 4);
            for (int i = 0; i < cardCount; i++) {
                int cardID = gameWinPileScoreQueue.Dequeue();
                GameObject g = GameObject.Instantiate(_cardPrefab_M, this.transform);
                TALVARIOCardEndComponent scc = g.AddComponent<TALVARIOCardEndComponent>();
                scc.SetCardInfoByServerNum(cardID, cardID, false, false, false);
                scc.SetAnDizhuShow(false);
                scc.SetDizhuShow(false);
                scc.SetGrayShow(false);
                g.transform.position = cardNumObj.transform.position;
                if (cardCount == 1) {
                    // A lone card moves straight up with no horizontal offset.
                    g.transform.DOMove(new Vector3(g.transform.position.x, g.transform.position.y + 1.5f, g.transform.position.z), 0.2f);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.3f);
                    // The panel shrinks to zero over 0.3s after a 0.3s wait. The glow flight
                    // starts 0.1s after the shrink begins.
                    seq.AppendCallback(() => {
                        scc._panel.DOScale(0,0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() => {
                        // The sequence is killed from inside its own last callback, so it never
                        // runs again.
                        seq.Kill();
                        DoFlyGuangDian(scc._panel, 0);
                    }
                    );
                } else if (cardCount == 2) {
                    // Two cards are spread 1.3 units apart, starting 0.5 left of the pile: offsets
                    // -0.5 and +0.8.
                    g.transform.DOMove(new Vector3(g.transform.position.x - 0.5f + 1.3f * i, g.transform.position.y + 1.5f, g.transform.position.z), 0.2f);
                    Sequence seq = DOTween.Sequence();
                    // The wait is 0.3 + 0.1*(count - i), so later cards shrink sooner. Here card 0
                    // waits 0.5s and card 1 waits 0.4s, each counted from its own spawn.
                    seq.AppendInterval(0.3f + 0.1f*(cardCount-i));
                    seq.AppendCallback(() => {
                        scc._panel.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() => {
                        seq.Kill();
                        DoFlyGuangDian(scc._panel, 0);
                    }
                    );
                } else if (cardCount == 3) {
                    // Three cards start 1 unit left, giving x offsets -1, 0.3 and 1.6.
                    g.transform.DOMove(new Vector3(g.transform.position.x - 1f + 1.3f * i, g.transform.position.y + 1.5f, g.transform.position.z), 0.2f);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.3f + 0.1f*(cardCount - i));
                    seq.AppendCallback(() => {
                        scc._panel.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() => {
                        seq.Kill();
                        DoFlyGuangDian(scc._panel, 0);
                    }
                    );
                } else if (cardCount == 4) {
                    // Four cards start 1.5 units left, giving x offsets -1.5, -0.2, 1.1 and 2.4.
                    // Their shrink waits run from 0.7s down to 0.4s.
                    g.transform.DOMove(new Vector3(g.transform.position.x - 1.5f + 1.3f * i, g.transform.position.y + 1.5f, g.transform.position.z), 0.2f);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.3f + 0.1f*(cardCount - i));
                    seq.AppendCallback(() => {
                        scc._panel.DOScale(0, 0.3f);
                    });
                    seq.AppendInterval(0.1f);
                    seq.AppendCallback(() => {
                        seq.Kill();
                        DoFlyGuangDian(scc._panel, 0);
                    }
                    );
                }

                // Spawns are staggered by 0.05s, so the batch appears one card at a time.
                yield return new WaitForSeconds(0.05f);
            }
            // Waits count*0.2s before the next batch, for example 0.8s after four cards. The next
            // batch runs as a new coroutine rather than another pass of a loop.
            yield return new WaitForSeconds(cardCount * 0.2f);
            StartCoroutine(GameWinFlyCardFromCardPile());
        }

        /// <summary>
        /// Creates one face card under the given parent with its Panel child hidden. Only cards
        /// created under myCardsTran get the pointer handlers, so hands under other parents never
        /// join drag selection.
        /// </summary>
        private TALVARIOCardEndgameClickable CreateHandCard(Transform handCardsTrans) {
            Transform newCard = GameObject.Instantiate(_cardPrefab, handCardsTrans).transform;
            newCard.LocalNormalize();
            var tempcomp = newCard.gameObject.AddComponent<TALVARIOCardEndgameClickable>();
            // The Panel stays hidden until SetCardList decides whether this card shows at rest or
            // waits for the base-card animation.
            tempcomp.transform.Find("Panel").SetTransActive(false);

            if (handCardsTrans== myCardsTran) {
                EventTriggerListener.GetListener(tempcomp.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(tempcomp.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(tempcomp.gameObject).onPointerEnter += OnPointerEnter_Handler;
            }
            tempcomp.SetSelected(false, false);
            return tempcomp;
        }

        /// <summary>
        /// Binds savelist to cardInfoList. Child i of ptrans is reused for entry i, and new cards
        /// are created when there are more entries than children. With no baseCardInfoList, every
        /// card is reset and shown. Otherwise, hand cards that match a base card keep their Panel
        /// hidden and their indexes go to AddBaseCards. Matched entries are removed from the
        /// caller's baseCardInfoList. Returns with nothing changed if the list or the prefab is
        /// null.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<TALVARIOCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null) {
            if (cardInfoList == null || _cardPrefab == null) {
                return;
            }


            //因为会重复使用cardObjectList 所以要全部隐藏
            HideAllMyCards();
            // savelist is rebuilt in hand order, so savelist[i] and ptrans child i stay the same
            // object. AddBaseCards relies on that.
            savelist.Clear();


            TALVARIOCardEndgameClickable t;

            List<int> tempList = new List<int>();

            //设置cardObjectList
            for (int i = 0; i < cardInfoList.Count; i++) {
                if (i < ptrans.childCount) {
                    t = ptrans.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                } else {
                    t = CreateHandCard(ptrans);
                }

                savelist.Add(t);
                t.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                t.SetCardGray(false);
                t.gameObject.SetActive(true);

                if(baseCardInfoList == null) {
                    t.ResetLocalPosition();
                    t.SetSelected(false, false);
                    t.transform.Find("Panel").SetTransActive(true);
                    t.SetBackShow(false);
                } else {
                    for (int j = 0; j < baseCardInfoList.Count; j++) {
                        // A hand card counts as a base card only if its ServerNum matches, its
                        // index is not already taken, and fewer than four have been taken.
                        // Example: the hand holds two cards with the same number and the base list
                        // holds it once. Only the first card matches, because the base entry is
                        // removed on the first match.
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && tempList.IndexOf(i)==-1 && tempList.Count<4) {
                            t.SetSelected(false, false);
                            t.transform.Find("Panel").SetTransActive(false);
                            tempList.Add(i);
                            // Removing the matched base entry stops one base card from claiming
                            // two hand cards. The break right after it keeps the shifted indexes
                            // from being read.
                            baseCardInfoList.RemoveAt(j);
                            break;
                        }
                    }
                }

                // Cards whose point equals WILD_3_POINT show the wild tag. All other cards have it
                // cleared, because reused objects may still carry the tag from an earlier hand.
                if(TALVARIOCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum) == TALVARIOCardAnalyser.WILD_3_POINT) {
                    t.SetWildTagShow(true);
                }else {
                    t.SetWildTagShow(false);
                }

                t.SetZhaShow(false);
                t.SetAnCardShow(false);
                // These two fields are reset on every pass of the loop. With an empty cardInfoList
                // they keep whatever values they had before.
                perBombValue = -1;
                isShowAnCardSign = false;
            }

            if (baseCardInfoList!= null) {
                StartCoroutine(AddBaseCards(cardInfoList,ptrans,tempList));         
            }
        }

        /// <summary>
        /// After a 0.05s delay, resets every non-base card to rest. Each base card gets its start
        /// pose, a 0.25s linear fade from alpha 0 to 1, and the down animation. Cards are read as
        /// ptrans child i, so this needs the order that SetCardList built.
        /// </summary>
        private IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList) {
            yield return new WaitForSeconds(0.05f);

            TALVARIOCardEndgameClickable t;
            for (int i = 0; i < cardInfoList.Count; i++) {
                t = ptrans.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                if(basecardIndexList.IndexOf(i) == -1) {
                    t.ResetLocalPosition();
                    t.SetSelected(false, false);
                    t.transform.Find("Panel").SetTransActive(true);
                } else {
                    t.SetBaseCardAniInitShow();
                    // A CanvasGroup is added only if the card lacks one. Alpha is forced to 0 so
                    // the tween always fades in from invisible.
                    CanvasGroup canvasGroup = t.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, 0.25f).SetEase(Ease.Linear);
                    t.SetBaseCardDownAni();
                }
            }


            // For 1.5s, lockCards makes the pointer handlers and setSelectEndStat return at once,
            // so the animating base cards cannot be dragged.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;

        }


        #region 拖拽牌的操作回调
        /// <summary>
        /// Records the card where the drag starts. It then runs the enter handler, so start and end
        /// are the same card and that card alone is highlighted.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData) {
            if(lockCards == true) {
                return;
            }
            if (tuoguan) {
                return;
            }
            idnexCards = go.GetComponent<TALVARIOCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// Commits the drag selection. The play-type check event and the click sound are sent even
        /// when setSelectEndStat returned early because no drag was recorded.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData) {
            if(lockCards == true) {
                return;
            }
            if (tuoguan) {
                return;
            }
            setSelectEndStat();
            EventCenter.Instance.SendEvent(EventTypeEnum.CheckPlayCardsTypeTALVARIO);
            SoundMgr.Instance.PlayVoice("click_cards", null);
        }

      

        /// <summary>
        /// Acts only while a drag is under way, meaning idnexCards was set by pointer down. It
        /// stores the card under the pointer as the end and refreshes the highlight.
        /// </summary>
        void OnPointerEnter_Handler(GameObject go, PointerEventData eventData) {
            if (idnexCards == null) {
                return;
            }

            if (lockCards == true)
            {
                return;
            }
            if (tuoguan) {
                return;
            }

            endindexCards = go.GetComponent<TALVARIOCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Toggles every active card in the inclusive range between the start and end indexes,
        /// whichever way the drag ran. Unselected clickable cards become selected. Cards that were
        /// already selected, or are not clickable, are deselected. Example: drag over indexes 2..5
        /// with card 3 already selected, so 2, 4 and 5 end up selected and 3 is cleared. It then
        /// clears the drag fields and updates the four-card record.
        /// </summary>
        void setSelectEndStat() {
            if(lockCards == true) {
                return;
            }
            if (tuoguan) {
                return;
            }
            if (idnexCards == null || endindexCards == null) {
                return;
            }
            List<int> cardstemp = new List<int>();
            List<int> indexstemp = new List<int>();
            List<int> uselesscards = new List<int>();
            // IndexOf gives -1 for a card not in mycardslist. Such an index becomes one end of the
            // range.
            int startIndex = mycardslist.IndexOf(idnexCards);
            int endIndex = mycardslist.IndexOf(endindexCards);
            if (startIndex > endIndex) {
                for (int i = 0; i < mycardslist.Count; i++) {
                    // Inactive pooled cards are skipped, so hidden leftovers from a longer earlier
                    // hand are never selected.
                    if (i <= startIndex && i >= endIndex && mycardslist[i].gameObject.activeSelf) {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick()) {
                            cardstemp.Add(mycardslist[i].cardnum);
                            indexstemp.Add(i);
                        }
                        else {
                            uselesscards.Add(i);
                        }
                    }
                    // Every clickable card loses its drag highlight, whether or not it was in the
                    // range.
                    if (mycardslist[i].IsCanClick()) {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else {
                for (int i = 0; i < mycardslist.Count; i++) {
                    if (i >= startIndex && i <= endIndex && mycardslist[i].gameObject.activeSelf) {
                        if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick()) {
                            cardstemp.Add(mycardslist[i].cardnum);
                            indexstemp.Add(i);
                        }
                        else {
                            uselesscards.Add(i);
                        }
                    }
                    if (mycardslist[i].IsCanClick()) {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }

            // Changes are applied only after both lists are built, so the state a card had when
            // the drag started decides its toggle.
            for (int i = 0; i < mycardslist.Count; i++) {
                if (indexstemp.IndexOf(i) != -1) {
                    mycardslist[i].SetSelected(true, true);
                }
                if (uselesscards.IndexOf(i) != -1) {
                    mycardslist[i].SetSelected(false, true);
                }
            }
            idnexCards = null;
            endindexCards = null;
            CheckSelectCardsNum();
        }

        /// <summary>
        /// Live highlight during a drag. Clickable cards inside the range are marked as selecting,
        /// and clickable cards outside it are cleared. A non-clickable card inside the range shows
        /// a tip on every enter event. There is no lockCards check here; the enter handler does
        /// that check before calling this.
        /// </summary>
        void setSelectStat() {
            if (tuoguan) {
                return;
            }
            if (idnexCards == null || endindexCards == null) {
                return;
            }
            int startIndex = mycardslist.IndexOf(idnexCards);
            int endIndex = mycardslist.IndexOf(endindexCards);
            if (startIndex > endIndex) {
                for (int i = 0; i < mycardslist.Count; i++) {
                    if (i <= startIndex && i >= endIndex) {
                        if (mycardslist[i].IsCanClick()) {
                            mycardslist[i].SetSelecting(true);
                        } else
                        {
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else {
                        if (mycardslist[i].IsCanClick()) {
                            mycardslist[i].SetSelecting(false);
                        } 
                    }
                }
            }
            else {
                for (int i = 0; i < mycardslist.Count; i++) {
                    if (i >= startIndex && i <= endIndex) {
                        if (mycardslist[i].IsCanClick()) {
                            mycardslist[i].SetSelecting(true);
                        } else
                        {
                            GameCommon.ShowTips("地主牌不可以交换");
                        }
                    }
                    else {
                        if (mycardslist[i].IsCanClick()) {
                            mycardslist[i].SetSelecting(false);
                        } 
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Stores the tuoguan flag, which stops all pointer handlers. Every card is deselected
        /// whichever way the flag is set, and cards are grayed only while it is on.
        /// </summary>
        private void TuoguanStateSet(bool state) {
            bottomCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (TALVARIOCardEndgameClickable t in mycardslist) {
                t.SetSelected(false, true);
                t.SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow) {
        }

        /// <summary>
        /// Does nothing while BagData.toUpdate is 1. In replay mode the coin value is left as it
        /// is. Otherwise the head shows table chips plus carried chips.
        /// </summary>
        private void UpdateMyChipInfo() {
            
            if (BagData.Instance.toUpdate == 1) {
                return;
            }
            if(MonoSingleton<ReplayManager>.Instance.isReplay == false) {
                myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
        }

        private void PaySucc() {
            
        }

        
        /// <summary>
        /// Runs only when DecorationMgr reports a wear change. It then refreshes the head
        /// decoration, the clock decoration and the top red point.
        /// </summary>
        private void UpdateDecoratin() {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change) return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }


        //检测是否做出bomb播外发光
        private IEnumerator ResetBombStandbyFx() {
            // Checks the current selection with the manager's allWildSet and a fixed false for the
            // all-wild flag. All the work is done before the single yield, so the coroutine ends
            // one frame later.
            TALVARIOCardPattern pattern = TALVARIOCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<TALVARIOManager>.Instance.allWildSet, false);
            if (pattern is TALVARIOBombPattern) {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(true, pattern.BombStar);
            } else {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            }
            yield return null;
        }




        /// <summary>
        /// Rebuilds the bomb effects after the selection changes. The old fire effect is hidden
        /// first. For a bomb pattern, the standby glow and the fire effect are placed over the
        /// selected cards.
        /// </summary>
        void showSelectCardsTypeAni() {
            //这里有牌发生了变化 所以特效要隐藏掉
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            int wildNum = 0;
            int allCardsNum = 0;
            List<int> cards = new List<int>();
            foreach (var card in mycardslist) {
                if (card.gameObject.activeSelf) {
                    allCardsNum++;
                    if (card.IsSelected()) {
                        cards.Add(card.cardnum);
                        if (card.cardPoint == TALVARIOCardAnalyser.WILD_3_POINT) {
                            wildNum++;
                        }
                    }
                }
            }
            // True only when every active card is selected and every one of them is wild. Example:
            // 3 active cards, all selected wilds, gives true, but 4 active cards with those same 3
            // selected gives false. With no active cards, all three counts are 0, so it is also
            // true.
            bool allWildSet = cards.Count == wildNum && wildNum == allCardsNum;
            TALVARIOCardPattern pattern = TALVARIOCardAnalyser.GetPattern(cards, MonoSingleton<TALVARIOManager>.Instance.allWildSet, allWildSet);
            if (pattern is TALVARIOBombPattern) {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(true, pattern.BombStar);
                Vector3 firePosition = GetFirePosition();
                List<int> seletedIndexs = GetSelectCardsIndexes();
                // Splits the selected indexes into contiguous runs so the fire effect can cover
                // each run on its own. Example: [1,2,3,6,7] becomes [[1,2,3],[6,7]].
                List<List<int>> resultLists = GroupConsecutiveNumbers(seletedIndexs);
                int length = GetSelectCards().Count;
                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireTALVARIO(length, firePosition, resultLists);
            }else {
                TALVARIOTableFxCtrl.Instance.PlayTALVARIOBombStandbyFx(false);
            }
        }

        //连续整数的分组方法
        List<List<int>> GroupConsecutiveNumbers(List<int> inputList) {
            // Needs ascending input, which GetSelectCardsIndexes gives. A new group starts
            // wherever a value is not the previous value plus one, so a repeated value also
            // splits. An empty input gives an empty list.
            var resultGroups = new List<List<int>>();

            if (inputList.Count == 0)
                return resultGroups;
            var currentGroup = new List<int> { inputList[0] };
            for (int i = 1; i < inputList.Count; i++) {
                if (inputList[i] == inputList[i - 1] + 1) {
                    currentGroup.Add(inputList[i]);
                } else {
                    resultGroups.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }

            resultGroups.Add(currentGroup);

            return resultGroups;
        }

        /// <summary>
        /// Returns the mycardslist indexes of selected, active cards in ascending order.
        /// </summary>
        List<int> GetSelectCardsIndexes() {
            List<int> resultIndex = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++) {
                var card = mycardslist[i];
                if (card.IsSelected() && card.gameObject.activeSelf) {
                    resultIndex.Add(i);
                }
            }
            return resultIndex;
        }

        int checkSelectCardType() {
            int i;
            int j;
            // Both out values and the last argument 0 are fixed here, so only the type code
            // reaches the caller.
            int type = DDZJDCardHelper.GetCardType(GetSelectCards(), out i, out j, 0);
            return type;
        }

        /// <summary>
        /// Returns (-1,-1,-1) when nothing is selected or no card matches. Otherwise it takes the
        /// first selected active card whose number equals the first selected number and has an
        /// EffPos, and returns that position moved 2 units down.
        /// </summary>
        Vector3 GetFirePosition() {
            Vector3 firePos = new Vector3(-1, -1, -1);
            List<int> resultCards = GetSelectCards();
            if (resultCards.Count > 0) {
                foreach (TALVARIOCardEndgameClickable t in mycardslist) {
                    if (resultCards[0] == t.cardnum && t.IsSelected() && t.gameObject.activeSelf && t.EffPos != null) {
                        firePos = t.EffPos.position + new Vector3(0, -2f, 0);
                        break;
                    }
                }
            }
            return firePos;
        }
        /// <summary>
        /// Numbers of selected, active cards, in hand order. This is the input given to the pattern
        /// checks.
        /// </summary>
        List<int> GetSelectCards() {
            List<int> cards = new List<int>();
            foreach (TALVARIOCardEndgameClickable t in mycardslist) {
                if (t.IsSelected() && t.gameObject.activeSelf) {
                    cards.Add(t.cardnum);
                }
            }
            return cards;
        }

        /// <summary>
        /// Always hides the children of myCardsTran, whatever parent SetCardList was given.
        /// </summary>
        void HideAllMyCards() {
            for (int i = 0; i < myCardsTran.childCount; i++) {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only an exact count of four selected cards replaces the manager's selectCards. With any
        /// other count, the previous contents stay as they were.
        /// </summary>
        private void CheckSelectCardsNum() {
            int selectNum = 0;
            foreach (TALVARIOCardEndgameClickable t in mycardslist) {
                if (t.IsSelected() && t.gameObject.activeSelf) {
                    selectNum++;
                }
            }
            if (selectNum == 4) {
                MonoSingleton<TALVARIOManager>.Instance.selectCards.Clear();
                foreach (TALVARIOCardEndgameClickable t in mycardslist) {
                    if (t.IsSelected() && t.gameObject.activeSelf) {
                        MonoSingleton<TALVARIOManager>.Instance.selectCards.Add(t.cardnum);
                    }
                }
            }
        }

        /// <summary>
        /// Seat ids are 1-based indexes into refundCardInfo. The local seat passes true to
        /// ShowRefundCard and the other three pass false.
        /// </summary>
        private void OnDealRefund(Table.TableInfo _tableInfo) {
            if (_tableInfo.refundCardInfo != null) {
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1].refundCard) myPlayerHead.ShowRefundCard(true);
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1].refundCard) leftPlayerHead.ShowRefundCard(false);
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1].refundCard) rightPlayerHead.ShowRefundCard(false);
                if (_tableInfo.refundCardInfo[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1].refundCard) oppositePlayerHead.ShowRefundCard(false);
            }
        }

        /// <summary>
        /// Only the three other seats are handled; a seat id that matches none of them, including
        /// the local seat, changes nothing. Each count is stored in tipCom before the label shows
        /// it.
        /// </summary>
        private void UpdatePlayerCardNum(int seat, int cardNum) {
            if (seat == MonoSingleton<TALVARIOManager>.Instance.leftSeatId) {
                tipCom.leftSeatCard = cardNum;
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            } else if (seat == MonoSingleton<TALVARIOManager>.Instance.rightSeatId) {
                tipCom.rightSeatCard = cardNum;
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            } else if (seat == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId) {
                tipCom.oppositeSeatCard = cardNum;
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
            }
        }

        /// <summary>
        /// Keeps the given list as mycards and wraps each number in a CardInfo. initShow is false
        /// and no base cards are passed, so every card is reset to rest.
        /// </summary>
        private void UpdateMyHandCards(List<int> cards) {
            mycards = cards;
            List<CardInfo> tca = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++) {
                tca.Add(new CardInfo(mycards[i]));
            }
            SetCardList(tca, myCardsTran, mycardslist, false);
        }

        private void SniperAnchorMatchResult() {
            MatchResult _matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // Result 0 closes the matching radar view and opens the fail view. Results 1 and 2
            // open the in-progress and fully-matched views.
            if (_matchResult.result == 0) {
                //匹配失败
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            } else if (_matchResult.result == 1) {
                //匹配成功进行中
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            } else if (_matchResult.result == 2) {
                //匹配全部成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            // The radar view is closed for every result value, including values outside 0-2.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
        }

        private void SniperAnchorGameResult() {
            // The result windows open 4.5s after this call.
            GameCommon.DelayExecute(4.5f, delegate (object[] _) {
                SniperAnchorGameResultImp();
            });
        }

        private void SniperAnchorGameResultImp() {
            SniperResult _sniperResult = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (_sniperResult.result == 0) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            } else if (_sniperResult.result == 1) {
                // A success with count 0 opens the big-success view, and any other count opens the
                // regular one. Values outside 0-3 open no window.
                if (_sniperResult.count == 0) MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                else MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
            } else if (_sniperResult.result == 2) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            } else if (_sniperResult.result == 3) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        /// <summary>
        /// A streamId of 0 is ignored. Every seat whose uid differs from streamId shows the hunter
        /// marker, so the streamer's own seat is the only one left unmarked.
        /// </summary>
        private void ShowSniperHunters(int streamId) {
            if (streamId == 0) {
                return;
            }
            foreach (var kv in MonoSingleton<TALVARIOManager>.Instance.tableseatDict) {
                int seatId = kv.Key;
                int uid = kv.Value.uid;
                if (streamId != uid) {
                    if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId) myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId) rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId) oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId) leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Finds the head of the seat whose uid equals streamId; if several match, the last one
        /// found wins. It replaces any earlier effect instance and flies a new one there over 1s
        /// before calling animator.Play(0).
        /// </summary>
        private void ShowSniperStreamEffect(int streamId) {
            if (streamId == 0) {
                return;
            }
            Transform pos = null;
            foreach (var kv in MonoSingleton<TALVARIOManager>.Instance.tableseatDict) {
                int seatId = kv.Key;
                int uid = kv.Value.uid;
                if (streamId == uid) {
                    if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId) pos = myPlayerHead.sniperAnchorPos;
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId) pos = rightPlayerHead.sniperAnchorPos;
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId) pos = oppositePlayerHead.sniperAnchorPos;
                    else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId) pos = leftPlayerHead.sniperAnchorPos;
                }
            }
            if (pos == null) {
                return;
            }
            if (sniperAnchorObj) {
                Destroy(sniperAnchorObj);
            }
            // The true argument keeps the prefab's world position, so the effect starts away from
            // pos and then travels to it.
            sniperAnchorObj = UnityEngine.Object.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            // The opposite seat gets a straight move. The other seats get an arc from FXBox with
            // height 3.
            if (pos == oppositePlayerHead.sniperAnchorPos) {
                sniperAnchorObj.transform.DOMove(pos.transform.position, 1).SetEase(Ease.InSine).onComplete += () => {
                    animator.Play(0);
                };
            } else {
                DOTween.To(value => {
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                }, 0f, 1f, 1.0f).SetEase(Ease.InSine).onComplete += () => {
                    animator.Play(0);
                };
            }
        }

        private void SniperAnchorPlaySniperEffect() {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) return;
            // The null check just above means matchResult is set here, so streamerId is always
            // read. A streamerId of 0 makes ShowSniperStreamEffect return at once.
            int streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            ShowSniperStreamEffect(streamId);
        }

        /// <summary>
        /// Moves linearly on x and z and adds an arc to the linear y. The arc term 4*h*(t - t*t) is
        /// 0 at t=0 and t=1 and reaches h at t=0.5. Example with h=3: t=0.5 adds 3, and t=0.25 adds
        /// 2.25.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t) {
            float Func(float x) {
                return 4 * (-height * x * x + height * x);
            }

            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        public void ShowRadarEmpty() {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }
    }
}
