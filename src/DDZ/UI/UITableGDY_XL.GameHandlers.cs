/*
 * Runs the table's deal, turn and settlement sequences as coroutines that animate cards and update
 * the seat widgets. GameReadyHandler stores the dealt state on GDYManager_XL, sizes the local hand
 * grid and starts one deal coroutine per seat. SendMyCardStart flies each local card in with
 * StartFly, then flips the cards face up and builds the bomb badges through ResetMyCards.
 * NextHandler and GameWinHandler react to turn and end-of-game messages by seat. Each handler sets
 * canNext to true only after its final wait, so the shared flag is only raised once the whole
 * sequence has played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FMODUnity;
using DDZ.Table;
using QFramework;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public partial class UITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Deals the local hand one card at a time after waitSecs, reusing one shared fly card for
        /// every flight. mycardsCopy is not read here; the hand comes from cardInfoList.
        /// </summary>
        private IEnumerator SendMyCardStart(List<int> mycardsCopy, List<CardInfo> cardInfoList ,float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = true;
            // Walks the list backwards and inserts each card at index 0 of mycardslist and of the
            // sibling order, so both end up in cardInfoList order. For cards [A,B,C] the list
            // grows as [C], then [B,C], then [A,B,C].
            for(int i = cardInfoList.Count - 1;i >= 0;i--){
                var cardInfo = cardInfoList[i];
                GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
                myCardComponent.gameObject.SetActive(true);
                // The card's "Panel" child stays hidden until the fly tween in StartFly lands on
                // it and shows it again.
                myCardComponent.transform.Find("Panel").SetTransActive(false);
                myCardComponent.SetBackShow(true);
                myCardComponent.SetCardInfoByNum(cardInfo.ServerNum);
                SetWildTag(myCardComponent,false);
                mycardslist.Insert(0,myCardComponent);
                myCardComponent.transform.localRotation = Quaternion.identity;
                myCardComponent.transform.SetSiblingIndex(0);//设置牌的层级
                // Waiting three frames gives the enabled grid time to place the new card before
                // StartFly reads its position as the tween target.
                yield return null;
                yield return null;
                yield return null;
                StartFly(myCardComponent,0);
                // Waiting one full flyTime before the next card keeps flights from overlapping,
                // because all of them move the same flyObj.
                yield return new WaitForSeconds(flyTime);
            }
            // The grid is turned off while the cards flip so that layout does not move them
            // mid-rotation; the flips are staggered by 0.1 s each.
            handCardsgrid.enabled = false;
            for(int i = 0;i < mycardslist.Count;i++){
                mycardslist[i].BackDoRotate();
                yield return new WaitForSeconds(0.1f);
            }

            handCardsgrid.enabled = true;
            // Parks the shared fly card far off screen rather than hiding it, so StartFly can
            // reuse it as is.
            flyObj.transform.position = new Vector3(10000f, 10000f, 0);
            if(!TableLogicCtrl.Instance.IsReconnect())
            SetEyeState(0L, true);
            
            // The bomb lookup is built from the int hand before ResetMyCards, which reads
            // mycardZhaDict to decide which cards get a badge.
            mycardZhaDict = GDYCardHelper.FindZhadanList(mycards);
            ResetMyCards(myCardsTran);

        }

        /// <summary>
        /// Resets the shared fly card to the deck position at scale 0.3, then tweens it to the
        /// target card over flyTime. At the same time it grows to 0.8 over two thirds of that time.
        /// The click sound plays even when it returns early. currentTime is not read.
        /// </summary>
        private void StartFly(GDYCardEndgameClickable cardCompnent, int currentTime)
        {
    
            SoundMgr.Instance.PlayVoice("click_cards", null);
            if(flyObj == null) return;
            
            Transform flyTrans = flyObj.transform;

            if (flyTrans == null) return;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyObj.GetComponent<GDYCardEndgameClickable>().SetBackShow(true);

            if (cardCompnent == null) return;
            UnityEngine.Vector3 endValue = cardCompnent.transform.position;
            
            // The completion callback checks again for null because the target or the fly card can
            // be destroyed while the tween runs.
            flyTrans.DOMove(endValue, flyTime).OnComplete(()=>
            {
                
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.transform.Find("Panel").SetTransActive(true);
                    flyTrans.DOKill();
                }
            });
            flyTrans.GetComponent<RectTransform>().DOScale(new UnityEngine.Vector3(0.8f,0.8f,1),flyTime * 2/3);
        }

        /// <summary>
        /// Counts active children of the hand container. activeSelf ignores the parent's state, so
        /// pooled cards that are set inactive are not counted.
        /// </summary>
        private int CheckHandCardsNum()
        {
            int cardsnum = 0;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    cardsnum += 1;
                }
            }
            return cardsnum;
        }

        /// <summary>
        /// Plays the opening sequence: an optional effect for the first player, the marker flying
        /// to the dizhuSeatId head, and then the deal. It waits 2.3 s before filling in counts and
        /// the card recorder. The seat-to-effect index mapping is my 1, right 2, opposite 3, left
        /// 4, and the same mapping is used in GameWinHandler.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = gameReady.landlordSeat;
            MonoSingleton<GDYManager_XL>.Instance.wildCard = gameReady.wildCard;
            // allWildSet is copied into a new HashSet, so later changes to the message list do not
            // affect it.
            MonoSingleton<GDYManager_XL>.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);
            if (gameReady.shouChuRoulette)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 1);
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 4);
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 2);
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 3);
                
                SoundMgr.Instance.PlayVoice("daodan");
                yield return new WaitForSeconds(0.4f);
                SoundMgr.Instance.PlayVoice("daodan_rotate");
                // 0.4 s plus 2.34 s gives the effect about 2.74 s before the marker flight starts.
                yield return new WaitForSeconds(2.34f);
            }
            
            if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao,MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao , MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao,MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao,MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }

            yield return new WaitForSeconds(1.3f);
            // Seats 1 to 4 map to cards0 to cards3. Any other mySeatId leaves mycards null, and
            // the copy on the next statement then throws.
            mycards = null;
            if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == 1 )
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
            }

            List<int> mycardsCopy = new List<int>(mycards);
            // Every child of the hand container is deactivated and mycardslist is emptied, so the
            // deal starts from an empty hand.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            // This spacing is replaced by tempSpace a few lines below, before the grid lays
            // anything out.
            myCardsTran.GetComponent<GridLayoutGroup>().spacing = new Vector2(-100, 0);
            // Destroying the children of sendCardTrans also removes the fly cards created under
            // it. Destroy only takes effect at the end of the frame, so the fields are cleared
            // here and the fly-object getters build new ones on next use.
            for (int i = 0; i < sendCardTrans.childCount; i++)
            {
                UnityEngine.Object.Destroy(sendCardTrans.GetChild(i).gameObject);
            }
            _flyObj = null;
            _rightFlyObj = null;
            _oppFlyObj = null;
            _leftFlyObj = null;
            List<CardInfo> cardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardInfoList.Add(new CardInfo(mycards[i]));
            }
            // Picks the hand scale and overlap from the card count: below 17 cards the scale is 1
            // with spacing -100; 17 to 27 gives 0.8 and -114; 28 to 32 gives 0.745 and -120. From
            // 33 cards up, one more unit of overlap is added per card, so 35 cards give -120 - 3 =
            // -123.
            float temp = 1f;
            float tempSpace = -100f;
            if (cardInfoList.Count >= 17 && cardInfoList.Count <= 27)
            {
                temp = 0.8f;
                tempSpace = -114;
            }
            else if (cardInfoList.Count >= 28 && cardInfoList.Count <= 32)
            {
                temp = 0.745f;
                tempSpace = -120;
            }
            else if (cardInfoList.Count >= 33)
            {
                temp = 0.745f;
                tempSpace = -120 -(cardInfoList.Count - 32)*1;
            }
            var handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            handCardsgrid.spacing = new Vector2(tempSpace, 0);
            myCardsTran.localScale = Vector3.one*temp;
            handCardsgrid.cellSize = wideSpace;
            
            // Starts the four deals in seat order from dizhuSeatId, each 0.05 s after the previous
            // one. With dizhuSeatId 3, i = 0..3 gives seats 3, 4, 1, 2. The coroutines run on
            // their own, and this handler does not wait for them.
            for (int i = 0; i < 4; i++)
            {
                float waitSecs = i * 0.05f;
                int tempSeatID = (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId - 1 + i) % 4 + 1;
                // The dizhuSeatId seat's deal passes 6 as the card count, and the other seats pass
                // 5.
                int cardNum = (i == 0 ? 6 : 5);     //运动最多的牌
                if (tempSeatID == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    StartCoroutine(SendMyCardStart(mycardsCopy , cardInfoList , waitSecs));
                }
                else if (tempSeatID == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj,leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, waitSecs,cardNum));
                }
                else if (tempSeatID == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj,rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, waitSecs,cardNum));
                }
                else if (tempSeatID == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj,oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, waitSecs,cardNum));
                }
            }
            tipCom.ShowRoomDesc();

            // Fixed wait that overlaps the deal coroutines started above; the counts are shown
            // after it whether or not those have finished.
            yield return new WaitForSeconds(2.3f);
            ShowCardNum(gameReady.tileRemainingCount);
            SetCardsNum(gameReady);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            canNext = true;
        }
        
        /// <summary>
        /// Lazily creates the local fly card from _cardPrefab under sendCardTrans, back side shown
        /// at scale 0.3. GameReadyHandler nulls the backing field after destroying sendCardTrans's
        /// children, so the next read builds a fresh one. The other three getters below follow the
        /// same pattern for the other seats.
        /// </summary>
        public  GameObject flyObj {
            get{
                if (_flyObj == null){
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.transform.LocalNormalize();
                    _flyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _flyObj.transform.name = "myFlyObj";
            
                }
                return _flyObj;
            }    
        }

        /// <summary>
        /// Lazily built fly card for the right seat's deal; it is passed to SendOtherCardStart.
        /// </summary>
        public  GameObject rightFlyObj {
            get{
                if (_rightFlyObj == null){
                    _rightFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _rightFlyObj.transform.LocalNormalize();
                    _rightFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _rightFlyObj.transform.name = "rightFlyObj";
                }
                return _rightFlyObj;
            }    
        }
        
        /// <summary>
        /// Lazily built fly card for the opposite seat's deal.
        /// </summary>
        public  GameObject oppFlyObj {
            get{
                if (_oppFlyObj == null){
                    _oppFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _oppFlyObj.transform.LocalNormalize();
                    _oppFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _oppFlyObj.transform.name = "oppFlyObj";
                }
                return _oppFlyObj;
            }    
        }
        
        /// <summary>
        /// Lazily built fly card for the left seat's deal.
        /// </summary>
        public  GameObject leftFlyObj {
            get{
                if (_leftFlyObj == null){
                    _leftFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _leftFlyObj.transform.LocalNormalize();
                    _leftFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _leftFlyObj.transform.name = "leftFlyObj";
                }
                return _leftFlyObj;
            }    
        }
        
        #region 公屏显示剩余牌堆

        /// <summary>
        /// Caches the deck transform and its world position, which StartFly uses as the start point
        /// of every flight. This must run before the first deal, or the fly getters would have no
        /// parent.
        /// </summary>
        private void InitSendCardTrans()
        {
            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;
            UpdateCardBack();
        }
        
        /// <summary>
        /// Applies the current card back to the "BlueBack" image through TableManager. The null
        /// check only covers a missing Image, not a missing child.
        /// </summary>
        private void UpdateCardBack()
        {
            Image blueBack = cardNumObj.transform.Find("BlueBack").GetComponent<Image>();
            if (blueBack != null) 
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(blueBack, true);
            }
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }
        
        #endregion

        /// <summary>
        /// Fills the three opponent card counts from the message lists, which are indexed by seat
        /// minus one. Each count starts at 27 and is overwritten when that seat's list is found.
        /// The local seat's list matches none of the three checks and is skipped. The totals are
        /// then pushed to each seat widget.
        /// </summary>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;
            List<List<int>> cards_list = new List<List<int>>();
            cards_list.Add(gameReady.cards0);
            cards_list.Add(gameReady.cards1);
            cards_list.Add(gameReady.cards2);
            cards_list.Add(gameReady.cards3);
            for (int i = 0; i < cards_list.Count; i++)
            {
                if (i == MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = cards_list[i].Count;
                    continue;
                }

                if (i == MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = cards_list[i].Count;
                    continue;
                }

                if (i == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = cards_list[i].Count;
                    continue;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// Sets up the turn for callNext.seatId. The local seat gets opTime as its timer and every
        /// other seat gets seenTime. On a new round it waits 0.5 s and clears the played cards from
        /// all seats before showing that seat's controls. Otherwise it clears only that seat's
        /// played cards. When autoPass is not 0, it skips the controls entirely.
        /// </summary>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            nextTime = 0;
            if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;  
            }
            
            if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
               
                MonoSingleton<GDYManager_XL>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                // TempSetOpTime records the local clock time at which the local turn began.
                TempSetOpTime = System.DateTime.Now;
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    myoperaCom.OpreateNextCard(MonoSingleton<GDYManager_XL>.Instance.isNewRound, nextTime,MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer);
                }
                else
                {
                    // The tip card is only taken from the message when canCatchCardsServer is 1;
                    // otherwise tipCard keeps its previous value.
                    if (MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer == 1)
                    {
                        tipCard = callNext.stat.gdyTipCard;
                    }
                    myoperaCom.ClearOutCards(true);
                    
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        myoperaCom.OpreateNextCard(MonoSingleton<GDYManager_XL>.Instance.isNewRound, nextTime,MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer);
                        // With canCatchCardsServer equal to 0, the controls are shown together
                        // with the cannot-afford image.
                        if (MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer == 0)
                        {
                            bottomCom.SetImgCantAffordState(true);
                        }
                    }


                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        leftoperaCom.OpreateAll(nextTime);
                    }
                }
                    
            }
            else if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        rightoperaCom.OpreateAll(nextTime);
                    }
                }
                    
            }
            else if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
                    
            }
            canNext = true;
        }

        /// <summary>
        /// Plays the end-of-game sequence. It shows remaining hands on a final win, plays the
        /// close-door effects and each seat's chip result, then the victory or failure sound. After
        /// that come the settlement effects, and the result window opens only when isShowWindow is
        /// set. The waits add up to 1.33 s, then 1 s, 1 s, an optional 1.5 s twice, and then
        /// PlayJiesuanEffect.
        /// </summary>
        private IEnumerator GameWinHandler(TableCallGameWin gameWin, bool isFinalGameWin)
        {
            MonoSingleton<GDYManager_XL>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(199);
            // Auto-play is turned off only when the local seat is listed in settleSeatIds.
            if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
            {
                TuoguanStateSet(false);
            }

            if (isFinalGameWin)
            {
                topCom.ForShowJiesuan();

                // gameWin.cards is indexed by seat minus one. Each seat's remaining cards are laid
                // out only when its list is non-null and non-empty, and the effect plays for each
                // seat in settleSeatIds.
                List<int> result = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1];
                if (result != null && result.Count > 0)
                {
                    myoperaCom.ClearOutCards(true);
                    myoperaCom.OutCardsHandler(result, mycards, mycardslist, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f, false);
                }
                
                result = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1];
                if (result != null && result.Count > 0)
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OutCardsHandler(result,result, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.rightSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f, false);
                }
                
                result = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1];
                if (result != null && result.Count > 0)
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OutCardsHandler(result,result, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.leftSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f, false);
                }
                
                result = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1];
                if (result != null && result.Count > 0)
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OutCardsHandler(result,result, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2f, false);
                }
                
                // 结束的时候，手牌置灰处理
                myoperaCom.GrayOutAllCard();
                leftoperaCom.GrayOutAllCard();
                rightoperaCom.GrayOutAllCard();
                oppositeoperaCom.GrayOutAllCard();
                myoperaCom.UpdateState(199);
                leftoperaCom.UpdateState(199);
                rightoperaCom.UpdateState(199);
                oppositeoperaCom.UpdateState(199);
            }
            else
            {
                // A non-final win only updates the top bar and the local seat's state; the other
                // seats keep their current display.
                topCom.SetCardMake(false);
                myoperaCom.UpdateState(199);
            }

            List<int> closeDoors = gameWin.closeDoor;
            if (closeDoors.Count > 0)
            {
                
                // Exactly three close-door seats play one effect at the table center with
                // "guanmen3". Any other non-zero count plays one effect on each listed seat's
                // avatar and "guanmen1" once per entry.
                if (closeDoors.Count == 3)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(transform.Find("BottomParent/FxPai"), 0);
                    SoundMgr.Instance.PlayVoice("guanmen3");
                }
                else
                {
                    foreach (int closeDoor in closeDoors)
                    {
                        if (closeDoor == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(leftPlayerHead.userAvatar, 4);
                        if (closeDoor == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(rightPlayerHead.userAvatar, 2);
                        if (closeDoor == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(oppositePlayerHead.userAvatar, 3);
                        if (closeDoor == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(myPlayerHead.userAvatar, 1);
                        SoundMgr.Instance.PlayVoice("guanmen1");
                    }
                }
            }
            yield return new WaitForSeconds(1.33f);
            
            // finalWinLoseChip is indexed by seat minus one. The four result coroutines run side
            // by side and are not waited on here.
            long oppositePlayer = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1];
            long leftPlayer = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1];
            long rightPlayer = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1];
            long myPlayer = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1];

            StartCoroutine(myoperaCom.ShowFinalWinLose(myPlayer));
            StartCoroutine(rightoperaCom.ShowFinalWinLose(rightPlayer));
            StartCoroutine(oppositeoperaCom.ShowFinalWinLose(oppositePlayer));
            StartCoroutine(leftoperaCom.ShowFinalWinLose(leftPlayer));
            
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            
            yield return new WaitForSeconds(1f);
            // Compares two bools: the local player wins when being dizhuSeatId matches whether
            // dizhuwin is 1. As dizhuSeatId with dizhuwin 1 that is true == true, a win; another
            // seat with dizhuwin 1 gives false == true, a loss.
            bool win = (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId) == (gameWin.dizhuwin == 1);
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            SoundMgr.Instance.PlayVoice(win ? "victory" : "failure");
            yield return new WaitForSeconds(1f);
            float time = 0f;
            // A topCardTypeId of 14 adds 1.5 s before the settlement effects; any other value adds
            // nothing.
            if (gameWin.stat.topCardTypeId == 14)
            {
                time = 1.5f;
            }
            yield return new WaitForSeconds(time);

            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            
            // Yielding the nested enumerator makes this coroutine wait until PlayJiesuanEffect has
            // finished.
            yield return PlayJiesuanEffect(MonoSingleton<GDYManager_XL>.Instance.gameWinData.roleEffects);
            if (gameWin.isShowWindow)
            {
                GDYJiesuanMgr_XL.Instance.ParseMsgGameWin();
            }

            canNext = true;
        }
        
        /// <summary>
        /// Clears badges, dark marks, gray and click locks on the active cards, then gives bomb
        /// badges from mycardZhaDict. A badge goes only on the first card of each run of adjacent
        /// cards with the same key, and never on a card that GDYCardHelper.IsLaiZi accepts.
        /// perBombValue holds the key of the last badge, so later cards of the same run are
        /// skipped.
        /// </summary>
        private void ResetMyCards(Transform ptrans)
        {
            //重置为原样
            GDYCardEndgameClickable myCardComponent;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if(!ptrans.GetChild(i).gameObject.activeSelf) continue;
                myCardComponent = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                myCardComponent.SetZhaShow(false);
                myCardComponent.SetAnCardShow(false);
                myCardComponent.SetCardGray(false);
                myCardComponent.SetCanClick(true);
                // perBombValue is set back to -1 here so that the first card of the next pass
                // never matches it.
                perBombValue = -1;
                isShowAnCardSign = false;
            }
            
            var curPlayer = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            var dizhuid = MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                myCardComponent = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (!myCardComponent.gameObject.activeSelf) continue;
                int myCardKey = GDYCardHelperVersion2.GetCardKey(myCardComponent.cardnum);

                if (mycardZhaDict.ContainsKey(myCardKey) && perBombValue != myCardKey && !GDYCardHelper.IsLaiZi(myCardComponent.cardnum))
                {
                    myCardComponent.SetZhaShow(true);
                    var mycardZhaList = mycardZhaDict[myCardKey];
                    myCardComponent.SetZhaText(mycardZhaList.Count);
                    // myCardKey and mycardZhaList are declared inside the loop, so each badge's
                    // lambda captures its own key and list rather than the last ones.
                    myCardComponent.onClickZhaShow = () =>
                    {
                        // Deselects every card with another key and counts how many cards of this
                        // key are already selected. If that count equals the bomb's size, the
                        // click deselects them all; otherwise it selects them all. For a bomb of 4
                        // with 2 selected, a click selects all 4, and the next click clears them.
                        var cardsTo = new List<GDYCardEndgameClickable>();
                        var selectedCardsNum = 0;
                        foreach (var endgameClickable in mycardslist)
                        {
                            if (GDYCardHelperVersion2.GetCardKey(endgameClickable.cardnum) == myCardKey)
                            {
                                cardsTo.Add(endgameClickable);
                                if (endgameClickable.IsSelected())
                                {
                                    selectedCardsNum += 1;
                                }
                            }
                            else
                            {
                                endgameClickable.SetSelected(false);
                            }
                            
                        }

                        if (selectedCardsNum == mycardZhaList.Count)
                        {
                            foreach (var cardclick in cardsTo)
                            {
                                cardclick.SetSelected(false);
                            }
                        }
                        else
                        {
                            foreach (var cardclick in cardsTo)
                            {
                                cardclick.SetSelected(true);
                            }
                        }
                    };
                    perBombValue = myCardKey;
                }
            }
        }


        /// <summary>
        /// Deselects every child, and grays and locks or restores only the cards whose cardnum
        /// equals dizhuCardNum. It expects every child to carry GDYCardEndgameClickable.
        /// </summary>
        private void SetCardClickState(Transform ptrans,bool canClick)
        {
            for (int i = 0; i < ptrans.childCount; i++)
            {
                GDYCardEndgameClickable myCardComponent = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                myCardComponent.SetSelected(false,false);
                if(myCardComponent.cardnum == MonoSingleton<GDYManager_XL>.Instance.dizhuCardNum){
                    myCardComponent.SetCardGray(!canClick);
                    myCardComponent.SetCanClick(canClick);
                }
            }
        }
    }
}
