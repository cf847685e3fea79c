/*
 * Runs the hand-card side of a four-seat card table view. GameReadyHandler records the landlord
 * seat and wild cards on the GDYManager singleton, flies the landlord marker, picks this client's
 * cards by seat id, staggers the deal per seat and then publishes card counts and a GDY_GAME_READY
 * event. NextHandler reacts to turn messages by clearing and refilling each seat's out-card area.
 * GameWinHandler lays out the remaining hands and plays the closing effects before handing off to
 * settlement. Each of these three coroutines sets canNext to true as its last step. The helpers
 * reuse existing child cards under a parent by index and instantiate from _cardPrefab only for the
 * shortfall, sharing perBombValue, isShowAnCardSign, mycardZhaDict and mycardslist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class GuideUITableGDY : UITableBaseView
    {
        #region 斗地主Card位置初始化

        /// <summary>
        /// Coroutine for the game-ready message. The manager fields are written before the first
        /// yield, so they are already set while the marker flies and the cards are dealt.
        /// </summary>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            MonoSingleton<GDYManager>.Instance.dizhuSeatId = gameReady.landlordSeat;
            MonoSingleton<GDYManager>.Instance.wildCard = gameReady.wildCard;
            // Copied into a new HashSet, so duplicate ids in gameReady.allWildSet collapse into
            // one entry and later membership checks are set lookups.
            MonoSingleton<GDYManager>.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);
            // At most one branch fires. A landlord seat that matches none of the four seat ids
            // plays no marker animation, and dealing still goes ahead.
            if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao, MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao, MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao, MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
			
            // Fixed 1.3 second pause between the marker animation and the start of the deal.
            yield return new WaitForSeconds(1.3f);
            mycards = null;
            // Seat ids are 1-based: seat 1 takes cards0, seat 2 cards1, seat 3 cards2 and seat 4
            // cards3. For any other id mycards stays null and the list copy below throws
            // ArgumentNullException.
            if (MonoSingleton<GDYManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<GDYManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<GDYManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            else if (MonoSingleton<GDYManager>.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
            }
            // A separate list, so changes SendMyCardStart makes to the list it receives do not
            // reach mycards itself.
            List<int> copyCards = new List<int>(mycards);

			
            // Old card objects are hidden rather than destroyed, so later layout code can reuse
            // them by child index.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
			

            // mycardslist is emptied before the deal. The CardInfo list keeps the same order as
            // mycards.
            mycardslist.Clear();
            List<CardInfo> myCardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                myCardInfoList.Add(new CardInfo(mycards[i]));
            }

            // The grid cell size is set to wideSpace before any card is dealt into myCardsTran.
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
            // Deals in seat order starting from the landlord, wrapping 4 back to 1. With
            // dizhuSeatId 3: i=0 gives (3-1+0)%4+1=3, i=1 gives 4, i=2 gives (3-1+2)%4+1=1 and i=3
            // gives 2. Each seat starts 0.05 seconds after the previous one. The coroutines run
            // side by side and are not awaited here.
            for (int i = 0; i < 4; i++)
            {
                float timeOffset = i * 0.05f;
                int seatId = (MonoSingleton<GDYManager>.Instance.dizhuSeatId - 1 + i) % 4 + 1;
                // The landlord seat (i == 0) is dealt 6 cards and the others 5. The count only
                // reaches SendOtherCardStart, because this client's own seat receives its full
                // card list.
                int cardCount = i == 0 ? 6 : 5;
                if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    StartCoroutine(SendMyCardStart(copyCards, myCardInfoList, timeOffset));
                }
                else if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, timeOffset, cardCount));
                }
                else if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, timeOffset, cardCount));
                }
                else if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, timeOffset, cardCount));
                }
            }
			
            // A single fixed 2.3 second wait covers all the deal coroutines started above. If they
            // take longer, the counts and the event below arrive before the animations finish.
            yield return new WaitForSeconds(2.3f);
            ShowCardNum(gameReady.tileRemainingCount);
            // Shows the real hand sizes of the other three seats, taken from the message.
            SetCardsNum(gameReady);
            // Stores the message's card-note list by reference on CardPlayerMgr.
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
			
            EventCenter.Instance.SendEvent(DDZEventEnum.GDY_GAME_READY);
            canNext = true;
        }

        #region 发牌

        /// <summary>
        /// Lazily builds a back-facing card at 0.3 scale under sendCardTrans on first read and
        /// returns the same object afterwards. Unity's overloaded null check also rebuilds it if
        /// the object was destroyed. sendCardTrans must already be set by InitSendCardTrans. The
        /// three properties below follow the same pattern, each with its own field.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = GameObject.Instantiate(_cardPrefab, sendCardTrans);
                    UnityExtension.LocalNormalize(_flyObj.transform);
                    var clickCsharp = _flyObj.AddComponent<GDYCardEndgameClickable>();
                    clickCsharp.SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _flyObj;
            }
        }

        /// <summary>
        /// Same lazy build as flyObj. This is the fly card passed for the right seat during the
        /// deal.
        /// </summary>
        public GameObject rightFlyObj
        {
            get
            {
                if (_rightFlyObj == null)
                {
                    _rightFlyObj = GameObject.Instantiate(_cardPrefab, sendCardTrans);
                    UnityExtension.LocalNormalize(_rightFlyObj.transform);
                    var clickCsharp = _rightFlyObj.AddComponent<GDYCardEndgameClickable>();
                    clickCsharp.SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _rightFlyObj;
            }
        }

        /// <summary>
        /// Same lazy build as flyObj. This is the fly card passed for the opposite seat during the
        /// deal.
        /// </summary>
        public GameObject oppFlyObj
        {
            get
            {
                if (_oppFlyObj == null)
                {
                    _oppFlyObj = GameObject.Instantiate(_cardPrefab, sendCardTrans);
                    UnityExtension.LocalNormalize(_oppFlyObj.transform);
                    var clickCsharp = _oppFlyObj.AddComponent<GDYCardEndgameClickable>();
                    clickCsharp.SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _oppFlyObj;
            }
        }

        /// <summary>
        /// Same lazy build as flyObj. This is the fly card passed for the left seat during the
        /// deal.
        /// </summary>
        public GameObject leftFlyObj
        {
            get
            {
                if (_leftFlyObj == null)
                {
                    _leftFlyObj = GameObject.Instantiate(_cardPrefab, sendCardTrans);
                    UnityExtension.LocalNormalize(_leftFlyObj.transform);
                    var clickCsharp = _leftFlyObj.AddComponent<GDYCardEndgameClickable>();
                    clickCsharp.SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }
                return _leftFlyObj;
            }
        }
        #endregion


        /// <summary>
        /// Must run before any fly-card property is read, since they all parent under
        /// sendCardTrans. If the "BlueBack/SendCards" path is missing, Find returns null and
        /// reading position throws.
        /// </summary>
        private void InitSendCardTrans() {
            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;
        }

        #endregion

        /// <summary>
        /// The list index equals seat id minus 1. Each other seat's count defaults to 27 and is
        /// replaced by its list size when a seat id matches. For example, leftSeatId 2 matches i ==
        /// 1 and takes cards1.Count. The local seat's list is never read here.
        /// </summary>
        void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;
            List<List<int>> lists = new List<List<int>>();
            lists.Add(gameReady.cards0);
            lists.Add(gameReady.cards1);
            lists.Add(gameReady.cards2);
            lists.Add(gameReady.cards3);
            for (int i = 0; i < lists.Count; i++)
            {
                List<int> list = lists[i];
                if (i == MonoSingleton<GDYManager>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = list.Count;
                }
                else if (i == MonoSingleton<GDYManager>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = list.Count;
                }
                else if (i == MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = list.Count;
                }
            }
            // Pushes the three counts to the per-seat widgets after all four lists have been
            // checked.
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }


        /// <summary>
        /// Coroutine for a turn message. On a new round it waits 0.5 seconds, then clears every
        /// seat's out-card area before showing the active seat's controls. Otherwise it clears only
        /// the active seat's area and shows its controls only when autoPass is 0.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            //新的一轮先清除所有记录
            if (MonoSingleton<GDYManager>.Instance.isNewRound) {
                // The recorder is allowed to show on every new round, but its contents are reset
                // only when auto-show is on.
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow) {
                    topCom.cardMakerCom.ResetCardMaker();
                }
			}
            // The local player gets opTime as the budget and other seats get seenTime. For
            // example, opTime 15 and seenTime 10 give 15 on my turn and 10 otherwise.
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }
            if (callNext.seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
            {

                MonoSingleton<GDYManager>.Instance.isMyOutTurn = true;
                #region 打牌计时
                // tipIndex is reset and the local clock is stamped, giving later code a start
                // point for measuring time spent in this turn.
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;

                #endregion
                if (MonoSingleton<GDYManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<GDYManager>.Instance.isNewRound,nextTime, MonoSingleton<GDYManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // A new tipCard is taken from the message only when canCatchCardsServer is 1.
                    // Otherwise the previous tipCard stays in place.
                    if (MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 1)
                    {
                        this.tipCard = callNext.stat.gdyTipCard;
                    }
                    myoperaCom.ClearOutCards();
                    if (MonoSingleton<GDYManager>.Instance.autoPass==0) {
                        myoperaCom.OpreateNextCard(MonoSingleton<GDYManager>.Instance.isNewRound,nextTime, MonoSingleton<GDYManager>.Instance.canCatchCardsServer);
                        // When the server reports 0, the can't-beat image is shown next to the
                        // normal turn controls.
                        if (MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 0) {
                            bottomCom.SetImgCantAffordState(true);       
                        }
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                if (MonoSingleton<GDYManager>.Instance.isNewRound)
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass==0) {
                        leftoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<GDYManager>.Instance.isNewRound)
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass==0) {
                        rightoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<GDYManager>.Instance.isNewRound)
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass==0) {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            // Also reached when seatId matches none of the four seats. In that case nothing on the
            // table changes.
            canNext = true;
        }

        /// <summary>
        /// Coroutine for end of game. Each seat's leftover cards come from gameWinData.cards[seatId
        /// - 1]. A null or empty list plays the "dawanla" effect on that seat's head instead of
        /// laying out cards. All hands are then grayed, and the closing effects, chip results and
        /// sounds play before settlement is parsed.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            MonoSingleton<GDYManager>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            TuoguanStateSet(false);
            List<int> cardlist1 = MonoSingleton<GDYManager>.Instance.gameWinData.cards[MonoSingleton<GDYManager>.Instance.mySeatId - 1];
            if (cardlist1 != null && cardlist1.Count > 0)
            {
                myoperaCom.ClearOutCards();
                // The local seat uses an overload that also takes mycards and mycardslist. Other
                // seats pass their leftover list twice.
                myoperaCom.OutCardsHandler(cardlist1,mycards ,mycardslist, _cardPrefab_M, 0, 0, "", 0, 0, true,1);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f);
            }

            List<int> cardlist2 = MonoSingleton<GDYManager>.Instance.gameWinData.cards[MonoSingleton<GDYManager>.Instance.rightSeatId - 1];
            if (cardlist2 != null && cardlist2.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(cardlist2, cardlist2, _cardPrefab_M, 0, 0, "", 0,0,true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f);
            }

            List<int> cardlist3 = MonoSingleton<GDYManager>.Instance.gameWinData.cards[MonoSingleton<GDYManager>.Instance.leftSeatId - 1];
            if (cardlist3 != null&&cardlist3.Count>0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(cardlist3, cardlist3, _cardPrefab_M, 0, 0, "", 0,0,true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f);
            }

            List<int> cardlist4 = MonoSingleton<GDYManager>.Instance.gameWinData.cards[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1];
            if (cardlist4 != null && cardlist4.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(cardlist4, cardlist4, _cardPrefab_M, 0, 0, "", 0,0,true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2f);
            }
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            oppositeoperaCom.GrayOutAllCard();

            // closeDoors holds seat ids. Exactly 3 entries play one shared effect at
            // BottomParent/FxPai with the "guanmen3" voice. Any other non-zero count plays an
            // effect on each listed head (my=1, right=2, opposite=3, left=4) and the "guanmen1"
            // voice once per entry. Any non-empty list also sends DEALER_DISPLAY_SPRING.
            List<int> closeDoors = MonoSingleton<GDYManager>.Instance.gameWinData.closeDoor;
            if (closeDoors.Count > 0)
            {
                if (closeDoors.Count == 3)
                {
                    GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(transform.Find("BottomParent/FxPai"), 0);
                    SoundMgr.Instance.PlayVoice("guanmen3");
                }
                else
                {
                    foreach (var seatId in closeDoors)
                    {
                        if (seatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(leftPlayerHead.userAvatar, 4);
                        }
                        if (seatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(rightPlayerHead.userAvatar, 2);
                        }
                        if (seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(oppositePlayerHead.userAvatar, 3);
                        }
                        if (seatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(myPlayerHead.userAvatar, 1);
                        }
                        SoundMgr.Instance.PlayVoice("guanmen1");
                    }
                }
                EventCenter.Instance.SendEvent(DDZEventEnum.DEALER_DISPLAY_SPRING);
            }

            // 1.33 second pause before the chip results appear.
            yield return new WaitForSeconds(1.33f);


            // The variable names do not match the seats they read. leftPlayerChip holds the
            // opposite seat's entry and goes to oppositeoperaCom, and rightPlayerChip holds the
            // left seat's entry and goes to leftoperaCom. Each widget therefore still shows its
            // own seat's value, indexed by seat id minus 1.
            long leftPlayerChip = MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1];
            long rightPlayerChip = MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.leftSeatId - 1];
            long oppnentPlayerChip = MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.rightSeatId - 1];
            long myPlayerChip = MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.mySeatId - 1];

            StartCoroutine(myoperaCom.ShowFinalWinLose(myPlayerChip));
            StartCoroutine(rightoperaCom.ShowFinalWinLose(oppnentPlayerChip));
            StartCoroutine(oppositeoperaCom.ShowFinalWinLose(leftPlayerChip));
            StartCoroutine(leftoperaCom.ShowFinalWinLose(rightPlayerChip));
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            yield return new WaitForSeconds(1f);
            bool isDizhuWin = (MonoSingleton<GDYManager>.Instance.dizhuSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                == (MonoSingleton<GDYManager>.Instance.gameWinData.dizhuwin == 1);
            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false);
            SoundMgr.Instance.PlayVoice(isDizhuWin ? "victory" : "failure");
            yield return new WaitForSeconds(1);

            float waitspringfly = 0f;
            // Type id 14 adds 1.5 seconds, and the bullet-reward flag adds another 1.5. The total
            // wait before settlement is 3.33 seconds, up to 6.33 with both.
            if (MonoSingleton<GDYManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                //春天牌型时间
                waitspringfly = 1.5f;
            }
            yield return new WaitForSeconds(waitspringfly);
			
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            // Settlement is parsed before DZ_ENDGAME_COMPLETE is sent, so listeners of that event
            // run after parsing.
            GDYJiesuanMgr.Instance.ParseMsgGameWin();

            EventCenter.Instance.SendEvent(DDZEventEnum.DZ_ENDGAME_COMPLETE);
            canNext = true;
        }

        /// <summary>
        /// Two passes over the active children. The first clears the bomb, hidden-card and gray
        /// marks and makes each card clickable. The second tags bomb groups and the landlord's
        /// hidden card. Inactive children are left untouched in both passes.
        /// </summary>
        private void ResetMyCards(Transform ptrans)
        {
            for (int j = 0; j < ptrans.childCount; j++)
            {
                if (!ptrans.GetChild(j).gameObject.activeSelf)
                {
                    continue;
                }
                GDYCardEndgameClickable ccom = ptrans.GetChild(j).GetComponent<GDYCardEndgameClickable>();
                ccom.SetZhaShow(false);
                ccom.SetAnCardShow(false);
                ccom.SetCardGray(false);
                ccom.SetCanClick(true);
                // These flags are reset inside the loop, so they are reset only when at least one
                // child is active. Otherwise the values from the previous call carry into the
                // second pass.
                perBombValue = -1;
                isShowAnCardSign = false;
            }

            //地主地牌
            bool isDizhu = MonoSingleton<GDYManager>.Instance.mySeatId == MonoSingleton<GDYManager>.Instance.dizhuSeatId;
            for (int j = 0; j < ptrans.childCount; j++)
            {
                GDYCardEndgameClickable ccom = ptrans.GetChild(j).GetComponent<GDYCardEndgameClickable>();
                if (ccom.gameObject.activeSelf)
                {
                    // perBombValue remembers only the last tagged key, so just the first of
                    // adjacent same-key cards gets the tag. For example, keys 5,5,5,5,7 with 5 in
                    // mycardZhaDict tag only the first 5, showing mycardZhaDict[5].Count.
                    // Non-adjacent repeats of a key are tagged again.
                    int cardKey = GDYCardHelperVersion2.GetCardKey(ccom.cardnum);
                    if (mycardZhaDict.ContainsKey(cardKey) && perBombValue != cardKey)
                    {
                        ccom.SetZhaShow(true);
                        List<int> lists = mycardZhaDict[cardKey];
                        ccom.SetZhaText(lists.Count);
                        perBombValue = cardKey;
                    }

                    // For players other than the landlord, only the first active card equal to
                    // dizhuCardNum gets the hidden-card mark, because isShowAnCardSign blocks any
                    // further matches.
                    if (!isDizhu && ccom.cardnum == MonoSingleton<GDYManager>.Instance.dizhuCardNum && !isShowAnCardSign)
                    {
                        isShowAnCardSign = true;
                        ccom.SetAnCardShow(true);
                    }
                }

            }
        }

        /// <summary>
        /// Deselects every child, active or not. Only cards equal to dizhuCardNum change state:
        /// canClick false grays them and makes them unclickable, and true restores them.
        /// </summary>
        private void SetCardClickState(Transform ptrans,bool canClick) {
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    GDYCardEndgameClickable ccom = ptrans.GetChild(j).GetComponent<GDYCardEndgameClickable>();
                    ccom.SetSelected(false, false);
                    if (ccom.cardnum == MonoSingleton<GDYManager>.Instance.dizhuCardNum) {
                        ccom.SetCardGray(!canClick);
                        ccom.SetCanClick(canClick);
                    }
                }
            }
        }


        /// <summary>
        /// Builds one card under the given parent with its "Panel" child hidden. Pointer handlers
        /// are wired only for cards under myCardsTran. Reused children keep the handlers from when
        /// they were built, so this must not be called again for a card that already exists.
        /// </summary>
        private GDYCardEndgameClickable CreateHandCard(Transform handCardsTrans)
        {
            Transform card = GameObject.Instantiate(this._cardPrefab, handCardsTrans).transform;
            UnityExtension.LocalNormalize(card);
            var ccom = card.gameObject.AddComponent<GDYCardEndgameClickable>();
            ccom.transform.Find("Panel").SetTransActive(false);
            if (handCardsTrans == this.myCardsTran)
            {
                EventTriggerListener.GetListener(ccom.gameObject).onPointerDown += OnPointerDown_Handler;
                EventTriggerListener.GetListener(ccom.gameObject).onPointerUp += OnPointerUp_Handler;
                EventTriggerListener.GetListener(ccom.gameObject).onPointerEnter += OnPointerEnter_Handler;
            }
            ccom.SetSelected(false, false);
            return ccom;
        }


        /// <summary>
        /// Returns exactly num components. It reuses the first children by index and creates the
        /// rest. For example, childCount 3 and num 5 reuse children 0–2 and create two more.
        /// Children past num are ignored, and no card here is activated or given a face.
        /// </summary>
        List<GDYCardEndgameClickable> GetHandCardList(Transform handCardsTrans, int num)
        {
            List<GDYCardEndgameClickable> list = new List<GDYCardEndgameClickable>();
            for (int i = 0; i < num; i++)
            {
                GDYCardEndgameClickable ccom;
                if (i < handCardsTrans.childCount)
                {
                    ccom = handCardsTrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    ccom = CreateHandCard(handCardsTrans);
                }
                list.Add(ccom);
            }
            return list;
        }

        /// <summary>
        /// Reveals one card face every 0.1 seconds, so 10 cards take about a second. It reads
        /// children by index, so ptrans must already hold at least cardInfoList.Count children.
        /// savelist is appended to, not cleared.
        /// </summary>
        IEnumerator ShowCardsFront(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist)
        {
            int i = 0;
            while (i < cardInfoList.Count)
            {
                GDYCardEndgameClickable ccom = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                savelist.Add(ccom);
                ccom.SetBackShow(false);
                ccom.SetCardInfoByNum(cardInfoList[i].ServerNum, true);
                ccom.gameObject.SetActive(true);
                ccom.ResetLocalPosition();
                ccom.SetSelected(false, false);
                ccom.transform.Find("Panel").SetTransActive(true);
                yield return new WaitForSeconds(0.1f);
                i++;
            }
        }

        /// <summary>
        /// Returns early on a null list or missing prefab. Otherwise it hides the old hand and
        /// rebuilds savelist in cardInfoList order, reusing children and creating any shortfall.
        /// With no baseCardInfoList, each card is reset to a face-up resting state. With one, only
        /// matching cards are touched in that block.
        /// </summary>
        void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<GDYCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
        {
            if (cardInfoList == null || this._cardPrefab == null)
            {
                return;
            }
            HideAllMyCards();
            savelist.Clear();
            int mySeatId = MonoSingleton<GDYManager>.Instance.mySeatId;
            int dizhuSeatId = MonoSingleton<GDYManager>.Instance.dizhuSeatId;
            GDYCardEndgameClickable ccom;
            List<int> lists = new List<int>();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    ccom = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    ccom = CreateHandCard(ptrans);
                }

                savelist.Add(ccom);
                ccom.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                ccom.SetCardGray(false);
                ccom.gameObject.SetActive(true);

                if (baseCardInfoList == null)
                {
                    ccom.ResetLocalPosition();
                    ccom.SetSelected(false, false);
                    ccom.transform.Find("Panel").SetTransActive(true);
                    ccom.SetBackShow(false);
                }
                else
                {
                    //重排才筛选卡牌并还原
                    for (int k = 0; k < baseCardInfoList.Count; k++)
                    {
                        // Marks up to 4 hand indices whose ServerNum matches an entry in
                        // baseCardInfoList. The matched entry is removed, so duplicate numbers
                        // each claim a different card. For example, base [A,B] with A at index 2
                        // and B at index 7 gives lists [2,7] and leaves base empty. The caller's
                        // list is modified.
                        if (cardInfoList[i].ServerNum == baseCardInfoList[k].ServerNum && lists.IndexOf(i) == -1 && lists.Count < 4)
                        {
                            ccom.SetSelected(false, false);
                            ccom.transform.Find("Panel").SetTransActive(false);
                            lists.Add(i);
                            baseCardInfoList.RemoveAt(k);
                            break;
                        }
                    }
                }

                int cardRealNum = GDYCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum);
                // The wild tag appears only when initShow is false and the card's point is one of
                // the two wild points. With initShow true it is always cleared.
                if (!initShow)
                {
                    if (cardRealNum == GDYCardAnalyser.WILD_3_POINT || cardRealNum == GDYCardAnalyser.WILD_4_POINT)
                    {
                        ccom.SetWildTagShow(true);
                    }
                    else
                    {
                        ccom.SetWildTagShow(false);
                    }

                }
                else
                {
                    ccom.SetWildTagShow(false);
                }
                ccom.SetDizhuShow(false);
                ccom.SetAnDizhuShow(false);
                ccom.SetZhaShow(false);
                ccom.SetAnCardShow(false);
                perBombValue = -1;
                isShowAnCardSign = false;



            }
            // AddBaseCards starts only in the rebuild-with-base case and runs after this method
            // returns, using the marked indices.
            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, lists));
            }
            //手牌必须要有
            ccom = ptrans.GetChild(ptrans.childCount - 1)?.GetComponent<GDYCardEndgameClickable>();
            // Acts on the last child of ptrans. That can be an old hidden card beyond
            // cardInfoList.Count when the parent already held more children.
            ccom?.SetDizhuShow(false);
            ccom?.SetAnCardShow(false);
        }

        /// <summary>
        /// Checks every child of myCardsTran, including hidden ones, with the same two-point wild
        /// rule as SetCardList.
        /// </summary>
        void SetWildTagForMyCards()
        {
            for (int j = 0; j < this.myCardsTran.childCount; j++)
            {
                GDYCardEndgameClickable ccom = this.myCardsTran.GetChild(j).GetComponent<GDYCardEndgameClickable>();
                int cardRealNum = GDYCardAnalyser.GetPointOfCard(ccom.cardnum);

                if (cardRealNum == GDYCardAnalyser.WILD_3_POINT || cardRealNum == GDYCardAnalyser.WILD_4_POINT)
                {
                    ccom.SetWildTagShow(true);
                }
                else
                {
                    ccom.SetWildTagShow(false);
                }
            }
        }

        /// <summary>
        /// Draws a flashing frame over each run of bomb cards. Old frames are destroyed first, and
        /// Unity removes them at the end of the frame.
        /// </summary>
        void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            for (int j = 0; j < myBombSelectFrameTran.childCount; j++)
            {
                GameObject.Destroy(myBombSelectFrameTran.GetChild(j).gameObject);
            }
            Vector2 cellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float wide = cellSize.x;
            // Frames are 30 units taller than a card. moveSpeed is the distance from one card to
            // the next.
            float height = cellSize.y + 30;
            float moveSpeed = wide + spacing.x;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                Transform cTran = cardsTran.GetChild(i);
                int key = GDYCardHelperVersion2.GetCardKey(cTran.GetComponent<GDYCardEndgameClickable>().cardnum);
                if (mycardZhaDict.ContainsKey(key))
                {
                    // Assumes the cards of a bomb are contiguous starting at i. The run's last
                    // card is i + Count - 1. If that falls beyond the last child, the method
                    // returns and draws no frames for any later runs.
                    int index = i + mycardZhaDict[key].Count - 1;
                    if (index >= cardsTran.childCount)
                    {
                        return;
                    }
                    Transform lTran = cardsTran.GetChild(index);

                    Vector3 lPos = cTran.localPosition;
                    Vector3 rPos = lTran.localPosition;

                    Transform frameTran = GameObject.Instantiate(mySelectFrameTran, ptrans);
                    float changeWith = rPos.x - lPos.x + wide;
                    // A run ending at the last child is measured from the two positions plus one
                    // card width. Any other run uses moveSpeed × Count. For example, cell width
                    // 100 with spacing -40 gives moveSpeed 60, and a run of 4 gets 240 + 22 = 262
                    // wide.
                    if (index != cardsTran.childCount - 1)
                    {
                        changeWith = moveSpeed * mycardZhaDict[key].Count;
                    }
                    changeWith += 22;
                    frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(changeWith, height);
                    // The left edge sits half a card width plus 5 units left of the run's first
                    // card.
                    frameTran.localPosition = new Vector3(lPos.x - wide / 2 - 5, lPos.y, lPos.z);
                    frameTran.gameObject.SetActive(true);
                    Image im = frameTran.GetComponent<Image>();
                    im.color = new Color(im.color.r, im.color.g, im.color.b, 0);
                    // Starts transparent and pulses alpha over 0.5 seconds. Six yoyo loops end
                    // back at alpha 0, and then the frame is destroyed.
                    im.DOColor(new Color(im.color.r, im.color.g, im.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                    {
                        GameObject.Destroy(frameTran.gameObject);
                    });

                    // Jumps to the run's last card so the loop's increment resumes after the whole
                    // bomb.
                    i = index;
                }
            }
        }
    }
}
