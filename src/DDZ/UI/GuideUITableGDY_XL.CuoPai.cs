/*
 * Runs the table's dealing, peek-card and turn/settlement presentation from server messages,
 * working on one shared set of pooled hand-card objects under myCardsTran and seat data held by
 * the GDYManager_XL singleton. GameReadyHandler stores the landlord and wild cards, hides every
 * hand card and clears mycardslist, then starts one dealing coroutine per seat, beginning at the
 * landlord. ShowCuoPai loads a peek prefab, plays its win or lose animation and, once the card
 * back has turned, hands off to CuoPaiAndInsertCard. That coroutine activates a pooled card at the
 * sorted slot and flies the prefab onto it. NextHandler and GameWinHandler clear and refill each
 * seat's played cards, and all three server handlers end by setting canNext to true.
 */
using DG.Tweening;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using System.Linq;

namespace DDZ.UI
{

    /// <summary>
    /// 掼蛋牌桌读取服务器数据显示界面
    /// </summary>
    public partial class GuideUITableGDY_XL : UITableBaseView
    {

        /// <summary>
        /// Reuses the single flyObj card for every flight, so its position, rotation, scale and
        /// back face are reset first. It then tweens to the target card over flyTime, and the
        /// target's "Panel" child is shown only on arrival, so the card seems to land there.
        /// </summary>
        private void StartFly(GDYCardEndgameClickable cardCompnent, int currentTime)
        {
            // The click sound plays before any null check, so it is heard even when the flight is
            // skipped.
            SoundMgr.Instance.PlayVoice("click_cards");
            // Reading flyObj instantiates the shared fly card under sendCardTrans the first time
            // it is needed.
            if (flyObj == null)
            {
                return;
            }
            Transform flyTrans = flyObj.transform;
            if (flyTrans == null)
            {
                return;
            }
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            flyObj.GetComponent<GDYCardEndgameClickable>().SetBackShow(true);
            // By this point the fly card has already been reset to its start pose, so an early
            // return leaves it parked at sendCardPosition.
            if (cardCompnent == null)
            {
                return;
            }
            Vector3 backPosition = cardCompnent.transform.position;

            // 执行动画
            flyTrans.DOMove(backPosition, flyTime).OnComplete(delegate ()
            {
                // The hand card or fly card may have been destroyed during the tween, and Unity's
                // null check on them guards against touching destroyed objects.
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.transform.Find("Panel").SetTransActive(true);
                    flyTrans.DOKill();
                }
            });
            // The scale tween ends after two thirds of the move; for example, a flyTime of 0.3s
            // gives 0.2s of growth from 0.3 to 0.8 on x and y.
            flyTrans.GetComponent<RectTransform>().DOScale(new Vector3(0.8f, 0.8f, 1f), flyTime * 2 / 3);
        }
        /// <summary>
        /// Hand cards are pooled children of myCardsTran and unused slots stay inactive, so
        /// counting active children gives the number of cards currently in the hand.
        /// </summary>
        private int CheckHandCardsNum()
        {
            int index = 0;
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    index++;
                }
            }
            return index;
        }

        /// <summary>
        /// Null until ShowCuoPai's prefab has loaded and the "root/cardShow" child has been found.
        /// </summary>
        public Transform cardShow
        {
            get { return _cardShow; }
        }

        /// <summary>
        /// Set by InitCuoPai, and both ShowCuoPai and CuoPaiAndInsertCard parent the peek prefab
        /// under it.
        /// </summary>
        public Transform nodeCuoPai
        {
            get { return _nodeCuoPai; }
        }



        /// <summary>
        /// Must run before any peek is shown, because the peek prefab is instantiated under
        /// _nodeCuoPai and returned to it after its flight.
        /// </summary>
        void InitCuoPai()
        {
            _nodeCuoPai = transform.Find("CuopaiNode");
        }

        /// <summary>
        /// Waits waitSecs, then loads the peek prefab asynchronously, so everything in the callback
        /// runs after the load finishes. Each call instantiates a new prefab and stores it in
        /// cuoPaiGo.
        /// </summary>
        IEnumerator ShowCuoPai(int cardNum, bool peekSuccess, float waitSecs)
        {
            yield return new WaitForSeconds(waitSecs);
            cuopaiCardNum = cardNum;

            // 加载搓牌动画
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/nodeCuoPai.prefab", typeof(GameObject), pref =>
            {
                GameObject asset = pref as GameObject;
                cuoPaiGo = GameObject.Instantiate(asset, _nodeCuoPai);
                Animator cuoPaiPlayer = cuoPaiGo.GetComponent<Animator>();
                if (!peekSuccess)
                {
                    // Playing on layer 0 at normalized time 0 starts the chosen clip from its
                    // beginning.
                    cuoPaiPlayer.Play("nodeCuoPai_Animation_lose", 0, 0f);
                }
                else
                {
                    cuoPaiPlayer.Play("nodeCuoPai_Animation_win", 0, 0f);
                }
                _cardShow = cuoPaiGo.transform.Find("root/cardShow");
                _cardBack = cuoPaiGo.transform.Find("root/cardBack");
                // TryAddComponent lets the face show the card whether or not the prefab already
                // carries a card component.
                _cardShow.gameObject.TryAddComponent<XLBaseCardComponent>().SetCardInfoByServerNum(cardNum, false);
                // The card back turns to zero rotation over 2 seconds, and only when that finishes
                // does the card move into the hand.
                _cardBack.DORotate(new Vector3(0, 0, 0), 2.0f).onComplete += delegate ()
                {
                    StartCoroutine(CuoPaiAndInsertCard(cardNum));
                };
                SoundMgr.Instance.PlayVoice("btn_nianpai");
            }));
        }

        /// <summary>
        /// Clears the field after destroying the object, so a repeated call does nothing.
        /// </summary>
        public void HideCuoPai()
        {
            if (cuoPaiGo)
            {
                Destroy(cuoPaiGo);
                cuoPaiGo = null;
            }
        }

        /// <summary>
        /// Uses two indices. insertIndexInMyCards places the card in the logical list mycardslist,
        /// and realPosition places it in the sibling order of myCardsTran, whose children also
        /// include inactive pooled cards.
        /// </summary>
        public IEnumerator CuoPaiAndInsertCard(int serverNum)
        {
            // 搓牌发那张牌要插入手牌中
            int insertIndexInMyCards = GetCardPosition(serverNum);
            // 找到手牌中，还未激活过的card
            GDYCardEndgameClickable myCardComponent = GetOneUnActiveCard();
            // 这张card要插入的位置
            int realPosition = GetRealIndex(insertIndexInMyCards);
            // The pooled card becomes active so it takes a slot in the layout, but its Panel is
            // hidden until the flying prefab arrives over it.
            myCardComponent.gameObject.SetActive(true);
            myCardComponent.transform.Find("Panel").SetTransActive(false);
            myCardComponent.SetCardInfoByNum(serverNum);
            SetWildTag(myCardComponent);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            mycardslist.Insert(insertIndexInMyCards, myCardComponent);
            // Waiting a few frames lets the grid layout place the newly activated card before its
            // world position is read as the flight target.
            yield return null;
            yield return null;
            yield return null;
            // 搓牌/摸底动画
            GridLayoutGroup handCardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            // The layout is switched off because the peek prefab is about to become a child of
            // myCardsTran; otherwise the grid would treat it as another cell and shift the hand.
            handCardsgrid.enabled = false;
            Transform flyTrans = cuoPaiGo.transform;
            flyTrans.position = nodeCuoPai.position;
            flyTrans.localRotation = Quaternion.identity;
            // worldPositionStays keeps the prefab at the peek node's screen position while it
            // changes parent.
            flyTrans.SetParent(myCardsTran, true);
            // Placing it at realPosition puts it among the hand cards in draw order; with the grid
            // disabled, this does not move any card.
            flyTrans.SetSiblingIndex(realPosition);

            Vector3 movePos = myCardComponent.transform.position;
            SoundMgr.Instance.PlayVoice("click_cards");

            // 执行动画
            flyTrans.DOMove(movePos, flyInsertTime).OnComplete(delegate ()
            {
                // Order on arrival: return the prefab to the peek node, reveal the real card, park
                // the prefab off screen, restore the layout, then destroy the prefab through
                // HideCuoPai.
                flyTrans.SetParent(nodeCuoPai, false);
                myCardComponent.transform.Find("Panel").SetTransActive(true);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
                HideCuoPai();
            });
            // Scale and size are set right after the move starts, so the prefab shrinks to
            // hand-card size (166x214 at 0.9 scale) at once rather than during the flight.
            RectTransform rt = flyTrans.GetComponent<RectTransform>();
            rt.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            rt.SetSizeDeltaWidth(166);
            rt.SetSizeDeltaHeight(214);
        }


        /// <summary>
        /// 牌局开始陈述
        /// </summary>
        /// <param name="gameReady">Server message.</param>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            // These values are stored on the shared manager singleton, so other table code reads
            // the landlord seat and wild cards from there.
            MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId = gameReady.landlordSeat;
            MonoSingleton<GDYManager_XL>.Instance.wildCard = gameReady.wildCard;
            MonoSingleton<GDYManager_XL>.Instance.allWildSet = new HashSet<int>(gameReady.allWildSet);
            // 道蛋动画
            if (gameReady.shouChuRoulette)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    // The effect index depends on which seat holds the landlord: 1 for my seat, 4
                    // for left, 2 for right and 3 for opposite. The closing-door effects later use
                    // the same numbering.
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 1);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 4);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 2);
                }
                else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_ShouChu(transform.Find("BottomParent/FxPai"), 3);
                }
                SoundMgr.Instance.PlayVoice("daodan");
                yield return new WaitForSeconds(0.4f);
                SoundMgr.Instance.PlayVoice("daodan_rotate");
                // The roulette branch adds 0.4 + 2.34 = 2.74 seconds before the landlord-hat
                // flight begins.
                yield return new WaitForSeconds(2.34f);
            }

            // 地主帽飞行动画
            if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                // The hat flies to the head widget of whichever seat matches the landlord seat,
                // and the coroutine then waits 1.3 seconds.
                dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao, MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao, MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            else if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
            {
                dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao, MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId);
            }
            yield return new WaitForSeconds(1.3f);
            // 这里要做区分 
            mycards = null;
            // Seat ids are 1-based, so seat n reads cards(n-1); for example, seat 3 takes cards2.
            if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == 1)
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

            // A separate list copied from mycards is handed to SendMyCardStart.
            List<int> taxCardsList = new List<int>(mycards);
            // 隐藏所有卡牌
            for (int i = 0; i < myCardsTran.childCount; ++i)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();

            // 初始化我的发牌间距
            myCardsTran.GetComponent<GridLayoutGroup>().spacing = new Vector2(-100, 0);

            // 销毁发牌飞牌
            for (int i = 0; i < sendCardTrans.childCount; ++i)
            {
                // Destroy takes effect at the end of the frame, so the fields are nulled right
                // after; the lazy fly-card getters then build fresh objects instead of returning
                // ones being destroyed.
                Destroy(sendCardTrans.GetChild(i).gameObject);
            }
            _flyObj = null;
            _rightFlyObj = null;
            _oppFlyObj = null;
            _leftFlyObj = null;

            // 发牌表现
            // 开始发牌
            int playerSeat;
            List<CardInfo> mycardsCardInfoList = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; ++i)
            {
                mycardsCardInfoList.Add(new CardInfo(mycards[i]));
            }

            // Hand size picks the layout. Below 17 cards the scale is 1 and the spacing -100. From
            // 17 to 27 they are 0.8 and -114, from 28 to 32 they are 0.745 and -120. From 33 on,
            // the spacing narrows by 1 per extra card; for example, 36 cards gives -120 - 4 =
            // -124.
            float distanceScale = 1.0f;
            float spacing = -100;
            if (mycardsCardInfoList.Count >= 17 && mycardsCardInfoList.Count <= 27)
            {
                distanceScale = 0.8f;
                spacing = -114;
            }
            else if (mycardsCardInfoList.Count >= 28 && mycardsCardInfoList.Count <= 32)
            {
                distanceScale = 0.745f;
                spacing = -120;
            }
            else if (mycardsCardInfoList.Count >= 33)
            {
                distanceScale = 0.745f;
                spacing = -120 - (mycardsCardInfoList.Count - 32);
            }

            GridLayoutGroup mycardsgrid = myCardsTran.GetComponent<GridLayoutGroup>();
            mycardsgrid.spacing = new Vector2(spacing, 0);
            myCardsTran.localScale = Vector3.one * distanceScale;
            mycardsgrid.cellSize = wideSpace;

            // Dealing starts at the landlord and goes round the seats in order. With landlord 3, j
            // = 0..3 gives seats 3, 4, 1, 2. Each seat starts 0.05 seconds later than the one
            // before, and the first seat gets 6 rotations where the others get 5.
            for (int j = 0; j < 4; j++)
            {
                float time = j * 0.05f;
                playerSeat = (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId - 1 + j) % 4 + 1;
                int rotationNum = j == 0 ? 6 : 5;
                if (playerSeat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                {
                    StartCoroutine(SendMyCardStart(taxCardsList, mycardsCardInfoList, time));
                }
                else if (playerSeat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                {
                    StartCoroutine(SendOtherCardStart(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, time, rotationNum));
                }
                else if (playerSeat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                {
                    StartCoroutine(SendOtherCardStart(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, time, rotationNum));
                }
                else if (playerSeat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                {
                    StartCoroutine(SendOtherCardStart(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, time, rotationNum));
                }
            }
            tipCom.ShowRoomDesc();
            // Remaining count, seat card counts and the card recorder are refreshed only after the
            // 2.3 second dealing wait.
            yield return new WaitForSeconds(2.3f);
            ShowCardNum(gameReady.tileRemainingCount);

            // 设置其他玩家手牌数量
            SetCardsNum(gameReady);
            // The recorder list is replaced with the server's note before the update event is
            // sent, so listeners read the new data.
            CardPlayerMgr.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            canNext = true;
        }

        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.transform.LocalNormalize();
                    var ccomp = _flyObj.AddComponent<GDYCardEndgameClickable>();
                    ccomp.SetBackShow(true);
                    _flyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _flyObj.transform.name = "myFlyObj";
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
                    var ccomp = _rightFlyObj.AddComponent<GDYCardEndgameClickable>();
                    ccomp.SetBackShow(true);
                    _rightFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _rightFlyObj.transform.name = "rightFlyObj";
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
                    var ccomp = _oppFlyObj.AddComponent<GDYCardEndgameClickable>();
                    ccomp.SetBackShow(true);
                    _oppFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _oppFlyObj.transform.name = "oppFlyObj";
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
                    var ccomp = _leftFlyObj.AddComponent<GDYCardEndgameClickable>();
                    ccomp.SetBackShow(true);
                    _leftFlyObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    _leftFlyObj.transform.name = "leftFlyObj";
                }
                return _leftFlyObj;
            }
        }

        void InitSendCardTrans()
        {
            sendCardTrans = cardNumObj.transform.Find("BlueBack/SendCards");
            sendCardPosition = sendCardTrans.position;
        }
        /// <summary>
        /// Each opponent starts at 27 and is then overwritten with the size of the card list at
        /// index seatId - 1. My own seat's list matches no branch and is skipped.
        /// </summary>
        void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 27;
            tipCom.rightSeatCard = 27;
            tipCom.oppositeSeatCard = 27;
            List<List<int>> allCards = new List<List<int>>();
            allCards.Add(gameReady.cards0);
            allCards.Add(gameReady.cards1);
            allCards.Add(gameReady.cards2);
            allCards.Add(gameReady.cards3);
            for (int i = 0; i < allCards.Count; i++)
            {
                if (i == MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1)
                {
                    tipCom.leftSeatCard = allCards[i].Count;
                    continue;
                }
                if (i == MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1)
                {
                    tipCom.rightSeatCard = allCards[i].Count;
                    continue;
                }
                if (i == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1)
                {
                    tipCom.oppositeSeatCard = allCards[i].Count;
                    continue;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }

        /// <summary>
        /// 轮到某个玩家抢牌（操作）
        /// </summary> 
        /// <param name="callNext">Server message.</param>
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            // 是否是新的一轮，新的一轮会对当前牌进行清理
            if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
            {
                // 中途进入不看仅自己可见的公共牌记录功能
                CardPlayerMgr.Instance.cardRecorderCanShow = true;
                // 初始化记牌器显示
                if (CardPlayerMgr.Instance.cardPlayerRecorderAutoShow)
                {
                    // The recorder is reset only at the start of a new round and only when its
                    // auto-show option is on.
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            // The acting player gets opTime, while the other seats show seenTime as their
            // countdown.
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
                // 到我的出牌回合
                MonoSingleton<GDYManager_XL>.Instance.isMyOutTurn = true;
                // On my turn the tip cycle restarts from index 0, and the turn's start time is
                // recorded.
                tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;

                // 先清除当前显示的牌
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    // In a new round every seat's played cards are cleared before the turn
                    // controls appear, after the same 0.5s pause used in the other seat branches.
                    yield return new WaitForSeconds(0.5f); // 通过这个控制整个牌桌上，只要出现一个玩家的牌为新轮，先播一个等待动画0.5
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<GDYManager_XL>.Instance.isNewRound, nextTime, MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer);
                }
                else
                {
                    if (MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer == 1)
                    {
                        tipCard = callNext.stat.gdyTipCard;
                    }
                    myoperaCom.ClearOutCards();
                    // With autoPass non-zero the turn controls are not opened. When
                    // canCatchCardsServer is 0, the controls open in the greyed "cannot afford"
                    // state.
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        myoperaCom.OpreateNextCard(MonoSingleton<GDYManager_XL>.Instance.isNewRound, nextTime, MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer);
                        if (MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer == 0)
                        {
                            // 按钮灰掉显示无牌可出
                            bottomCom.SetImgCantAffordState(true);
                        }
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f); // 通过这个控制整个牌桌上，只要出现一个玩家的牌为新轮，先播一个等待动画0.5
                    rightoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        // Outside a new round only this seat's played cards are cleared, and its
                        // countdown starts only when autoPass is 0.
                        leftoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            else if (callNext.seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
            {
                if (MonoSingleton<GDYManager_XL>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f); // 通过这个控制整个牌桌上，只要出现一个玩家的牌为新轮，先播一个等待动画0.5
                    leftoperaCom.ClearOutCards();
                    oppositeoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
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
                    yield return new WaitForSeconds(0.5f); // 通过这个控制整个牌桌上，只要出现一个玩家的牌为新轮，先播一个等待动画0.5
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
                    if (MonoSingleton<GDYManager_XL>.Instance.autoPass == 0)
                    {
                        oppositeoperaCom.OpreateAll(nextTime);
                    }
                }
            }
            // Every branch, including a seat id that matches no known seat, ends here.
            canNext = true;
        }

        /// <summary>
        /// 最终牌局结束
        /// </summary>
        /// <param name="gameWin">Server message.</param>
        IEnumerator GameWinHandler(TableCallGameWin gameWin, bool isFinalGameWin)
        {
            MonoSingleton<GDYManager_XL>.Instance.PlayGameWinGoldFly();
            ClearWinds();
            bottomCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
            // Seats listed in settleSeatIds have finished; if mine is among them, the auto-play
            // state is turned off.
            if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
            {
                TuoguanStateSet(false);
            }
            if (isFinalGameWin)
            {
                topCom.ForShowJiesuan();
                // gameWin.cards is indexed by seatId - 1. A null or empty list leaves that seat's
                // played area untouched.
                List<int> myCards = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1];
                if (myCards != null && myCards.Count > 0)
                {
                    myoperaCom.ClearOutCards();
                    // My seat passes the hand data (mycards and mycardslist), while the other
                    // seats pass their revealed list in both card arguments.
                    myoperaCom.OutCardsHandler(myCards, mycards, mycardslist, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                // 胜利者出牌
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f);
                }
                myCards = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1];
                if (myCards != null && myCards.Count > 0)
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OutCardsHandler(myCards, myCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.rightSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f);
                }
                myCards = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1];
                if (myCards != null && myCards.Count > 0)
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OutCardsHandler(myCards, myCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.leftSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f);
                }
                myCards = gameWin.cards[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1];
                if (myCards != null && myCards.Count > 0)
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OutCardsHandler(myCards, myCards, _cardPrefab_M, 0, 0, "", 0, 0, true);
                }
                if (gameWin.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId))
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2f);
                }
                // After the final reveal all four seats are greyed out and set to the quit state;
                // a non-final win only hides the card maker and updates my seat.
                myoperaCom.GrayOutAllCard();
                leftoperaCom.GrayOutAllCard();
                rightoperaCom.GrayOutAllCard();
                oppositeoperaCom.GrayOutAllCard();
                myoperaCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
                leftoperaCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
                rightoperaCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
                oppositeoperaCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
            }
            else
            {
                topCom.SetCardMake(false);
                myoperaCom.UpdateState(Operation.EAE_SELFGAMEQUITED);
            }
            var closeDoor = gameWin.closeDoor;
            if (closeDoor.Count > 0)
            {
                // Three closing-door seats play one central effect with the "guanmen3" sound.
                // Otherwise each listed seat plays its own effect and "guanmen1" is played once
                // per entry.
                if (closeDoor.Count == 3)
                {
                    GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(transform.Find("BottomParent/FxPai"), 0);
                    SoundMgr.Instance.PlayVoice("guanmen3");
                }
                else
                {
                    foreach (var c in closeDoor)
                    {
                        if (c == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                        {
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(leftPlayerHead.userAvatar, 4);
                        }
                        if (c == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                        {
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(rightPlayerHead.userAvatar, 2);
                        }
                        if (c == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                        {
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(oppositePlayerHead.userAvatar, 3);
                        }
                        if (c == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                        {
                            GDYTableFxCtrl_XL.Instance.PlayFx_PlayGuanMen(myPlayerHead.userAvatar, 1);
                        }
                        SoundMgr.Instance.PlayVoice("guanmen1");
                    }
                }
            }
            yield return new WaitForSeconds(1.33f);

            // Final chip results are indexed by seatId - 1, and all four seats animate their
            // results at the same time.
            long opWinLose = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1];
            long leftWinLose = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1];
            long rightWinLose = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1];
            long myWinLose = MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1];
            // 播放结算动画
            StartCoroutine(myoperaCom.ShowFinalWinLose(myWinLose));
            StartCoroutine(rightoperaCom.ShowFinalWinLose(rightWinLose));
            StartCoroutine(oppositeoperaCom.ShowFinalWinLose(opWinLose));
            StartCoroutine(leftoperaCom.ShowFinalWinLose(leftWinLose));
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            oppositePlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);
            yield return new WaitForSeconds(1f);
            bool myWin;
            // A win belongs to the landlord's side when dizhuwin is 1 and to every other seat
            // otherwise. For example, a non-landlord seat with dizhuwin 0 gets the victory sound.
            if (MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
            {
                myWin = gameWin.dizhuwin == 1;

            }
            else
            {
                myWin = gameWin.dizhuwin != 1;
            }
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            SoundMgr.Instance.PlayVoice(myWin ? "victory" : "failure");

            yield return new WaitForSeconds(1);

            float f = 0;
            // A top card type of SIWANG adds 1.5 seconds, and a pending bullet reward effect adds
            // another 1.5, before the result window opens.
            if (gameWin.stat.topCardTypeId == (int)FanCardType.SIWANG)
            {
                f = 1.5f;
            }

            yield return new WaitForSeconds(f);

            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            // The small result window opens only when the server sets isShowWindow, after the
            // settlement data is parsed.
            if (gameWin.isShowWindow)
            {
                GDYJiesuanMgr_XL.Instance.ParseMsgGameWin();
                EventCenter.Instance.SendEvent(WindowID.WindowSmallResult);
            }
            canNext = true;
        }

        /// <summary>
        /// The first pass clears bomb, dark-card, grey and click state on every active card. The
        /// second pass walks the cards in sibling order and marks bombs.
        /// </summary>
        void ResetMyCards(Transform ptrans)
        {
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    var card = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                    card.SetZhaShow(false);
                    card.SetAnCardShow(false);
                    card.SetCardGray(false);
                    card.SetCanClick(true);
                    perBombValue = -1;
                    isShowAnCardSign = false;
                }
            }
            for (int i = 0; i < ptrans.childCount; i++)
            {
                var card = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                if (card.gameObject.activeSelf)
                {
                    // A card is marked when its key has an entry in mycardZhaDict, it is not a
                    // wild card, and its key differs from the previous marked key. Only the first
                    // card in each run of equal keys shows the marker, labelled with that entry's
                    // card count.
                    var cardKey = GDYCardHelperVersion2.GetCardKey(card.cardnum);
                    if (mycardZhaDict.ContainsKey(cardKey))
                    {
                        if (perBombValue != cardKey && !GDYCardHelper.IsLaiZi(card.cardnum))
                        {
                            card.SetZhaShow(true);
                            var cards = mycardZhaDict[cardKey];
                            card.SetZhaText(cards.Count);
                            perBombValue = cardKey;
                        }
                    }
                }
            }
        }
    }
}
