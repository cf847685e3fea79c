/*
 * Drives the table's dealing, turn-passing and end-of-game presentation through coroutines and
 * DOTween animations, using seat ids held in TALVARIOManager.Instance. GameReadyHandler picks this
 * client's hand from the seat-ordered lists cards0..cards3, starts one dealing coroutine per seat
 * with a small stagger, and then plays the opening effects. When each step finishes, canNext is
 * set to true. One shared fly object is reused for every card flown into the local hand, while
 * left, right and opposite seats each get their own lazily created fly object under sendCardTrans.
 * InitSendCardTrans must run before dealing, because it sets sendCardTrans and sendCardPosition,
 * which the fly objects and StartFly depend on.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// 三级厅界面其他类只处理自己的逻辑和操作，自己的牌等非自己的牌的逻辑流程与处理都在此处
    /// 流程相关主要是补牌等用动画模拟发牌的表现方式，以及断线重连的恢复
    /// </summary>
    public partial class UITableTALVARIO : UITableBaseView
    {
        #region 标准流程

        /// <summary>
        /// Flies one newly drawn card from the deal point into the hand slot at myCardTempPos. The
        /// hand card gets its face first and its Panel is lifted 50 units, so once the flight lands
        /// the Panel drops back to zero over 0.1 s. The flight target is the lifted Panel's world
        /// position, captured before the tween starts.
        /// </summary>
        private void DealCentralCardFly(int cardServerNum)
        {
            var mycard = mycardslist[myCardTempPos];
            GetRealIndex(myCardTempPos);
            mycard.SetCardInfoByNum(cardServerNum, false);
            SetWildTag(mycard, false);
            mycard.transform.Find("Panel").GetComponent<RectTransform>().localPosition = new Vector3(0, 50, 0);

            // The shared flyObj gets the same face and wild tag as the hand card. It starts
            // showing its back and is flipped face-up 0.1 s into the flight by the sequence below.
            TALVARIOCardEndgameClickable flyPanelCard = flyObj.TryAddComponent<TALVARIOCardEndgameClickable>();
            flyPanelCard.SetCardInfoByNum(cardServerNum, false);
            SetWildTag(flyPanelCard, false);
            flyPanelCard.SetBackShow(true);
            flyPanelCard.transform.Find("Panel").SetTransActive(true);
            Transform trans = flyObj.transform;
            trans.SetParent(this.sendCardTrans);
            trans.localPosition = Vector3.zero;
            trans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            trans.localRotation = Quaternion.identity;
            // The fly object takes the hand slot's sibling index under sendCardTrans, so its draw
            // order matches the card it lands on.
            trans.SetSiblingIndex(myCardTempPos);
            Vector3 target = mycard.transform.Find("Panel").position;
            SoundMgr.Instance.PlayVoice("click_cards");
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
            {
                flyPanelCard.SetBackShow(false);
            });
            // The scale (0.3 up to 1) and the move use the same flyInsertTime, so the card reaches
            // full size just as it arrives.
            trans.DOScale(1, flyInsertTime);
            trans.DOMove(target, flyInsertTime).OnComplete(() =>
            {
                trans.SetParent(this.sendCardTrans);
                mycard.transform.Find("Panel").SetTransActive(true);
                trans.DOKill();
                // The fly object is parked far off-screen and hidden, because the flyObj getter
                // reactivates it on every later read.
                trans.position = new Vector3(10000, 10000, 0);
                flyObj.SetActiveEx(false);
                mycard.transform.Find("Panel").GetComponent<RectTransform>().DOLocalMove(Vector3.zero, 0.1f);
            });
        }

        /// <summary>
        /// 发牌--自己
        /// </summary>
        /// <param name="mycardsCopy"></param>
        /// <param name="waitSecs"></param>
        /// <returns></returns>
        private IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList, float waitSecs)
        {
            // waitSecs is the per-seat stagger from GameReadyHandler, for example 0.05 s when this
            // seat is second in the deal order.
            yield return new WaitForSeconds(waitSecs);
            var grid2 = myCardsTran.GetComponent<GridLayoutGroup>();
            grid2.enabled = true;
            // Walks the server list backwards and inserts each card at index 0, so mycardslist and
            // the sibling order end up in server order. For cards A, B, C, C goes in first, then B
            // in front of it, then A, which gives A, B, C.
            for (int i = cardInfoList.Count - 1; i >= 0; i--)
            {
                var info = cardInfoList[i];
                TALVARIOCardEndgameClickable mycard = GetOneUnActiveCard();
                mycard.gameObject.SetActive(true);
                // The card's face Panel stays hidden until StartFly's tween completes and shows
                // it, so the slot appears filled only when the flying card lands.
                mycard.transform.Find("Panel").SetTransActive(false);
                mycard.SetBackShow(true);
                mycard.SetCardInfoByNum(info.ServerNum, true);
                SetWildTag(mycard, false);
                mycardslist.Insert(0, mycard);
                mycard.transform.localRotation = Quaternion.identity;
                mycard.transform.SetSiblingIndex(0);
                // These three empty frames let the enabled GridLayoutGroup place the new card,
                // because StartFly reads the card's world position as its flight target.
                yield return null;
                yield return null;
                yield return null;
                StartFly(mycard, 0);
                // Waiting a full flyTime lets each flight finish before StartFly resets the shared
                // flyObj for the next card.
                yield return new WaitForSeconds(flyTime);
            }
            grid2.enabled = false;

            // After every card has landed, each one plays its back rotation in hand order, 0.1 s
            // apart. The grid is kept disabled during the flips and enabled again afterwards.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }
            grid2.enabled = true;
            // Reading flyObj reactivates it, so it is moved off-screen and hidden again here.
            flyObj.transform.position = new Vector3(10000, 10000, 0);
            flyObj.SetActiveEx(false);
        }

        /// <summary>
        /// 发牌-自己
        /// </summary>
        /// <param name="mycardcomponent">自己的卡牌节点</param>
        /// <param name="currentTime">第几张牌的发牌动画</param>
        private void StartFly(TALVARIOCardEndgameClickable mycardcomponent, int currentTime)
        {
            // The sound plays before the null checks, so it is heard even when no flight happens.
            SoundMgr.Instance.PlayVoice("click_cards");
            if (this.flyObj == null)
            {
                return;
            }
            Transform trans = this.flyObj.transform;
            if (trans == null) { return; }
            // Each call reclaims the single shared flyObj. It snaps back to the cached deal
            // position at 0.3 scale with its back showing, which overrides any state left by the
            // previous card.
            trans.position = this.sendCardPosition;
            trans.localRotation = Quaternion.identity;
            trans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            this.flyObj.GetComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
            if (mycardcomponent == null)
            {
                return;
            }
            Vector3 targetPos = mycardcomponent.transform.position;
            // The target is read once, here. On completion the destination card's Panel is
            // revealed and the fly object is hidden, and the next call reactivates it through the
            // getter.
            trans.DOMove(targetPos, flyTime).OnComplete(() =>
            {
                if (mycardcomponent != null && trans != null)
                {
                    mycardcomponent.transform.Find("Panel").SetTransActive(true);
                    trans.DOKill();
                    trans.gameObject.SetActiveEx(false);
                }
            });
            // The scale tween runs for two thirds of flyTime, so the card reaches 0.8 scale before
            // it arrives. For example, with a flyTime of 0.3 s it reaches that size at 0.2 s.
            trans.GetComponent<RectTransform>().DOScale(new Vector3(0.8f, 0.8f, 1f), flyTime * 2f / 3f);
        }

        /// <summary>
        /// Applies a game-ready message. It stores the landlord seat and wild-card data, deals the
        /// cards to all four seats, and plays a timed opening sequence: counts, an optional
        /// roulette effect, the smallest-card hint and the landlord hat flight. It then sets
        /// canNext and reloads the card-recorder data.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            TALVARIOManager.Instance.dizhuSeatId = gameReady.landlordSeat;
            TALVARIOManager.Instance.wildCard = gameReady.wildCard;
            TALVARIOManager.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);
            mycards = null;
            // Seat ids 1 to 4 map to cards0 to cards3, so seat 3 takes gameReady.cards2.
            if (TALVARIOManager.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (TALVARIOManager.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (TALVARIOManager.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            else if (TALVARIOManager.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
            }
            List<int> mycardsCopy = new List<int>(mycards);

            // Every child under the hand container is deactivated and mycardslist is emptied, so a
            // redeal or reconnect starts from an empty hand instead of appending to stale cards.
            for (int i = 0; i < this.myCardsTran.childCount; i++)
            {
                this.myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear(); // 从新来一遍，把容器清空，放置退出以后进来单数逻辑 reconnect
            var cardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(mycards[i]));
            }
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;

            // Deals seats clockwise starting from the landlord, each 0.05 s later than the
            // previous one. With the landlord on seat 3, i = 0..3 gives tempPos 3, 4, 1, 2 with
            // delays of 0, 0.05, 0.1 and 0.15 s.
            for (int i = 0; i < 4; i++)
            {
                var interval = i * 0.05f;
                int tempPos = (TALVARIOManager.Instance.dizhuSeatId - 1 + i) % 4 + 1;
                const int lastCardNum = 7;
                if (tempPos == TALVARIOManager.Instance.mySeatId)
                {
                    StartCoroutine(SendMyCardStart(mycardsCopy, cardInfoList, interval));
                }
                else if (tempPos == TALVARIOManager.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, interval, lastCardNum));
                }
                else if (tempPos == TALVARIOManager.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, interval, lastCardNum));
                }
                else if (tempPos == TALVARIOManager.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, interval, lastCardNum));
                }
            }
            ShowRoomDesc();
            // This fixed wait spans the staggered deal coroutines before the remaining-count and
            // per-seat numbers are shown. The coroutines themselves are not awaited.
            yield return new WaitForSeconds(2.3f);

            ShowCardNum(gameReady.tileRemainingCount);
            SetCardsNum(gameReady);

            // The roulette effect index depends on where the landlord sits relative to this
            // client: 1 for self, 4 for left, 2 for right, 3 for opposite.
            if (gameReady.shouChuRoulette)
            {
                if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.mySeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 1);
                }
                else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.leftSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 4);
                }
                else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.rightSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 2);
                }
                else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.oppositeSeatId)
                {
                    TALVARIOTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 3);
                }
                SoundMgr.Instance.PlayVoice("jiuping");
                yield return new WaitForSeconds(2.34f);
            }

            // 最小牌显示
            zuixiaopaixianchu.SetActiveEx(true);
            yield return new WaitForSeconds(1);
            zuixiaopaixianchu.SetActiveEx(false);

            // 飞地主帽
            if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.mySeatId)
            {
                // The hat flies to the landlord's player head, and the landlord seat id is passed
                // along with it.
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, TALVARIOManager.Instance.dizhuSeatId);
            }
            else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao, TALVARIOManager.Instance.dizhuSeatId);
            }
            else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao, TALVARIOManager.Instance.dizhuSeatId);
            }
            else if (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao, TALVARIOManager.Instance.dizhuSeatId);
            }
            yield return new WaitForSeconds(1.3f);
            // Once the opening sequence ends, canNext is released. The three out-card recorder
            // lists are cleared, the server's card note is installed, and an event asks the
            // recorder UI to refresh.
            canNext = true;
            //遍历每个玩家 抓牌记牌器数据重新获取
            Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
            Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
        }

        /// <summary>
        /// Lazily creates the shared fly card from _cardPrefab under sendCardTrans, at 0.3 scale
        /// with its back showing. Every read activates it, including reads made only to hide it.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, this.sendCardTrans);
                    _flyObj.transform.LocalNormalize();
                    _flyObj.TryAddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                _flyObj.SetActiveEx(true);
                return _flyObj;
            }
        }

        /// <summary>
        /// This getter is the same lazy fly card as flyObj, but a separate instance for the right
        /// seat, so opponents' deals don't fight over the shared one.
        /// </summary>
        public GameObject rightFlyObj
        {
            get
            {
                if (_rightFlyObj == null)
                {
                    _rightFlyObj = Instantiate(_cardPrefab, this.sendCardTrans);
                    _rightFlyObj.transform.LocalNormalize();
                    _rightFlyObj.TryAddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                _rightFlyObj.SetActiveEx(true);
                return _rightFlyObj;
            }
        }

        /// <summary>
        /// This is the opposite seat's own lazily created fly card. It is built and reactivated on
        /// read in the same way as the others.
        /// </summary>
        public GameObject oppFlyObj
        {
            get
            {
                if (_oppFlyObj == null)
                {
                    _oppFlyObj = Instantiate(_cardPrefab, this.sendCardTrans);
                    _oppFlyObj.transform.LocalNormalize();
                    _oppFlyObj.TryAddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                _oppFlyObj.SetActiveEx(true);
                return _oppFlyObj;
            }
        }

        /// <summary>
        /// This is the left seat's own lazily created fly card. It is built and reactivated on read
        /// in the same way as the others.
        /// </summary>
        public GameObject leftFlyObj
        {
            get
            {
                if (_leftFlyObj == null)
                {
                    _leftFlyObj = Instantiate(_cardPrefab, this.sendCardTrans);
                    _leftFlyObj.transform.LocalNormalize();
                    _leftFlyObj.TryAddComponent<TALVARIOCardEndgameClickable>().SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                _leftFlyObj.SetActiveEx(true);
                return _leftFlyObj;
            }
        }


        /// <summary>
        /// 底牌背面,发牌节点，设置底牌牌背
        /// </summary>
        void InitSendCardTrans()
        {
            // sendCardPosition caches the deal point's world position. StartFly later uses it as
            // the launch point for every card flown into the local hand.
            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;
            UpdateCardBack();
        }

        /// <summary>
        /// 更新牌背
        /// </summary>
        void UpdateCardBack()
        {
            // The card-back skin is applied only when BlueBack carries an Image.
            Image cardBg = cardNumObj.transform.Find("BlueBack").GetComponent<Image>();
            if (cardBg != null)
            {
                TableManager.Instance.ChangeCardBg(cardBg, true);
            }
        }

        //刷新装扮
        void UpdateMyDecoration()
        {
            // For now, a decoration refresh only re-applies the card back.
            UpdateCardBack();//更新牌背
        }

        /// <summary>
        /// 更新桌子和右边玩家的剩余牌的数量提示
        /// </summary>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            // 27 is the fallback count kept for any opponent seat whose index is not matched in
            // the loop below.
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;

            // The list index is seat id minus 1, so a left seat id of 2 reads cards1.Count. The
            // local player's seat matches none of the branches and is skipped.
            List<List<int>> all_cards = new List<List<int>> { gameReady.cards0, gameReady.cards1, gameReady.cards2, gameReady.cards3 };
            for (int i = 0; i < all_cards.Count; i++)
            {
                if (i == TALVARIOManager.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = all_cards[i].Count;
                }
                else if (i == TALVARIOManager.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = all_cards[i].Count;
                }
                else if (i == TALVARIOManager.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = all_cards[i].Count;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// 轮转处理，标准中的处理
        /// </summary>
        /// <param name="callNext"></param>
        /// <returns></returns>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            // At the start of a new round the card recorder may show again, and the card maker is
            // reset when the recorder is set to auto-show.
            if (TALVARIOManager.Instance.isNewRound)
            {
                //重置，能否再次出牌
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                //新一轮可以开启自动开启
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }
            // The countdown uses opTime for this client's own turn and seenTime when watching
            // another seat.
            this.nextTime = 0;
            if (callNext.seatId == TALVARIOManager.Instance.mySeatId)
            {
                this.nextTime = callNext.opTime;
            }
            else
            {
                this.nextTime = callNext.seenTime;
            }

            if (callNext.seatId == TALVARIOManager.Instance.mySeatId)
            {
                TALVARIOManager.Instance.isMyOutTurn = true;
                // The hint cycle restarts from the first hint, and TempSetOpTime stamps when this
                // turn began.
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                // On a new round every seat's played cards are cleared after a 0.5 s pause, and
                // the local player gets the operation panel. Mid-round, only this seat's previous
                // play is cleared.
                if (TALVARIOManager.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(TALVARIOManager.Instance.isNewRound, nextTime, TALVARIOManager.Instance.canCatchCardsServer);
                }
                else
                {
                    // When canCatchCardsServer is 1, the tip card comes from the server's stat
                    // instead of local hint logic.
                    if (TALVARIOManager.Instance.canCatchCardsServer == 1)
                    {
                        tipCard = callNext.stat.qwwesTipCard; // 特殊玩法，不走C#的提示逻辑，由服务端返回提示的牌
                    }
                    myoperaCom.ClearOutCards();
                    // Controls appear only when autoPass is 0. The hand is then checked against
                    // the table's top card, and when canCatchCardsServer is 0 the can't-afford
                    // image is switched on.
                    if (TALVARIOManager.Instance.autoPass == 0)
                    {
                        myoperaCom.OpreateNextCard(TALVARIOManager.Instance.isNewRound, nextTime, TALVARIOManager.Instance.canCatchCardsServer);
                        CheckHandCardsTie(callNext.stat.topcard, callNext.stat.topCardTypeId, callNext.stat.topBombTypeId);
                        if (TALVARIOManager.Instance.canCatchCardsServer == 0)
                        {
                            bottomCom.SetImgCantAffordState(true);
                        }
                    }
                }
            }
            else if (callNext.seatId == TALVARIOManager.Instance.leftSeatId)
            {
                // Other seats follow the same pattern. On a new round they wait 0.5 s and clear
                // every seat, and mid-round they clear only the acting seat. The countdown is
                // shown only when autoPass is 0.
                if (TALVARIOManager.Instance.isNewRound)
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
                    if (TALVARIOManager.Instance.autoPass == 0)
                    {
                        leftoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == TALVARIOManager.Instance.rightSeatId)
            {
                if (TALVARIOManager.Instance.isNewRound)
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
                    if (TALVARIOManager.Instance.autoPass == 0)
                    {
                        rightoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == TALVARIOManager.Instance.oppositeSeatId)
            {
                if (TALVARIOManager.Instance.isNewRound)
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
                    if (TALVARIOManager.Instance.autoPass == 0)
                    {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            // canNext is released on every branch, including when no seat id matched.
            canNext = true;
        }

        /// <summary>
        /// Plays the end-of-hand presentation in timed stages: it reveals opponents' leftover
        /// cards, grays all hands, shows animations for zero-score losers, and, when
        /// trickSettleIsFinal is set, plays the multiplier, pile-card and chip settlement. It then
        /// plays the win or lose audio and the settlement effects, hands off to TALVARIOJiesuanMgr,
        /// and sets canNext.
        /// </summary>
        private IEnumerator GameWinHandler()
        {
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            // 胜利时隐藏托管
            TuoguanStateSet(false);

            // 输赢剩余牌亮牌
            List<int> cards = TALVARIOManager.Instance.gameWinData.cards[TALVARIOManager.Instance.mySeatId - 1];
            // gameWinData.cards is indexed by seat id minus 1. The local seat's leftover cards are
            // only cleared from its out-card area, while each opponent's leftovers are laid out
            // there as a final play.
            if (cards != null && cards.Count > 0)
            {
                myoperaCom.ClearOutCards();
            }
            cards = TALVARIOManager.Instance.gameWinData.cards[TALVARIOManager.Instance.rightSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(cards, cards, _cardPrefab_M, 0, 0, islast: true);
            }
            cards = TALVARIOManager.Instance.gameWinData.cards[TALVARIOManager.Instance.leftSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(cards, cards, _cardPrefab_M, 0, 0, islast: true);
            }
            cards = TALVARIOManager.Instance.gameWinData.cards[TALVARIOManager.Instance.oppositeSeatId - 1];
            if (cards != null && cards.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(cards, cards, _cardPrefab_M, 0, 0, islast: true);
            }

            // 爆炸
            TALVARIOTableFxCtrl.Instance.PlayFx_PlayJueSha(transform.Find("BottomParent/FxPai"), 0.1f);
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            oppositeoperaCom.GrayOutAllCard();

            yield return new WaitForSeconds(1.33f);
            // A seat gets the animation only when its score is 0 and it is not finalWinSeatId. The
            // opposite seat's animation plays directly on its head's Spine skeleton and is hidden
            // after 1.33 s.
            if (myPlayerHead.curScore == 0 && TALVARIOManager.Instance.mySeatId != finalWinSeatId)
            {
                myoperaCom.ShowGuangtouAnim();
            }
            if (leftPlayerHead.curScore == 0 && TALVARIOManager.Instance.leftSeatId != finalWinSeatId)
            {
                leftoperaCom.ShowGuangtouAnim();
            }
            if (rightPlayerHead.curScore == 0 && TALVARIOManager.Instance.rightSeatId != finalWinSeatId)
            {
                rightoperaCom.ShowGuangtouAnim();
            }
            if (oppositePlayerHead.curScore == 0 && TALVARIOManager.Instance.oppositeSeatId != finalWinSeatId)
            {
                var ske = oppositePlayerHead.transform.Find("ske").GetComponent<Spine.Unity.SkeletonGraphic>();
                ske.gameObject.SetActiveEx(true);
                ske.AnimationState.SetAnimation(0, "guangtou", false);
                GameCommon.DelayExecute(1.33f, (obj) =>
                 {
                     ske.gameObject.SetActiveEx(false);
                 });
            }
            yield return new WaitForSeconds(1.33f);

            /**** 普通模式还是决胜模式情况下的番薯筹码爆炸等逻辑 ***/
            if (trickSettleIsFinal)
            {
                // specialSeatAddMultiList is read by seat id minus 1 for all four seats. The local
                // seat uses this class's OutCardScoreFly, and the others use their operation
                // components.
                if (TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList != null && TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList.Count > 0)
                {
                    OutCardScoreFly(TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList[TALVARIOManager.Instance.mySeatId - 1]);
                    leftoperaCom.OutCardScoreFly(TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList[TALVARIOManager.Instance.leftSeatId - 1]);
                    rightoperaCom.OutCardScoreFly(TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList[TALVARIOManager.Instance.rightSeatId - 1]);
                    oppositeoperaCom.OutCardScoreFly(TALVARIOManager.Instance.gameWinData.specialSeatAddMultiList[TALVARIOManager.Instance.oppositeSeatId - 1]);
                    yield return new WaitForSeconds(1.33f);
                }
                // 有牌被吸进牌堆，目前只有虾饼跟丢包
                if (TALVARIOManager.Instance.gameWinData.specialTableCards != null && TALVARIOManager.Instance.gameWinData.specialTableCards.Count > 0)
                {
                    for (int i = 0; i < TALVARIOManager.Instance.gameWinData.specialTableCards.Count; i++)
                    {
                        // Pile cards are queued for GameWinFlyCardFromCardPile. The wait grows by
                        // 0.3 s per card plus 1.3 s, so 4 cards wait 2.5 s.
                        gameWinPileScoreQueue.Enqueue(TALVARIOManager.Instance.gameWinData.specialTableCards[i]);
                    }
                    StartCoroutine(GameWinFlyCardFromCardPile());
                    yield return new WaitForSeconds(TALVARIOManager.Instance.gameWinData.specialTableCards.Count * 0.3f + 1.3f);
                }

                // 爆炸飞筹码
                DoFlyGuangDian(scoreEff.transform, finalWinSeatId, false, true, finalWinLoseChips);
                yield return new WaitForSeconds(1.33f);

                // EndBomb and TrickSettleScoreFly are yielded as nested coroutines, so the chip
                // explosion and score flight finish in order before heads are disabled.
                yield return _chipBagCom.EndBomb(finalWinSeatId, finalLoseSeatIds, finalWinLoseChips);
                yield return new WaitForSeconds(1.3f);
                yield return TrickSettleScoreFly(finalWinLoseChips, true);
            }
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            yield return new WaitForSeconds(1f);

            Singleton<UpdateUserData>.Instance.SendMsg_UserInfo();
            bool isWin = (TALVARIOManager.Instance.dizhuSeatId == TALVARIOManager.Instance.mySeatId) == (TALVARIOManager.Instance.gameWinData.dizhuwin == 1);
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            SoundMgr.Instance.PlayVoice(isWin ? "victory" : "failure");
            yield return new WaitForSeconds(1f);

            // 王炸时延迟
            float delayTime = 0f;
            // The extra wait applies only when the winning stat's topCardTypeId is 14.
            if (TALVARIOManager.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                delayTime = 1.5f;
            }
            yield return new WaitForSeconds(delayTime);

            // 飞红包/金币谢谢惠顾 sjt第三版设计中不爆金币
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            yield return PlayJiesuanEffect(TALVARIOManager.Instance.gameWinData.roleEffects);

            TALVARIOJiesuanMgr.Instance.ParseMsgGameWin();
            canNext = true;
        }

        /// <summary>
        /// self出牌时清除加判分，出牌人或旁观者都执行
        /// </summary>
        /// <param name="score">加判分值</param>
        public void OutCardScoreFly(int score)
        {
            // A score of 0 plays nothing. Any other value only enables the effect, because the
            // amount flown for each card comes from that card's rank.
            if (score == 0)
                return;

            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                var myCardCom = myCardsTran.GetChild(i).GetComponent<TALVARIOCardEndgameClickable>();
                // Only active hand cards are scanned. The rank is cardnum mod 13, so cardnum 17
                // gives 4 and flies 5, and cardnum 22 gives 9 and flies 10.
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    int cardnum = myCardCom.cardnum % 13;
                    if (cardnum == 4 || cardnum == 9 || cardnum == 12) // 判分牌:5,10,k
                    {
                        // A clone is animated on this view's transform at the card's world
                        // position, so the real hand card is left in place.
                        var copyTran = Instantiate(myCardCom.transform, transform);
                        copyTran.position = myCardCom.transform.position;
                        var card = copyTran.GetComponent<TALVARIOCardEndgameClickable>();
                        card.transform.Find("Panel").DOLocalMove(SELECTED_POS, 0.5f);
                        // The clone's Panel rises to SELECTED_POS over 0.5 s, then shrinks to zero
                        // over 0.3 s. The glow flight starts 0.1 s after the shrink begins, at 0.6
                        // s, while the shrink is still running.
                        Sequence seque = DOTween.Sequence();
                        seque.AppendInterval(0.5f);
                        seque.AppendCallback(() =>
                        {
                            card.transform.Find("Panel").DOScale(Vector3.zero, 0.3f);
                        });
                        seque.AppendInterval(0.1f);
                        seque.AppendCallback(() =>
                        {
                            int tempScore = 0;
                            if (cardnum == 4)
                                tempScore = 5;
                            else
                                tempScore = 10;

                            DoFlyGuangDian(card.transform.Find("Panel"), 0, true, false, null, 0, tempScore);
                        });
                    }
                }
            }
        }
        #endregion
    }
}
