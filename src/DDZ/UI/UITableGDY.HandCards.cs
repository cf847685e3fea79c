/*
 * Drives the hand-card side of the UITableGDY table view as coroutines: the deal at game start,
 * turn changes, the end-of-game reveal, and a drawn card that is peeked at and then flown into the
 * hand. The deal, turn and win handlers each set canNext to true only after all their waits
 * finish. The peek flow runs through a chain of callbacks. ShowCuoPai loads and animates a prefab
 * kept in cuoPaiGo. CuoPaiAndInsertCard inserts the card into mycardslist and the layout, then
 * flies cuoPaiGo onto it. HideCuoPai destroys the prefab. Seat-relative work compares GDYManager
 * seat ids to pick the my, left, right or opposite widgets.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableGDY : UITableBaseView
    {

        /// <summary>
        /// Waits waitSecs, records cardNum in cuopaiCardNum, then starts an async load of the peek
        /// prefab. Everything after the load runs in the load callback, so this coroutine ends
        /// before the card appears.
        /// </summary>
        IEnumerator ShowCuoPai(int cardNum, bool peekSuccess, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            cuopaiCardNum = cardNum;
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/nodeCuoPai.prefab",
                typeof(GameObject), pref =>
                {
                    GameObject go = pref as GameObject;
                    // The instance is kept in cuoPaiGo because CuoPaiAndInsertCard and HideCuoPai
                    // both work on that field later.
                    cuoPaiGo = GameObject.Instantiate(go, _nodeCuoPai);

                    var anim = cuoPaiGo.GetComponent<Animator>();
                    // peekSuccess only picks which animation state plays, on layer 0 from
                    // normalized time 0. The card value and the later insertion are the same
                    // either way.
                    if (!peekSuccess)
                    {
                        anim.Play("nodeCuoPai_Animation_lose", 0, 0);
                    }
                    else
                    {
                        anim.Play("nodeCuoPai_Animation_win", 0, 0);
                    }

                    _cardShow = cuoPaiGo.transform.Find("root/cardShow");
                    _cardBack = cuoPaiGo.transform.Find("root/cardBack");

                    // The face shows cardNum through the server-number setter, while the hand card
                    // later gets the same number through SetCardInfoByNum.
                    _cardShow.gameObject.TryAddComponent<XLBaseCardComponent>()
                        .SetCardInfoByServerNum(cardNum);
                    // Insertion starts only when the 2-second rotation of the card back to zero
                    // completes, so the flight into the hand always follows the full reveal.
                    _cardBack.DORotate(new Vector3(0, 0, 0), 2).onComplete += () =>
                    {
                        StartCoroutine(CuoPaiAndInsertCard(cardNum));
                    };
                    SoundMgr.Instance.PlayVoice("btn_nianpai");
                }));
        }


        /// <summary>
        /// Uses Unity's object truth test and clears the field, so a second call does nothing.
        /// </summary>
        public void HideCuoPai()
        {
            if (cuoPaiGo)
            {
                GameObject.Destroy(cuoPaiGo);
                cuoPaiGo = null;
            }
        }

        /// <summary>
        /// GetCardPosition gives the index in mycardslist, and GetRealIndex turns it into a sibling
        /// index in myCardsTran. The list and the hierarchy are updated in step with these two
        /// indices.
        /// </summary>
        public IEnumerator CuoPaiAndInsertCard(int serverNum)
        {
            int position = GetCardPosition(serverNum);
            // An inactive hand card is reused. It takes its slot in the layout, but its Panel
            // stays hidden until the flying copy lands.
            var myCardComponent = GetOneUnActiveCard();

            int realPosition = GetRealIndex(position);
            myCardComponent.gameObject.SetActive(true);
            myCardComponent.transform.Find("Panel").SetTransActive(false);


            myCardComponent.SetCardInfoByNum(serverNum);
            SetWildTag(myCardComponent, false);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            mycardslist.Insert(position, myCardComponent);

            //等待布局刷新
            yield return null;
            yield return null;
            yield return null;

            // The target position is read only after the frames above, once the grid has placed
            // the new card in its slot.
            var handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            //布局刷新成功后禁用组件防止发卡过程中拖动卡牌让发卡动画错位
            handCardsgrid.enabled = false;

            // cuoPaiGo becomes the flying card. It starts at nodeCuoPai, loses its rotation and is
            // parented into the hand at the same sibling index. Because the grid is disabled, it
            // does not shift the other cards.
            var flyTrans = cuoPaiGo.transform;
            flyTrans.position = nodeCuoPai.position;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(myCardsTran);
            flyTrans.SetSiblingIndex(realPosition);

            var targetPos = myCardComponent.transform.position;
            SoundMgr.Instance.PlayVoice("click_cards");
            // On arrival the real card's Panel is shown, the tween is killed and the flyer is
            // moved out and destroyed through HideCuoPai. The grid is then re-enabled so layout
            // resumes.
            flyTrans.DOMove(targetPos, flyInsertTime).OnComplete(() =>
            {
                flyTrans.SetParent(nodeCuoPai, false);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                //飞牌消耗比较长，需要关闭动画
                flyTrans.DOKill(false);
                flyTrans.position = new Vector3(10000, 10000);
                handCardsgrid.enabled = true;
                HideCuoPai();
            });

            // These scale and size changes run in the same frame the tween starts, so the flyer
            // has this size for the whole flight.
            var rt = flyTrans.GetComponent<RectTransform>();
            rt.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            rt.SetSizeDeltaWidth(166);
            rt.SetSizeDeltaHeight(214);
        }

        /// <summary>
        /// Stores dizhuSeatId, wildCard and allWildSet on GDYManager before anything else, because
        /// the effects and the deal below read them. allWildSet is copied into a new HashSet rather
        /// than shared with the message.
        /// </summary>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            MonoSingleton<GDYManager>.Instance.dizhuSeatId = gameReady.landlordSeat;
            MonoSingleton<GDYManager>.Instance.wildCard = gameReady.wildCard;
            MonoSingleton<GDYManager>.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);

            //初始弃牌表演
            if (gameReady.shouChuRoulette)
            {
                //转盘表演
                if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                    MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    // The number passed selects the effect by where dizhuSeatId sits relative to
                    // me: 1 for my seat, 2 right, 3 opposite, 4 left. PlayFx_PlayGuanMen gets the
                    // same numbering at game end.
                    GDYTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 1);
                }
                else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                         MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    GDYTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 4);
                }
                else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                         MonoSingleton<GDYManager>.Instance.rightSeatId)
                {
                    GDYTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 2);
                }
                else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                         MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    GDYTableFxCtrl.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 3);
                }
                SoundMgr.Instance.PlayVoice("jiuping");
                // Holds back the rest of the sequence while the effect plays. Without
                // shouChuRoulette this wait is skipped.
                yield return new WaitForSeconds(2.34f);
            }

            if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                MonoSingleton<GDYManager>.Instance.mySeatId)
            {
                // Plays the fly onto the _dizhuMao of the player head whose seat matches
                // dizhuSeatId. If no seat matches, nothing plays, but the 1.3 s wait below still
                // runs.
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                     MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao,
                    MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                     MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao,
                    MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                     MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao,
                    MonoSingleton<GDYManager>.Instance.dizhuSeatId);
            }

            yield return new WaitForSeconds(1.3f);

            mycards = null;
            // Seat ids are 1-based while the cards lists are 0-based, so seat n reads cards(n-1);
            // for example, seat 3 reads cards2.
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

            // mycardsserver is a separate list copied from mycards and handed to SendMyCardStart
            // along with the CardInfo list.
            List<int> mycardsserver = new List<int>(mycards);

            // Every child in the hand container is hidden and mycardslist is emptied, so cards
            // from a previous game do not show before the deal reuses them.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();

            List<CardInfo> sortCards = new List<CardInfo>();
            // CardInfo objects are built in the order the server sent them. This loop does no
            // sorting.
            for (int i = 0; i < mycards.Count; i++)
            {
                CardInfo card = new CardInfo(mycards[i]);
                sortCards.Add(card);
            }


            // cellSize is set before any deal coroutine starts, so the dealt hand is laid out with
            // wideSpace.
            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
            for (int i = 0; i < 4; i++)
            {
                float waitTime = i * 0.05f;

                // Seats are visited starting at dizhuSeatId and wrapping from 4 back to 1; with
                // dizhuSeatId 3, i = 0..3 gives seats 3, 4, 1, 2. The first seat gets a cardCount
                // of 6 and the others 5, and each seat starts 0.05 s after the previous one. My
                // seat's coroutine gets the card lists instead of cardCount.
                int playSeatId = (MonoSingleton<GDYManager>.Instance.dizhuSeatId - 1 + i) % 4 + 1;
                int cardCount = i == 0 ? 6 : 5;
                if (playSeatId == MonoSingleton<GDYManager>.Instance.mySeatId)
                {
                    StartCoroutine(SendMyCardStart(mycardsserver, sortCards, waitTime));
                }
                else if (playSeatId == MonoSingleton<GDYManager>.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj, leftoperaCom.displayTrans,
                        leftoperaCom.cardCountTrans, waitTime, cardCount));
                }
                else if (playSeatId == MonoSingleton<GDYManager>.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj, rightoperaCom.displayTrans,
                        rightoperaCom.cardCountTrans, waitTime, cardCount));
                }
                else if (playSeatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj, oppositeoperaCom.displayTrans,
                        oppositeoperaCom.cardCountTrans, waitTime, cardCount));
                }
            }

            tipCom.ShowRoomDesc(); //发牌显示牌局信息

            // The deal coroutines run in parallel. Counts, recorder data and the deal event wait
            // 2.3 s after the deals start.
            yield return new WaitForSeconds(2.3f);

            ShowCardNum(gameReady.tileRemainingCount);
            SetCardsNum(gameReady);
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote; //保存记牌器数据

            EventCenter.Instance.SendEvent(EventDefine.GDYCardRecordEventOnDealCard);

            // Set only after every wait above, so canNext stays false for the whole deal.
            canNext = true;
        }

        /// <summary>
        /// Created on first access under sendCardTrans as a back-facing card at 0.3 scale, and
        /// returned unchanged afterwards. The right, opposite and left getters below follow the
        /// same pattern, each with its own object.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.transform.LocalNormalize();
                    _flyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }

                return _flyObj;
            }
        }

        public GameObject rightFlyObj
        {
            get
            {
                if (_rightFlyObj == null)
                {
                    _rightFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _rightFlyObj.transform.LocalNormalize();
                    _rightFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }

                return _rightFlyObj;
            }
        }

        public GameObject oppFlyObj
        {
            get
            {
                if (_oppFlyObj == null)
                {
                    _oppFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _oppFlyObj.transform.LocalNormalize();
                    _oppFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }

                return _oppFlyObj;
            }
        }

        public GameObject leftFlyObj
        {
            get
            {
                if (_leftFlyObj == null)
                {
                    _leftFlyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _leftFlyObj.transform.LocalNormalize();
                    _leftFlyObj.TryAddComponent<GDYCardEndgameClickable>().SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                }

                return _leftFlyObj;
            }
        }

        /// <summary>
        /// Caches the world position of sendCardTrans in sendCardPosition. This must run before any
        /// fly object is first read, because they are parented to sendCardTrans when created.
        /// </summary>
        private void InitSendCardTrans()
        {
            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;
            UpdateCardBack();
        }

        /// <summary>
        /// Called both from InitSendCardTrans and from UpdateMyDecoration, so the card back is
        /// refreshed at init and on every decoration update.
        /// </summary>
        private void UpdateCardBack()
        {
            Image cardBack = cardNumObj.transform.Find("BlueBack").GetComponent<Image>();
            if (cardBack != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(cardBack);
            }
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Each opponent count starts at 27 and is replaced by the size of the matching cards list.
        /// A seat id that matches no index 0..3 keeps 27, and my own seat is not counted here.
        /// </summary>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;
            List<List<int>> seatCardsList = new List<List<int>>();
            seatCardsList.Add(gameReady.cards0);
            seatCardsList.Add(gameReady.cards1);
            seatCardsList.Add(gameReady.cards2);
            seatCardsList.Add(gameReady.cards3);
            // Index i is compared with seatId - 1; for example, leftSeatId 2 takes the count of
            // cards1.
            for (int i = 0; i < seatCardsList.Count; i++)
            {
                if (i == MonoSingleton<GDYManager>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = seatCardsList[i].Count;
                }
                else if (i == MonoSingleton<GDYManager>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = seatCardsList[i].Count;
                }
                else if (i == MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = seatCardsList[i].Count;
                }
            }

            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// Chooses nextTime from opTime when the turn is mine and from seenTime for anyone else. It
        /// then updates only the widgets of the seat in callNext.seatId.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            //每次Next后新回合检测和记牌器检测
            if (MonoSingleton<GDYManager>.Instance.isNewRound)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                // cardRecorderCanShow is set on every new round, but ResetCardMaker runs only when
                // auto-show is also on.
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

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
                // isMyOutTurn is set and tipIndex reset to 0 before any wait, and TempSetOpTime
                // records when my turn started.
                MonoSingleton<GDYManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;

                TempSetOpTime = System.DateTime.Now;
                // At a new round every out-card area is cleared after 0.5 s. Otherwise only the
                // acting seat's area is cleared, at once.
                if (MonoSingleton<GDYManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<GDYManager>.Instance.isNewRound, nextTime,
                        MonoSingleton<GDYManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // tipCard is taken from the message only when canCatchCardsServer is 1. When
                    // it is 0 and autoPass is 0, the can't-afford image is shown instead.
                    if (MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 1)
                    {
                        tipCard = callNext.stat.gdyTipCard;
                    }

                    myoperaCom.ClearOutCards();
                    // When autoPass is not 0, no operate controls are shown for this turn, though
                    // the out cards are still cleared; the other seats follow the same rule.
                    if (MonoSingleton<GDYManager>.Instance.autoPass == 0)
                    {
                        myoperaCom.OpreateNextCard(MonoSingleton<GDYManager>.Instance.isNewRound, nextTime,
                            MonoSingleton<GDYManager>.Instance.canCatchCardsServer);
                        if (MonoSingleton<GDYManager>.Instance.canCatchCardsServer == 0)
                        {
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass == 0)
                    {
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass == 0)
                    {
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
                    if (MonoSingleton<GDYManager>.Instance.autoPass == 0)
                    {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
            }

            // Reached only after the optional 0.5 s wait, so a new round delays canNext by that
            // much.
            canNext = true;
        }

        /// <summary>
        /// Runs the end-of-game display in a fixed order: the gold fly and state resets, each
        /// seat's cards or the dawanla effect, graying, the closeDoor effects, the win/lose chips,
        /// the sounds, then the settlement effect and GDYJiesuanMgr parsing.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            //金币飞入
            MonoSingleton<GDYManager>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            //按钮显示
            bottomCom.UpdateState(199);
            topCom.ForShowJiesuan();
            //牌局结束，手动消失托管字样
            TuoguanStateSet(false);
            List<int> winCards;
            // gameWinData.cards and finalWinLoseChip are indexed by seatId - 1. My cards go
            // through the overload that also takes mycards and mycardslist.
            winCards = MonoSingleton<GDYManager>.Instance.gameWinData.cards[MonoSingleton<GDYManager>.Instance.mySeatId - 1];
            // A null or empty list for a seat plays the dawanla effect at that player's head
            // instead of showing cards.
            if (winCards != null && winCards.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(winCards, mycards, mycardslist, _cardPrefab_M, 0, 0, "", 0, 0, true, 1);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos);
            }

            winCards = MonoSingleton<GDYManager>.Instance.gameWinData.cards[
                MonoSingleton<GDYManager>.Instance.rightSeatId - 1];
            if (winCards != null && winCards.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(winCards, winCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos);
            }

            winCards = MonoSingleton<GDYManager>.Instance.gameWinData.cards[
                MonoSingleton<GDYManager>.Instance.leftSeatId - 1];
            if (winCards != null && winCards.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(winCards, winCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos);
            }

            winCards = MonoSingleton<GDYManager>.Instance.gameWinData.cards[
                MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1];
            if (winCards != null && winCards.Count > 0)
            {
                oppositeoperaCom.ClearOutCards();
                oppositeoperaCom.OutCardsHandler(winCards, winCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos);
            }

            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            oppositeoperaCom.GrayOutAllCard();


            // Exactly 3 entries play one central effect with index 0 and the guanmen3 voice. Any
            // other non-zero count plays a per-seat effect for each entry (1 me, 2 right, 3
            // opposite, 4 left) and plays the guanmen1 voice once per entry.
            List<int> closes = MonoSingleton<GDYManager>.Instance.gameWinData.closeDoor;
            if (closes.Count > 0)
            {
                //三人关门 - 要特效
                if (closes.Count == 3)
                {
                    GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(transform.Find("BottomParent/FxPai"), 0);
                    SoundMgr.Instance.PlayVoice("guanmen3");
                }
                else
                {
                    foreach (var se in closes)
                    {
                        if (se == MonoSingleton<GDYManager>.Instance.leftSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(leftPlayerHead.userAvatar, 4);
                        }

                        if (se == MonoSingleton<GDYManager>.Instance.rightSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(rightPlayerHead.userAvatar, 2);
                        }

                        if (se == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(oppositePlayerHead.userAvatar, 3);
                        }

                        if (se == MonoSingleton<GDYManager>.Instance.mySeatId)
                        {
                            GDYTableFxCtrl.Instance.PlayFx_PlayGuanMen(myPlayerHead.userAvatar, 1);
                        }

                        SoundMgr.Instance.PlayVoice("guanmen1");
                    }
                }
            }

            yield return new WaitForSeconds(1.33f);

            long opposite =
                MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.oppositeSeatId -
                                                                    1];
            long left =
                MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.leftSeatId - 1];
            long right =
                MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.rightSeatId - 1];
            long my =
                MonoSingleton<GDYManager>.Instance.finalWinLoseChip[MonoSingleton<GDYManager>.Instance.mySeatId - 1];

            // The four chip displays run as separate coroutines, so they animate together while
            // this coroutine moves on.
            StartCoroutine(myoperaCom.ShowFinalWinLose(my));
            StartCoroutine(rightoperaCom.ShowFinalWinLose(right));
            StartCoroutine(oppositeoperaCom.ShowFinalWinLose(opposite));
            StartCoroutine(leftoperaCom.ShowFinalWinLose(left));

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            yield return new WaitForSeconds(1);

            bool isWin = (MonoSingleton<GDYManager>.Instance.dizhuSeatId ==
                          MonoSingleton<GDYManager>.Instance.mySeatId) ==
                         (MonoSingleton<GDYManager>.Instance.gameWinData.dizhuwin == 1);

            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            SoundMgr.Instance.PlayVoice(isWin ? "victory" : "failure");

            yield return new WaitForSeconds(1f);

            #region 百分百检测

            float waitTime = 0;
            // topCardTypeId 14 adds 1.5 s and showBulletRewardGetEff adds another 1.5 s, so the
            // wait after the sounds ranges from 1 s to 4 s.
            if (MonoSingleton<GDYManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                waitTime = 1.5f;
            }

            #endregion

            yield return new WaitForSeconds(waitTime);

            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            //播放结算 飞行特效
            yield return PlayJiesuanEffect(MonoSingleton<GDYManager>.Instance.gameWinData.roleEffects);

            // The settlement effect above is awaited with yield return, so ParseMsgGameWin runs
            // only after it ends.
            GDYJiesuanMgr.Instance.ParseMsgGameWin();

            canNext = true; //牌局结束后可以点击站起
        }

        /// <summary>
        /// 重置手牌显示状态（炸弹标记、暗牌标记、置灰）
        /// </summary>
        private void ResetMyCards(Transform ptrans)
        {
            // The first pass clears the bomb, an-card and gray marks on active cards and makes
            // them clickable. perBombValue and isShowAnCardSign are reset here only if at least
            // one card is active.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    var select = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                    select.SetZhaShow(false);
                    select.SetAnCardShow(false);
                    select.SetCardGray(false);
                    select.SetCanClick(true);
                    perBombValue = -1;
                    isShowAnCardSign = false;
                }
            }

            bool isMyDizhu = MonoSingleton<GDYManager>.Instance.mySeatId ==
                             MonoSingleton<GDYManager>.Instance.dizhuSeatId;
            // The second pass marks only the first card of each run of a bomb key, because
            // perBombValue holds the last key marked. With keys 5,5,5,7 and 5 in mycardZhaDict,
            // only the first 5 gets the mark and the count of mycardZhaDict[5]. This relies on
            // equal keys being adjacent among the children.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                GDYCardEndgameClickable select = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (select.gameObject.activeSelf)
                {
                    int cardKey = GDYCardHelperVersion2.GetCardKey(select.cardnum);
                    if (mycardZhaDict.ContainsKey(cardKey) && perBombValue != cardKey)
                    {
                        select.SetZhaShow(true);
                        var cards = mycardZhaDict[cardKey];
                        select.SetZhaText(cards.Count);
                        perBombValue = cardKey;
                    }

                    if (!isMyDizhu && select.cardnum == MonoSingleton<GDYManager>.Instance.dizhuCardNum &&
                        !isShowAnCardSign)
                    {
                        isShowAnCardSign = true;
                        select.SetAnCardShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Every card is deselected, but only cards equal to dizhuCardNum change state. With
        /// canClick false, those cards turn gray and cannot be clicked.
        /// </summary>
        private void SetCardClickState(Transform ptrans, bool canClick)
        {
            for (int i = 0; i < ptrans.childCount; i++)
            {
                var select = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                select.SetSelected(false);
                if (select.cardnum == MonoSingleton<GDYManager>.Instance.dizhuCardNum)
                {
                    select.SetCardGray(!canClick);
                    select.SetCanClick(canClick);
                }
            }
        }


        /// <summary>
        /// 创建手牌
        /// </summary>
        private GDYCardEndgameClickable CreateHandCard(Transform handCardsTrans)
        {
            // New cards start unselected with their Panel hidden. Only cards under myCardsTran get
            // pointer down, up and enter handlers.
            var tran = Instantiate(_cardPrefab, handCardsTrans).transform;
            tran.LocalNormalize();
            var select = tran.gameObject.AddComponent<GDYCardEndgameClickable>();
            select.transform.Find("Panel").SetTransActive(false);
            if (handCardsTrans == myCardsTran)
            {
                var listner = EventTriggerListener.GetListener(select.gameObject);
                listner.onPointerDown += OnPointerDown_Handler;
                listner.onPointerUp += OnPointerUp_Handler;
                listner.onPointerEnter += OnPointerEnter_Handler;
            }

            select.SetSelected(false);
            return select;
        }

        /// <summary>
        /// Returns exactly num cards, reusing existing children by index and creating the rest.
        /// With 3 children and num 5, children 0 to 2 are reused and two new cards are created.
        /// Reused children keep their current active state.
        /// </summary>
        private List<GDYCardEndgameClickable> GetHandCardList(Transform handCardsTrans, int num)
        {
            List<GDYCardEndgameClickable> dataList = new List<GDYCardEndgameClickable>();
            for (int i = 0; i < num; i++)
            {
                GDYCardEndgameClickable image;
                if (i < handCardsTrans.childCount)
                {
                    image = handCardsTrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
                else
                {
                    image = CreateHandCard(handCardsTrans);
                }

                dataList.Add(image);
            }

            return dataList;
        }

        /// <summary>
        /// Reveals cards in list order onto the child at the same index, one every 0.1 s, and
        /// appends each to savelist. ptrans must already hold at least cardInfoList.Count children.
        /// For 17 cards the reveal takes about 1.7 s.
        /// </summary>
        private IEnumerator ShowCardsFront(List<CardInfo> cardInfoList, Transform ptrans,
            List<GDYCardEndgameClickable> savelist)
        {
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                var select = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                savelist.Add(select);
                select.SetBackShow(false);
                select.SetCardInfoByNum(cardInfoList[i].ServerNum, true);
                select.gameObject.SetActive(true);
                select.ResetLocalPosition();
                select.SetSelected(false);
                select.transform.Find("Panel").SetTransActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
