/*
 * Drives one seat's card area on a dark-card table: the hidden-hand summary, the cards a seat has
 * played, and the effects laid over those cards. Init must run after InitCardPrefab has supplied
 * the prefabs, because it resolves child transforms that every other method reads. After that, the
 * dealing coroutine, RefreshHandCards and ResetHandCards show or hide the hand.
 * AddCardsToOutCards, the effect loaders, ClearCards and the recover coroutines manage played
 * cards and their effects. Most placement depends on whether thisSeatId matches the manager's left
 * or right seat id; any other seat gets centred placement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Base seat controller that subclasses extend through the virtual members: Init, InitUITrans,
    /// StartFly, DealOneCardOnStart, RefreshHandCards, ClearCards, ResetHandCards and GetMySex. It
    /// holds the transforms it resolves and the pooled small-card slots for one seat.
    /// </summary>
    public class DarkCardBaseOperator : DDZMonoBehaviour
    {
        /// <summary>
        /// Default role identifier, replaced as a whole by SetRoleId.
        /// </summary>
        public string roleId = "item:17999";
        /// <summary>
        /// Init assigns this and zhifuZhongText only when a child named chongZhiText exists.
        /// Otherwise both keep whatever the inspector gave them.
        /// </summary>
        public QUICountdown chongZhiZhongText;

        public QUICountdown zhifuZhongText;

        /// <summary>
        /// Required child; Init looks it up unconditionally and starts it hidden.
        /// </summary>
        public GameObject renshuTextGo;

        public UITableDarkCard darkCardTable;

        public GuideUITableDarkCard guideDarkCardTable;

        /// <summary>
        /// The seat's parent, which Init treats as the table root. sendCardNode, recoverCardNode
        /// and cardDeck are all looked up under it.
        /// </summary>
        protected Transform darkCardTableTrans;

        /// <summary>
        /// Added to the DarkCardFlyScore child by Init if missing; IEFlyScore routes win and loss
        /// numbers through it.
        /// </summary>
        private DarkCardFlyScore flyScore;

        /// <summary>
        /// Backing field for flyObj; created on first access and reused afterwards.
        /// </summary>
        private GameObject _flyObj;

        /// <summary>
        /// World position of sendCardNode, captured once in Init, so it does not follow the node if
        /// it moves later.
        /// </summary>
        protected Vector3 sendCardPosition;

        protected GameObject _cardPrefab;

        protected GameObject _outCardPrefab;

        /// <summary>
        /// Prefab cloned for the end-of-round face-up hand in ShowAllHandCardsByOver.
        /// </summary>
        protected GameObject _samllCardPrefab;

        protected Transform _handCardsInfo;

        protected Transform _handCardsShow;

        protected Transform _handCardBg;

        protected Transform _otherCardPos;

        protected Transform _handCardsTrans;

        /// <summary>
        /// Container of the back1 to back5 card-back images that stand for hidden cards; it sits
        /// under HandCards, so it is one of that node's children.
        /// </summary>
        protected Transform _backCardsTrans;

        protected Image _backCardImg;

        protected Text _cardCount;

        /// <summary>
        /// Grid of played cards; its child count and sizeDelta drive every effect size and offset
        /// below.
        /// </summary>
        protected RectTransform _outCardsTrans;

        protected GridLayoutGroup _outCardsGrid;

        /// <summary>
        /// Pool of small face-up card slots cloned from smallCardTemp; a slot counts as shown
        /// exactly when its GameObject is activeSelf.
        /// </summary>
        public List<DarkCardSmallCardComponent> liangCardsComponents = new List<DarkCardSmallCardComponent>();

        protected Transform sendCardTrans;

        /// <summary>
        /// Parent that recovered cards are moved under while they fly to the deck and before they
        /// are destroyed.
        /// </summary>
        protected Transform recoverCardTrans;

        /// <summary>
        /// Container for out-card effects; ClearOutCardsEff empties it before a new type effect is
        /// loaded.
        /// </summary>
        protected RectTransform _outCardsEffTrans;

        protected Transform _outCardsType;

        protected Transform _winRateEffTrans;

        protected Transform _outCardDeck;

        protected Transform _outCardDeckEff;

        /// <summary>
        /// Handle of the running RecoverOutCards coroutine, kept so ClearCards can stop it before
        /// starting another.
        /// </summary>
        private Coroutine recoverOutCardCoroutine;

        /// <summary>
        /// Seat id set through SetPlayerDataInfo; compared against the manager's left and right
        /// seat ids to pick layout and effect offsets.
        /// </summary>
        protected int thisSeatId;

        /// <summary>
        /// Default uniform scale of 0.25; subclasses may override it.
        /// </summary>
        protected virtual Vector3 flyCardScale
        {
            get
            {
                return new Vector3(0.25f, 0.25f, 0.25f);
            }
        }

        /// <summary>
        /// Lazily creates one card from _cardPrefab under sendCardTrans. InitCardPrefab and Init
        /// must both have run before the first read, or the prefab or parent is missing.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.SetActiveEx(true);
                    _flyObj.TryAddComponent<DarkCardBaseCardComponent>();
                }
                return _flyObj;
            }
        }

        /// <summary>
        /// Reads the gender from the DarkCardManager singleton; subclasses can supply a different
        /// value.
        /// </summary>
        public virtual int GetMySex()
        {
            return MonoSingleton<DarkCardManager>.Instance.myGender;
        }

        public void SetRoleId(string roleid)
        {
            roleId = roleid;
        }

        /// <summary>
        /// Stores the seat id; call it before dealing or effects, since those branch on it.
        /// </summary>
        public void SetPlayerDataInfo(int seatId)
        {
             thisSeatId = seatId;
        }
        /// <summary>
        /// Resolves the seat's children by fixed names and prepares helpers. Each required child
        /// (OutCards, OutCardsEff, DarkCardFlyScore, renshuText, and the sendCardNode and
        /// recoverCardNode nodes on the parent) must exist, or the lookup chain fails with a null
        /// reference.
        /// </summary>
        public virtual void Init()
        {
            darkCardTableTrans = transform.parent;
            _outCardsTrans = transform.Find("OutCards").GetComponent<RectTransform>();
            _outCardsGrid = _outCardsTrans.GetComponent<GridLayoutGroup>();
            _outCardsEffTrans = transform.Find("OutCardsEff").GetComponent<RectTransform>();
            _outCardsType = transform.Find("OutCardsType");
            _winRateEffTrans = transform.Find("WinRateEff");
            // InitUITrans must run before ResetHandCards, because the reset reads the hand
            // transforms that InitUITrans assigns.
            InitUITrans();
            ResetHandCards();
            sendCardTrans = darkCardTableTrans.Find("sendCardNode");
            // Cached after sendCardTrans is found, because the position is read straight from that
            // node.
            sendCardPosition = sendCardTrans.position;
            flyScore = transform.Find("DarkCardFlyScore").gameObject.TryAddComponent<DarkCardFlyScore>();
            flyScore.Init();
            recoverCardTrans = darkCardTableTrans.Find("recoverCardNode");
            // The countdown labels are optional as a pair: once chongZhiText exists,
            // zhifuZhongText is assumed to exist too.
            if (transform.Find("chongZhiText"))
            {
                chongZhiZhongText = transform.Find("chongZhiText").GetComponent<QUICountdown>();
                // Both labels get empty initial strings, then a fixed prefix, a closing bracket
                // and a trailing "..." around the countdown.
                chongZhiZhongText.InitUI("", "");
                chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");

                zhifuZhongText = transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
                zhifuZhongText.InitUI("", "");
                zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");
            }
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
        }

        /// <summary>
        /// Stores the three prefabs used for the fly card, played cards and end-of-round small
        /// cards; call it before Init.
        /// </summary>
        public void InitCardPrefab(GameObject tempCardPrefab, GameObject tempOutCardPrefab, GameObject tempSamllCardPrefab)
        {
            _cardPrefab = tempCardPrefab;
            _outCardPrefab = tempOutCardPrefab;
            _samllCardPrefab = tempSamllCardPrefab;
        }

        /// <summary>
        /// Resolves the hand-area nodes by path under HandCardsInfo, then builds the small-card
        /// pool and hides the out-card deck. The back-card refresh in UpdateCardBack null-checks
        /// these nodes, because OnEnable can run before this method.
        /// </summary>
        protected virtual void InitUITrans()
        {
            _handCardsInfo = transform.Find("HandCardsInfo");
            _handCardBg = transform.Find("HandCardsInfo/HandCardBg");
            _otherCardPos = transform.Find("HandCardsInfo/otherCardPos");
            _handCardsTrans = transform.Find("HandCardsInfo/HandCards");
            _handCardsShow = transform.Find("HandCardsShow");
            _backCardsTrans = transform.Find("HandCardsInfo/HandCards/backCards");
            _cardCount = transform.Find("HandCardsInfo/cardCount").GetComponent<Text>();
            _outCardDeck = transform.Find("outCardDeck");
            _outCardDeckEff = transform.Find("outCardDeckEff");
            // InitLiangCards needs _handCardsTrans, which is assigned a few lines above.
            InitLiangCards();
            HideOutCardDeck();
        }

        /// <summary>
        /// Refreshes card backs on every enable and then subscribes to event 4206, so later events
        /// repaint the backs too.
        /// </summary>
        private void OnEnable()
        {
            UpdateMyDecoration();
            OnAddListener();
        }

        /// <summary>
        /// Unsubscribes on disable, so a disabled seat does not repaint on the event and the
        /// pairing with OnEnable stays balanced.
        /// </summary>
        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

    /// <summary>
    /// Repaints up to five card backs in the out-card deck and five in the hidden-hand container
    /// through TableManager. The second argument is true for deck backs and false for hand backs.
    /// Missing nodes or images are skipped, so this is harmless before Init has assigned the
    /// containers.
    /// </summary>
    private void UpdateCardBack()
        {
            if (_outCardDeck != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    Transform cardBack = _outCardDeck.Find("back" + (i + 1));
                    if (cardBack != null)
                    {
                        Image backImg = cardBack.GetComponent<Image>();
                        // Each image found is repainted in place; back nodes beyond back5 are
                        // never touched.
                        if (backImg != null)
                            MonoSingleton<TableManager>.Instance.ChangeCardBg(backImg, true);
                    }
                }
            }

            if (_backCardsTrans != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    Transform cardBack = _backCardsTrans.Find("back" + (i + 1));
                    if (cardBack != null)
                    {
                        Image backImg = cardBack.GetComponent<Image>();
                        if (backImg != null)
                            MonoSingleton<TableManager>.Instance.ChangeCardBg(backImg, false);
                    }
                }
            }
        }

        /// <summary>
        /// Null-checked, so it can run from InitUITrans even when a seat has no outCardDeck child.
        /// </summary>
        public void HideOutCardDeck()
        {
            if (_outCardDeck != null)
                _outCardDeck.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Activates the deck, then loads the deck effect prefab under _outCardDeckEff. The sorting
        /// override, the animation restart and the card crush all wait in the load callback, so
        /// they begin only once the prefab is ready.
        /// </summary>
        public void ShowOutCardDeck()
        {
            if (_outCardDeck != null)
                _outCardDeck.gameObject.SetActiveEx(true);
            GameCommon.LoadPrefab(_outCardDeckEff, "EffPref/DDZ_XL_PaiPai/DDZ_XL_PaiPai.prefab", obj =>
            {
                // Lets the deck canvas draw over its siblings while the crush plays;
                // outCardsCrush2DeathAni turns the override off again after 0.5 seconds.
                _outCardDeck.GetComponent<Canvas>().overrideSorting = true;
                UnityExtension.LocalNormalize(obj.transform);
                if (obj != null)
                {
                    // Playing state DDZ_XL_PaiPai from normalized time 0 restarts the clip even if
                    // the object was reused.
                    obj.GetComponent<Animator>().Play("DDZ_XL_PaiPai", 0, 0);
                }

                outCardsCrush2DeathAni(_outCardDeck);
            });
        }

        /// <summary>
        /// Punches each child whose name contains back. It scales the card to 2.5 in 0.1 s with
        /// OutQuart while rotating it to 35 degrees on z, then scales it back to 1 in 0.15 s with
        /// OutBack and rotates it to 0 in 0.1 s.
        /// </summary>
        private void outCardsCrush2DeathAni(Transform outCardDeck)
        {
            float time = 0.1f;
            float time2 = 0.15f;
            float timeRotate = 0.1f;
            float zoomScale = 2.5f;
            Vector3 rotateVector = new Vector3(0f, 0f, 35f);
            for (int i = 0; i < outCardDeck.childCount; i++)
            {
                // Copied per iteration so each completion callback sees its own child index rather
                // than the loop's final value.
                int index = i;
                Transform cardT = outCardDeck.GetChild(i).transform;
                if (cardT.name.Contains("back"))
                {
                    cardT.DOScale(new Vector3(zoomScale, zoomScale, zoomScale), time).SetEase(Ease.OutQuart).onComplete += delegate
                    {
                    cardT.DOScale(Vector3.one, time2).SetEase(Ease.OutBack).onComplete += () =>
                    {
                        // Only the card at child index 0 plays the sound, and only if that child's
                        // name contains back, so at most one sound fires per crush.
                        if (index == 0)
                        {
                            SoundMgr.Instance.PlayVoice("play_cards");
                        }
                    };
                    cardT.DOLocalRotate(Vector3.zero, timeRotate);
                    }; 
                    cardT.DOLocalRotate(rotateVector, time);
                }
            }

            // At 0.1*2+0.15 = 0.35 s, which is the end of the longest chain, every back card is
            // snapped to scale 1 and zero rotation. This way the deck ends tidy even if a tween
            // was interrupted. The Unity null test skips the reset if the deck has been destroyed.
            GameCommon.DelayExecute(time * 2f + time2, obj =>
            {
                if (outCardDeck)
                {
                    for (int i = 0; i < outCardDeck.childCount; i++)
                    {
                        Transform cardT = outCardDeck.GetChild(i).transform;
                        if (cardT.name.Contains("back"))
                        {
                           cardT.localScale = Vector3.one;
                           cardT.localRotation = Quaternion.Euler(0f, 0f, 0f);
                        }
                    }
                }
            }, null);

            // At 0.1*5 = 0.5 s the canvas stops overriding sorting, returning the deck to normal
            // draw order after the punch.
            GameCommon.DelayExecute(time * 5f, delegate
            {
                if (outCardDeck)
                {
                    outCardDeck.GetComponent<Canvas>().overrideSorting = false;
                }
            }, null);
        }

        /// <summary>
        /// Fills the pool with two hidden clones of smallCardTemp, each carrying a
        /// DarkCardSmallCardComponent. UpdateLiangCards can grow the pool later.
        /// </summary>
        protected void InitLiangCards()
        {
            GameCommon.ColorDebug("fenrovia say liangCard");
            int liangCardMaxCount = 2;
            Transform smallCardTemp = _handCardsTrans.Find("smallCardTemp");
            for (int i = 0; i < liangCardMaxCount; i++)
            {
                Transform liangCardTrans = Instantiate(smallCardTemp, _handCardsTrans);
                DarkCardSmallCardComponent darkCardSmallCardComponent = liangCardTrans.gameObject.TryAddComponent<DarkCardSmallCardComponent>();
                liangCardsComponents.Add(darkCardSmallCardComponent);
                liangCardTrans.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Grows the pool with hidden clones until it holds liangCardTotalCount slots, or hides the
        /// slots past that count. Slots are never destroyed, so the pool only grows. For example,
        /// with 2 slots and a total of 4, clones 3 and 4 are added hidden. With 4 slots and a total
        /// of 1, slots 2 to 4 are hidden.
        /// </summary>
        public void UpdateLiangCards(int liangCardTotalCount)
        {
            if (liangCardsComponents.Count < liangCardTotalCount)
            {
                Transform smallCardTemp = _handCardsTrans.Find("smallCardTemp");
                for (int i = liangCardsComponents.Count; i < liangCardTotalCount; i++)
                {
                    Transform liangCardTrans = Instantiate(smallCardTemp, _handCardsTrans);
                    DarkCardSmallCardComponent darkCardSmallCardComponent = liangCardTrans.gameObject.TryAddComponent<DarkCardSmallCardComponent>();
                    liangCardsComponents.Add(darkCardSmallCardComponent);
                    liangCardTrans.gameObject.SetActiveEx(false);
                }
            }
            else if (liangCardsComponents.Count > liangCardTotalCount)
            {
                for (int i = liangCardTotalCount; i < liangCardsComponents.Count; i++)
                {
                    liangCardsComponents[i].gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Counts non-null pool slots that are activeSelf. Because activeSelf ignores parents, a
        /// slot still counts while the HandCards node itself is hidden.
        /// </summary>
        public int GetLiangCardShowCount()
        {
            int showLiangCardCount = 0;
            for (int i = 0; i < liangCardsComponents.Count; i++)
            {
                DarkCardSmallCardComponent darkCardSmallCardComponent = liangCardsComponents[i];
                if(darkCardSmallCardComponent != null && darkCardSmallCardComponent.gameObject.activeSelf == true)
                {
                    showLiangCardCount++;
                }
            }
            return showLiangCardCount;
        }

        /// <summary>
        /// The base does nothing and never invokes callback. Subclasses that deal cards must
        /// override it and call callback when the flight ends, because the hand UI updates in
        /// DealOneCardOnStart live inside that callback.
        /// </summary>
        protected virtual void StartFly(DarkCardBaseCardComponent cardCompnent, Vector3 endPosition, float flyTime, Action callback = null)
        {
        }

        /// <summary>
        /// Deals this seat's fillCards one by one from the manager's roundStartCardsDic. It stops
        /// at once when the dictionary, the seat entry or its value is missing.
        /// </summary>
        protected virtual IEnumerator DealOneCardOnStart()
        {
            Dictionary<int, DarkCardSeatInfo> roundStartCardsDic = MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic;
            if (roundStartCardsDic == null || !roundStartCardsDic.ContainsKey(thisSeatId))
            {
                yield break;
            }
            DarkCardSeatInfo seatInfo = roundStartCardsDic[thisSeatId];
            if (seatInfo == null)
            {
                yield break;
            }
            // The whole deal is capped at about 2 seconds. With 8 cards, 8*0.2 = 1.6 <= 2, so each
            // card flies 0.2 s. With 20 cards, 4 > 2, so each flies 2/20 = 0.1 s.
            int totalCount = seatInfo.fillCards.Count;
            float time = 2f;
            float flyTime = 0.2f;
            if (totalCount * 0.2 <= time)
            {
                flyTime = 0.2f;
            }
            else
            {
                flyTime = time / totalCount;
            }
            // Starting count for the back-card refresh: the number of -1 entries in last round's
            // cards. Each non-eye card dealt below adds one inside its fly callback.
            int lastDarkCardCount = seatInfo.lastRoundCards.Count((int value) => value == -1);
            for (int i = 0; i < seatInfo.fillCards.Count; i++)
            {
                int cardValue = seatInfo.fillCards[i];
                // Running total shown on the count label: with 3 cards from last round, the first
                // fill card shows 4, the second 5, and so on.
                int currentCount = seatInfo.lastRoundCards.Count + (i+1);
                // Eye cards land face up in a free pool slot; every other card adds to the hidden
                // count shown by the back images.
                if (DarkCardHelper.IsEyeCard(cardValue))
                {
                    DarkCardBaseCardComponent flyCardComponent = null;
                    int liangCardIndex = -1;
                    // Takes the first hidden slot and writes the card into it at once, while the
                    // slot only becomes visible in the fly callback. liangCardIndex stays -1 when
                    // no hidden slot exists.
                    for (int j = 0; j < liangCardsComponents.Count; j++)
                    {
                        DarkCardSmallCardComponent darkCardSmallCardComponent = liangCardsComponents[j];
                        if(darkCardSmallCardComponent.gameObject.activeSelf == false)
                        {
                            flyCardComponent = darkCardSmallCardComponent;
                            liangCardIndex = i;
                            flyCardComponent.SetCardInfoByServerNum(cardValue);
                            break;
                        }
                    }
                    // Each card flies to _otherCardPos. The callback then reveals the hand area,
                    // shows the claimed slot or refreshes the back container, and updates the
                    // count label.
                    StartFly(flyCardComponent, _otherCardPos.position, flyTime, () =>
                    {
                        _handCardBg.gameObject.SetActiveEx(true);
                        _handCardsTrans.gameObject.SetActiveEx(true);
                        if (liangCardIndex != -1 && flyCardComponent != null)
                        {
                            flyCardComponent.gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            // With no free slot, the eye card shows nothing face up; the back
                            // container stays visible only while fewer than five slots are shown.
                            _backCardsTrans.gameObject.SetActiveEx(GetLiangCardShowCount() < 5);
                        }
                        _cardCount.text = string.Format("{0}张", currentCount);
                    });
                    yield return new WaitForSeconds(flyTime);
                }
                else
                {
                    StartFly(null, _otherCardPos.position, flyTime, () =>
                    {
                        _handCardBg.gameObject.SetActiveEx(true);
                        _handCardsTrans.gameObject.SetActiveEx(true);
                        _backCardsTrans.gameObject.SetActiveEx(GetLiangCardShowCount() < 5);
                        _cardCount.text = string.Format("{0}张", currentCount);
                        // The pre-increment runs when the callback fires, so each dealt hidden
                        // card raises the shared count before the backs are redrawn.
                        RefreshOtherHandBackCard(++lastDarkCardCount);
                    });
                    yield return new WaitForSeconds(flyTime);
                }
                // After the last card, the shown slots are reordered and the shared fly card is
                // parked far off-screen instead of being destroyed, so later flights can reuse it.
                if (i == seatInfo.fillCards.Count - 1)
                {
                    RefreshLiangCardsBySort();
                    //隐藏飞牌
                    flyObj.transform.position = new Vector3(10000, 10000, 0);
                }
            }
        }

        /// <summary>
        /// Reorders face-up cards without moving objects. It collects shown slots in pool order,
        /// sorts their card numbers with CompareByRealVal, and writes the sorted numbers back slot
        /// by slot.
        /// </summary>
        public void RefreshLiangCardsBySort()
        {
            List<DarkCardSmallCardComponent> showLiangCards = new List<DarkCardSmallCardComponent>();
            List<int> showLiangCardNums = new List<int>();
            for (int i = 0; i < liangCardsComponents.Count; i++)
            {
                DarkCardSmallCardComponent darkCardSmallCardComponent = liangCardsComponents[i];
                if (darkCardSmallCardComponent.gameObject.activeSelf == true)
                {
                    showLiangCards.Add(darkCardSmallCardComponent);
                    showLiangCardNums.Add(darkCardSmallCardComponent.GetCardNum());
                }
            }
            showLiangCardNums.Sort(DarkCardHelper.CompareByRealVal);
            for (int i = 0; i < showLiangCards.Count; i++)
            {
                showLiangCards[i].SetCardInfoByServerNum(showLiangCardNums[i]);
            }
        }

        /// <summary>
        /// Waits delaytime, then starts the deal as its own coroutine. Stopping this coroutine
        /// after the wait does not stop the deal.
        /// </summary>
        public IEnumerator StartDealCardsOnStart(float delaytime)
        {
            yield return new WaitForSeconds(delaytime);
            StartCoroutine(DealOneCardOnStart());
        }

        /// <summary>
        /// Redraws the hidden-hand summary from a full card list. Eye cards fill the pool face up
        /// in CompareByRealVal order, and the rest are shown only as a count of back images. An
        /// empty list hides the background and hand and clears the label.
        /// </summary>
        public virtual void RefreshHandCards(List<int> cards)
        {
            _handCardBg.gameObject.SetActiveEx(cards.Count > 0);
            _handCardsTrans.gameObject.SetActiveEx(cards.Count > 0);
            _cardCount.text = cards.Count > 0 ? string.Format("{0}张", cards.Count) : "";
            List<int> eyeCards = new List<int>();
            List<int> otherCards = new List<int>();
            for (int i = 0; i < cards.Count; i++)
            {
                int cardValue = cards[i];
                if (DarkCardHelper.IsEyeCard(cardValue))
                {
                    eyeCards.Add(cardValue);
                }
                else
                {
                    otherCards.Add(cardValue);
                }
            }
            // Every slot is hidden first, so slots left over from an earlier, larger hand do not
            // stay visible.
            for (int i = 0; i < liangCardsComponents.Count; i++)
            {
                liangCardsComponents[i].gameObject.SetActiveEx(false);
            }
            eyeCards.Sort(DarkCardHelper.CompareByRealVal);
            for (int i = 0; i < eyeCards.Count; i++) 
            {
                // Eye cards beyond the pool size are dropped from the face-up display; the pool is
                // not grown here.
                if(liangCardsComponents.Count >= i + 1)
                {
                    DarkCardSmallCardComponent liangCardComponent = liangCardsComponents[i];
                    if (liangCardComponent != null)
                    {
                        liangCardComponent.gameObject.SetActiveEx(true);
                        liangCardComponent.SetCardInfoByServerNum(eyeCards[i]);
                    }
                }
            }
            // Example: 6 cards with 2 eye cards leave 4 others, and RefreshOtherHandBackCard(4)
            // shows ceil(4/3) = 2 backs.
            RefreshOtherHandBackCard(otherCards.Count);
        }

        //tip：最多5个背面牌
        public void RefreshOtherHandBackCard(int otherCardCount)
        {
            // The back container shows only when there are hidden cards and fewer than five
            // face-up slots are shown. Then one back image is lit per started group of three
            // hidden cards, capped at five: 7 cards give ceil(2.33) = 3 backs, and 16 cards give
            // 6, of which only back1 to back5 exist. Each of back1 to back5 must exist under the
            // container.
            _backCardsTrans.gameObject.SetActiveEx(otherCardCount > 0 && GetLiangCardShowCount() < 5);
            int backCardCount = Mathf.CeilToInt(otherCardCount / 3f);
            for (int i = 0; i < 5; i++)
            {
                Transform cardTrans = _backCardsTrans.Find("back" + (i + 1));
                cardTrans.gameObject.SetActiveEx(i < backCardCount);
            }
        }

        /// <summary>
        /// Walks children from last to first because DestroyImmediate removes each child at once,
        /// which would shift forward indices.
        /// </summary>
        public void RemoveAllOutCards()
        {
            for (int i = _outCardsTrans.childCount - 1; i >= 0; i--)
            {
                var child = _outCardsTrans.GetChild(i);
                if (child != null)
                {
                    DestroyImmediate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Sends played cards one at a time, 0.03 s apart, to the table's cardDeck position,
        /// sampled once at the start.
        /// </summary>
        public IEnumerator RecoverOutCards()
        {
            Vector3 endPisition = darkCardTableTrans.Find("cardDeck").position;
            for (int i = 0; i < _outCardsTrans.childCount; i++)
            {
                GameCommon.ColorDebug("fenrovia say child:" + i);
                Transform cardTrans = _outCardsTrans.GetChild(i);
                StartFlyRecover(cardTrans, endPisition);
                // StartFlyRecover reparents the child away at once, so childCount drops.
                // Decrementing i cancels the loop increment, so each pass takes child 0 until the
                // grid is empty.
                i--;
                yield return new WaitForSeconds(0.03f);
            }
        }
        /// <summary>
        /// Moves a card to endPosition in world space over 0.1 s while scaling it to 1.6, then
        /// kills its tweens and destroys it. callback runs after the destroy, whether or not the
        /// card still existed.
        /// </summary>
        public void StartFlyRecover(Transform cardTrans, Vector3 endPosition, Action callback = null)
        {
            // The default SetParent keeps the world position, so the card starts flying from where
            // it sat in the grid, now outside the grid's layout.
            cardTrans.SetParent(recoverCardTrans);
            float time = 0.1f;
            cardTrans.DOMove(endPosition, time).OnComplete(delegate
            {
                // The Unity null test skips the destroy if something else already removed the card
                // during the flight.
                if (cardTrans != null)
                {
                    GameCommon.ColorDebug("fenrovia say 删除节点:");
                    cardTrans.DOKill();
                    DestroyImmediate(cardTrans.gameObject);
                }
                if (callback != null)
                {
                    callback();
                }
            });
            cardTrans.DOScale(1.6f, time);
        }

        /// <summary>
        /// Only acts if the hand is showing. It hides the hand UI first, then sends a visible clone
        /// of each shown child to the deck, 0.03 s apart, in reverse sibling order.
        /// </summary>
        public IEnumerator RecoverBankruptPlayerHandCards()
        {
            if (_handCardsTrans.gameObject.activeSelf)
            {
                _handCardBg.gameObject.SetActiveEx(false);
                _handCardsTrans.gameObject.SetActiveEx(false);
                _cardCount.text = "";
                Vector3 endPisition = darkCardTableTrans.Find("cardDeck").position;
                for (int i = _handCardsTrans.childCount - 1; i >= 0; i--)
                {
                    Transform hcCardT = _handCardsTrans.GetChild(i);
                    // The test is activeSelf, not activeInHierarchy, so children still count after
                    // their parent was hidden just above. This covers shown pool slots and the
                    // backCards container.
                    if (hcCardT != null && hcCardT.gameObject.activeSelf)
                    {
                        // Cloning leaves the real hand nodes in place for the next round; only the
                        // clones fly and are destroyed.
                        Transform cardTrans = Instantiate(hcCardT, recoverCardTrans);
                        Vector3 pos = recoverCardTrans.InverseTransformPoint(hcCardT.position);
                        // Centred anchors and pivot make localPosition measure from the centre of
                        // recoverCardTrans, matching the point from InverseTransformPoint.
                        cardTrans.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                        cardTrans.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                        cardTrans.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                        // Only x and y carry over; z is set to 0 in the recover node's space.
                        cardTrans.localPosition = new Vector3(pos.x, pos.y);
                        cardTrans.localRotation = hcCardT.localRotation;
                        cardTrans.localScale = Vector3.one;
                        cardTrans.gameObject.SetActiveEx(true);
                        StartFlyBankruptPlayerHandCardRecover(cardTrans, endPisition);
                        yield return new WaitForSeconds(0.03f);
                    }
                }
            }
        }

        /// <summary>
        /// Same flight as StartFlyRecover, but it does not reparent (the caller already cloned
        /// under recoverCardTrans) and scales to 2.5 instead of 1.6.
        /// </summary>
        public void StartFlyBankruptPlayerHandCardRecover(Transform cardTrans, Vector3 endPosition, Action callback = null)
        {
            float time = 0.1f;
            cardTrans.DOMove(endPosition, time).OnComplete(delegate
            {
                if (cardTrans != null)
                {
                    GameCommon.ColorDebug("fenrovia say 删除节点:");
                    cardTrans.DOKill();
                    DestroyImmediate(cardTrans.gameObject);
                }
                if (callback != null)
                {
                    callback();
                }
            });
            cardTrans.DOScale(2.5f, time);
        }

        /// <summary>
        /// Lays out a played hand, putting the cards forming the type first and the rest after them
        /// greyed. Null or empty input leaves the grid untouched.
        /// </summary>
        public void AddCardsToOutCards(List<int> outCardNums, int seatId)
        {
            if (outCardNums == null || outCardNums.Count == 0)
            {
                return;
            }
            // Side seats with more than 14 cards switch the grid constraint to 2 with a negative
            // vertical spacing; every other case uses a constraint of 1. The -36 horizontal
            // spacing overlaps the cards in both cases.
            if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                if (outCardNums.Count > 14)
                {
                    _outCardsGrid.constraintCount = 2;
                    _outCardsGrid.spacing = new Vector2(-36f, -40f);
                }
                else
                {
                    _outCardsGrid.constraintCount = 1;
                    _outCardsGrid.spacing = new Vector2(-36f, 0f);
                }
            }
            else
            {
                _outCardsGrid.constraintCount = 1;
                _outCardsGrid.spacing = new Vector2(-36f, 0f);
            }
            List<int> outCardTypeNums;
            // GetCardType supplies the card numbers that make up the type; they are sorted to be
            // drawn first.
            DarkCardHelper.GetCardType(outCardNums, out outCardTypeNums);
            outCardTypeNums.Sort(DarkCardHelper.CompareByRealVal);
            List<int> outCardNumsTemp = new List<int>(outCardNums);
            // Each type card removes only one matching copy. For example, out [3,3,3,5] with type
            // [3,3,3] leaves [5] as the greyed remainder.
            foreach (int outCardType in outCardTypeNums)
            {
                if (outCardNumsTemp.Contains(outCardType))
                {
                    outCardNumsTemp.Remove(outCardType);
                }
            }
            outCardNumsTemp.Sort(DarkCardHelper.CompareByRealVal);
            // The counts differ when a type number has no match left to remove; that is only
            // logged, and drawing goes on with both lists.
            if (outCardNumsTemp.Count + outCardTypeNums.Count != outCardNums.Count)
            {
                GameCommon.ColorDebug("fenrovia say 出牌数据有错误");
            }
            for (int i = 0; i < outCardTypeNums.Count; i++)
            {
                AddOneCardToOutCards(outCardTypeNums[i]);
            }
            for (int i = 0; i < outCardNumsTemp.Count; i++)
            {
                AddOneCardToOutCards(outCardNumsTemp[i], true);
            }
            // Forces the grid to rebuild at once, so child positions and layout-driven sizes are
            // current for code that runs in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_outCardsTrans.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Clones _outCardPrefab into the grid as the last sibling, so call order sets display
        /// order; isGaryCard toggles the greyed look.
        /// </summary>
        public void AddOneCardToOutCards(int outCardNum, bool isGaryCard = false)
        {
            var component = Instantiate(_outCardPrefab, _outCardsTrans).TryAddComponent<DarkCardOutCardComponent>();
            component.gameObject.SetActiveEx(true);
            component.SetCardInfoByServerNum(outCardNum);
            component.SetCardGray(isGaryCard);
        }

        /// <summary>
        /// Returns a world-space anchor for the played cards. With no cards it is the grid's own
        /// position. For the right seat it is offset by half the grid's width and height toward
        /// negative x and y, for the left seat toward positive x and negative y. Other seats get
        /// the grid's position.
        /// </summary>
        public Vector3 GetOutCardsPos()
        {
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector3 effTransPos = _outCardsTrans.position;
            if (_outCardsTrans.childCount <= 0)
            {
                return effTransPos;
            }
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            Vector3 rectPos = outCardsRectTrans.localPosition;
            // OutCards is a direct child, so its localPosition is in this transform's space, and
            // TransformPoint converts the offset point to world space.
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                Vector3 outCardsEffPos = new Vector3(rectPos.x - outCardsSize.x / 2f, rectPos.y - outCardsSize.y / 2f, rectPos.z);
                effTransPos = transform.TransformPoint(outCardsEffPos);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                Vector3 outCardsEffPos = new Vector3(rectPos.x + outCardsSize.x / 2f, rectPos.y - outCardsSize.y / 2f, rectPos.z);
                effTransPos = transform.TransformPoint(outCardsEffPos);
            }
            return effTransPos;
        }

        /// <summary>
        /// Reads card numbers in sibling order (type cards first, then greyed cards as
        /// AddCardsToOutCards placed them), skipping children without a DarkCardOutCardComponent.
        /// </summary>
        public List<int> GetOutCardNums()
        {
            List<int> outCardNums = new List<int>();
            if (_outCardsTrans != null)
            {
                for (int i = 0; i < _outCardsTrans.childCount; i++)
                {
                    DarkCardOutCardComponent trans = _outCardsTrans.GetChild(i).GetComponent<DarkCardOutCardComponent>();
                    if (trans != null)
                    {
                        outCardNums.Add(trans.GetCardNum());
                    }
                }
            }
            return outCardNums;
        }

        /// <summary>
        /// Loads the card-type banner effect under parent, picked by keyword in cardType. The
        /// keyword order matches PlayCardTypeEffect: zhadan, then feiji or sandai, then liandui or
        /// duizi, then shunzi or danpai.
        /// </summary>
        public void LoadCardTypeEff(string cardType, List<int> cardTypeList, Transform parent, int seatId)
        {
            string effPath = "";
            if (cardType.Contains("zhadan"))
            {
                effPath = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_zhadan.prefab";
            }
            else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
            {
                effPath = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_feiji.prefab";
            }
            else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
            {
                effPath = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_liandui.prefab";
            }
            else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
            {
                effPath = "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_UI_anpai_shunzi.prefab";
            }
            // Despite the name, this holds the full grid width; the offsets below halve it.
            float paddingHalfWidth = _outCardsTrans.GetComponent<RectTransform>().sizeDelta.x;
            Vector3 effTransPos = _outCardsType.localPosition;
            // The banner starts at OutCardsType's local position and moves half the grid width
            // inward, left for the right seat and right for the left seat. For a 300-wide grid
            // that is 150 units.
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector3(effTransPos.x - paddingHalfWidth/2f, effTransPos.y, effTransPos.z);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector3(effTransPos.x + paddingHalfWidth/2f, effTransPos.y, effTransPos.z);
            }
            GameCommon.LoadPrefab(parent, effPath, delegate(GameObject obj)
            {
                SoundMgr.Instance.PlayVoice("darkcard_show_card_type");
                // The callback plays the sound, converts the local offset to world space, and
                // fills in the text before starting the anpai_feiji animation.
                obj.transform.position = transform.TransformPoint(effTransPos);
                TableSeat tableSeat = MonoSingleton<DarkCardManager>.Instance.tableseatDict[seatId];
                // A role portrait is shown only when the seat's role effects contain
                // effects_darkCards (ordinal match) and the role config returns a bipaiTag image;
                // otherwise the roleBg node keeps its prefab state.
                if (tableSeat.roleInfo.effects != null && tableSeat.roleInfo.effects.Contains("effects_darkCards", StringComparer.Ordinal))
                {
                    Transform roleBgTransform = obj.transform.Find("root/zi/roleBg");
                    Image roleImage = roleBgTransform.Find("role").GetComponent<Image>();
                    string bipaiTag;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("role", out bipaiTag, tableSeat.roleId, "bipaiTag"))
                    {
                        GameCommon.LoadImage(roleImage, bipaiTag, ImageSizeType.NativeSize);
                        roleBgTransform.gameObject.SetActiveEx(true);
                    }
                }
                Text cardTypeText = obj.transform.Find("root/zi/cardType").GetComponent<Text>();
                // The banner text comes from DarkCardHelper.GetCardTypeStr using the type string
                // and the type's card list.
                cardTypeText.text = DarkCardHelper.GetCardTypeStr(cardType, cardTypeList);
                obj.GetComponent<Animator>().Play("anpai_feiji");
            });
        }

        /// <summary>
        /// Empties the out-card effect container. It sends the bloom event with -1 once when any
        /// child exists, however many there are, and sends nothing when it is already empty.
        /// </summary>
        public void ClearOutCardsEff()
        {
            if (_outCardsEffTrans.childCount > 0)
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
            // Reverse order because DestroyImmediate removes children at once; each object is also
            // deactivated before it is destroyed.
            for (int i = _outCardsEffTrans.childCount - 1; i >= 0; i--)
            {
                Transform _outCardsEffTransChildT = _outCardsEffTrans.GetChild(i);
                if (_outCardsEffTransChildT != null)
                {
                    GameObject gameObject = _outCardsEffTransChildT.gameObject;
                    gameObject.SetActiveEx(false);
                    DestroyImmediate(gameObject);
                }
            }
        }

        /// <summary>
        /// Builds the ice effect sized to the played cards. cardCount and the grid size are read
        /// before clearing, any previous effect is cleared, and nothing loads when no cards are
        /// shown.
        /// </summary>
        public void LoadCardTypeIceEff()
        {

            int cardCount = _outCardsTrans.childCount;
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            ClearOutCardsEff();
            if (cardCount <= 0)
            {
                return;
            }
            // Side seats anchor the effect at the inner lower corner (half width, half height).
            // Other seats keep it at the container origin.
            Vector2 effTransPos = Vector2.zero;
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector2(-outCardsSize.x/2f, -outCardsSize.y/2f);
            }
            else if(thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector2(outCardsSize.x/2f, -outCardsSize.y/2f);
            }
            // The effect container is moved onto the grid so the loaded prefab's local offset is
            // measured from the same spot.
            _outCardsEffTrans.anchoredPosition = _outCardsTrans.anchoredPosition;
            GameCommon.LoadPrefab(_outCardsEffTrans, "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_bing.prefab", delegate (GameObject obj)
            {
                // Each loaded type effect sends +1 on the bloom event, counterpart to the -1 from
                // ClearOutCardsEff.
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                obj.transform.localPosition = effTransPos;
                RectTransform bgT = obj.transform.Find("kuang").GetComponent<RectTransform>();
                ParticleSystem yanWuT = obj.transform.Find("bing/yanwu").GetComponent<ParticleSystem>();
                Transform topBingT = obj.transform.Find("bing/top_bing");
                ParticleSystem topBingPS = obj.transform.Find("bing/top_bing").GetComponent<ParticleSystem>();
                Transform topXueHuaT = obj.transform.Find("bing/top_xuehua");
                ParticleSystem topXueHuaPS = obj.transform.Find("bing/top_xuehua").GetComponent<ParticleSystem>();
                Transform topLiziT = obj.transform.Find("bing/top_lizi");
                ParticleSystem topLiziPS = obj.transform.Find("bing/top_lizi").GetComponent<ParticleSystem>();
                Transform bottomBingT = obj.transform.Find("bing/bottom_bing");
                ParticleSystem bottomBingPS = obj.transform.Find("bing/bottom_bing").GetComponent<ParticleSystem>();
                Transform bottomXueHuaT = obj.transform.Find("bing/bottom_xuehua");
                ParticleSystem bottomXueHuaPS = obj.transform.Find("bing/bottom_xuehua").GetComponent<ParticleSystem>();
                Transform RBingT = obj.transform.Find("bing/R_bing");
                ParticleSystem RBingPS = obj.transform.Find("bing/R_bing").GetComponent<ParticleSystem>();
                Transform LBingT = obj.transform.Find("bing/L_bing");
                ParticleSystem LBingPS = obj.transform.Find("bing/L_bing").GetComponent<ParticleSystem>();

                ParticleSystem.EmissionModule yanWuEmission = yanWuT.emission;
                ParticleSystem.ShapeModule yanWuShape = yanWuT.shape;

                ParticleSystem.EmissionModule topBingEmission = topBingPS.emission;
                ParticleSystem.ShapeModule topBingShape = topBingPS.shape;

                ParticleSystem.EmissionModule topXueHuaEmission = topXueHuaPS.emission;
                ParticleSystem.ShapeModule topXueHuaShape = topXueHuaPS.shape;

                ParticleSystem.EmissionModule topLiziEmission = topLiziPS.emission;
                ParticleSystem.ShapeModule topLiziShape = topLiziPS.shape;

                ParticleSystem.EmissionModule bottomBingEmission = bottomBingPS.emission;
                ParticleSystem.ShapeModule bottomBingShape = bottomBingPS.shape;

                ParticleSystem.EmissionModule bottomXueHuaEmission = bottomXueHuaPS.emission;
                ParticleSystem.ShapeModule bottomXueHuaShape = bottomXueHuaPS.shape;

                ParticleSystem.EmissionModule LBingEmission = LBingPS.emission;
                ParticleSystem.ShapeModule LBingShape = LBingPS.shape;

                ParticleSystem.EmissionModule RBingEmission = RBingPS.emission;
                ParticleSystem.ShapeModule RBingShape = RBingPS.shape;
                // Side seats with more than 14 cards use the two-line layout from
                // AddCardsToOutCards, so everything scales with ceil(cardCount/2) and the frame is
                // 206 high instead of 160.
                if (cardCount > 14)
                {
                    if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        int showCardCount = Mathf.CeilToInt(cardCount / 2f);
                        // Frame width is 36 units per extra card plus 130. For 17 cards on a side
                        // seat, showCardCount is 9 and the width is 36*8+130 = 418.
                        bgT.sizeDelta = new Vector2(36f * (showCardCount - 1) + 130f, 206f);

                        // Smoke rate and radius grow with card count: 9 shown cards give a rate of
                        // 2.15*8+2 = 19.2 and a radius of 1.9*8+1 = 16.2.
                        yanWuEmission.rateOverTime = 2.15f * (showCardCount - 1) + 2f;
                        yanWuShape.radius = 1.9f * (showCardCount - 1) + 1f;

                        topBingT.localPosition = new Vector3(0f, 6f, 0f);
                        topBingEmission.rateOverTime = 3.5f * (showCardCount - 1) + 4f;
                        topBingShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        topXueHuaT.localPosition = new Vector3(0f, 9f, 0f);
                        topXueHuaEmission.rateOverTime = 1.3f * (showCardCount - 1) + 4f;
                        topXueHuaShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        topLiziT.localPosition = new Vector3(0f, 9f, 0f);
                        topLiziEmission.rateOverTime = 2f * (showCardCount - 1) + 4f;
                        topLiziShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        bottomBingT.localPosition = new Vector3(0f, -6f, 0f);
                        bottomBingEmission.rateOverTime = 3f * (showCardCount - 1) + 4f;
                        bottomBingShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        bottomXueHuaT.localPosition = new Vector3(0f, -6f, 0f);
                        bottomXueHuaEmission.rateOverTime = 1f * (showCardCount - 1) + 2f;
                        bottomXueHuaShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        // The side emitters sit just past each end of the row, at x =
                        // ±(1.75*(n-1)+3). For 9 shown cards that is ±17.
                        RBingT.localPosition = new Vector3(1.75f * (showCardCount - 1) + 3f, 3f, 0f);
                        RBingEmission.rateOverTime = 20f;
                        RBingShape.radius = 6f;

                        LBingT.localPosition = new Vector3(-1.75f * (showCardCount - 1) - 3f, 3f, 0f);
                        LBingEmission.rateOverTime = 20f;
                        LBingShape.radius = 6f;
                        // Returning here skips the single-row settings below, which would
                        // otherwise overwrite the two-line values.
                        return;
                    }
                }

                // Single-row case: a 5-card play gives a frame of 36*4+130 = 274 by 160.
                bgT.sizeDelta = new Vector2(36f * (cardCount - 1) + 130f, 160f);

                yanWuEmission.rateOverTime = 2.15f * (cardCount - 1) + 2f;
                yanWuShape.radius = 1.9f * (cardCount - 1) + 1f;

                topBingT.localPosition = new Vector3(0f, 4f, 0f);
                topBingEmission.rateOverTime = 3.5f * (cardCount - 1) + 4f;
                topBingShape.radius = 1.85f * (cardCount - 1) + 4f;

                topXueHuaT.localPosition = new Vector3(0f, 7f, 0f);
                topXueHuaEmission.rateOverTime = 1.3f * (cardCount - 1) + 4f;
                topXueHuaShape.radius = 1.85f * (cardCount - 1) + 4f;

                topLiziT.localPosition = new Vector3(0f, 7f, 0f);
                topLiziEmission.rateOverTime = 2f * (cardCount - 1) + 4f;
                topLiziShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomBingT.localPosition = new Vector3(0f, -4f, 0f);
                bottomBingEmission.rateOverTime = 3f * (cardCount - 1) + 4f;
                bottomBingShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomXueHuaT.localPosition = new Vector3(0f, -4f, 0f);
                bottomXueHuaEmission.rateOverTime = 1f * (cardCount - 1) + 2f;
                bottomXueHuaShape.radius = 1.85f * (cardCount - 1) + 4f;

                // Side emitters for a single row sit lower in y than in the two-line case: 4.5
                // against 3. They use a fixed rate of 15 and radius of 2.25.
                RBingT.localPosition = new Vector3(1.75f * (cardCount - 1) + 3f, 4.5f, 0f);
                RBingEmission.rateOverTime = 15f;
                RBingShape.radius = 2.25f;

                LBingT.localPosition = new Vector3(-1.75f * (cardCount - 1) - 3f, 4.5f, 0f);
                LBingEmission.rateOverTime = 15f;
                LBingShape.radius = 2.25f;
            });
        }

        /// <summary>
        /// Same scheme as the ice effect with the stone prefab and its own constants. For 5 cards
        /// the smoke radius is 2.1*4+1 = 9.4, and the side emitters sit at ±(1.75*4+4) = ±11.
        /// </summary>
        public void LoadCardTypeStoneEff()
        {

            int cardCount = _outCardsTrans.childCount;
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            ClearOutCardsEff();
            if (cardCount <= 0)
            {
                return;
            }
            Vector2 effTransPos = Vector2.zero;
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector2(-outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector2(outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            _outCardsEffTrans.anchoredPosition = _outCardsTrans.anchoredPosition;
            GameCommon.LoadPrefab(_outCardsEffTrans, "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_shikuai.prefab", delegate (GameObject obj)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                obj.transform.localPosition = effTransPos;
                RectTransform bgT = obj.transform.Find("kuang").GetComponent<RectTransform>();
                ParticleSystem yanWuT = obj.transform.Find("shikuai/yanwu").GetComponent<ParticleSystem>();
                Transform topShiTouT = obj.transform.Find("shikuai/top_shitou");
                ParticleSystem topShiTouPS = obj.transform.Find("shikuai/top_shitou").GetComponent<ParticleSystem>();
                Transform topXingXingT = obj.transform.Find("shikuai/top_xingxing");
                ParticleSystem topXingXingPS = obj.transform.Find("shikuai/top_xingxing").GetComponent<ParticleSystem>();
                Transform bottomShiTouT = obj.transform.Find("shikuai/bottom_shitou");
                ParticleSystem bottomShiTouPS = obj.transform.Find("shikuai/bottom_shitou").GetComponent<ParticleSystem>();
                Transform bottomXingXingT = obj.transform.Find("shikuai/bottom_xingxing");
                ParticleSystem bottomXingXingPS = obj.transform.Find("shikuai/bottom_xingxing").GetComponent<ParticleSystem>();
                Transform RShiTouT = obj.transform.Find("shikuai/R_shitou");
                ParticleSystem RShiTouPS = obj.transform.Find("shikuai/R_shitou").GetComponent<ParticleSystem>();
                Transform LShiTouT = obj.transform.Find("shikuai/L_shitou");
                ParticleSystem LShiTouPS = obj.transform.Find("shikuai/L_shitou").GetComponent<ParticleSystem>();

                ParticleSystem.EmissionModule yanWuEmission = yanWuT.emission;
                ParticleSystem.ShapeModule yanWuShape = yanWuT.shape;

                ParticleSystem.EmissionModule topShiTouEmission = topShiTouPS.emission;
                ParticleSystem.ShapeModule topShiTouShape = topShiTouPS.shape;

                ParticleSystem.EmissionModule topXingXingEmission = topXingXingPS.emission;
                ParticleSystem.ShapeModule topXingXingShape = topXingXingPS.shape;

                ParticleSystem.EmissionModule bottomShiTouEmission = bottomShiTouPS.emission;
                ParticleSystem.ShapeModule bottomShiTouShape = bottomShiTouPS.shape;

                ParticleSystem.EmissionModule bottomXingXingEmission = bottomXingXingPS.emission;
                ParticleSystem.ShapeModule bottomXingXingShape = bottomXingXingPS.shape;

                ParticleSystem.EmissionModule LShiTouEmission = LShiTouPS.emission;
                ParticleSystem.ShapeModule LShiTouShape = LShiTouPS.shape;

                ParticleSystem.EmissionModule RShiTouEmission = RShiTouPS.emission;
                ParticleSystem.ShapeModule RShiTouShape = RShiTouPS.shape;
                if (cardCount > 14)
                {
                    if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        int showCardCount = Mathf.CeilToInt(cardCount / 2f);
                        bgT.sizeDelta = new Vector2(36f * (showCardCount - 1) + 130f, 206f);

                        yanWuEmission.rateOverTime = 2.15f * (showCardCount - 1) + 2f;
                        yanWuShape.radius = 2.1f * (showCardCount - 1) + 1f;

                        topShiTouT.localPosition = new Vector3(0f, 6.62f, 0f);
                        topShiTouEmission.rateOverTime = 3.54f * (showCardCount - 1) + 4f;
                        topShiTouShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        topXingXingT.localPosition = new Vector3(0f, 6.62f, 0f);
                        topXingXingEmission.rateOverTime = 2.15f * (showCardCount - 1) + 4f;
                        topXingXingShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        bottomShiTouT.localPosition = new Vector3(0f, -6.15f, 0f);
                        bottomShiTouEmission.rateOverTime = 1.3f * (showCardCount - 1) + 4f;
                        bottomShiTouShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        bottomXingXingT.localPosition = new Vector3(0f, -6.85f, 0f);
                        bottomXingXingEmission.rateOverTime = 2f * (showCardCount - 1) + 4f;
                        bottomXingXingShape.radius = 1.85f * (showCardCount - 1) + 4f;

                        RShiTouT.localPosition = new Vector3(1.78f * (showCardCount - 1) + 4f, 4f, 0f);
                        RShiTouEmission.rateOverTime = 15f;
                        RShiTouShape.radius = 5f;

                        LShiTouT.localPosition = new Vector3(-1.78f * (showCardCount - 1) - 4f, 4f, 0f);
                        LShiTouEmission.rateOverTime = 15f;
                        LShiTouShape.radius = 5f;
                        return;
                    }
                }

                bgT.sizeDelta = new Vector2(36f * (cardCount - 1) + 130f, 160f);

                yanWuEmission.rateOverTime = 2.15f * (cardCount - 1) + 2f;
                yanWuShape.radius = 2.1f * (cardCount - 1) + 1f;

                topShiTouT.localPosition = new Vector3(0f, 4.62f, 0f);
                topShiTouEmission.rateOverTime = 3.54f * (cardCount - 1) + 4f;
                topShiTouShape.radius = 1.85f * (cardCount - 1) + 4f;

                topXingXingT.localPosition = new Vector3(0f, 4.62f, 0f);
                topXingXingEmission.rateOverTime = 2.15f * (cardCount - 1) + 4f;
                topXingXingShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomShiTouT.localPosition = new Vector3(0f, -4.15f, 0f);
                bottomShiTouEmission.rateOverTime = 1.3f * (cardCount - 1) + 4f;
                bottomShiTouShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomXingXingT.localPosition = new Vector3(0f, -4.85f, 0f);
                bottomXingXingEmission.rateOverTime = 2f * (cardCount - 1) + 4f;
                bottomXingXingShape.radius = 1.85f * (cardCount - 1) + 4f;

                RShiTouT.localPosition = new Vector3(1.75f * (cardCount - 1) + 4f, 4f, 0f);
                RShiTouEmission.rateOverTime = 10f;
                RShiTouShape.radius = 3f;

                LShiTouT.localPosition = new Vector3(-1.75f * (cardCount - 1) - 4f, 4f, 0f);
                LShiTouEmission.rateOverTime = 10f;
                LShiTouShape.radius = 3f;
            });
        }

        /// <summary>
        /// Same scheme with the lightning prefab. For 5 cards the smoke rate is 3*4+2 = 14, and the
        /// side bolts emit only 0.8 per second at radius 4.
        /// </summary>
        public void LoadCardTypeLightningEff()
        {

            int cardCount = _outCardsTrans.childCount;
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            ClearOutCardsEff();
            if (cardCount <= 0)
            {
                return;
            }
            Vector2 effTransPos = Vector2.zero;
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector2(-outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector2(outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            _outCardsEffTrans.anchoredPosition = _outCardsTrans.anchoredPosition;
            GameCommon.LoadPrefab(_outCardsEffTrans, "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_shandian.prefab", delegate (GameObject obj)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                obj.transform.localPosition = effTransPos;
                RectTransform bgT = obj.transform.Find("kuang").GetComponent<RectTransform>();
                ParticleSystem yanWuT = obj.transform.Find("dian/yanwu").GetComponent<ParticleSystem>();
                Transform topShanDIanT = obj.transform.Find("dian/top_shandian");
                ParticleSystem topShanDIanPS = obj.transform.Find("dian/top_shandian").GetComponent<ParticleSystem>();
                Transform topLiziT = obj.transform.Find("dian/top_lizi");
                ParticleSystem topLiziPS = obj.transform.Find("dian/top_lizi").GetComponent<ParticleSystem>();
                Transform bottomShanDIanT = obj.transform.Find("dian/bottom_shandian");
                ParticleSystem bottomShanDIanPS = obj.transform.Find("dian/bottom_shandian").GetComponent<ParticleSystem>();
                Transform bottomLiziT = obj.transform.Find("dian/bottom_lizi");
                ParticleSystem bottomLiziPS = obj.transform.Find("dian/bottom_lizi").GetComponent<ParticleSystem>();
                Transform LShanDianT = obj.transform.Find("dian/L_shandian");
                ParticleSystem LShanDianPS = obj.transform.Find("dian/L_shandian").GetComponent<ParticleSystem>();
                Transform RShanDianT = obj.transform.Find("dian/R_shandian");
                ParticleSystem RShanDianPS = obj.transform.Find("dian/R_shandian").GetComponent<ParticleSystem>();

                ParticleSystem.EmissionModule yanWuEmission = yanWuT.emission;
                ParticleSystem.ShapeModule yanWuShape = yanWuT.shape;

                ParticleSystem.EmissionModule topShanDianEmission = topShanDIanPS.emission;
                ParticleSystem.ShapeModule topShanDianShape = topShanDIanPS.shape;

                ParticleSystem.EmissionModule topLiziEmission = topLiziPS.emission;
                ParticleSystem.ShapeModule topLiziShape = topLiziPS.shape;

                ParticleSystem.EmissionModule bottomShanDianEmission = bottomShanDIanPS.emission;
                ParticleSystem.ShapeModule bottomShanDianShape = bottomShanDIanPS.shape;

                ParticleSystem.EmissionModule bottomLiziEmission = bottomLiziPS.emission;
                ParticleSystem.ShapeModule bottomLiziShape = bottomLiziPS.shape;

                ParticleSystem.EmissionModule LShanDianEmission = LShanDianPS.emission;
                ParticleSystem.ShapeModule LShanDianShape = LShanDianPS.shape;

                ParticleSystem.EmissionModule RShanDianEmission = RShanDianPS.emission;
                ParticleSystem.ShapeModule RShanDianShape = RShanDianPS.shape;
                if (cardCount > 14)
                {
                    if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        // Two-line sizing for side seats with more than 14 cards: 15 cards give
                        // ceil(7.5) = 8 per line and a frame of 36*7+130 = 382 wide.
                        int shoCardCount = Mathf.CeilToInt(cardCount / 2f);
                        bgT.sizeDelta = new Vector2(36f * (shoCardCount - 1) + 130f, 206f);

                        yanWuEmission.rateOverTime = 3f * (shoCardCount - 1) + 2f;
                        yanWuShape.radius = 1.77f * (shoCardCount - 1) + 1f;

                        topShanDIanT.localPosition = new Vector3(0f, 6f, 0f);
                        topShanDianEmission.rateOverTime = 2.9f * (shoCardCount - 1) + 2f;
                        topShanDianShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        topLiziT.localPosition = new Vector3(0f, 7.25f, 0f);
                        topLiziEmission.rateOverTime = 5f * (shoCardCount - 1) + 4f;
                        topLiziShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        bottomShanDIanT.localPosition = new Vector3(0f, -6f, 0f);
                        bottomShanDianEmission.rateOverTime = 2f * (shoCardCount - 1) + 2f;
                        bottomShanDianShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        bottomLiziT.localPosition = new Vector3(0f, -6f, 0f);
                        bottomLiziEmission.rateOverTime = 4f * (shoCardCount - 1) + 4f;
                        bottomLiziShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        RShanDianT.localPosition = new Vector3(1.75f * (shoCardCount - 1) + 3f, 0f, 0f);
                        RShanDianEmission.rateOverTime = 1.4f;
                        RShanDianShape.radius = 6f;

                        LShanDianT.localPosition = new Vector3(-1.75f * (shoCardCount - 1) - 3f, 0f, 0f);
                        LShanDianEmission.rateOverTime = 1.4f;
                        LShanDianShape.radius = 6f;
                        return;
                    }
                }

                bgT.sizeDelta = new Vector2(36f * (cardCount - 1) + 130f, 160f);

                yanWuEmission.rateOverTime = 3f * (cardCount - 1) + 2f;
                yanWuShape.radius = 1.77f * (cardCount - 1) + 1f;

                topShanDIanT.localPosition = new Vector3(0f, 4f, 0f);
                topShanDianEmission.rateOverTime = 2.9f * (cardCount - 1) + 2f;
                topShanDianShape.radius = 1.85f * (cardCount - 1) + 4f;

                topLiziT.localPosition = new Vector3(0f, 5.25f, 0f);
                topLiziEmission.rateOverTime = 5f * (cardCount - 1) + 4f;
                topLiziShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomShanDIanT.localPosition = new Vector3(0f, -4f, 0f);
                bottomShanDianEmission.rateOverTime = 2f * (cardCount - 1) + 2f;
                bottomShanDianShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomLiziT.localPosition = new Vector3(0f, -4f, 0f);
                bottomLiziEmission.rateOverTime = 4f * (cardCount - 1) + 4f;
                bottomLiziShape.radius = 1.85f * (cardCount - 1) + 4f;

                RShanDianT.localPosition = new Vector3(1.75f * (cardCount - 1) + 3f, 1.5f, 0f);
                RShanDianEmission.rateOverTime = 0.8f;
                RShanDianShape.radius = 4f;

                LShanDianT.localPosition = new Vector3(-1.75f * (cardCount - 1) - 3f, 1.5f, 0f);
                LShanDianEmission.rateOverTime = 0.8f;
                LShanDianShape.radius = 4f;
            });
        }

        /// <summary>
        /// Same scheme with the fire prefab, which has no smoke emitter, so only flame, spark and
        /// side emitters are sized. For 5 cards the top flame rate is 4.3*4+4 = 21.2.
        /// </summary>
        public void LoadCardTypeFireEff()
        {

            int cardCount = _outCardsTrans.childCount;
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            ClearOutCardsEff();
            if (cardCount <= 0)
            {
                return;
            }
            Vector2 effTransPos = Vector2.zero;
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector2(-outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector2(outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            _outCardsEffTrans.anchoredPosition = _outCardsTrans.anchoredPosition;
            GameCommon.LoadPrefab(_outCardsEffTrans, "EffPref/DDZ_anpai_ui_zhanshipai/DDZ_anpai_ui_zhanshipai_huo.prefab", delegate (GameObject obj)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                obj.transform.localPosition = effTransPos;
                RectTransform bgT = obj.transform.Find("kuang").GetComponent<RectTransform>();
                Transform topFireTrans = obj.transform.Find("huo/top_fire");
                ParticleSystem topFirePS = obj.transform.Find("huo/top_fire").GetComponent<ParticleSystem>();
                Transform topHuoXingTrans = obj.transform.Find("huo/top_huoxing");
                ParticleSystem topHuoXingPS = obj.transform.Find("huo/top_huoxing").GetComponent<ParticleSystem>();
                Transform bottomFireTrans = obj.transform.Find("huo/bottom_fire");
                ParticleSystem bottomFirePS = obj.transform.Find("huo/bottom_fire").GetComponent<ParticleSystem>();
                Transform RFireTrans = obj.transform.Find("huo/R_fire");
                ParticleSystem RFirePS = obj.transform.Find("huo/R_fire").GetComponent<ParticleSystem>();
                Transform LFireTrans = obj.transform.Find("huo/L_fire");
                ParticleSystem LFirePS = obj.transform.Find("huo/L_fire").GetComponent<ParticleSystem>();

                ParticleSystem.EmissionModule topFireEmission = topFirePS.emission;
                ParticleSystem.ShapeModule topFireShape = topFirePS.shape;

                ParticleSystem.EmissionModule topHuoXingEmission = topHuoXingPS.emission;
                ParticleSystem.ShapeModule topHuoXingShape = topHuoXingPS.shape;

                ParticleSystem.EmissionModule bottomFireEmission = bottomFirePS.emission;
                ParticleSystem.ShapeModule bottomFireShape = bottomFirePS.shape;

                ParticleSystem.EmissionModule LFireEmission = LFirePS.emission;
                ParticleSystem.ShapeModule LFireShape = LFirePS.shape;

                ParticleSystem.EmissionModule RFireEmission = RFirePS.emission;
                ParticleSystem.ShapeModule RFireShape = RFirePS.shape;
                if (cardCount > 14)
                {
                    if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                    {
                        int shoCardCount = Mathf.CeilToInt(cardCount / 2f);
                        bgT.sizeDelta = new Vector2(36f * (shoCardCount - 1) + 130f, 206f);

                        topFireTrans.localPosition = new Vector3(0f, 6f, 0f);
                        topFireEmission.rateOverTime = 4.3f * (shoCardCount - 1) + 4f;
                        topFireShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        topHuoXingTrans.localPosition = new Vector3(0f, 7.5f, 0f);
                        topHuoXingEmission.rateOverTime = 3.7f * (shoCardCount - 1) + 2f;
                        topHuoXingShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        bottomFireTrans.localPosition = new Vector3(0f, -6f, 0f);
                        bottomFireEmission.rateOverTime = 3.15f * (shoCardCount - 1) + 4f;
                        bottomFireShape.radius = 1.85f * (shoCardCount - 1) + 4f;

                        RFireTrans.localPosition = new Vector3(1.75f * (shoCardCount - 1) + 3f, 1.08f, 0f);
                        RFireEmission.rateOverTime = 12f;
                        RFireShape.radius = 6f;

                        LFireTrans.localPosition = new Vector3(-1.75f * (shoCardCount - 1) - 3f, 1.08f, 0f);
                        LFireEmission.rateOverTime = 12f;
                        LFireShape.radius = 6f;
                        return;
                    }
                }

                bgT.sizeDelta = new Vector2(36f * (cardCount - 1) + 130f, 160f);

                topFireTrans.localPosition = new Vector3(0f, 4f, 0f);
                topFireEmission.rateOverTime = 4.3f * (cardCount - 1) + 4f;
                topFireShape.radius = 1.85f * (cardCount - 1) + 4f;

                topHuoXingTrans.localPosition = new Vector3(0f, 5.5f, 0f);
                topHuoXingEmission.rateOverTime = 3.7f * (cardCount - 1) + 2f;
                topHuoXingShape.radius = 1.85f * (cardCount - 1) + 4f;

                bottomFireTrans.localPosition = new Vector3(0f, -4f, 0f);
                bottomFireEmission.rateOverTime = 3.15f * (cardCount - 1) + 4f;
                bottomFireShape.radius = 1.85f * (cardCount - 1) + 4f;

                RFireTrans.localPosition = new Vector3(1.75f * (cardCount - 1) + 3f, 3f, 0f);
                RFireEmission.rateOverTime = 8f;
                RFireShape.radius = 5f;

                LFireTrans.localPosition = new Vector3(-1.75f * (cardCount - 1) - 3f, 3f, 0f);
                LFireEmission.rateOverTime = 8f;
                LFireShape.radius = 5f;
            });
        }

        /// <summary>
        /// Chooses one of the four looping type effects by the first keyword that matches, checked
        /// in order; a type string matching none loads nothing and leaves any earlier effect in
        /// place.
        /// </summary>
        public void PlayCardTypeEffect(string cardType)
        {
            if (cardType.Contains("zhadan"))
            {
                LoadCardTypeLightningEff();
                return;
            }
            if (cardType.Contains("feiji") || cardType.Contains("sandai"))
            {
                LoadCardTypeFireEff();
                return;
            }
            if (cardType.Contains("liandui") || cardType.Contains("duizi"))
            {
                LoadCardTypeStoneEff();
                return;
            }
            if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
            {
                LoadCardTypeIceEff();
                return;
            }
        }

        /// <summary>
        /// Loads a one-shot trigger effect sized to the played cards. Unlike the type loaders, it
        /// neither clears the container nor sends the bloom event, so it plays on top of whatever
        /// effect is already there.
        /// </summary>
        public void LoadCardTypeTriggerEff(string effPath)
        {

            int cardCount = _outCardsTrans.childCount;
            RectTransform outCardsRectTrans = _outCardsTrans.GetComponent<RectTransform>();
            Vector2 outCardsSize = outCardsRectTrans.sizeDelta;
            if (cardCount <= 0)
            {
                return;
            }
            // Same halving as the type effects: more than 14 cards on a side seat count as
            // ceil(cardCount/2) per line.
            int showCount = cardCount;
            if(cardCount > 14)
            {
                if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId || thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    showCount = Mathf.CeilToInt(cardCount / 2f);
                }
            }
            // Uses the same corner offsets as the type effects but does not reposition the
            // container, relying on where the last type effect placed it.
            Vector2 effTransPos = Vector2.zero;
            if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                effTransPos = new Vector2(-outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            else if (thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                effTransPos = new Vector2(outCardsSize.x / 2f, -outCardsSize.y / 2f);
            }
            GameCommon.LoadPrefab(_outCardsEffTrans, effPath, delegate(GameObject obj)
            {
                obj.transform.localPosition = effTransPos;
                RectTransform outRectT = obj.transform.Find("xiaosan/glowkuang").GetComponent<RectTransform>();
                ParticleSystem outGlow1PS = obj.transform.Find("xiaosan/glow1").GetComponent<ParticleSystem>();
                ParticleSystem outBaoDianPS = obj.transform.Find("xiaosan/baodian").GetComponent<ParticleSystem>();
                ParticleSystem outWenliPS = obj.transform.Find("xiaosan/guangquan_wenli").GetComponent<ParticleSystem>();
                ParticleSystem outLiziPS = obj.transform.Find("xiaosan/lizi").GetComponent<ParticleSystem>();
                ParticleSystem outLizi1PS = obj.transform.Find("xiaosan/lizi_xian_1").GetComponent<ParticleSystem>();
                // The glow frame widens by 0.01 per extra card on x while y stays 0.05: 5 shown
                // cards give 0.07+0.04 = 0.11.
                outRectT.localScale = new Vector3(0.07f + (showCount - 1) * 0.01f, 0.05f, 1f);
                ParticleSystem.MainModule outGlow1Main = outGlow1PS.main;
                outGlow1Main.startSize3D = true;
                // Per-axis start size is switched on so only X grows. For 5 cards, glow is 40+40 =
                // 80, burst 60+40 = 100 and ring 40+80 = 120.
                outGlow1Main.startSizeX = 40 + (showCount - 1) * 10;
                ParticleSystem.MainModule outBaoDianMain = outBaoDianPS.main;
                outBaoDianMain.startSize3D = true;
                outBaoDianMain.startSizeX = 60 + (showCount - 1) * 10;
                ParticleSystem.MainModule outWenliMain = outWenliPS.main;
                outWenliMain.startSize3D = true;
                outWenliMain.startSizeX = 40 + (showCount - 1) * 20;
                ParticleSystem.MainModule outLiziMain = outLiziPS.main;
                outLiziMain.maxParticles = 50;
                ParticleSystem.EmissionModule outLiziEmission = outLiziPS.emission;
                // Particles scale with the shown count, capped at 50 alive: 5 cards emit 20 per
                // second at radius 0.1+4*0.05 = 0.3, and the line particles at radius 1+4*0.5 = 3.
                outLiziEmission.rateOverTime = 4 * showCount;
                ParticleSystem.ShapeModule outLiziShape = outLiziPS.shape;
                outLiziShape.radius = 0.1f + (showCount - 1) * 0.05f;
                ParticleSystem.MainModule outLizi1Main = outLizi1PS.main;
                outLizi1Main.maxParticles = 50;
                ParticleSystem.EmissionModule outLizi1Emission = outLizi1PS.emission;
                outLizi1Emission.rateOverTime = 4 * showCount;
                ParticleSystem.ShapeModule outLizi1Shape = outLizi1PS.shape;
                outLizi1Shape.radius = 1f + (showCount - 1) * 0.5f;
            });
        }

        /// <summary>
        /// Maps the same keywords in the same order to the trigger prefab paths; a type matching
        /// none plays nothing.
        /// </summary>
        public void PlayCardTypeTriggerEffect(string cardType)
        {
            if (cardType.Contains("zhadan"))
            {
                LoadCardTypeTriggerEff("EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_shandian_chufa.prefab");
                return;
            }
            if (cardType.Contains("feiji") || cardType.Contains("sandai"))
            {
                LoadCardTypeTriggerEff("EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_huo_chufa.prefab");
                return;
            }
            if (cardType.Contains("liandui") || cardType.Contains("duizi"))
            {
                LoadCardTypeTriggerEff("EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_shikuai_chufa.prefab");
                return;
            }
            if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
            {
                LoadCardTypeTriggerEff("EffPref/DDZ_anpai_ui_zhanshi_chufa/DDZ_anpai_zhanshipai_bing_chufa.prefab");
                return;
            }
        }

        /// <summary>
        /// Shows the win multiplier badge under parent. The text is formatted by GameCommon with an
        /// x prefix and a suffix, then the background is sized to the text and the badge is placed
        /// beside this seat's played cards.
        /// </summary>
        public void PlayWinRateEffect(Transform parent, long winRate)
        {
            Vector2 outCardsSize = _outCardsTrans.GetComponent<RectTransform>().sizeDelta;
            GameCommon.LoadPrefab(parent, "EffPref/DDZ_AnPai_BeiShu_Melverix/DDZ_AnPai_BeiShu_Melverix.prefab", delegate(GameObject obj)
            {
                Text beishuNumText = obj.transform.Find("root/shuzi/zi").GetComponent<Text>();
                beishuNumText.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(winRate) + "倍";
                RectTransform beishuNumTextRect = beishuNumText.GetComponent<RectTransform>();
                // The text rect is rebuilt first so its sizeDelta reflects the new string before
                // the background is sized from it.
                LayoutRebuilder.ForceRebuildLayoutImmediate(beishuNumTextRect);
                Vector2 beishuNumSize = beishuNumTextRect.sizeDelta;
                RectTransform effBGRect = obj.transform.Find("root/BG_beishu").GetComponent<RectTransform>();
                // Background width is the text width plus 120, with a fixed height of 84. A
                // 100-wide number gives a 220-wide background.
                effBGRect.sizeDelta = new Vector2(beishuNumSize.x + 120f, 84);
                LayoutRebuilder.ForceRebuildLayoutImmediate(effBGRect);
                // The number's x is 140 plus half its width beyond 140: a 100-wide number sits at
                // 140+(100-140)/2 = 120.
                obj.transform.Find("root/shuzi").localPosition = new Vector3(140f + (beishuNumSize.x - 140f) / 2f, -2.2f, 0);
                // Half of this value shifts the badge left. For a 220 background that is
                // (220-50)/2 = 85. Side seats also move half the grid width away from or toward
                // the centre.
                float bgOffsetX = effBGRect.sizeDelta.x - 50f;
                Vector3 effTransPos = _winRateEffTrans.localPosition;
                Vector3 effPos;
                if(thisSeatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
                {
                    effPos = new Vector3(effTransPos.x - bgOffsetX / 2f - outCardsSize.x/2f, effTransPos.y, effTransPos.z);
                }
                else if(thisSeatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
                {
                    effPos = new Vector3(effTransPos.x - bgOffsetX / 2f + outCardsSize.x / 2f, effTransPos.y, effTransPos.z);
                }
                else
                {
                    effPos = new Vector3(effTransPos.x - bgOffsetX / 2f, effTransPos.y, effTransPos.z);
                }
                obj.transform.position = transform.TransformPoint(effPos);
                SoundMgr.Instance.PlayVoice("darkcard_victory", null);
            });
        }

        /// <summary>
        /// Hides the fly card by zero scale and clears effects, then either flies the played cards
        /// back to the deck or hides the deck and destroys them at once.
        /// </summary>
        public virtual void ClearCards(bool recoverOutCard)
        {
            if (_flyObj != null)
            {
                _flyObj.transform.localScale = Vector3.zero;
            }
            ClearOutCardsEff();
            // A recovery still running from an earlier clear is stopped first, so two coroutines
            // never pull from the same grid.
            if (recoverOutCardCoroutine != null)
            {
                StopCoroutine(recoverOutCardCoroutine);
                recoverOutCardCoroutine = null;
            }
            if (recoverOutCard)
            {
                recoverOutCardCoroutine = StartCoroutine(RecoverOutCards());
            }
            else
            {
                // The instant path also hides the out-card deck; the animated path leaves the deck
                // as it is.
                HideOutCardDeck();
                RemoveAllOutCards();
            }
        }

        /// <summary>
        /// Returns the hand area to its empty state: hides the end-of-round panel, shows the info
        /// panel with its background and hand hidden, clears the count label, and hides every hand
        /// child and back image.
        /// </summary>
        public virtual void ResetHandCards()
        {
            HideAllHandCardsByOver();
            _handCardsInfo.gameObject.SetActiveEx(true);
            _handCardBg.gameObject.SetActiveEx(false);
            _handCardsTrans.gameObject.SetActiveEx(false);
            // This hides every child of HandCards, including the smallCardTemp template, the
            // pooled slots and the backCards container.
            for (int i = 0; i < _handCardsTrans.childCount; i++)
            {
                _handCardsTrans.GetChild(i).gameObject.SetActiveEx(false);
            }
            _backCardsTrans.gameObject.SetActiveEx(false);
            _cardCount.text = "";
            // Each of back1 to back5 must exist under backCards.
            for (int i = 0; i < 5; i++)
            {
                _backCardsTrans.Find("back" + (i + 1)).gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Hides only the face-up panel; the info panel is left as it is.
        /// </summary>
        public void HideAllHandCardsByOver()
        {
            _handCardsShow.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Swaps the hidden-hand summary for a face-up display at round end. It clears the three
        /// rows and then fills them with sorted small cards.
        /// </summary>
        public void ShowAllHandCardsByOver(List<int> cards)
        {
            _handCardsInfo.gameObject.SetActiveEx(false);
            _handCardsShow.gameObject.SetActiveEx(true);
            Transform cardContainer1 = _handCardsShow.Find("CardContainer1");
            Transform cardContainer2 = _handCardsShow.Find("CardContainer2");
            Transform cardContainer3 = _handCardsShow.Find("CardContainer3");
            // Each row is emptied in reverse order because DestroyImmediate removes children at
            // once.
            for (int i = cardContainer1.childCount - 1; i >= 0; i--)
            {
                Transform childT = cardContainer1.GetChild(i);
                if (childT != null)
                {
                    DestroyImmediate(childT.gameObject);
                }
            }
            for (int i = cardContainer2.childCount - 1; i >= 0; i--)
            {
                Transform childT = cardContainer2.GetChild(i);
                if (childT != null)
                {
                    DestroyImmediate(childT.gameObject);
                }
            }
            for (int i = cardContainer3.childCount - 1; i >= 0; i--)
            {
                Transform childT = cardContainer3.GetChild(i);
                if (childT != null)
                {
                    DestroyImmediate(childT.gameObject);
                }
            }
            // With an empty list the rows stay empty and the face-up panel still shows.
            if (cards.Count <= 0)
            {
                return;
            }
            // Sorts the caller's list in place, so the caller sees the new order afterwards.
            cards.Sort(DarkCardHelper.CompareByRealVal);
            for (int i = 0; i < cards.Count; i++)
            {
                Transform containT = cardContainer1;
                // Seven cards per row for the first two rows, then the rest: 16 cards go 7, 7 and
                // 2.
                if (i >= 14)
                {
                    containT = cardContainer3;
                }
                else if (i >= 7)
                {
                    containT = cardContainer2;
                }
                var obj = Instantiate(_samllCardPrefab, containT);
                obj.SetActiveEx(true);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.SetSiblingIndex(i);
                obj.transform.localScale = Vector3.one;
                // AddComponent is used because each clone is new; TryAddComponent elsewhere guards
                // against reused objects.
                var component = obj.AddComponent<DarkCardSmallCardComponent>();
                component.SetCardInfoByServerNum(cards[i]);
            }
        }

        /// <summary>
        /// Mode 1 marks the number as the maximum; any other mode does not.
        /// </summary>
        public void FlyScore(long num, int mode)
        {
            StartCoroutine(IEFlyScore(num, mode == 1));
        }

        /// <summary>
        /// Waits one frame, then flies the number as a win when positive and as a loss otherwise,
        /// so 0 is shown as a loss.
        /// </summary>
        public IEnumerator IEFlyScore(long num, bool isMax)
        {
            yield return null;
            if (num > 0)
            {
                flyScore.FlyWinNumber(num, isMax, thisSeatId);
            }
            else if (num <= 0)
            {
                flyScore.FlyLoseNumber(num, isMax, thisSeatId);
            }
        }
    }
}
