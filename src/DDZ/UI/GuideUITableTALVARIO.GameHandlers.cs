/*
 * Drives the card-table animations and the handlers for three table messages: game ready, next
 * turn and game win. GameReadyHandler records the landlord and wild-card data on the
 * TALVARIOManager singleton and picks this player's hand by mySeatId. It then starts one dealing
 * coroutine per seat, in seat order beginning at the landlord: SendMyCardStart fills the hand, and
 * SendOtherCardStart animates each other seat with its own fly object. The fly objects are created
 * on first use under sendCardTrans, and StartFly starts from sendCardPosition, so
 * InitSendCardTrans must run before any dealing. All three handler coroutines end by setting
 * canNext to true.
 */
using DDZ.Table;
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 三级厅拷贝逻辑
    /// </summary>
    public partial class GuideUITableTALVARIO : UITableBaseView
    {
        #region DealCard

        /// <summary>
        /// Deals one card into the hand slot at myCardTempPos: the slot gets the new number and its
        /// Panel is raised 50 units. The shared flyObj then flies there from the deck, face down at
        /// scale 0.3. It turns face up after 0.1s and grows to scale 1 over flyInsertTime. When it
        /// lands, the slot's Panel is shown and slides back to its rest position over 0.1s.
        /// </summary>
        private void DealCentralCardFly(int cardServerNum)
        {
            // myCardTempPos must be a valid index into mycardslist, or the indexer throws before
            // any animation starts.
            var myCardComponent = mycardslist[myCardTempPos];
            int tmpIdx = GetRealIndex(myCardTempPos);
            myCardComponent.SetCardInfoByNum(cardServerNum);
            SetWildTag(myCardComponent, false);
            // The raised Panel is brought back to zero at the end of the flight, so the card
            // appears to drop into place.
            myCardComponent.transform.Find("Panel").GetComponent<RectTransform>().localPosition = new Vector3(0f, 50f, 0f);


            // The flyObj getter creates the object on first use, so this card component belongs to
            // that shared object.
            var card = flyObj.TryAddComponent<TALVARIOCardEndgameClickable>();
            card.SetCardInfoByNum(cardServerNum);
            SetWildTag(card, false);
            card.SetBackShow(true);
            card.transform.Find("Panel").SetTransActive(true);
            Transform flyTrans = flyObj.transform;
            flyObj.SetActiveEx(true);

            // The flight starts from the deck's local origin under sendCardTrans, which is not the
            // cached sendCardPosition that StartFly uses.
            flyTrans.SetParent(sendCardTrans);
            flyTrans.localPosition = Vector3.zero;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetSiblingIndex(myCardTempPos);
            // The target is read once, before the tween starts, so the card lands where the Panel
            // stood at this moment even if the layout moves it during the flight.
            Vector3 endPos = myCardComponent.transform.Find("Panel").position;

            SoundMgr.Instance.PlayVoice("click_cards");
            // The back stays visible for the first 0.1s of the flight, then the face is shown
            // while the card is still moving.
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
            {
                card.SetBackShow(false);
            });

            flyTrans.DOScale(1, flyInsertTime);
            flyTrans.DOMove(endPos, flyInsertTime).OnComplete(() =>
            {
                // Kills any tween still running on the fly object, such as the scale tween when it
                // outlasts the move. It then parks the object at 10000,10000 and hides it so the
                // next deal can reuse it.
                flyTrans.SetParent(sendCardTrans);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                flyObj.SetActiveEx(false);
                myCardComponent.transform.Find("Panel").GetComponent<RectTransform>().DOLocalMove(Vector3.zero, 0.1f);
            });



        }
        /// <summary>
        /// Waits waitSecs, then deals the hand back to front. Each card is inserted at index 0 of
        /// mycardslist and at sibling index 0, so the final order matches cardInfoList. For
        /// example, [A,B,C] is inserted as C, then B, then A, which gives [A,B,C]. After the
        /// flights, the whole hand is flipped face up one card every 0.1s. The mycardsCopy argument
        /// is not read here.
        /// </summary>
        private IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            var handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = true;
            for (int i = cardInfoList.Count - 1; i >= 0; i--)
            {
                var mycard = cardInfoList[i];
                var myCardComponent = GetOneUnActiveCard();
                // The card is shown with its Panel hidden and its back up; the face Panel is
                // revealed by StartFly when the fly object reaches it.
                myCardComponent.gameObject.SetActive(true);
                myCardComponent.transform.Find("Panel").SetTransActive(false);
                myCardComponent.SetBackShow(true);
                myCardComponent.SetCardInfoByNum(mycard.ServerNum, true);
                SetWildTag(myCardComponent, false);
                mycardslist.Insert(0, myCardComponent);
                myCardComponent.transform.localRotation = Quaternion.identity;
                myCardComponent.transform.SetSiblingIndex(0);
                // Three frames pass before StartFly reads the card's world position, which lets
                // the grid layout place the newly inserted child.
                yield return null;
                yield return null;
                yield return null;
                StartFly(myCardComponent, 0);
                // Waiting a full flyTime per card means the shared fly object's previous move is
                // done before StartFly restarts it. With flyTime 0.2 and 7 cards, the deal takes
                // about 1.4s plus frames, and the flip adds 0.7s.
                yield return new WaitForSeconds(flyTime);
            }
            // The grid is turned off while every card runs BackDoRotate in turn, and turned back
            // on once all flips have started.
            handCardsgrid.enabled = false;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }
            handCardsgrid.enabled = true;
            // The fly object is moved off-screen but left active, unlike the end of
            // DealCentralCardFly.
            flyObj.transform.position = new Vector3(10000, 10000, 0);

        }

        /// <summary>
        /// Flies the shared flyObj from the cached deck position to one hand card, face down. The
        /// move lasts flyTime, and the scale grows from 0.3 to 0.8 over two thirds of it (0.2s when
        /// flyTime is 0.3). The sound plays before the null checks, so it is heard even when the
        /// method returns early. The currentTime argument is not read.
        /// </summary>
        private void StartFly(TALVARIOCardEndgameClickable cardCompnent, int currentTime)
        {
            SoundMgr.Instance.PlayVoice("click_cards");
            if (flyObj == null)
            {
                return;
            }
            Transform flyTrans = flyObj.transform;
            if (flyTrans == null)
            {
                return;
            }
            flyObj.SetActiveEx(true);
            // The object is reset to the deck on every call, because the same fly object is reused
            // for each card of the hand.
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyObj.GetComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
            // When no target card is given, the fly object is left active and visible at the deck.
            if (cardCompnent == null)
            {
                return;
            }
            // The world position is captured now, so the target must already be laid out;
            // SendMyCardStart waits three frames for that.
            Vector3 endPos = cardCompnent.transform.position;
            flyTrans.DOMove(endPos, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    // Reveals the face Panel hidden in SendMyCardStart, so the card appears at the
                    // moment the flying back arrives.
                    cardCompnent.transform.Find("Panel").SetTransActive(true);
                    flyTrans.DOKill();
                }
            });
            flyTrans.GetComponent<RectTransform>().DOScale(new Vector3(0.8f, 0.8f, 1f), flyTime * 2f / 3f);
        }

        /// <summary>
        /// Looks up the deck transform under cardNumObj and caches its world position once.
        /// StartFly uses that cached point even if the deck moves later, while DealCentralCardFly
        /// uses the live transform.
        /// </summary>
        private void InitSendCardTrans()
        {

            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;

        }

        /// <summary>
        /// Created on first access under sendCardTrans with a TALVARIOCardEndgameClickable showing
        /// its back at scale 0.3, then reused. The getters for the other seats follow the same
        /// pattern with their own backing fields. If sendCardTrans is still null, Instantiate
        /// places the object at the scene root.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.transform.LocalNormalize();
                    _flyObj.AddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _flyObj;
            }
        }
        /// <summary>
        /// Fly object for the right seat's deal, built the same way as flyObj.
        /// </summary>
        public GameObject rightFlyObj
        {
            get
            {
                if (_rightFlyObj == null)
                {
                    _rightFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _rightFlyObj.transform.LocalNormalize();
                    _rightFlyObj.AddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _rightFlyObj;
            }
        }
        /// <summary>
        /// Fly object for the opposite seat's deal, built the same way as flyObj.
        /// </summary>
        public GameObject oppFlyObj
        {
            get
            {
                if (_oppFlyObj == null)
                {
                    _oppFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _oppFlyObj.transform.LocalNormalize();
                    _oppFlyObj.AddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _oppFlyObj;
            }
        }
        /// <summary>
        /// Fly object for the left seat's deal, built the same way as flyObj.
        /// </summary>
        public GameObject leftFlyObj
        {
            get
            {
                if (_leftFlyObj == null)
                {
                    _leftFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _leftFlyObj.transform.LocalNormalize();
                    _leftFlyObj.AddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _leftFlyObj;
            }
        }

        /// <summary>
        /// Sets each other seat's card count from the game-ready lists and pushes it to that seat's
        /// operation component. Seats are 1-based, and cards0..cards3 are indexed by seatId-1: with
        /// leftSeatId 3, the left count is cards2.Count. A seat matched by no branch keeps the
        /// default of 27, and this player's own list matches none of the branches. A null list for
        /// a matched seat throws at Count.
        /// </summary>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;
            // This local list of lists shadows the hand-card field of the same name, so the field
            // is not touched here.
            List<List<int>> mycardslist = new List<List<int>>();
            mycardslist.Add(gameReady.cards0);
            mycardslist.Add(gameReady.cards1);
            mycardslist.Add(gameReady.cards2);
            mycardslist.Add(gameReady.cards3);

            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (i == MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = mycardslist[i].Count;
                }
                else if (i == MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = mycardslist[i].Count;
                }
                else if (i == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = mycardslist[i].Count;
                }
            }

            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// Sets up a new hand and plays the opening sequence. The sequence covers: dealing to all
        /// four seats, the room description, card counts, the optional roulette effect, the 1s
        /// zuixiaopaixianchu prompt and the landlord hat flight. It finishes by storing the card
        /// record and setting canNext. The fixed waits add up to 4.6s, plus 2.34s when the roulette
        /// plays.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId = gameReady.landlordSeat;

            MonoSingleton<TALVARIOManager>.Instance.wildCard = gameReady.wildCard;
            // The wild set is copied into a new HashSet, so later changes to the message list do
            // not affect it.
            MonoSingleton<TALVARIOManager>.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);

            // mySeatId 1..4 picks cards0..cards3. Any other value leaves mycards null, and the
            // copy below then throws.
            mycards = null;
            if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
            }

            var mycardsCopy = new List<int>(mycards);

            // Every existing hand card is hidden and the list emptied before dealing, and
            // SendMyCardStart refills mycardslist.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();

            List<CardInfo> cardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(mycards[i]));
            }
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;

            // Seats are visited clockwise starting from the landlord: with landlord 3 the order is
            // 3, 4, 1, 2. Each later seat starts 0.05s after the one before. Every other seat is
            // animated with 7 flying cards, whatever its real count.
            for (int i = 0; i < 4; i++)
            {
                float waitSecs = i * 0.05f;
                int seatId = (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId - 1 + i) % 4 + 1;
                int flyNum = 7;
                if (seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    // The own-hand coroutine needs no further handling for this seat, so continue
                    // skips straight to the next seat.
                    StartCoroutine(SendMyCardStart(mycardsCopy, cardInfoList, waitSecs));
                    continue;
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, waitSecs, flyNum));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, waitSecs, flyNum));
                }
                else if (seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, waitSecs, flyNum));
                }
            }

            ShowRoomDesc();

            // A fixed 2.3s wait stands in for the dealing coroutines, which are not awaited.
            // Counts and the tile remainder are shown only after this delay.
            yield return new WaitForSeconds(2.3f);
            ShowCardNum(gameReady.tileRemainingCount);
            SetCardsNum(gameReady);
            // The effect index for the landlord's seat is 1 for this player, 2 for right, 3 for
            // opposite and 4 for left.
            if (gameReady.shouChuRoulette)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 1);
                }

                else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 4);
                }

                else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 2);
                }

                else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 3);
                }
                SoundMgr.Instance.PlayVoice("jiuping");
                yield return new WaitForSeconds(2.34f);
            }


            zuixiaopaixianchu.SetActiveEx(true);
            yield return new WaitForSeconds(1f);
            zuixiaopaixianchu.SetActiveEx(false);

            // The hat flies to the head of whichever seat is the landlord, and the landlord seat
            // id is passed along.
            if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao, MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao, MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao, MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId);
            }
            yield return new WaitForSeconds(1.3f);
            // The card record is set only after the 1.3s hat flight, and canNext follows.
            CardPlayerMgr.Instance.cardPlayRecordList = gameReady.myCardNote;
            canNext = true;
        }


        /// <summary>
        /// Prompts the seat whose turn it is. This player's timer uses opTime and the other seats
        /// use seenTime. In a new round it waits 0.5s, then clears every seat's out cards before
        /// prompting. Otherwise only the acting seat's out cards are cleared, and the prompt is
        /// skipped while autoPass is nonzero. A seatId matching no seat only sets canNext.
        /// </summary>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            if (MonoSingleton<TALVARIOManager>.Instance.isNewRound)
            {
                CardPlayerMgr.Instance.cardRecorderCanShow = true;
                if (CardPlayerMgr.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            // On this player's turn the tip cycle is reset to its start, and the time the turn
            // began is stamped in TempSetOpTime.
            if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId)
            {
                MonoSingleton<TALVARIOManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;

                TempSetOpTime = DateTime.Now;
                if (MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<TALVARIOManager>.Instance.isNewRound, nextTime, MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // The tip card is taken from the message only when canCatchCardsServer is 1,
                    // before the prompt is shown.
                    if (MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer == 1)
                    {
                        tipCard = callNext.stat.qwwesTipCard;
                    }
                    myoperaCom.ClearOutCards();
                    if (MonoSingleton<TALVARIOManager>.Instance.autoPass == 0)
                    {
                        myoperaCom.OpreateNextCard(MonoSingleton<TALVARIOManager>.Instance.isNewRound, nextTime, MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer);
                        // The table's top card, its type and its bomb type are checked against the
                        // hand right after the prompt is opened.
                        CheckHandCardsTie(callNext.stat.topcard, callNext.stat.topCardTypeId, callNext.stat.topBombTypeId);

                        // When canCatchCardsServer is 0, the cannot-afford image is shown
                        // alongside the prompt.
                        if (MonoSingleton<TALVARIOManager>.Instance.canCatchCardsServer == 0)
                        {
                            bottomCom.SetImgCantAffordState(true);
                        }
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();

                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();

                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    if (MonoSingleton<TALVARIOManager>.Instance.autoPass == 0)
                    {
                        leftoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();

                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    if (MonoSingleton<TALVARIOManager>.Instance.autoPass == 0)
                    {
                        rightoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<TALVARIOManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();

                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    if (MonoSingleton<TALVARIOManager>.Instance.autoPass == 0)
                    {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            canNext = true;

        }
        /// <summary>
        /// Runs the end-of-game sequence. The other seats' remaining hands are shown and all hands
        /// grayed out, and "guangtou" animations play for scoreless seats. When trickSettleIsFinal
        /// is set, the extra settle steps follow. The sequence then plays the victory or failure
        /// sound, parses the result and sends EVT_GAME_WIN. gameWinData.cards is indexed by
        /// seatId-1.
        /// </summary>
        private IEnumerator GameWinHandler()
        {
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            // This player's out cards are only cleared, while each other seat's are cleared and
            // redrawn from its list. An empty or null list leaves that seat as it is.
            var outCards = MonoSingleton<TALVARIOManager>.Instance.gameWinData.cards[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1];
            if (outCards != null && outCards.Count > 0)
            {
                myoperaCom.ClearOutCards();
            }
            outCards = MonoSingleton<TALVARIOManager>.Instance.gameWinData.cards[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1];
            if (outCards != null && outCards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(outCards, outCards, _cardPrefab_M, 0, 0, "", 0, 0);
            }
            outCards = MonoSingleton<TALVARIOManager>.Instance.gameWinData.cards[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1];
            if (outCards != null && outCards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(outCards, outCards, _cardPrefab_M, 0, 0, "", 0, 0);
            }
            outCards = MonoSingleton<TALVARIOManager>.Instance.gameWinData.cards[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1];
            if (outCards != null && outCards.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(outCards, outCards, _cardPrefab_M, 0, 0, "", 0, 0);
            }

            TALVARIOTableFxCtrl.Instance.PlayFx_PlayJueSha(transform.Find("BottomParent/FxPai"), 0.1f);
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            oppositeoperaCom.GrayOutAllCard();
            yield return new WaitForSeconds(1.33f);

            // A seat plays "guangtou" only when its score is 0 and it is not the final winner. The
            // opposite seat plays the spine animation on its head's "ske" node and hides it again
            // after 1.33s.
            if (myPlayerHead.curScore == 0 && MonoSingleton<TALVARIOManager>.Instance.mySeatId != finalWinSeatId)
            {
                myoperaCom.ShowGuangtouAnim();
            }

            if (leftPlayerHead.curScore == 0 && MonoSingleton<TALVARIOManager>.Instance.leftSeatId != finalWinSeatId)
            {
                leftoperaCom.ShowGuangtouAnim();
            }

            if (rightPlayerHead.curScore == 0 && MonoSingleton<TALVARIOManager>.Instance.rightSeatId != finalWinSeatId)
            {
                rightoperaCom.ShowGuangtouAnim();
            }

            if (oppositePlayerHead.curScore == 0 && MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId != finalWinSeatId)
            {
                var ske = oppositePlayerHead.transform.Find("ske").GetComponent<SkeletonGraphic>();
                ske.gameObject.SetActiveEx(true);
                ske.AnimationState.SetAnimation(0, "guangtou", false);
                GameCommon.DelayExecute(1.33f, (object[] obj) =>
                {
                    ske.gameObject.SetActiveEx(false);
                });
            }

            yield return new WaitForSeconds(1.33f);
            if (trickSettleIsFinal)
            {
                // specialSeatAddMultiList is indexed by seatId-1 for all four seats, so a
                // non-empty list needs an entry for each seat id in use.
                if (MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList != null && MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList.Count > 0)
                {
                    OutCardScoreFly(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList[MonoSingleton<TALVARIOManager>.Instance.mySeatId - 1]);
                    leftoperaCom.OutCardScoreFly(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList[MonoSingleton<TALVARIOManager>.Instance.leftSeatId - 1]);
                    rightoperaCom.OutCardScoreFly(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList[MonoSingleton<TALVARIOManager>.Instance.rightSeatId - 1]);
                    oppositeoperaCom.OutCardScoreFly(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialSeatAddMultiList[MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId - 1]);
                    yield return new WaitForSeconds(1.33f);
                }

                if (MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialTableCards != null && MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialTableCards.Count > 0)
                {
                    // Each special table card is queued for GameWinFlyCardFromCardPile. The wait
                    // grows with the count: 4 cards give 4 × 0.3 + 1.3 = 2.5s.
                    for (int i = 0; i < MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialTableCards.Count; i++)
                    {
                        gameWinPileScoreQueue.Enqueue(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialTableCards[i]);
                    }
                    StartCoroutine(GameWinFlyCardFromCardPile());
                    yield return new WaitForSeconds(MonoSingleton<TALVARIOManager>.Instance.gameWinData.specialTableCards.Count * 0.3f + 1.3f);
                }
                DoFlyGuangDian(scoreEff.transform, this.finalWinSeatId, false, true);
                yield return new WaitForSeconds(1.33f);
                // The chip settlement and the trick score fly are yielded in turn, after the
                // winner's light effect.
                yield return _chipBagCom.EndBomb(this.finalWinSeatId, this.finalLoseSeatIds, this.finalWinLoseChips);
                yield return new WaitForSeconds(1.3f);
                yield return TrickSettleScoreFly(this.finalWinLoseChips);
            }
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            yield return new WaitForSeconds(1f);

            // Compares two bools: whether this player is the landlord, and whether the landlord
            // won. A non-landlord with dizhuwin 0 gives false == false, so win is true.
            bool win = MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId == MonoSingleton<TALVARIOManager>.Instance.mySeatId == (MonoSingleton<TALVARIOManager>.Instance.gameWinData.dizhuwin == 1);
            SoundMgr.Instance.MuteBGInTime(6.0f);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            SoundMgr.Instance.PlayVoice(win ? "victory" : "failure");
            yield return new WaitForSeconds(1f);
            float s2 = 0;
            if (MonoSingleton<TALVARIOManager>.Instance.gameWinData.stat.topCardTypeId == 14)
                s2 = 1.5f;
            yield return new WaitForSeconds(s2); //当胜利方为王炸的时候，得先把王炸展示一会儿，再弹出结算界面

            // An extra 1.5s is added while the bullet reward effect is showing.
            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            // The result is parsed before the win event is sent.
            TALVARIOJiesuanMgr.Instance.ParseMsgGameWin();
            EventCenter.Instance.SendEvent(TableEvent.EVT_GAME_WIN);

            canNext = true;
        }

        /// <summary>
        /// Flies a score effect from every card in the hand whose cardnum % 13 is 4, 9 or 12:
        /// cardnum 17 gives 4 and qualifies, while 18 gives 5 and is skipped. Each match is cloned
        /// under this view at the same world position. The clone's Panel rises to SELECTED_POS over
        /// 0.5s, then shrinks over 0.3s. At 0.6s DoFlyGuangDian starts from it with the score.
        /// </summary>
        public void OutCardScoreFly(int score)
        {

            // All children are walked, whether active or not, and each must carry a
            // TALVARIOCardEndgameClickable or GetComponent returns null and the access throws.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var card = myCardsTran.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                int rank = card.cardnum % 13;
                if (rank != 4 && rank != 9 && rank != 12)
                    continue;
                Transform outTran = Instantiate(card.transform, transform);
                outTran.position = card.transform.position;
                var tmp = outTran.GetComponent<TALVARIOCardEndgameClickable>();
                tmp.transform.Find("Panel").DOLocalMove(SELECTED_POS, 0.5f);
                Sequence seq = DOTween.Sequence();
                seq.AppendInterval(0.5f);
                seq.AppendCallback(() =>
                {
                    tmp.transform.Find("Panel").DOScale(0, 0.3f);
                });
                seq.AppendInterval(0.1f);
                seq.AppendCallback(() =>
                {
                    // A score of 0 is sent as -1. Since score is captured once for all clones, the
                    // first callback's change carries over to the later ones with the same result.
                    if (score == 0)
                        score = -1;
                    DoFlyGuangDian(tmp.transform.Find("Panel"), 0, true, false, null, 0, score);
                });
            }

        }
        #endregion
    }
}
