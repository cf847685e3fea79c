/*
 * Runs one seat's card area on the table. It keeps a list of hand card components under a grid,
 * fills the discard, win and bomb areas from loaded prefabs, and plays the effects, voices and
 * score fly-outs tied to game events. Init must run first: it caches child transforms and starts
 * LoadRes, which loads the card prefab and only then builds the hand, so dealing, flying and area
 * updates all depend on that loading having finished. Hidden hand cards stand for removed ones,
 * and ZhengLiPai pushes them to the end of both the list and the sibling order. The table object
 * is shared by every seat: discards move the table-wide last-discard marker, and removals or
 * lookups by seat number reach into the other seats' operators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;

namespace DDZ.UI
{
    //手牌父节点
    public class XLBaseOperator : MonoBehaviour
    {
        /// <summary>
        /// List order matches the sibling order under the hand grid after ResetHandCards,
        /// ShowHandCards or ZhengLiPai, so a low index addresses the front of the hand; the random
        /// picks on a play or a win rely on active cards being at the front.
        /// </summary>
        [SerializeField]
        public List<XLMyCardComponent> handCardComponents = new List<XLMyCardComponent>();
        /// <summary>
        /// Static, so one flight duration is shared by every seat; DealOneCardOnStart also waits
        /// exactly this long between cards, so one card lands before the next one starts.
        /// </summary>
        public static float flyTime = 0.2f;
        protected float flyInsertTime = 0.35f;

        public WaitText xuanPaiText;
        public QUICountdown chongZhiZhongText;   //充值倒计时
        public QUICountdown lingjiZhongText;   //灵击倒计时
        public QUICountdown zhifuZhongText;   //支付倒计时
        public GameObject renshuTextGo;
        /// <summary>
        /// Newest discard of this seat only; set by AddOneCardToDisCards, read by GetDisCardNum and
        /// destroyed by RemoveOneCardFromDiscards, so older discards are never reached through it.
        /// </summary>
        private GameObject selfLastDisCard;
        public UITableXL xlTable;

        /// <summary>
        /// Both score components are attached and initialised in Init; IEFlyScore chooses the
        /// formation one when chip lists are given and this one otherwise.
        /// </summary>
        private FlyScore flyScore;
        private ZhuLuFlyScore zhuluFlyScore;

        protected Transform XueLiuTableTrans;
        private GameObject _flyObj;
        protected Vector3 sendCardPosition;

        /// <summary>
        /// Both flags stay false until LoadRes has finished all three prefab loads.
        /// </summary>
        protected bool isinitfinsh = false;
        protected bool canNext = false;
        /// <summary>
        /// Created lazily from _cardPrefab under sendCardTrans on first access, so it must not be
        /// read before LoadRes has set the prefab; the one object is reused for every dealt card
        /// and parked at (10000, 10000) while idle.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = GameObject.Instantiate(_cardPrefab, sendCardTrans);
                    _flyObj.TryAddComponent<XLBaseCardComponent>();
                }
                return _flyObj;
            }
        }
        /// <summary>
        /// Scale given to hand cards on creation and on every reset; subclasses override it to size
        /// their own seat's cards.
        /// </summary>
        protected virtual Vector3 flyCardScale
        {
            get
            {
                return Vector3.one;
            }
        }

        /// <summary>
        /// The three prefab paths are loaded in this order by LoadRes; discards and win cards share
        /// the discard prefab.
        /// </summary>
        protected const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLCardPrefab.prefab"; //2D牌预制路径
        protected GameObject _cardPrefab;

        protected const string DISCARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";    //弃置预制路径
        protected GameObject _disCardPrefab;

        protected const string BOMB_PREFAB = "UI/Prefabs/Common/XueLiu/XLBombCardsPrefab.prefab";   //炸弹预制路径
        protected GameObject _bombCardsPrefab;

        public Transform SelfTrans;
        protected Transform _handCardsTrans;
        protected Transform _disCardsTrans;
        protected Transform _winCardsTrans;
        protected Transform _bombCardsTrans;

        protected GridLayoutGroup handCardsgrid;
        protected GridLayoutGroup disCardsgrid;
        protected GridLayoutGroup winCardsgrid;

        protected Transform sendCardTrans;  //发牌的飞行节点
        public XLZhuLuFormation zhuLuFormation;   //主路阵型
        public XLBombCardsComponent bombCards;    //炸弹
        private GameObject zhuLuZhenFaEffRoot;
        private Animator zhuLuZhenFaEff;
        private GameObject nianPaiRoot;

        /// <summary>
        /// Stored by Init; effects pass seatID + 1 as the role-effect seat, and PlayZhuLuZhenFaEff
        /// uses it to choose scale and sibling order.
        /// </summary>
        protected int seatID;

        private UIHundredFlowerFlowerCard hundredFlowerCard;

        private Image breakMultiple;

        /// <summary>
        /// Accepts 0 to Count - 1; with 13 cards, 12 passes and 13 fails.
        /// </summary>
        protected virtual bool IsDeleteIndexValid(int index)
        {
            if (index > -1 && index < handCardComponents.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Also accepts Count, so a card can be inserted after the last one; with 13 cards, 13
        /// passes and 14 fails.
        /// </summary>
        protected virtual bool IsInsertIndexValid(int index)
        {
            if (index > -1 && index < handCardComponents.Count + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Newest card in the win area; only it keeps the He icon, and PlayWinCardEffect anchors
        /// the pooled hu effect on it, so it must be set before that effect plays.
        /// </summary>
        public XLDisCardComponent lastWinCard;

        /// <summary>
        /// Sort comparison that puts larger cards first and returns 0 only for equal values. Values
        /// of 52 and above are ordered by value ahead of everything else. Values below 52 are
        /// ordered by rank first and by suit on a tie.
        /// </summary>
        public static int CompareFunc(int a, int b)    //手牌排序
        {
            int order = 0;
            if (a != b)
            {
                // If either value is 52 or more, the larger raw value comes first; e.g. 53 against
                // 10 gives -1, so 53 leads.
                if (a >= 52 || b >= 52)
                {
                    order = ((a > b) ? -1 : 1);
                }
                else
                {
                    // Rank is the value mod 13 and suit is the value div 13. For 14 against 1,
                    // both ranks are 1 and suit 1 beats suit 0, giving -1, so 14 comes first. For
                    // 12 against 25, ranks are 12 and 12 and suits 0 and 1, so 25 comes first.
                    int rankA = a % 13;
                    int suitA = a / 13;
                    int rankB = b % 13;
                    int suitB = b / 13;
                    if (rankA == rankB)
                    {
                        order = ((suitA > suitB) ? -1 : 1);
                    }
                    else
                    {
                        order = ((rankA > rankB) ? (-1) : 1);
                    }
                }
            }
            return order;
        }

        /// <summary>
        /// Gender comes from the shared XLManager; every voice picker in this class treats 0 as
        /// male and any other value as female.
        /// </summary>
        public virtual int GetMySex () {
            return MonoSingleton<XLManager>.Instance.myGender;
        }
        //更换角色播出牌邹音
        public string roleId = "item:17999";
        /// <summary>
        /// The stored id is handed to the generic bomb, win and special effects as their role id.
        /// </summary>
        public void SetRoleId (string roleid) {
            roleId = roleid;
        }
        /// <summary>
        /// Order matters. InitUITrans must fill the area transforms before LoadRes builds hand
        /// cards under them. The child lookups assume each named node exists, since Find returns
        /// null and the following member access would throw. LoadRes is started last, so Init
        /// returns before any hand card exists.
        /// </summary>
        public virtual void Init(int seatId) {
            SelfTrans = transform;
            seatID = seatId;
            InitUITrans();
            // The send point is found under the parent transform rather than under this seat.
            XueLiuTableTrans = SelfTrans.parent;
            zhaTrans = SelfTrans.Find("ZhaPosition");
            huTextTrans = SelfTrans.Find("HuTextPosition");
            zhaTextTrans = SelfTrans.Find("ZhaTextPosition");
            sendCardTrans = XueLiuTableTrans.Find("SendCards");
            zhuLuZhenFaEffRoot = SelfTrans.Find("zhenfaEffRoot").gameObject;
            nianPaiRoot = SelfTrans.Find("NianPaiImg").gameObject;
            // The send position is captured once here; later moves of the send node do not change
            // where dealt cards start.
            sendCardPosition = sendCardTrans.position;
            flyScore = SelfTrans.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
            zhuluFlyScore = SelfTrans.Find("zhuluFlyScore").gameObject.TryAddComponent<ZhuLuFlyScore>();
            breakMultiple = SelfTrans.Find("ImageBreak").GetComponent<Image>();
            zhuluFlyScore.Init();
            flyScore.Init();
            // The countdown and wait texts are set up only when this seat's prefab has a
            // xuanPaiText child; otherwise those fields keep whatever the inspector assigned.
            if (SelfTrans.Find("xuanPaiText")) {
                xuanPaiText = SelfTrans.Find("xuanPaiText").gameObject.AddComponent<WaitText>();
                xuanPaiText.Init("选牌中");
                chongZhiZhongText = SelfTrans.Find("chongZhiText").GetComponent<QUICountdown>();
                chongZhiZhongText.InitUI("", "", 3);
                chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");
                zhifuZhongText = SelfTrans.Find("zhifuZhongText").GetComponent<QUICountdown>();
                zhifuZhongText.InitUI("", "", 3);
                zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");
                lingjiZhongText = SelfTrans.Find("lingjiZhongText").GetComponent<QUICountdown>();
                lingjiZhongText.InitUI("", "", 3);
                lingjiZhongText.SetLeftAndRightStr("灵击中(", ")", "...");
            }
            // The player-count text is required and starts hidden.
            renshuTextGo = SelfTrans.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            StartCoroutine(LoadRes());      //加载预制资源
        }
        //初始化手牌
        public void InitHandCards()
        {
            // Builds exactly cardCount hand cards; it runs from the LoadRes callback, because
            // AddOneCard instantiates _cardPrefab.
            for (int i = 0; i < MonoSingleton<XLManager>.Instance.cardCount; i++)
            {
                AddOneCard(i);
            }
        }
        //添加单个卡牌
        public virtual void AddOneCard(int index)
        {
            // The sibling index is set to index while the component is appended to the list, so
            // list order and sibling order only agree when index equals the current list count, as
            // in InitHandCards.
            GameObject _go = GameObject.Instantiate(_cardPrefab, _handCardsTrans);

            _go.transform.localRotation = Quaternion.identity;    //防止修改飞出牌角度后，牌复用时牌的角度不对
            _go.transform.SetSiblingIndex(index);

            _go.transform.localScale = flyCardScale;

            XLMyCardComponent cardComponent = _go.AddComponent<XLMyCardComponent>();
            handCardComponents.Add(cardComponent);
            // New cards start with the face panel hidden, unselected, unlocked and without hints,
            // and they hold a back reference to this operator.
            cardComponent.SetPanelActive(false);
            cardComponent.SetSelect(false);
            cardComponent.ShowBack(false);
            cardComponent.StopHint();
            cardComponent.isLocked = false;
            cardComponent.Operator = this;
        }
        //重置所有手牌
        public void ResetHandCards()
        {
            // Returns every card to its creation state and realigns sibling order with list order;
            // it does not change whether card objects are active.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (cardComponent)
                {
                    Transform tran = cardComponent.transform;
                    tran.localRotation = Quaternion.identity;    //防止修改飞出牌角度后，牌复用时牌的角度不对
                    tran.localScale = flyCardScale;
                    cardComponent.SetPanelActive(false);
                    cardComponent.SetSelect(false);
                    cardComponent.ShowBack(false);
                    cardComponent.StopHint();
                    cardComponent.isLocked = false;
                    tran.SetSiblingIndex(i);
                }
            }
        }

        /// <summary>
        /// Shows all cards face up except the last list entry, whose object is deactivated; with 14
        /// entries, indexes 0 to 13 are processed and only 13 is hidden, matching the card held
        /// back during dealing.
        /// </summary>
        public void ShowHandCards()
        {
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (cardComponent)
                {
                    Transform tran = cardComponent.transform;
                    tran.SetSiblingIndex(i);
                    tran.localRotation = Quaternion.identity;    //防止修改飞出牌角度后，牌复用时牌的角度不对
                    tran.localScale = flyCardScale;
                    cardComponent.SetPanelActive(true);
                    cardComponent.ShowBack(false);
                    if (i < handCardComponents.Count - 1)
                    {
                        cardComponent.gameObject.SetActiveEx(true);
                    }
                    else
                    {
                        cardComponent.gameObject.SetActiveEx(false);
                    }
                }
            }
        }

        //获取UI结构
        private void InitUITrans()
        {
            // All four area children must exist; the grids on hand, discard and win areas are
            // cached, while the bomb area is used only as a parent and target.
            _handCardsTrans = SelfTrans.Find("HandCards");
            _disCardsTrans = SelfTrans.Find("DisCards");
            _winCardsTrans = SelfTrans.Find("WinCards");
            _bombCardsTrans = SelfTrans.Find("BombCards");

            handCardsgrid = _handCardsTrans.GetComponent<GridLayoutGroup>();
            disCardsgrid = _disCardsTrans.GetComponent<GridLayoutGroup>();
            winCardsgrid = _winCardsTrans.GetComponent<GridLayoutGroup>();
            // With the grid on, hand card positions follow sibling order, which is why reorderings
            // also move siblings.
            handCardsgrid.enabled = true;
        }
        //加载预制卡牌
        protected IEnumerator LoadRes()
        {
            // Waits one frame before the first load starts.
            yield return null;
            // The card prefab is loaded first and the hand is built in its callback, because
            // InitHandCards instantiates _cardPrefab. The discard and bomb prefabs are only needed
            // later.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                _cardPrefab = pref as GameObject;
                InitHandCards();
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(DISCARD_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                _disCardPrefab = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(BOMB_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
            {
                _bombCardsPrefab = pref as GameObject;
            });
            // The flags are set only after all three loads have completed.
            isinitfinsh = true;
            canNext = true;
        }
        //发牌待机
        public void ShowFlyCardToHand()
        {
            // Flies the shared card from the send point to the first hand card, then parks it off
            // screen. It needs at least one hand card to exist.
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            Vector3 targetPos = handCardComponents[0].transform.position;
            flyTrans.DOMove(targetPos, flyTime).SetEase(Ease.OutExpo).OnComplete(delegate
            {
                flyTrans.DOKill();
                flyObj.transform.position = new Vector3(10000f, 10000f, 0f);
            });
        }

        //添加飞牌效果 
        protected virtual void StartFly(XLBaseCardComponent cardCompnent, int currentTime)
        {
            // The target card's panel and object are revealed only when the flight completes, so a
            // card is never visible before its flying copy arrives. currentTime does not affect
            // the base flight.
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            Vector3 targetPos = cardCompnent.transform.position;
            flyTrans.DOMove(targetPos, flyTime).SetEase(Ease.OutExpo).OnComplete(delegate
            {
                cardCompnent.SetPanelActive(true);
                cardCompnent.gameObject.SetActiveEx(true);
                flyTrans.DOKill();
            });
        }

        //逐个发牌 手牌飞入
        protected IEnumerator DealOneCardOnStart(int currentTime, bool isMe)
        {
            // Each card except the last flies in and is followed by a flyTime wait. The last one
            // is hidden and DoRotate starts instead. With cardCount 14, that is 13 flights of 0.2
            // s, or about 2.6 s before the flip.
            handCardsgrid.enabled = true;
            for (int i = 0; i < MonoSingleton<XLManager>.Instance.cardCount; i++)
            {
                // Checked before every card: once drawing has started, the deal animation is
                // abandoned. The flying card is reparented, its tweens are killed and it is
                // parked. Our own seat then jumps straight to MyStartCards, and other seats to
                // ShowHandCards.
                if (MonoSingleton<XLManager>.Instance.isMoPai) {
                    flyObj.transform.SetParent(sendCardTrans, false);
                    flyObj.transform.DOKill();
                    flyObj.transform.position = new Vector3(10000f, 10000f, 0f);
                    if (isMe) {
                        RefreshHandCards(MonoSingleton<XLManager>.Instance.MyStartCards);
                        yield break;
                    }
                    else {
                        ShowHandCards();
                        yield break;
                    }

                }
                XLMyCardComponent component = handCardComponents[i];
                if (i < MonoSingleton<XLManager>.Instance.cardCount - 1)
                {
                    StartFly(component, currentTime);
                    yield return new WaitForSeconds(flyTime);
                }
                else
                {
                    component.gameObject.SetActiveEx(false);
                    StartCoroutine(DoRotate());
                    flyObj.transform.position = new Vector3(10000f, 10000f, 0f);
                }
            }
        }
        //所有牌翻转
        public virtual IEnumerator DoRotate()
        {
            // The base version only waits a frame; subclasses flip the dealt cards here.
            yield return null;
        }
        /// <summary>
        /// Waits delaytime, then starts the deal as a separate coroutine beginning at time 0; isMe
        /// decides how an interrupted deal is finished.
        /// </summary>
        public IEnumerator StartDealCardsOnStart(float delaytime, bool isMe = false)
        {
            yield return new WaitForSeconds(delaytime);
            StartCoroutine(DealOneCardOnStart(0, isMe));
        }

        /// <summary>
        /// Rebuilds the seat after a reconnect. It clears everything, then refills the win cards,
        /// discards with their golden flags, hand count and bombs. After that it applies the
        /// formation for the seat id mapped by XLManager, then the burst history if there is one.
        /// </summary>
        public virtual void ChongLian(XLReconnectPlayerInfo playerInfo) {
            ClearCards();
            XLReconnectPlayerTiles tiles = playerInfo.tiles;
            List<int> list = new List<int>();
            for (int j = 0; j < tiles.huPiles.Length; j++) {
                list.Add(tiles.huPiles[j].tile);
            }
            // A real nowTile is appended to handPile; -1 means there is no current tile.
            if (tiles.nowTile != -1) {
                // The tile is appended to the handPile list inside the passed reconnect data, so
                // that object itself ends up with one more hand tile.
                tiles.handPile.Add(tiles.nowTile);
            }
            RefreshWinCards(list);
            List<int> goldenIndexes = new List<int>();
            // A missing golden list is replaced by an empty one so the Contains checks in
            // RefreshDisCards always have a list.
            if (tiles.dropPileGoldenIndex != null) {
                goldenIndexes = tiles.dropPileGoldenIndex;
            }
            RefreshDisCards(tiles.dropPile, goldenIndexes);
            RefreshHandCards(tiles.handPile);
            RefreshBombCards(tiles.zhaPile);
            int realSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(playerInfo.seatId);
            MonoSingleton<XLManager>.Instance.SetZhuLuFormation(realSeatId, playerInfo.formation);
            // baoPile is used as the two-part burst history: both parts go to the burst node, and
            // the second part's length feeds the break multiple image.
            if (tiles.baoPile != null) {
                ShowBurstNode(tiles.baoPile);
                ShowBreakMultiple(tiles.baoPile[1].Length);
            }
        }
        /// <summary>
        /// 刷新胡牌区
        /// </summary>
        /// <param name="serverNums"></param>
        public void RefreshWinCards(List<int> serverNums)
        {
            // Cards are added in order, so the last one becomes lastWinCard and keeps the He icon.
            foreach (int serverNum in serverNums)
            {
                AddOneCardToWinCards(serverNum);
            }
        }
        //刷新弃置区
        public void RefreshDisCards(List<int> serverNums, List<int> pileGoldenIndex)
        {
            // Golden flags go by position in the discard list; with golden indexes [0, 2] and
            // three discards, the first and third are flagged.
            for (int i = 0; i < serverNums.Count; i++)
            {
                bool dbqjFlag = pileGoldenIndex.Contains(i);
                AddOneCardToDisCards(serverNums[i], dbqjFlag);
            }
        }
        //刷新炸弹牌
        public void RefreshBombCards(XLReconnectZhaTile zhaInfo)
        {
            // With no patterns, nothing is built; otherwise bombs are rebuilt without the bomb
            // effect or voices.
            if (zhaInfo.patterns.Count == 0)
            {
                return;
            }
            AddFourCardsToBombCards(zhaInfo.patterns, false);
        }
        /// <summary>
        /// 刷新手牌
        /// </summary>
        /// <param name="serverNums"></param>
        public virtual void RefreshHandCards(List<int> serverNums) 
        {
            // Only the count of server values matters here; the values themselves are not applied
            // to the cards. The first serverLenth cards among the first cardCount are shown face
            // up and the rest hidden. With cardCount 14 and 13 values, indexes 0 to 12 show and 13
            // hides. The list must hold at least cardCount entries.
            int serverLenth = serverNums.Count;
            for (int i = 0; i < MonoSingleton<XLManager>.Instance.cardCount; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (i < serverLenth)
                {
                    cardComponent.gameObject.SetActiveEx(true);
                    cardComponent.SetPanelActive(true);
                    cardComponent.ShowBack(false);
                }
                else
                {
                    cardComponent.SetPanelActive(false);
                    cardComponent.gameObject.SetActiveEx(false);
                }
            }
        }
        /// <summary>
        /// 把牌加入到胡牌区
        /// </summary>
        /// <param name="serverNum"></param>
        public void AddOneCardToWinCards(int serverNum)
        {
            // The He icon moves from the previous newest win card to the new one.
            if (lastWinCard != null)
            {
                lastWinCard.HideHeIcon();
            }

            // Win cards reuse the discard prefab and are parented under the win area.
            XLDisCardComponent cardComponent = GameObject.Instantiate(_disCardPrefab, _winCardsTrans).TryAddComponent<XLDisCardComponent>();
            cardComponent.SetCardInfoByServerNum(serverNum, true);
            cardComponent.ShowHeIcon();
            lastWinCard = cardComponent;
            // Subclasses use this hook to limit which win cards are shown; the base version does
            // nothing.
            ChangeWinCardFilter();
        }

        /// <summary>
        /// ZhengLiPai runs first so hidden cards sit at the end and the random index 0 to 2 lands
        /// on the front of the hand. A self-drawn win hides that card. Otherwise the winning tile
        /// is taken from fromSeatId's discards. Then the win card is added and the effect plays.
        /// </summary>
        public virtual void WinOneCard(bool isZiMo, int serverNum, int type, int fromSeatId, int huSeatId, int kaihu = 0, RoleEffects roleEffects = null)
        {
            ZhengLiPai();
            if (isZiMo)
            {
                // Range with int bounds excludes the top value, so rand is 0, 1 or 2.
                int rand = UnityEngine.Random.Range(0, 3);  //随机删除一张牌
                if (rand < handCardComponents.Count)
                {
                    handCardComponents[rand].gameObject.SetActiveEx(false);
                }
            }
            else
            {
                RemoveOneDisCard(fromSeatId);
            }

            AddOneCardToWinCards(serverNum);
            PlayWinCardEffect(isZiMo, type, huSeatId, kaihu);
        }

        public void AddFourCardsToBombCards(List<int> serverNums, bool hasEffect = true, RoleEffects roleEffect = null)
        {
            // The bomb block is created on first use; ClearCards sets the field back to null so a
            // fresh block is made after clearing.
            if (bombCards == null)
            {
                GameObject go = GameObject.Instantiate(_bombCardsPrefab, _bombCardsTrans);
                bombCards = go.AddComponent<XLBombCardsComponent>();
            }
            // Formation play mode shifts the block 10 units to the right; other modes keep it at
            // the origin.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                bombCards.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 0);
            }
            else
            {
                bombCards.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            bombCards.InitBomb(serverNums);

            if (hasEffect)
            {
                PlayBombEffect(roleEffect);
            }
        }
        public void RefreshBombCardBao()
        {
        }

        /// <summary>
        /// Hook called after a burst node is shown, so subclasses can place it; the base version
        /// does nothing.
        /// </summary>
        public virtual void SetBurstPos()
        {

        }
        //爆炸
        public virtual void BurstCards(XLBurstInfo bursrInfo)
        {
            AddOneCardAndShowUi(bursrInfo);
            if (!MonoSingleton<XLManager>.Instance.isShowBurstEff) {
                return;
            }
            string effectPath = "";
            string _voice = "";
            //倍数
            int multiple = bursrInfo.history[0].Length+ bursrInfo.history[1].Length;
            PlaySmallEffect("DDZ_jx7x_paizhuo_bao/DDZ_jx7x_paizhuo_bao.prefab", zhaTextTrans, 1.5f, "DDZ_jx7x_paizhuo_bao", false, multiple);

            SoundMgr.Instance.PlayVoice("table_voice_burst_head");
            bool is7xing = false;
            // In hundred-flower mode, effects appear only when the tile is above 51, chosen by the
            // second history part's length of 1, 3 or 5. The break multiple is shown for any tile
            // above 51. Other lengths leave the path empty, so only the head voice plays.
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId)) {
                if (bursrInfo.tile > 51) {
                    switch (bursrInfo.history[1].Length) {
                        case 1:
                            effectPath = "DDZ_HundredFlower/DDZ_QKDS_ChenYuLuoYan/DDZ_7_QKDS_chenyuluoyan.prefab";
                            _voice = "chenyuluoyan";
                            break;
                        case 3:
                            effectPath = "DDZ_HundredFlower/DDZ_QKDS_BiYyueXiuHua/DDZ_7_QKDS_Biyuexiuhua.prefab";
                            _voice = "biyuexiuhua";
                            break;
                        case 5:
                            effectPath = "DDZ_HundredFlower/DDZ_QKDS_JueShiJiaRen/DDZ_7_QKDS_Jueshijiaren.prefab";
                            _voice = "juedaijiaren";
                            break;
                    }
                    ShowBreakMultiple(bursrInfo.history[1].Length);
                }
                if (!string.IsNullOrEmpty(effectPath)) {
                    xlTable.LoadEffect(effectPath, 2.5f, null, 0.6f, default(Vector3), true, is7xing);
                    // Timing: the effect loads at once, the background voice plays 0.5 s later,
                    // and the named voice follows 0.6 s after that, 1.1 s from the start; this
                    // mode always uses the female voice.
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(delegate {
                        SoundMgr.Instance.PlayVoice("table_voice_burst_state_bg");
                    });
                    seq.AppendInterval(0.6f);
                    seq.AppendCallback(delegate {
                        string path = "table_voice_female_burst_" + _voice;
                        SoundMgr.Instance.PlayVoice(path);
                    });
                }
            }
            else {
                // Other modes pick by the total multiple; any value other than 4, 6, 8, 10 or 12
                // gives no effect and no further voices.
                switch (multiple) {
                    case 4:
                        effectPath = "DDZ_7_4xing_yiloutingfeng/DDZ_7_4xing_yiloutingfeng.prefab";
                        _voice = "ylty";
                        break;
                    case 6:
                        effectPath = "DDZ_7_6xing_moliyixu/DDZ_7_6xing_moliyixu.prefab";
                        _voice = "mlyx";
                        break;
                    case 8:
                        effectPath = "DDZ_7_8xing_zhengedaidan/DDZ_7_8xing_zhengedaidan.prefab";
                        _voice = "zgdd";
                        break;
                    case 10:
                        effectPath = "DDZ_7_10xing_yichujifa/DDZ_7_10xing_yichujifa.prefab";
                        _voice = "ycjf";
                        break;
                    case 12:
                        effectPath = "DDZ_7_12xing_zhiqiandongfeng/DDZ_7_12xing_zhiqiandongfeng.prefab";
                        _voice = "zqdf";
                        break;
                }
                if (!string.IsNullOrEmpty(effectPath)) {
                    xlTable.LoadEffect(effectPath, 2.5f, null, 0.6f, default(Vector3), true, is7xing);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(delegate {
                        SoundMgr.Instance.PlayVoice("table_voice_burst_state_" + _voice);
                    });
                    seq.AppendInterval(0.6f);
                    seq.AppendCallback(delegate {
                        // 0 from GetMySex picks the male line; anything else picks the female
                        // line.
                        string path = GetMySex() == 0 ? "table_voice_male_burst_" + _voice : "table_voice_female_burst_" + _voice;
                        SoundMgr.Instance.PlayVoice(path);
                    });
                }

            }
        }
        /// <summary>
        /// 显示爆炸倍数
        /// </summary>
        /// <param name="count"></param>
        public void ShowBreakMultiple (int count) {
            // Only hundred-flower mode shows the image, and only when XLManager maps the count to
            // a multiple above 1. Otherwise the image keeps its current state until
            // HideBreakMultiple.
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId)) {
                int multiple = MonoSingleton<XLManager>.Instance.GetBreakMultiple(count);
                if (multiple > 1) {
                    breakMultiple.gameObject.SetActiveEx(true);
                    GameCommon.LoadImage(breakMultiple, string.Format(path, multiple), ImageSizeType.None, null);
                }
            }
        }
        /// <summary>
        /// {0} is replaced by the multiple, giving one sprite per multiple value.
        /// </summary>
        string path = "UI/Atlas/hundredFlowers/baihuaqixing_poxian_{0}.png";
        /// <summary>
        /// 隐藏显示的倍数
        /// </summary>
        public void HideBreakMultiple () {
            breakMultiple.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// 爆炸添加到炸弹区并展示炸弹区
        /// </summary>
        /// <param name="bursrInfo"></param>
        public void AddOneCardAndShowUi(XLBurstInfo bursrInfo)
        {
            // A temporary copy of the burst tile appears under the bomb text anchor at (190, -8)
            // and 1.3 times its scale. After 1.1 s it flies to the bomb area over 0.5 s with an
            // InBack ease. It is destroyed when it arrives.
            var disCard = GameObject.Instantiate(_disCardPrefab, zhaTextTrans).TryAddComponent<XLDisCardComponent>();
            disCard.SetCardInfoByServerNum(bursrInfo.tile, true);
            disCard.transform.localPosition = new Vector3(190, -8f, 0f);
            disCard.transform.localScale = disCard.transform.localScale * 1.3f;
            var seq = DOTween.Sequence();
            seq.AppendInterval(1.1f);
            seq.Append(disCard.transform.DOMove(_bombCardsTrans.position, 0.5f).SetEase(Ease.InBack)).onComplete = delegate ()
            {
                Destroy(disCard.gameObject);
            };
            ShowBurstNode(bursrInfo.history);
        }
        /// <summary>
        /// 显示节点
        /// </summary>
        /// <param name="history"></param>
        public void ShowBurstNode (int[][] history) {
            // Nothing is shown when both history parts are empty; otherwise the bomb block is
            // created on demand, loaded with the full history and positioned through SetBurstPos.
            if (history[0].Length + history[1].Length < 1)
            {
                return;
            }
            if (bombCards == null)
            {
                GameObject go = GameObject.Instantiate(_bombCardsPrefab, _bombCardsTrans);
                bombCards = go.AddComponent<XLBombCardsComponent>();
            }
            bombCards.InitBurst(history);
            SetBurstPos();
        }
        /// <summary>
        /// zhaTrans anchors the bomb effect, zhaTextTrans the bomb text effects and the burst tile
        /// copy, and huTextTrans the hu text effect; all are found in Init.
        /// </summary>
        private Transform zhaTrans;
        protected Transform huTextTrans;
        private Transform zhaTextTrans;
        /// <summary>
        /// After ZhengLiPai, hides up to the first three entries. For a self-drawn bomb with more
        /// than four entries it also hides index 4. The else branch runs whenever isZiMo is false
        /// or there are four entries or fewer, taking fromSeatID's last discard. The bomb block
        /// then shows with its effect.
        /// </summary>
        public virtual void BombCards(bool isZiMo, List<int> serverNums, int fromSeatID, RoleEffects roleEffects = null)
        {
            ZhengLiPai();
            int min = handCardComponents.Count;
            for (int i = 0; i < 3 && i < min; i++)
            {
                handCardComponents[i].SetActive(false);
            }
            if (isZiMo && 4 < min)
            {
                handCardComponents[4].SetActive(false);
            }
            else
            {
                RemoveOneDisCard(fromSeatID);
            }
            AddFourCardsToBombCards(serverNums, true, roleEffects);
        }


        //移除，弃置的牌 中最后一张牌 (自己)
        public void RemoveOneCardFromDiscards()
        {
            // Only the newest tracked discard can be destroyed; once it is gone, a later call
            // finds no object and logs an error.
            if (selfLastDisCard)
            {
                GameObject.Destroy(selfLastDisCard);
            }
            else
            {
                Debug.LogError("移除失败");
            }
        }
        /// <summary>
        /// 获取打出牌的牌面数值
        /// </summary>
        /// <param name="playerID"></param>
        /// <returns></returns>
        public int GetDisCardNum(int playerID)
        {
            // Seat numbers map 0 to me, 1 to right, 2 to up and 3 to left; any other number falls
            // back to me.
            XLBaseOperator operator1 = (playerID switch
            {
                0 => xlTable.myOperator,
                1 => xlTable.rightOperator,
                2 => xlTable.upOperator,
                3 => xlTable.leftOperator,
                _ => xlTable.myOperator,
            });
            GameObject last = operator1.selfLastDisCard;
            XLDisCardComponent card = null;
            if (last)
            {
                card = last.GetComponent<XLDisCardComponent>();
            }
            // Returns -1 and logs an error when the seat has no tracked discard or the object
            // lacks a discard component.
            if (card != null)
            {
                return (card.serverNum);
            }
            else
            {
                Debug.LogError("last card error!");
                return -1;
            }
        }

        /// <summary>
        /// 把牌从弃置区删除
        /// </summary>
        /// <param name="playerId"></param>
        public void RemoveOneDisCard(int playerId)
        {
            // Routes the removal to the seat that discarded; ids outside 0 to 3 do nothing.
            switch (playerId)
            {
                case 0:
                    xlTable.myOperator.RemoveOneCardFromDiscards();
                    break;
                case 1:
                    xlTable.rightOperator.RemoveOneCardFromDiscards();
                    break;
                case 2:
                    xlTable.upOperator.RemoveOneCardFromDiscards();
                    break;
                case 3:
                    xlTable.leftOperator.RemoveOneCardFromDiscards();
                    break;
            }
        }

        /// <summary>
        /// 把牌加入到弃置区
        /// </summary>
        /// <param name="serverNum"></param>
        public void AddOneCardToDisCards(int serverNum, bool dbqjFlag)
        {
            // The new discard turns its back marker on, and the table-wide last discard turns it
            // off. Because xlTable.lastDiscard is shared by all seats, only the latest discard on
            // the whole table keeps it.
            XLDisCardComponent cardComponent = GameObject.Instantiate(_disCardPrefab, _disCardsTrans).TryAddComponent<XLDisCardComponent>();//可优化池子
            cardComponent.SetCardInfoByServerNum(serverNum, true);
            cardComponent.SetBackActive(true);
            // The golden flag is applied per discard from the caller's flag.
            cardComponent.SetDBQJState(dbqjFlag);
            if (xlTable.lastDiscard)
            {
                xlTable.lastDiscard.SetBackActive(false);
            }
            xlTable.lastDiscard = cardComponent;
            selfLastDisCard = cardComponent.gameObject;
        }

        //打出一张牌
        public virtual void RemoveOneCard(int serverNum, int playerId, bool dbqjFlag, bool isNotShowToDisCards = true)
        {
            SoundMgr.Instance.PlayVoice("play_cards_xl");
            ZhengLiPai();

            // Range(0, 2) with ints yields 0 or 1, both at the front of the compacted hand.
            int rand = UnityEngine.Random.Range(0, 2);

            if (handCardComponents != null && rand < handCardComponents.Count)
            {
                XLMyCardComponent myCard = handCardComponents[rand];
                RemoveOneCard(myCard, serverNum);
            }
            if (isNotShowToDisCards)
            {
                AddOneCardToDisCards(serverNum, dbqjFlag);
            }
        }

        /// <summary>
        /// The base version just hides the card; subclasses override it to animate or update a real
        /// card.
        /// </summary>
        public virtual void RemoveOneCard(XLMyCardComponent xLMyCardComponent, int serverNum)
        {
            xLMyCardComponent.gameObject.SetActiveEx(false);
        }

        //设置只有一张牌被选择
        public void SetOnlyOneCardSelect(XLMyCardComponent xLMyCardComponent)
        {
            // Deselects every card except the given one, which keeps its current state.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != xLMyCardComponent)
                {
                    handCardComponents[i].SetSelect(false, true);
                }
            }
        }
        /// <summary>
        /// The base version returns a random 0 or 1; subclasses supply a real position for the
        /// server value.
        /// </summary>
        public virtual int GetCardPosition(int serverNum)
        {
            return UnityEngine.Random.Range(0, 2);
        }
        /// <summary>
        /// The base version only waits a frame; subclasses animate the insertion.
        /// </summary>
        public virtual IEnumerator InsertOneCard(int serverNum)
        {
            yield return null;
        }

        //整理牌
        public void ZhengLiPai()
        {
            // Moves inactive cards to the end of both the list and the sibling order, keeping
            // active ones in front. For [A active, B hidden, C active] with count 3, A is kept and
            // i becomes 1. B is then moved to give [A, C, B] and count becomes 2. C is kept, i
            // reaches 2 and the loop stops.
            int count = MonoSingleton<XLManager>.Instance.cardCount;
            int i = 0;
            while (i < count && i < handCardComponents.Count)
            {
                if (handCardComponents[i] != null && !handCardComponents[i].gameObject.activeSelf)
                {
                    handCardComponents[i].transform.SetAsLastSibling();//显示层级加在最后
                    XLMyCardComponent card = handCardComponents[i];
                    handCardComponents.RemoveAt(i);
                    handCardComponents.Add(card);//加入队列最后
                    // Lowering count stops the loop before it revisits cards already moved to the
                    // end.
                    count--;
                }
                else
                {
                    i++;
                }
            }
        }
        //通过index获取真实手牌位置
        public int GetRealIndex(int index)
        {
            // Returns the list index of the (index + 1)-th active card; with active cards at 0, 2
            // and 3, index 1 gives 2. If there are too few active cards, it returns the list
            // count.
            int visalbleNum = 0;
            int i;
            for (i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != null && handCardComponents[i].gameObject.activeSelf)
                {
                    visalbleNum++;
                }
                if (visalbleNum > index)
                {
                    break;
                }
            }
            return i;
        }

        //获取一个未激活的牌
        public virtual int GetOneUnActiveCard()
        {
            // Returns the first inactive index, or logs an error and returns 0 when every card is
            // active.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != null && !handCardComponents[i].gameObject.activeSelf)
                {
                    return i;
                }
            }
            Debug.LogError("没有非激活牌");
            return 0;
        }

        /// <summary>
        /// Loads the effect asynchronously and builds it in the callback under tran. If there is a
        /// Spine graphic, it plays spineName on track 0. The effect is destroyed after destroyTime
        /// through DestroyByTime.
        /// </summary>
        public void PlayEffect(string path, Transform tran, float destroyTime = 3f, string spineName = "animation", bool isLoop = false, int count = 0, string roleID  = "")
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, delegate (GameObject go)
            {
                Transform effNode = GameObject.Instantiate(go, tran).transform;
                var spineObj = effNode.GetComponent<Spine.Unity.SkeletonGraphic>();
                if (spineObj != null)
                {
                    spineObj.AnimationState.SetAnimation(0, spineName, isLoop);
                }
                // A positive count is written into root/number/Text, which the effect prefab must
                // contain.
                if (count > 0)
                {
                    effNode.Find("root/number/Text").GetComponent<Text>().text = count.ToString();
                }
                effNode.gameObject.SetActive(true);
                effNode.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                effNode.SetParent(tran, false);
                // With a role id given, the portrait image is cleared and made transparent so no
                // stale sprite shows while the role picture loads.
                if (!string.IsNullOrEmpty(roleID)) {
                    Transform roleTrans = effNode.Find("root/All/role/role");
                    if (roleTrans != null) {
                        Image roleImage = roleTrans.GetComponent<Image>();
                        if (roleImage != null) {
                            roleImage.sprite = null;
                            roleImage.color = new Color(1, 1, 1, 0);
                            GameCommon.LoadImageByItemId(roleImage, "role", roleId, "lihuiPic", null, ImageSizeType.NativeSizeScale);
                        }
                    }
                }
            });
        }

        //炸弹特效和音效
        public void PlayBombEffect(RoleEffects roleEffects)
        {
            // The base bomb effect always plays. A role effect is used when roleEffects carries a
            // role id; otherwise the generic bomb text effect plays. The gendered bomb voice and
            // the bomb sound follow.
            PlayEffect("Zha/DDZ_effpref_zha.prefab", zhaTrans);
            if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId)) {
                // Role-effect seats count from 1; seatID 0 becomes seat 1.
                int seat_ = this.seatID + 1;
                MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 1, seat_);
            }
            else {
                PlayEffect("DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_zha.prefab", zhaTextTrans, 1f, "animation", false, 0, roleId);
            }
            //根据角色是否换音效
            string soundname = GetMySex() == 0 ? "table_voice_male_card_zha" : "table_voice_female_card_zha";
            SoundMgr.Instance.PlayVoice(soundname);
            SoundMgr.Instance.PlayVoice("bomb2");
        }

        /// <summary>
        /// Plays the hu or self-drawn effect on the newest win card, then optional first-hu and
        /// break-limit effects, then an effect chosen by the win type. Each extra effect delays the
        /// type effect.
        /// </summary>
        public virtual void PlayWinCardEffect(bool isZimo, int type, int huSeatId, int kaihu = 0, RoleEffects roleEffects = null)
        {
            string path = isZimo ? "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo.prefab" : "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab";
            // Needs lastWinCard to be set, which WinOneCard guarantees by adding the win card
            // first.
            StartCoroutine(xlTable.LoadHeEffectFromPool(lastWinCard.transform, huSeatId));
           

            // destroyTime starts at 0.6 and gains 1.3 for first-hu and 1.3 for break limit; with
            // both, the type effect and its voice wait 3.2 s.
            float destroyTime = 0.6f;

            // On a first hu, the role kill effect plays only if the role's effects include the
            // first-hu skill; without a role, the generic effect plays. No hu voice is played on
            // this path.
            if (kaihu == 1)
            {
                destroyTime += 1.3f;
                if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId)) {
                    if (roleEffects.effects.Contains(SkillEffectType.effects_kaihu)) {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 2, 1);
                    }
                }
                else {
                    xlTable.LoadSpecialEffect("DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab", 1.3f, null, 0.6f, default(Vector3), false, "", false, roleId);
                }
            }
            else
            {
                // The role tips effect uses variant 2 for self-drawn and 0 otherwise; without a
                // role, the generic hu or self-drawn text effect plays under huTextTrans.
                if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId)) {
                    int seat = this.seatID + 1;
                    if (isZimo) {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 2, seat);
                    }
                    else {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 0, seat);
                    }
                }
                else {
                    xlTable.LoadEffect(path, 1.2f, huTextTrans, 0.1f, default(Vector3), false, roleId: roleId);
                }
               
                StartCoroutine(PlayWinHuVoice(isZimo));
            }
            // The break-limit effect and its voice at 0.6 s run in addition to any other branch.
            if (MonoSingleton<XLManager>.Instance.lingjiInfo != null && MonoSingleton<XLManager>.Instance.lingjiInfo.breakLimit)
            {
                GameCommon.ColorDebug("tester say 破封");
                destroyTime += 1.3f;
                xlTable.LoadEffect(FxName.WinEffectNames[39], 1.3f, null, 0.6f);
                StartCoroutine(PlayPoFengVoice(0.6f));
            }
            // A type outside the range of the effect name table produces no type effect and no
            // type voice.
            if (type >= 0 && type < FxName.WinEffectNames.Length) {
                int showBurstCount = CheckShowBurstState(huSeatId);
                string specialStr = CheckSpecialType(type);
                // The special effect needs a non-empty label, a non-zero burst state and a
                // self-drawn win; otherwise the regular type effect plays.
                if (!string.IsNullOrEmpty(specialStr) && showBurstCount > 0 && isZimo)
                {
                    bool stateIs7xing = false;
                    string effString;
                    if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId)) {
                        // During high time in hundred-flower mode, the special path falls back to
                        // the mapped fanxing effect, or to the regular type effect, plus its
                        // voice, and returns.
                        if (MonoSingleton<XLManager>.Instance.inHighTime) {
                            if (FxName.FanxingDic.ContainsKey(type))
                            {
                                xlTable.LoadFanxingEffect(FxName.FanxingDic[type]);
                            }
                            else
                            {
                                xlTable.LoadEffect(FxName.WinEffectNames[type], 2, null, destroyTime, default(Vector3), true);
                            }
                            StartCoroutine(PlayWinEffectVoice(type, destroyTime));
                            return;
                        }
                        else {
                            // Burst state 1 picks the first effect and state 2 the second, in both
                            // mode branches.
                            effString = showBurstCount == 1 ? "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab" : "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab";
                        }
                    }
                    else {
                        effString = showBurstCount == 1 ? "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab" : "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab";
                    }
                    // This path returns without the type voice.
                    xlTable.LoadSpecialEffect(effString, 2f, null, destroyTime, default(Vector3), true, specialStr, stateIs7xing, roleId);
                    return;
                }
                else {
                    // The fanxing effect replaces the regular one only during high time and only
                    // for types that have a mapping.
                    if (MonoSingleton<XLManager>.Instance.inHighTime && FxName.FanxingDic.ContainsKey(type)) {
                        xlTable.LoadFanxingEffect(FxName.FanxingDic[type]);
                    }
                    else {
                        xlTable.LoadEffect(FxName.WinEffectNames[type], 2, null, destroyTime, default(Vector3), true);
                    }
                    
                    StartCoroutine(PlayWinEffectVoice(type, destroyTime));
                }
            }
        }

        protected string CheckSpecialType(int type)
        {
            // Only types 2, 4, 5, 7, 8 and 9 get a label; any other type returns an empty string,
            // which keeps PlayWinCardEffect off the special path.
            string specialStr = "";   //特殊描述
            if (type == 7)
            {
                specialStr = "四带二对";
            }
            else if (type == 2)
            {
                specialStr = "连炸";
            }
            else if (type == 5)
            {
                specialStr = "双炸";
            }
            else if (type == 9)
            {
                specialStr = "五星炸带三张";
            }
            else if (type == 4)
            {
                specialStr = "六星炸带一对";
            }
            else if (type == 8)
            {
                specialStr = "五顺子带三张";
            }

            return specialStr;
        }
        /// <summary>
        /// 检查显示的炸弹节点的状态
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns>state==2为第一个状态，state==1为第二个状态</returns>
        protected int CheckShowBurstState(int seatId)
        {
            // For seat ids outside 0 to 3 the new array keeps two null parts, so the count below
            // becomes null and the method returns 0.
            int[][] history = new int[2][];
            if (seatId == 0)
            {
                history = MonoSingleton<XLManager>.Instance.myMirrorHistory;
            }
            else if (seatId == 1)
            {
                history = MonoSingleton<XLManager>.Instance.rightMirrorHistory;
            }
            else if (seatId == 2)
            {
                history = MonoSingleton<XLManager>.Instance.upMirrorHistory;
            }
            else if (seatId == 3)
            {
                history = MonoSingleton<XLManager>.Instance.leftMirrorHistory;
            }
            if (history != null) {
                // If either part is null, the null-conditional makes burstCount null. Every
                // comparison with a null int? is false, so the result is 0.
                int? burstCount = history[0]?.Length + history[1]?.Length;
                // Without a bomb block on this seat, the state is always 0.
                if (bombCards != null)
                {
                    // With bombTile 6 the threshold is 6, or 8 in hundred-flower mode. Normally 6
                    // or more gives 2 and 4 to 5 gives 1; in hundred-flower mode 8 or more gives 2
                    // and 6 to 7 gives 1.
                    if (bombCards.bombTile == 6)
                    {
                        if (burstCount >= brustTypeWin7)
                        {
                            return 2;
                        }
                        else if (burstCount >= brustTypeWin7 - 2)
                        {
                            return 1;
                        }
                    }
                    else if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId)) {
                        // In hundred-flower mode the threshold is 14 with a window of 4: 14 or
                        // more gives 2, 10 to 13 gives 1.
                        if (burstCount >= brustTypeWin) {
                            return 2;
                        }
                        else if (burstCount >= brustTypeWin - 4) {
                            return 1;
                        }
                    }
                    else
                    {
                        // In other modes the threshold is 12 with a window of 2: 12 or more gives
                        // 2, 10 to 11 gives 1.
                        if (burstCount >= brustTypeWin)
                        {
                            return 2;
                        }
                        else if (burstCount >= brustTypeWin - 2)
                        {
                            return 1;
                        }
                    }
                }
            }
            
            return 0;
        }
        private int brustTypeWin
        {
            get {
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    return 14;
                }
                return 12;
            }
        }
        private int brustTypeWin7
        {
            get
            {
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    return 8;
                }
                return 6;
            }
        }
        /// <summary>
        /// After the delay, plays the gendered self-drawn or hu voice.
        /// </summary>
        public IEnumerator PlayWinHuVoice(bool isZimo, float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);
            string huType = isZimo ? "zimo" : "hu";
            string huvoice = GetMySex() == 0 ? "table_voice_male_card_" + huType : "table_voice_female_card_" + huType;
            SoundMgr.Instance.PlayVoice(huvoice);
        }

        /// <summary>
        /// Plays the break-limit background voice after the delay; PlayWinCardEffect uses 0.6 s.
        /// </summary>
        public IEnumerator PlayPoFengVoice(float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);
            SoundMgr.Instance.PlayVoice("table_voice_texiaoback_40");
        }
        /// <summary>
        /// After the delay, plays the gendered voice numbered type + 1. One frame later it plays
        /// the background numbered the same, except that 19 becomes 27 and any value in the list
        /// below becomes 15.
        /// </summary>
        public IEnumerator PlayWinEffectVoice(int type, float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);
            type += 1;
            string texiaoVoice = GetMySex() == 0 ? string.Format("table_voice_male_texiao_{0}", type) : string.Format("table_voice_female_texiao_{0}", type);
            SoundMgr.Instance.PlayVoice(texiaoVoice);
            // Yielding a plain value makes Unity resume on the next frame, so the background
            // starts one frame after the voice.
            yield return 1;
            if (type == 19)
            {
                type = 27;
            }
            List<int> vList = new List<int>();
            vList.Add(0);
            vList.Add(1);
            vList.Add(2);
            vList.Add(3);
            vList.Add(4);
            vList.Add(5);
            vList.Add(6);
            vList.Add(7);
            vList.Add(8);
            vList.Add(9);
            vList.Add(10);
            vList.Add(12);
            vList.Add(16);
            vList.Add(17);
            vList.Add(21);
            vList.Add(23);
            vList.Add(28);
            vList.Add(29);
            // Examples: type 0 becomes 1, which is in the list, so background 15 plays. Type 18
            // becomes 19, then 27. Type 10 becomes 11 and stays 11.
            if (vList.Contains(type))
            {
                type = 15;
            }
            SoundMgr.Instance.PlayVoice(string.Format("table_voice_texiaoback_{0}", type));
        }

        /// <summary>
        /// Like PlayEffect but drives an Animator state instead of a Spine animation; a positive
        /// count is written into root/number/Text.
        /// </summary>
        public void PlaySmallEffect(string path, Transform tran, float destroyTime = 1.5f, string aniName = "animation", bool isLoop = false, int count = 0)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, delegate (GameObject go)
            {
                Transform effNode = GameObject.Instantiate(go, tran).transform;
                Animator animator = effNode.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play(aniName);
                }
                if (count > 0)
                {
                    effNode.Find("root/number/Text").GetComponent<Text>().text = count.ToString();
                }
                effNode.gameObject.SetActive(true);
                effNode.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                effNode.SetParent(tran, false);
            });
        }

        /// <summary>
        /// Same as PlaySmallEffect without the number text.
        /// </summary>
        public void PlayAnimatorEffect(string path, Transform tran, float destroyTime = 3f, string aniName = "animation", bool isLoop = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, delegate (GameObject go)
            {
                Transform effNode = GameObject.Instantiate(go, tran).transform;
                Animator animator = effNode.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play(aniName);
                }
                effNode.gameObject.SetActive(true);
                effNode.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                effNode.SetParent(tran, false);
            });
        }

        //显示年牌 跑符
        public void ShowNianPaiRoot()
        {
            // The year card node is found in Init.
            nianPaiRoot.SetActiveEx(true);
        }

        public void HideNianPaiRoot()
        {
            nianPaiRoot.SetActiveEx(false);
        }

        /// <summary>
        /// 筛选胡牌区牌展示
        /// </summary>
        /// <param name="count"></param>
        public virtual void ChangeWinCardFilter(int count = -1)
        {

        }

        //清理手牌
        public void ClearCards()
        {
            // Dropping the reference makes the next bomb or burst create a new block, since the
            // old one is destroyed with the bomb area's children below.
            bombCards = null;
            if (_flyObj != null)
            {
                // The flying card shows its face and is shrunk to zero scale.
                _flyObj.TryAddComponent<XLBaseCardComponent>().ShowBack(false);
                _flyObj.transform.localScale = Vector3.zero;
            }
            ResetHandCards();
            if (_winCardsTrans != null)
            {
                // Destroy takes effect at the end of the frame, so childCount does not shrink
                // inside these loops and every child is reached.
                for (int i = 0; i < _winCardsTrans.childCount; i++)
                {
                    GameObject.Destroy(_winCardsTrans.GetChild(i).gameObject);
                }
            }
            if (_bombCardsTrans != null)
            {
                for (int i = 0; i < _bombCardsTrans.childCount; i++)
                {
                    GameObject.Destroy(_bombCardsTrans.GetChild(i).gameObject);
                }
            }
            if (_disCardsTrans != null)
            {
                for (int i = 0; i < _disCardsTrans.childCount; i++)
                {
                    GameObject.Destroy(_disCardsTrans.GetChild(i).gameObject);
                }
            }
            ChangeWinCardFilter(0);
        }

        /// <summary>
        /// Every child of the win and discard areas must carry a discard component; the bomb area
        /// is refreshed through bombCards when that exists.
        /// </summary>
        public void RefreshTableCardBao()
        {
            if (_winCardsTrans != null)
            {
                for (int i = 0; i < _winCardsTrans.childCount; i++)
                {
                    _winCardsTrans.GetChild(i).GetComponent<XLDisCardComponent>().RefreshBao();
                }
            }
            if (_bombCardsTrans != null && bombCards != null)
            {
                bombCards.RefreshBao();
            }
            if (_disCardsTrans != null)
            {
                for (int i = 0; i < _disCardsTrans.childCount; i++)
                {
                    _disCardsTrans.GetChild(i).GetComponent<XLDisCardComponent>().RefreshBao();
                }
            }
        }

        /// <summary>
        /// Mode 1 marks the amount as the maximum.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0, List<List<long>> zhuLuChips = null)
        {
            StartCoroutine(IEFlyScore(num, mode == 1, burstCount, zhuLuChips));
        }

        /// <summary>
        /// After 1 s, formation chips take priority. Otherwise a positive amount flies as a win, a
        /// negative one as a loss, and zero shows nothing.
        /// </summary>
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0, List<List<long>> zhuLuChips = null)
        {
            yield return new WaitForSeconds(1f);
            if (zhuLuChips != null && zhuLuChips.Count > 0)
            {
                zhuluFlyScore.FlyNumberHandler(zhuLuChips);
            }
            else if (num > 0)
            {
                flyScore.FlyWinNumber(num, isMax, burstCount);
            }
            else if (num < 0)
            {
                flyScore.FlyLoseNumber(num, isMax);
            }
        }


        public void FlyScoreLingji(long num, int mode, List<List<long>> zhuLuChips = null)
        {
            StartCoroutine(IEFlyScoreLingji(num, mode, zhuLuChips));
        }

        /// <summary>
        /// Same choice as IEFlyScore, but the raw mode goes to the spirit-strike variants.
        /// </summary>
        public IEnumerator IEFlyScoreLingji(long num,int mode, List<List<long>> zhuLuChips = null)
        {
            yield return new WaitForSeconds(1f);
            if (zhuLuChips != null && zhuLuChips.Count > 0)
            {
                zhuluFlyScore.FlyNumberHandler(zhuLuChips);
            }
            else if (num > 0)
            {
                flyScore.FlyWinNumberLingji(num, mode);
            }
            else if (num < 0)
            {
                flyScore.FlyLoseNumberLingji(num, mode);
            }
        }
        /// <summary>
        /// Created when the operator is built, killed and replaced on every ShowFlowerCards, and
        /// killed by HideFlowerCards.
        /// </summary>
        private Sequence seqFlower = DOTween.Sequence();

        /// <summary>
        /// Shows a loss of -num after 0.6 s and a win of num 0.8 s later; with num 500, -500
        /// appears first, then 500.
        /// </summary>
        public IEnumerator IEFlyScore2(long num, bool isMax)
        {
            yield return new WaitForSeconds(0.6f);
            flyScore.FlyLoseNumber(-num, isMax);
            yield return new WaitForSeconds(0.8f);
            flyScore.FlyWinNumber(num, isMax);
        }

        //游戏结束亮牌
        public void GameOverLiangPai(List<int> cardArr)
        {
            // Collects the active hand card transforms in sibling order; the reveal only goes
            // ahead when their count equals the number of cards sent.
            List<Transform> tranArr = new List<Transform>();
            int handCardCount = _handCardsTrans.childCount;
            for (int i = 0; i < handCardCount; i++)
            {
                if (_handCardsTrans.GetChild(i).gameObject.activeSelf)
                {
                    tranArr.Add(_handCardsTrans.GetChild(i));
                }
            }
            int length = cardArr.Count;
            if (tranArr.Count != length)
            {
                return;
            }
            // Sorts the caller's list in place with CompareFunc. For example, [1, 14, 53] becomes
            // [53, 14, 1], so the leftmost active card receives 53.
            cardArr.Sort(new Comparison<int>(CompareFunc));
            for (int i = 0; i < length; i++)
            {
                var cardComponent = tranArr[i].GetComponent<XLMyCardComponent>();
                cardComponent.SetCardInfoByServerNum(cardArr[i]);
                cardComponent.GameOverLiang();
            }
        }

        //获取手上剩余牌数
        public int GetActiveCardsCount()
        {
            // Counts non-null hand cards whose objects are active.
            int activeCount = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (cardComponent && cardComponent.gameObject.activeSelf)
                {
                    activeCount++;
                }
            }
            return activeCount;
        }

        /// <summary>
        /// Shows one formation effect per entry under the effect root. The template is loaded on
        /// the first call; later calls go to the else branch and clone the cached template.
        /// </summary>
        public IEnumerator PlayZhuLuZhenFaEff(List<XLZhuLuAddFormation> infos)
        {
            zhuLuZhenFaEffRoot.SetActiveEx(true);
            if (zhuLuZhenFaEff == null)
            {
                // The template is scaled to 0.7 for seat 0 and 0.5 for other seats, then hidden so
                // only clones are seen.
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_hengxingbadaozhen/DDZ_hengxingbadaozhen.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    GameObject go = GameObject.Instantiate(pref as GameObject, zhuLuZhenFaEffRoot.transform);
                    zhuLuZhenFaEff = go.GetComponent<Animator>();
                    if (seatID == 0)
                    {
                        zhuLuZhenFaEff.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    }
                    else
                    {
                        zhuLuZhenFaEff.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    zhuLuZhenFaEff.gameObject.SetActiveEx(false);
                }, true);
                //播放奇门阴阳
                for (int i = 0; i < infos.Count; i++)
                {
                    Transform eff = GameObject.Instantiate(zhuLuZhenFaEff.transform, zhuLuZhenFaEffRoot.transform);
                    eff.name = i.ToString();
                    // Seat 2 puts each new clone last and other seats put it first, which reverses
                    // the stacking order between them.
                    if (seatID == 2)
                    {
                        eff.SetAsLastSibling();
                    }
                    else
                    {
                        eff.SetAsFirstSibling();
                    }
                    GameCommon.LoadImage(eff.Find("zhenxing/zhengfa_hxbd").GetComponent<Image>(), xlTable.GetZhuLuZhenfaNameImgPath(infos[i].formId));
                    // Each clone gets the formation's name image and a "+value" label, e.g. value
                    // 3 shows "+3".
                    eff.Find("zhenxing/jia2_JD/hxba_jia2").GetComponent<Text>().text = string.Format("+{0}", infos[i].value);
                    eff.gameObject.SetActiveEx(true);
                    eff.GetComponent<Animator>().Play("DDZ_hengxingbadaozhen");
                    // One second after each clone starts, light points fly from it. Clones start
                    // 0.2 s apart, so three entries start at 0, 0.2 and 0.4 s.
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1f);
                    seq.AppendCallback(delegate {
                        xlTable.ZhuLuFlyGuangDian(eff, seatID, true);
                    });
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else
            {
                for (int i = 0; i < infos.Count; i++)
                {
                    Transform eff = GameObject.Instantiate(zhuLuZhenFaEff.transform, zhuLuZhenFaEffRoot.transform);
                    eff.name = i.ToString();
                    if (seatID == 2)
                    {
                        eff.SetAsLastSibling();
                    }
                    else
                    {
                        eff.SetAsFirstSibling();
                    }
                    GameCommon.LoadImage(eff.Find("zhenxing/zhengfa_hxbd").GetComponent<Image>(), xlTable.GetZhuLuZhenfaNameImgPath(infos[i].formId));
                    eff.Find("zhenxing/jia2_JD/hxba_jia2").GetComponent<Text>().text = string.Format("+{0}", infos[i].value);
                    eff.gameObject.SetActiveEx(true);
                    eff.GetComponent<Animator>().Play("DDZ_hengxingbadaozhen");
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(1f);
                    seq.AppendCallback(delegate {
                        xlTable.ZhuLuFlyGuangDian(eff, seatID, true);
                    });
                    yield return new WaitForSeconds(0.2f);
                }
            }

        }

        /// <summary>
        /// Creates the flower card view on first use. On later uses, card 1's position and scale
        /// are restored, because the previous run moved and shrank it.
        /// </summary>
        public void ShowFlowerCards(List<int> card, int index) {
            if(hundredFlowerCard == null) {
                hundredFlowerCard = GameObject.Instantiate(MonoSingleton<XLManager>.Instance.hundredFlowersCardPrefab, SelfTrans.Find("flowerCardsPosition")).TryAddComponent<UIHundredFlowerFlowerCard>();
            }
            else {
                hundredFlowerCard.m_flowerCard1_RectTransform.localPosition = new Vector3(-50f, 0f, 0f);
                hundredFlowerCard.m_flowerCard1_RectTransform.localScale = Vector3.one;
            }
            // Killing the previous sequence stops its pending callbacks from hiding the view that
            // is being set up now.
            seqFlower.Kill();
            seqFlower = DOTween.Sequence();
            hundredFlowerCard.SetView(card, index);
            seqFlower.AppendInterval(2);
            seqFlower.AppendCallback(delegate {
                hundredFlowerCard.m_flowerCard2_RectTransform.gameObject.SetActiveEx(false);
            });
            // The view stays for 2 s, card 2 hides, card 1 flies to the top target while shrinking
            // to 0.01 over 0.5 s, and the view hides itself.
            seqFlower.Append(hundredFlowerCard.m_flowerCard1_RectTransform.DOMove(xlTable.topDuobao_8.position, 0.5f)).SetEase(Ease.OutSine);
            seqFlower.Join(hundredFlowerCard.m_flowerCard1_RectTransform.DOScale(0.01f, 0.5f));
            seqFlower.AppendCallback(delegate {
                hundredFlowerCard.HideSelf();
            });
        }

        /// <summary>
        /// Stops the running sequence and hides the view; does nothing if the view was never
        /// created.
        /// </summary>
        public void HideFlowerCards() {
            if(hundredFlowerCard != null) {
                seqFlower.Kill();
                hundredFlowerCard.HideSelf();
            }
        }

    }
}
