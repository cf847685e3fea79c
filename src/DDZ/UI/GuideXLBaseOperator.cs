/*
 * Drives one seat's card display at a guided table: the hand, the discard, win and bomb areas, the
 * deal animation, and the effects, voices and flying scores that go with each game event. Init
 * finds the child transforms by name and then starts LoadRes. LoadRes loads the three card prefabs
 * and only then builds the hand slots, so any method that instantiates a prefab or reads
 * handCardComponents needs it to have finished first; isinitfinsh and canNext are set at that
 * point. The hand keeps no card identities. Events hide or show early slots, and ZhengLiPai first
 * moves inactive slots to the back. Operators reach each other through xlTable: a win or bomb from
 * another seat removes that seat's last discard, and xlTable.lastDiscard marks the newest discard
 * across the whole table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Spine;
using Spine.Unity;
using DDZ.Table;
using UniFramework.Singleton;

namespace DDZ.UI
{
    public class GuideXLBaseOperator : MonoBehaviour
    {
        /// <summary>
        /// One entry per hand slot, built by AddOneCard. The list order is the hand order;
        /// ZhengLiPai and ResetHandCards keep the sibling order of the transforms matching it.
        /// </summary>
        [SerializeField] public List<GuideXLMyCardComponent> handCardComponents = new List<GuideXLMyCardComponent>();  //在unity模型表现休闲麻将的牌与牌
        protected float flyInsertTime = 0.35f;

        #region 飘字

        public WaitText xuanPaiText; //选牌的时候显示

        //探索藏宝
        public QUICountdown chongZhiZhongText;
        public QUICountdown lingjiZhongText;
        public QUICountdown zhifuZhongText;
        public GameObject renshuTextGo;

        private GameObject selfLastDisCard;

        #endregion

        public GuideUITableXL xlTable;

        private FlyScore flyScore;
        private ZhuLuFlyScore zhuluFlyScore;

        public string roleId = "item:17999";

        public GuideXLDisCardComponent lastWinCard;
        private Transform zhaTrans;
        protected Transform huTextTrans;
        private Transform zhaTextTrans;

        #region 代码生成路径

        protected Transform XueLiuTableTrans;
        //保存飞牌
        private GameObject _flyObj;

        protected Vector3 sendCardPosition;


        /// <summary>
        /// Static, so every operator uses the same duration for one card flight and for the wait
        /// between dealt cards.
        /// </summary>
        public static float flyTime = 0.2f;

        /// <summary>
        /// Both flags stay false until LoadRes has loaded every prefab and created the hand slots.
        /// </summary>
        protected bool isinitfinsh = false;
        protected bool canNext = false;

        protected const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLCardPrefab.prefab";
        protected GameObject _cardPrefab;
        protected const string DISCARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";
        protected GameObject _disCardPrefab;
        protected const string BOMB_PREFAB = "UI/Prefabs/Common/XueLiu/XLBombCardsPrefab.prefab";
        protected GameObject _bombCardsPrefab;

        public Transform SelfTrans;
        protected Transform _handCardsTrans;
        protected Transform _disCardsTrans;
        protected Transform _winCardsTrans;
        protected Transform _bombCardsTrans;

        protected UnityEngine.UI.GridLayoutGroup handCardsgrid;
        protected UnityEngine.UI.GridLayoutGroup disCardsgrid;
        protected UnityEngine.UI.GridLayoutGroup winCardsgrid;
        protected Transform sendCardTrans;

        public DDZ.Table.XLZhuLuFormation zhuLuFormation;

        public GuideXLBombCardsComponent bombCards = null;

        private GameObject zhuLuZhenFaEffRoot;
        private Animator zhuLuZhenFaEff;
        private GameObject nianPaiRoot;
        #endregion

        /// <summary>
        /// Seat index handed to Init; PlayZhuLuZhenFaEff uses it to choose the stacking order of
        /// the formation effects.
        /// </summary>
        protected int seatID;

        /// <summary>
        /// Created on first read from _cardPrefab under sendCardTrans, so it must not be read
        /// before LoadRes has set _cardPrefab. After that, one instance is reused for every flight
        /// and parked far off-screen between uses.
        /// </summary>
        public GameObject flyObj
        {
            get
            {
                if (_flyObj == null)
                {
                    _flyObj = Instantiate(_cardPrefab, sendCardTrans);
                }
                return _flyObj;
            }
        }

        /// <summary>
        /// Scale applied to every hand slot and to reset cards. Subclasses can override it for
        /// seats whose cards are drawn at another size.
        /// </summary>
        protected virtual Vector3 flyCardScale
        {
            get
            {
                return Vector3.one;   
            }
        }

        /// <summary>
        /// Threshold that CheckShowBurstState compares with the total burst history length when
        /// bombTile is not 6: 14 in hundred-flowers rooms and 12 otherwise.
        /// </summary>
        private int brustTypeWin
        {
            get
            {
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    return 14;
                }
                else
                {
                    return 12;
                }
            }
        }

        /// <summary>
        /// Threshold that CheckShowBurstState uses when bombCards.bombTile is 6: 8 in
        /// hundred-flowers rooms and 6 otherwise.
        /// </summary>
        private int brustTypeWin7
        {
            get
            {
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    return 8;
                }
                else
                {
                    return 6;
                }
            }
        }


        /// <summary>
        /// The voice methods treat 0 as the male voice set and any other value as the female set.
        /// </summary>
        public virtual int GetMySex()
        {
            return MonoSingleton<GuideXLManager>.Instance.myGender;
        }
        public void SetRoleId(string roleid)
        {
            roleId = roleid;
        }
        /// <summary>
        /// The order matters. SelfTrans must be set before InitUITrans and the Find calls, and
        /// XueLiuTableTrans must be set before sendCardTrans is looked up on it. Every child looked
        /// up here without a null check must exist in the seat prefab; the countdown texts are only
        /// wired when a xuanPaiText child is present. LoadRes starts last, so the hand slots appear
        /// a few frames after Init returns.
        /// </summary>
        public virtual void Init(int seatId)
        {
            SelfTrans = transform;
            seatID = seatId;
            InitUITrans();
            XueLiuTableTrans = SelfTrans.parent;
            zhaTrans = SelfTrans.Find("ZhaPosition");
            huTextTrans = SelfTrans.Find("HuTextPosition");
            zhaTextTrans = SelfTrans.Find("ZhaTextPosition");
            sendCardTrans = XueLiuTableTrans.Find("SendCards");
            zhuLuZhenFaEffRoot = SelfTrans.Find("zhenfaEffRoot").gameObject;
            zhuLuZhenFaEff = zhuLuZhenFaEffRoot.transform.Find("zhenfaEff").GetComponent<Animator>();
            nianPaiRoot = SelfTrans.Find("NianPaiImg").gameObject;
            sendCardPosition = sendCardTrans.position;
            flyScore = SelfTrans.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
            zhuluFlyScore = SelfTrans.Find("zhuluFlyScore").gameObject.TryAddComponent<ZhuLuFlyScore>();
            breakMultiple = SelfTrans.Find("ImageBreak").GetComponent<Image>();
            zhuluFlyScore.Init();
            flyScore.Init();
            if (SelfTrans.Find("xuanPaiText"))
            {
                xuanPaiText = SelfTrans.Find("xuanPaiText").gameObject.AddComponent<WaitText>();
                xuanPaiText.Init("选牌中");

                //探索藏宝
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
            // The renshu text always starts hidden, whatever state it was saved with.
            renshuTextGo = SelfTrans.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);
            StartCoroutine(LoadRes());
        }

        #region UI通用方法

        /// <summary>
        /// Creates one slot for each of the manager's cardCount. Each slot's sibling index is set
        /// to its loop index, so the slots are created in order.
        /// </summary>
        public void InitHandCards()
        {
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
            {
                AddOneCard(i);
            }
        }

        /// <summary>
        /// The new slot starts with its panel hidden, unselected, face up, without a hint and
        /// unlocked. Operator is a back reference the card component can use to reach this seat.
        /// </summary>
        public virtual void AddOneCard(int index)
        {
            GameObject newcardGo = Instantiate(_cardPrefab, _handCardsTrans);
            newcardGo.transform.localRotation = Quaternion.identity;
            newcardGo.transform.SetSiblingIndex(index);
            newcardGo.transform.localScale = flyCardScale;
            GuideXLMyCardComponent xLMyCardComponent1 = newcardGo.AddComponent<GuideXLMyCardComponent>();
            handCardComponents.Add(xLMyCardComponent1);
            xLMyCardComponent1.SetPanelActive(false);
            xLMyCardComponent1.SetSelect(false, false);
            xLMyCardComponent1.ShowBack(false);
            xLMyCardComponent1.StopHint();
            xLMyCardComponent1.isLocked = false;
            xLMyCardComponent1.Operator = this;
        }

        /// <summary>
        /// Returns every existing slot to its freshly created state and to sibling position i,
        /// without destroying anything. ClearCards uses this so the same slots can be reused after
        /// a reconnect.
        /// </summary>
        public void ResetHandCards()
        {
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                if (cardComponent)
                {
                    var trans = cardComponent.transform;
                    trans.localRotation = Quaternion.identity;
                    trans.localScale = flyCardScale;
                    cardComponent.SetPanelActive(false);
                    cardComponent.SetSelect(false, false);
                    cardComponent.ShowBack(false);
                    cardComponent.StopHint();
                    cardComponent.isLocked = false;
                    trans.SetSiblingIndex(i);
                }
            }
        }

        /// <summary>
        /// Shows every slot face up except the last in the list, which is kept inactive. With 14
        /// slots, indices 0 to 12 are shown and slot 13 is hidden, matching the hidden last card
        /// left by DealOneCardOnStart.
        /// </summary>
        public void ShowHandCards()
        {
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                if (cardComponent)
                {
                    Transform trans = cardComponent.transform;
                    trans.SetSiblingIndex(i);
                    trans.localRotation = Quaternion.identity;
                    trans.localScale = flyCardScale;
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

        #endregion

        #region ui资源初始化

        /// <summary>
        /// Finds the four card areas. The hand grid is forced on so that newly added slots are laid
        /// out automatically.
        /// </summary>
        private void InitUITrans()
        {
            _handCardsTrans = SelfTrans.Find("HandCards");
            _disCardsTrans = SelfTrans.Find("DisCards");
            _winCardsTrans = SelfTrans.Find("WinCards");
            _bombCardsTrans = SelfTrans.Find("BombCards");
            handCardsgrid = _handCardsTrans.GetComponent<GridLayoutGroup>();
            disCardsgrid = _disCardsTrans.GetComponent<GridLayoutGroup>();
            winCardsgrid = _winCardsTrans.GetComponent<GridLayoutGroup>();
            handCardsgrid.enabled = true;
        }


        /// <summary>
        /// The first yield waits one frame before loading starts. The prefabs load one after
        /// another, and the hand slots are built inside the first callback, so handCardComponents
        /// is filled before the other two prefabs are requested.
        /// </summary>
        protected IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
           {
               _cardPrefab = pref as GameObject;
               InitHandCards();

           }, true);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(DISCARD_PREFAB, typeof(GameObject), (pref) =>
           {
               _disCardPrefab = pref as GameObject;
           }, true);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(BOMB_PREFAB, typeof(GameObject), (pref) =>
            {
                _bombCardsPrefab = pref as GameObject;
            }, true);
            isinitfinsh = true;
            canNext = true;
        }

        #endregion
        #region 摸牌
        /// <summary>
        /// Sends the shared flying card from the deal point to the first hand slot's position over
        /// flyTime. When it lands, it is parked at (10000, 10000) so it stays out of view until its
        /// next use.
        /// </summary>
        public void ShowFlyCardToHand()
        {
            var trans = flyObj.transform;
            trans.position = sendCardPosition;
            trans.localRotation = Quaternion.identity;
            Vector3 target = handCardComponents[0].transform.position;
            trans.DOMove(target, flyTime).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                trans.DOKill();
                flyObj.transform.position = new Vector3(10000, 10000, 0);
            });
        }

        /// <summary>
        /// Base flight for dealing: the target slot is only revealed when the flying card reaches
        /// it. currentTime is passed through for overrides.
        /// </summary>
        protected virtual void StartFly(GuideXLBaseCardComponent cardCompnent, int currentTime)
        {
            var trans = flyObj.transform;
            trans.position = sendCardPosition;
            trans.localRotation = Quaternion.identity;
            Vector3 target = cardCompnent.transform.position;
            trans.DOMove(target, flyTime).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                cardCompnent.SetPanelActive(true);
                cardCompnent.gameObject.SetActiveEx(true);
                trans.DOKill();
            });
        }

        /// <summary>
        /// Deals the hand one card per flyTime. Every slot except the last flies in, the last slot
        /// is kept hidden, and DoRotate is started. If the manager's isMoPai becomes true before
        /// the deal ends, the animation stops and the final hand is shown at once. Example with
        /// cardCount 14: slots 0 to 12 each take a 0.2 s flight, and slot 13 stays hidden.
        /// </summary>
        protected IEnumerator DealOneCardOnStart(int currentTime, bool isMe)
        {
            handCardsgrid.enabled = true;
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
            {
                if (MonoSingleton<GuideXLManager>.Instance.isMoPai)
                {
                    // The running tween is killed and the card is parked before the hand is
                    // redrawn, so a half-finished flight cannot end on top of the final layout.
                    flyObj.transform.SetParent(sendCardTrans, false);
                    flyObj.transform.DOKill();
                    flyObj.transform.position = new Vector3(10000, 10000, 0);

                    if (isMe)
                    {
                        RefreshHandCards(MonoSingleton<GuideXLManager>.Instance.MyStartCards);
                    }
                    else
                    {
                        //无手牌
                        ShowHandCards();
                    }
                    break;
                }

                GuideXLMyCardComponent xLMyCardComponent = handCardComponents[i];
                if (i < MonoSingleton<GuideXLManager>.Instance.cardCount - 1)
                {
                    StartFly(xLMyCardComponent, currentTime);
                    yield return new WaitForSeconds(flyTime);
                }
                else
                {
                    xLMyCardComponent.gameObject.SetActiveEx(false);
                    StartCoroutine(DoRotate());
                    flyObj.transform.position = new Vector3(10000, 10000, 0);
                }
            }
        }
        /// <summary>
        /// Hook run after the last dealt card. The base version only waits one frame.
        /// </summary>
        public virtual IEnumerator DoRotate()
        {
            yield return null;
        }

        /// <summary>
        /// Starts the deal after delaytime seconds as a separate coroutine. The caller's coroutine
        /// therefore ends without waiting for the deal to finish.
        /// </summary>
        public IEnumerator StartDealCardsOnStart(float delaytime, bool isMe = false)
        {
            yield return new WaitForSeconds(delaytime);
            StartCoroutine(DealOneCardOnStart(0, isMe));
        }
        #endregion

        #region 重连
        /// <summary>
        /// Rebuilds the whole seat from reconnect data. ClearCards runs first so that the refreshed
        /// piles are not added on top of old cards. The piles are then rebuilt in this order: wins,
        /// discards, hand, bombs. The formation is set and, when there is a baoPile, the burst
        /// display and the break multiple are restored as well.
        /// </summary>
        public virtual void ChongLian(XLReconnectPlayerInfo playerInfo)  //整个牌桌出牌操作都在这里在表现
        {
            ClearCards();
            XLReconnectPlayerTiles tiles = playerInfo.tiles;
            List<int> serverHuPileList = new List<int>();
            for (int i = 0; i < tiles.huPiles.Length; i++)
            {
                serverHuPileList.Add(tiles.huPiles[i].tile);
            }
            // When nowTile is -1, that value is appended to handPile. RefreshHandCards only counts
            // entries, so this adds one more visible slot.
            if (tiles.nowTile == -1)
            {
                tiles.handPile.Add(tiles.nowTile);
            }
            RefreshWinCards(serverHuPileList);
            RefreshDisCards(tiles.dropPile);
            RefreshHandCards(tiles.handPile);
            RefreshBombCards(tiles.zhaPile);

            int realSeat = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(playerInfo.seatId);
            MonoSingleton<GuideXLManager>.Instance.SetZhuLuFormation(realSeat, playerInfo.formation);
            if (tiles.baoPile != null)
            {
                ShowBurstNode(tiles.baoPile);
                // Reads baoPile[1], so a non-null baoPile is expected to have at least two rows.
                ShowBreakMultiple(tiles.baoPile[1].Length);
            }
        }

        public void RefreshWinCards(List<int> serverNums)
        {
            foreach (var lastHu in serverNums)
            {
                AddOneCardToWinCards(lastHu);
            }
        }


        public void RefreshDisCards(List<int> serverNums)
        {
            foreach (var lastHu in serverNums)
            {
                AddOneCardToDisCards(lastHu);
            }
        }


        /// <summary>
        /// Empty patterns leave the bomb area untouched. On reconnect the bomb is restored without
        /// its effect.
        /// </summary>
        public void RefreshBombCards(XLReconnectZhaTile zhaInfo)
        {
            if (zhaInfo.patterns.Count != 0)
            {
                AddFourCardsToBombCards(zhaInfo.patterns, false);
            }
        }

        /// <summary>
        /// Only the number of server values matters; slot faces are not set here. Example with
        /// cardCount 14 and 11 values: slots 0 to 10 are shown face up and slots 11 to 13 are
        /// hidden. This indexes handCardComponents up to cardCount, so all slots must already
        /// exist.
        /// </summary>
        public virtual void RefreshHandCards(List<int> serverNums)
        {
            int serverNumCount = serverNums.Count;
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
            {
                var handCardComponent = handCardComponents[i];
                if (i < serverNumCount)
                {
                    handCardComponent.gameObject.SetActiveEx(true);
                    handCardComponent.SetPanelActive(true);
                    handCardComponent.ShowBack(false);
                }
                else
                {
                    handCardComponent.SetPanelActive(false);
                    handCardComponent.gameObject.SetActiveEx(false);
                }
            }
        }
        #endregion
        #region 牌型变化表现
        //自摸
        public void AddOneCardToWinCards(int serverNum)
        {
            // Only the newest win card carries the He icon, so the previous one's icon is hidden
            // before the new card is added.
            if (lastWinCard != null)
            {
                lastWinCard.HideHeIcon();
            }
            GuideXLDisCardComponent xLMyCardComponent1 = Instantiate(_disCardPrefab, _winCardsTrans).TryAddComponent<GuideXLDisCardComponent>();
            xLMyCardComponent1.SetCardInfoByServerNum(serverNum);
            xLMyCardComponent1.ShowHeIcon();
            lastWinCard = xLMyCardComponent1;
            // Subclass hook. -1 is passed after a win card is added, and ClearCards passes 0 after
            // emptying the areas.
            ChangeWinCardFilter(-1);
        }


        /// <summary>
        /// The hand is compacted first, so the slot hidden for a self-drawn win is an active one
        /// whenever at least three cards are active. The slot is picked at random from indices 0 to
        /// 2. For a win on someone else's card, that seat's last discard is removed instead.
        /// </summary>
        public virtual void WinOneCard(bool isZiMo, int serverNum, int type, int fromSeatId, int huSeatId, int kaihu = 0)
        {
            ZhengLiPai();
            if (isZiMo)
            {
                var cardIndex = Random.Range(0, 3);
                if (cardIndex < handCardComponents.Count)
                {
                    handCardComponents[cardIndex].gameObject.SetActiveEx(false);
                }
            }
            else
            {
                RemoveOneDisCard(fromSeatId);
            }
            AddOneCardToWinCards(serverNum);
            //胡牌提示
            PlayWinCardEffect(isZiMo, type, huSeatId, kaihu);
        }

        /// <summary>
        /// 在外部判断是否有效
        /// </summary>
        /// <param name="serverNums"></param>
        public void AddFourCardsToBombCards(List<int> serverNums, bool hasEffect = true)
        {
            // A single bomb component is reused for every bomb at this seat. It is only created on
            // first use, or again after ClearCards has set it to null.
            if (bombCards == null)
            {
                var bombObj = Instantiate(_bombCardsPrefab, _bombCardsTrans);
                bombCards = bombObj.AddComponent<GuideXLBombCardsComponent>();
            }
            // In zhulu rooms the bomb group is shifted 10 units to the right; in other rooms it
            // sits at the anchor.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId) == true)
                bombCards.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 0);
            else
            {
                bombCards.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            bombCards.InitBomb(serverNums);
            if (hasEffect)
            {
                PlayBombEffect();
            }
        }

        public void RefreshBombCardBao()
        {
            if (bombCards == null)
            {
                return;
            }
        }

        public virtual void SetBurstPos() { }

        /// <summary>
        /// The burst card animation and bomb-area update always run. The remaining effects and
        /// voices are skipped when the manager's isShowBurstEff is false. count is the total length
        /// of both history rows and appears as the number on the small burst effect.
        /// </summary>
        public virtual void BurstCards(XLBurstInfo bursrInfo)
        {
            AddOneCardAndShowUi(bursrInfo);

            if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff == false)
                return;

            string path = "";
            string _voice = "";
            int count = bursrInfo.history[0].Length + bursrInfo.history[1].Length;
            PlaySmallEffect("DDZ_jx7x_paizhuo_bao/DDZ_jx7x_paizhuo_bao.prefab",
                zhaTextTrans, 1.5f, "DDZ_jx7x_paizhuo_bao", false, count);
            SoundMgr.Instance.PlayVoice("table_voice_burst_head");
            bool isMyBao = false;
            // In hundred-flowers rooms a big effect is chosen only when tile is above 51, by
            // history[1].Length 1, 3 or 5. Any other case leaves path empty, so no big effect or
            // voice plays. The follow-up voice uses the female set regardless of GetMySex.
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                if (bursrInfo.tile > 51)
                {
                    switch (bursrInfo.history[1].Length)
                    {
                        case 1:
                            path = "DDZ_HundredFlower/DDZ_QKDS_ChenYuLuoYan/DDZ_7_QKDS_chenyuluoyan.prefab";
                            _voice = "chenyuluoyan";
                            break;
                        case 3:
                            path = "DDZ_HundredFlower/DDZ_QKDS_BiYyueXiuHua/DDZ_7_QKDS_Biyuexiuhua.prefab";
                            _voice = "biyuexiuhua";
                            break;
                        case 5:
                            path = "DDZ_HundredFlower/DDZ_QKDS_JueShiJiaRen/DDZ_7_QKDS_Jueshijiaren.prefab";
                            _voice = "juedaijiaren";
                            break;
                    }
                    ShowBreakMultiple(bursrInfo.history[1].Length);
                }
                if (!string.IsNullOrEmpty(path))
                {
                    // Voice timing is relative to the effect load call: the background voice plays
                    // at 0.5 s and the named voice at 1.1 s.
                    xlTable.LoadEffect(path, 2.5f, null, 0.6f, default, true, isMyBao);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(() => { SoundMgr.Instance.PlayVoice("table_voice_burst_state_bg"); });

                    seq.AppendInterval(0.6f);
                    seq.AppendCallback(() =>
                    {
                        string burstVoice = $"table_voice_female_burst_{_voice}";
                        SoundMgr.Instance.PlayVoice(burstVoice);
                    });

                }
            }
            else
            {
                // In other rooms the effect is chosen by the total history length: only 4, 6, 8,
                // 10 or 12 select an effect. Example: rows of 5 and 3 give count 8 and the 8-star
                // effect with voice key zgdd.
                switch (count)
                {
                    case 4:
                        path = "DDZ_7_4xing_yiloutingfeng/DDZ_7_4xing_yiloutingfeng.prefab";//一楼听风
                        _voice = "ylty";
                        break;
                    case 6:
                        path = "DDZ_7_6xing_moliyixu/DDZ_7_6xing_moliyixu.prefab";//莫离一序
                        _voice = "mlyx";
                        break;
                    case 8:
                        path = "DDZ_7_8xing_zhengedaidan/DDZ_7_8xing_zhengedaidan.prefab";//争鄂代单
                        _voice = "zgdd";
                        break;
                    case 10:
                        path = "DDZ_7_10xing_yichujifa/DDZ_7_10xing_yichujifa.prefab";//一触即发
                        _voice = "ycjf";
                        break;
                    case 12:
                        path = "DDZ_7_12xing_zhiqiandongfeng/DDZ_7_12xing_zhiqiandongfeng.prefab";//智谦东风
                        _voice = "zqdf";
                        break;
                }
                if (!string.IsNullOrEmpty(path))
                {
                    xlTable.LoadEffect(path, 2.5f, null, 0.6f, default, true, isMyBao);
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(() =>
                    {
                        SoundMgr.Instance.PlayVoice("table_voice_burst_state_" + _voice);
                    });

                    seq.AppendInterval(0.6f);
                    seq.AppendCallback(() =>
                    {
                        // The state voice plays at 0.5 s. At 1.1 s the male or female named voice
                        // follows, chosen by GetMySex.
                        string burstVoice = GetMySex() == 0 ? $"table_voice_male_burst_{_voice}" : $"table_voice_female_burst_{_voice}";
                        SoundMgr.Instance.PlayVoice(burstVoice);
                    });
                }
            }
        }

        /// <summary>
        /// Only in hundred-flowers rooms, and only when the manager returns a multiple above 1. The
        /// image is loaded from the path field format; for example, multiple 3 fills {0} with 3.
        /// Otherwise the image keeps its current state.
        /// </summary>
        public void ShowBreakMultiple(int count)
        {
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                int multiple = MonoSingleton<GuideXLManager>.Instance.GetBreakMultiple(count);
                if (multiple > 1)
                {
                    breakMultiple.gameObject.SetActiveEx(true);
                    GameCommon.LoadImage(breakMultiple, string.Format(path, multiple));
                }

            }
        }

        public void HideBreakMultiple()
        {
            breakMultiple.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// A copy of the burst card appears enlarged 1.3 times beside the bomb text. After 1.1 s it
        /// flies to the bomb area over 0.5 s and is destroyed when the sequence ends. The burst
        /// history is drawn at once, so the bomb area updates before the card arrives.
        /// </summary>
        public void AddOneCardAndShowUi(XLBurstInfo bursrInfo)
        {
            GuideXLDisCardComponent disCard = Instantiate(_disCardPrefab, zhaTextTrans).TryAddComponent<GuideXLDisCardComponent>();
            disCard.SetCardInfoByServerNum(bursrInfo.tile);
            disCard.transform.localPosition = new Vector3(190.0f, -8.0f, 0);
            disCard.transform.localScale *= 1.3f;

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1.1f);
            seq.Append(disCard.transform.DOMove(_bombCardsTrans.position, 0.5f).SetEase(Ease.InBack)).onComplete = () =>
            {
                Destroy(disCard.gameObject);
            };

            ShowBurstNode(bursrInfo.history);
        }


        /// <summary>
        /// Both history rows are read, so each must be non-null. Nothing is drawn when both rows
        /// are empty.
        /// </summary>
        public void ShowBurstNode(int[][] history)
        {
            if (history[0].Length + history[1].Length < 1)
                return;


            if (bombCards == null)
            {
                var bombObj = Instantiate(_bombCardsPrefab, _bombCardsTrans);
                bombCards = bombObj.AddComponent<GuideXLBombCardsComponent>();
            }

            bombCards.InitBurst(history);
            SetBurstPos();
        }


        /// <summary>
        /// The hand is compacted, then the first three slots are hidden. For a self-drawn bomb,
        /// slot 4 is hidden as well when the hand has more than four slots. In every other case,
        /// including a self-drawn bomb with five or fewer slots, the feeding seat's last discard is
        /// removed instead.
        /// </summary>
        public virtual void BombCards(bool isZiMo, List<int> serverNums, int fromSeatID)
        {
            ZhengLiPai();
            int handCardCount = handCardComponents.Count;
            for (int i = 0; i < 3 && i < handCardCount; i++)
            {
                handCardComponents[i].SetActive(false);
            }
            if (isZiMo && 4 < handCardCount)
            {
                handCardComponents[4].SetActive(false);
            }
            else
            {
                RemoveOneDisCard(fromSeatID);
            }

            AddFourCardsToBombCards(serverNums);
        }

        /// <summary>
        /// Only the newest discard of this seat can be removed. Once Destroy has taken effect,
        /// selfLastDisCard compares equal to null through Unity's object check, so a second call
        /// logs the error.
        /// </summary>
        public void RemoveOneCardFromDiscards()
        {
            if (selfLastDisCard != null)
                Destroy(selfLastDisCard);
            else
            {

                Debug.LogError("移除失败");
            }

        }

        /// <summary>
        /// Seat ids map as 0 my, 1 right, 2 up, 3 left, and any other id falls back to my seat.
        /// Returns the serverNum of that seat's newest discard, or -1 after logging when there is
        /// none.
        /// </summary>
        public int GetDisCardNum(int playerID)
        {
            GuideXLBaseOperator operater = null;
            switch (playerID)
            {
                case 0:
                    operater = xlTable.myOperator;
                    break;
                case 1:
                    operater = xlTable.rightOperator;
                    break;
                case 2:
                    operater = xlTable.upOperator;
                    break;
                case 3:
                    operater = xlTable.leftOperator;
                    break;
                default:
                    operater = xlTable.myOperator;
                    break;

            }
            var lastCardObj = operater.selfLastDisCard;
            GuideXLDisCardComponent lastCardComponent = null;
            if (lastCardObj)
            {
                lastCardComponent = lastCardObj.GetComponent<GuideXLDisCardComponent>();
            }
            if (lastCardComponent != null)
            {

                return lastCardComponent.serverNum;
            }

            Debug.LogError("last card error!");
            return -1;
        }
        /// <summary>
        /// Uses the same seat mapping as GetDisCardNum, but ids outside 0 to 3 do nothing.
        /// </summary>
        public void RemoveOneDisCard(int playerId)
        {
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
                default:
                    break;
            }
        }

        /// <summary>
        /// The back marker is shown only on the newest discard at the whole table. The previous
        /// table-wide discard, from whichever seat, loses it, and this card becomes both
        /// xlTable.lastDiscard and this seat's selfLastDisCard.
        /// </summary>
        public void AddOneCardToDisCards(int serverNum)
        {
            GuideXLDisCardComponent xLDisCardComponent1 = Instantiate(_disCardPrefab, _disCardsTrans).TryAddComponent<GuideXLDisCardComponent>();
            xLDisCardComponent1.SetCardInfoByServerNum(serverNum);
            xLDisCardComponent1.SetBackActive(true);

            if (xlTable.lastDiscard)
                xlTable.lastDiscard.SetBackActive(false);

            xlTable.lastDiscard = xLDisCardComponent1;
            selfLastDisCard = xLDisCardComponent1.gameObject;
        }

        #endregion

        #region 出牌

        /// <summary>
        /// The hand is compacted first, so the random slot (0 or 1, since the integer Random.Range
        /// excludes its maximum) is an active card when the hand has any. When isNotShowToDisCards
        /// is true, serverNum is also added to this seat's discards.
        /// </summary>
        public virtual void RemoveOneCard(int serverNum, int playerId, bool isNotShowToDisCards = true)
        {
            SoundMgr.Instance.PlayVoice("play_cards_xl");
            //出牌后 排序
            ZhengLiPai();
            var cardIndex = Random.Range(0, 2);
            if (handCardComponents != null && cardIndex < handCardComponents.Count)
            {
                GuideXLMyCardComponent xLMyCardComponent = handCardComponents[cardIndex];
                RemoveOneCard(xLMyCardComponent,serverNum);
            }
            if (isNotShowToDisCards)
            {
                AddOneCardToDisCards(serverNum);
            }
            
        }

        /// <summary>
        /// Base removal only hides the slot; ZhengLiPai moves it to the back before the next event.
        /// </summary>
        public virtual void RemoveOneCard(GuideXLMyCardComponent xLMyCardComponent, int serverNum)
        {
            xLMyCardComponent.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Deselects every other slot and leaves the given one as it is.
        /// </summary>
        public void SetOnlyOneCardSelect(GuideXLMyCardComponent xLMyCardComponent)
        {
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != xLMyCardComponent)
                {
                    handCardComponents[i].SetSelect(false, true);
                }
            }
        }
        /// <summary>
        /// Base version returns 0 or 1 at random. Overrides can return a real slot for serverNum.
        /// </summary>
        public virtual int GetCardPosition(int serverNum)
        {
            return Random.Range(0, 2);
        }
        #endregion

        #region 插
        public virtual IEnumerator InsertOneCard(int serverNum)
        {
            yield return null;
        }
        protected virtual bool IsDeleteIndexValid(int index)
        {
            if (index > -1 && index < handCardComponents.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Allows Count as well as the existing indices, because inserting at Count appends at the
        /// end.
        /// </summary>
        protected virtual bool IsInsertIndexValid(int index)
        {
            if (index > -1 && index < handCardComponents.Count + 1)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region 辅助通用
        /// <summary>
        /// Sorts in descending order for List.Sort. Values of 52 and above come before lower ones,
        /// larger first. Below 52, a%13 is compared first, higher first, and a/13 breaks ties.
        /// Example: 14 and 27 both give 1 for %13, 27/13 = 2 is higher than 14/13 = 1, so 27 comes
        /// first. Equal values return 0.
        /// </summary>
        public static int CompareFunc(int a, int b)
        {
            int result = 0;

            if (a != b)
            {
                if (a >= 52 || b >= 52)
                {
                    result = a > b ? -1 : 1;
                }
                else
                {
                    int castA = a % 13;
                    int suitA = a / 13;
                    int castB = b % 13;
                    int suitB = b / 13;
                    if (castA == castB)
                    {
                        result = suitA > suitB ? -1 : 1;
                    }
                    else
                    {
                        result = castA > castB ? -1 : 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Moves inactive hand cards to the end of both the list and the sibling order, keeping
        /// active cards in front in their old order. Only the first cardCount entries are scanned.
        /// cardCount drops on each move, so a card already moved to the tail is not looked at again; i
        /// does not advance after a removal because the next card has shifted into slot i.
        /// </summary>
        public void ZhengLiPai()
        {
            int cardCount = MonoSingleton<GuideXLManager>.Instance.cardCount;
            int i = 0;
            while (i < cardCount && i < handCardComponents.Count)
            {
                if (handCardComponents[i] != null && !handCardComponents[i].gameObject.activeSelf)
                {
                    handCardComponents[i].transform.SetAsLastSibling();
                    GuideXLMyCardComponent xLMyCardComponent1 = handCardComponents[i];
                    handCardComponents.RemoveAt(i);
                    //保存放回去用
                    handCardComponents.Add(xLMyCardComponent1);
                    // Example with cardCount 4 and slots [A, B inactive, C, D]. At i = 1, B moves
                    // to the end giving [A, C, D, B], and cardCount becomes 3. C and D are then
                    // checked at i = 1 and 2, and the loop stops at 3 without seeing B again.
                    cardCount--;
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Returns the list index of the (index+1)th active slot, or Count when there are not that
        /// many active slots. Example with activity [off, on, off, on] and index 1: count reaches 2
        /// at i = 3, so the result is 3.
        /// </summary>
        public int GetRealIndex(int index)
        {
            int count = 0;
            int i = 0;
            for (; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != null && handCardComponents[i].gameObject.activeSelf)
                {
                    count++;
                }
                if (count > index)
                    break;
            }
            return i;

        }

        /// <summary>
        /// Returns the first inactive slot. When every slot is active, it logs and returns 0, which
        /// is an active slot.
        /// </summary>
        public virtual int GetOneUnActiveCard()
        {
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

        #endregion
        /// <summary>
        /// Loads asynchronously, so the effect appears only when the callback runs. A Spine
        /// graphic, if present, plays spineName on track 0. count above 0 fills the number text,
        /// which must then exist at root/number/Text. DestroyByTime removes the effect after
        /// destroyTime. The roleID argument only decides whether the portrait is loaded; the
        /// portrait itself comes from the roleId field.
        /// </summary>
        public void PlayEffect(string path, Transform tran, float destroyTime = 3.0f, string spineName = "animation", bool isLoop = false, int count = 0, string roleID = "")
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var newEffect = Instantiate(go, tran).transform;
                var spine = newEffect.GetComponent<SkeletonGraphic>();
                if (spine != null)
                    spine.AnimationState.SetAnimation(0, spineName, isLoop);

                if (count > 0)
                    newEffect.Find("root/number/Text").GetComponent<Text>().text = count.ToString();
                newEffect.gameObject.SetActive(true);
                newEffect.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                newEffect.SetParent(tran, false);

                if (!string.IsNullOrEmpty(roleID))
                {
                    var tran1 = newEffect.Find("root/All/role/role");
                    if (tran1 != null)
                    {
                        var img = tran1.GetComponent<Image>();
                        if (img != null)
                        {
                            // The sprite is cleared and made transparent so that no previous image
                            // shows while the portrait loads.
                            img.sprite = null;
                            img.color = new Color(1, 1, 1, 0);
                            GameCommon.LoadImageByItemId(img, "role", roleId, "lihuiPic", null, ImageSizeType.NativeSizeScale);
                        }
                    }
                }

            });
        }

        /// <summary>
        /// Plays the explosion at the bomb position and the text effect with the role portrait for
        /// 1 s. It then plays the gendered bomb voice and a generic bomb sound.
        /// </summary>
        public void PlayBombEffect()
        {
            PlayEffect("Zha/DDZ_effpref_zha.prefab", zhaTrans);
            PlayEffect("DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_zha.prefab", zhaTextTrans, 1.0f, roleID: roleId);
            string path = GetMySex() == 0 ? "table_voice_male_card_zha" : "table_voice_female_card_zha";

            SoundMgr.Instance.PlayVoice(path);
            SoundMgr.Instance.PlayVoice("bomb2");
        }

        /// <summary>
        /// ss is the delay before the type effect and grows with each earlier effect: 0.6 s base,
        /// 1.3 s more for kaihu 1, and 1.3 s more when the break limit is set. With both, the type
        /// effect starts at 3.2 s. kaihu 1 replaces the normal win text and voice with the special
        /// effect. lastWinCard must be set, as AddOneCardToWinCards does before this is called from
        /// WinOneCard.
        /// </summary>
        public virtual void PlayWinCardEffect(bool isZimo, int type, int huSeatId, int kaihu = 0)
        {
            string path = isZimo ? "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo.prefab" : "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab";
            StartCoroutine(xlTable.LoadHeEffectFromPool(lastWinCard.transform,huSeatId));
            float ss = 0.6f;
            if (kaihu == 1)
            {
                ss += 1.3f;
                xlTable.LoadSpecialEffect("DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab", 1.3f, null, 0.6f, default, false,"",false,"item:17999");
            }
            else
            {
                xlTable.LoadEffect(path, 1.2f, huTextTrans, 0.1f);
                StartCoroutine(PlayWinHuVoice(isZimo));
            }
            //破封播
            if (MonoSingleton<GuideXLManager>.Instance.lingjiInfo != null && MonoSingleton<GuideXLManager>.Instance.lingjiInfo.breakLimit)
            {
                GameCommon.ColorDebug("devuser say 破封");
                ss += 1.3f;
                xlTable.LoadEffect(FxName.WinEffectNames[39], 1.3f, null, 0.6f);
                StartCoroutine(PlayPoFengVoice(0.6f));
            }
            // Types outside the effect table get no type effect. A self-drawn win with a named
            // special type and a burst state above 0 shows a burst effect; all other cases play
            // the table effect for type and its voice.
            if (type >= 0 && type < FxName.WinEffectNames.Length)
            {
                int burstState = CheckShowBurstState(huSeatId);
                if (isZimo == true && !string.IsNullOrEmpty(CheckSpecialType(type)) && burstState > 0)
                {
                    string burstAss = "";
                    bool isBurstMy = false;
                    if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                    {
                        // State 1 selects the first effect and state 2 the second. The pair used
                        // depends on whether the room is in hundred-flowers mode.
                        burstAss = burstState == 1 ? "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab" : "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab";
                    }
                    else
                    {
                        burstAss = burstState == 1 ? "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab" : "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab";
                    }

                    xlTable.LoadSpecialEffect(burstAss, 2.0f, null, ss, default, true, CheckSpecialType(type), isBurstMy,"item:17999");
                }
                else
                {
                    xlTable.LoadEffect(FxName.WinEffectNames[type], 2.0f, null, ss, default, true); //胡牌特效
                    StartCoroutine(PlayWinEffectVoice(type, ss));
                }
            }
        }
        /// <summary>
        /// Returns a display name only for types 2, 4, 5, 7, 8 and 9. Any other type returns an
        /// empty string, which makes PlayWinCardEffect use the ordinary effect.
        /// </summary>
        protected string CheckSpecialType(int type)
        {
            string str = "";
            if (type == 7)
            {
                str = "四带二对";
            }
            else if (type == 2)
            {
                str = "连炸";
            }
            else if (type == 5)
            {
                str = "双炸";
            }
            else if (type == 9)
            {
                str = "五星炸带三张";
            }
            else if (type == 4)
            {
                str = "六星炸带一对";
            }
            else if (type == 8)
            {
                str = "五顺子带三张";
            }
            return str;
        }

        /// <summary>
        /// Returns 0, 1 or 2 from the seat's mirror history and this seat's bomb. Seats outside 0
        /// to 3 keep an array of two null rows. A null row makes num null, every comparison false,
        /// and the result 0. With no bomb the result is also 0. Example outside hundred-flowers
        /// mode with bombTile not 6: 12 or more gives 2, 10 or 11 gives 1.
        /// </summary>
        protected int CheckShowBurstState(int seatId)
        {
            int[][] history0 = new int[2][];
            if (seatId == 0)
            {
                history0 = MonoSingleton<GuideXLManager>.Instance.myMirrorHistory;
            }
            else if (seatId == 1)
            {
                history0 = MonoSingleton<GuideXLManager>.Instance.rightMirrorHistory;
            }
            else if (seatId == 2)
            {
                history0 = MonoSingleton<GuideXLManager>.Instance.upMirrorHistory;
            }
            else if (seatId == 3)
            {
                history0 = MonoSingleton<GuideXLManager>.Instance.leftMirrorHistory;
            }

            if (history0 != null)
            {
                int? num = history0[0]?.Length + history0[1]?.Length;

                if (bombCards != null)
                {
                    if (bombCards.bombTile == 6)
                    {
                        if (num >= brustTypeWin7)
                        {
                            return 2;
                        }
                        if (num >= brustTypeWin7 - 2)
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                        {
                            if (num >= brustTypeWin)
                            {
                                return 2;
                            }
                            // In hundred-flowers mode the band for state 1 is four wide. Example:
                            // num 10 against a threshold of 14 gives 1, and 9 gives 0.
                            if (num >= brustTypeWin - 4)
                            {
                                return 1;
                            }
                        }
                        else
                        {
                            if (num >= brustTypeWin)
                            {
                                return 2;
                            }
                            if (num >= brustTypeWin - 2)
                            {
                                return 1;
                            }
                        }
                    }

                }
            }
            return 0;
        }

        /// <summary>
        /// Waits delayTime, then plays the zimo or hu voice for the seat's gender.
        /// </summary>
        public IEnumerator PlayWinHuVoice(bool isZimo, float delayTime = 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
            string path = isZimo ? "zimo" : "hu";
            string path1 = GetMySex() == 0 ? "table_voice_male_card_" + path : "table_voice_female_card_" + path;
            SoundMgr.Instance.PlayVoice(path1);
        }

        //播报特效
        public IEnumerator PlayPoFengVoice(float delayTime = 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
            SoundMgr.Instance.PlayVoice("table_voice_texiaoback_40");
        }

        //播报特效
        public IEnumerator PlayWinEffectVoice(int type, float delayTime = 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
            type = type + 1;   //数组下标从0开始 大牌语音包1开始
            string path1 = GetMySex() == 0 ? string.Format("table_voice_male_texiao_{0}", type) : string.Format("table_voice_female_texiao_{0}", type);
            SoundMgr.Instance.PlayVoice(path1);
            // A non-null yield value in a Unity coroutine resumes on the next frame, so the
            // background voice starts one frame after the gendered voice.
            yield return 1;
            if (type == 19)  //配置数组19误加入了另两个数组 去掉没报
            {
                type = 27;
            }
            // After the shift, many types share background 15. Example: type 0 becomes 1, plays
            // texiao_1, then texiaoback_15. Type 18 becomes 19, is changed to 27, and plays
            // texiaoback_27.
            List<int> unique = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 16, 17, 21, 23, 28, 29 };
            if (unique.Contains(type)) //得分主要播报语音
            {
                type = 15;
            }
            SoundMgr.Instance.PlayVoice(string.Format("table_voice_texiaoback_{0}", type));
        }

        /// <summary>
        /// Same loading and timed destruction as PlayEffect, but plays an Animator state instead of
        /// Spine and never sets a portrait.
        /// </summary>
        public void PlaySmallEffect(string path, Transform tran, float destroyTime = 1.5f, string aniName = "animation", bool isLoop = false, int count = 0)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var newEffect = Instantiate(go, tran).transform;
                var anim = newEffect.GetComponent<Animator>();
                if (anim != null)
                    anim.Play(aniName);
                if (count > 0)
                    newEffect.Find("root/number/Text").GetComponent<Text>().text = count.ToString();
                newEffect.gameObject.SetActive(true);
                newEffect.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                newEffect.SetParent(tran, false);

            });
        }

        /// <summary>
        /// Like PlaySmallEffect without the number text.
        /// </summary>
        public void PlayAnimatorEffect(string path, Transform tran, float destroyTime = 3.0f, string aniName = "animation", bool isLoop = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var newEffect = Instantiate(go, tran).transform;
                var anim = newEffect.GetComponent<Animator>();
                if (anim != null)
                    anim.Play(aniName);

                newEffect.gameObject.SetActive(true);
                newEffect.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                newEffect.SetParent(tran, false);
            });
        }

        public void ShowNianPaiRoot()
        {
            nianPaiRoot.SetActiveEx(true);
        }

        public void HideNianPaiRoot()
        {
            nianPaiRoot.SetActiveEx(false);
        }

        public virtual void ChangeWinCardFilter(int count = -1)
        {

        }

        /// <summary>
        /// bombCards is set to null before the bomb area's children are destroyed, so the next bomb
        /// or burst creates a new component. The flying card is hidden by scaling it to zero. Hand
        /// slots are reset, not destroyed. Destroy takes effect at the end of the frame, so
        /// removing children inside the index loop does not shift the remaining children.
        /// </summary>
        public void ClearCards()
        {
            bombCards = null;
            if (_flyObj != null)
            {
                _flyObj.TryAddComponent<GuideXLBaseCardComponent>().ShowBack(false);
                _flyObj.transform.localScale = Vector3.zero;
            }
            ResetHandCards();


            if (_winCardsTrans != null)
            {
                for (int i = 0; i < _winCardsTrans.childCount; i++)
                {
                    Destroy(_winCardsTrans.GetChild(i).gameObject);
                }
            }
            if (_bombCardsTrans != null)
            {
                for (int i = 0; i < _bombCardsTrans.childCount; i++)
                {
                    Destroy(_bombCardsTrans.GetChild(i).gameObject);
                }
            }

            if (_disCardsTrans != null)
            {
                for (int i = 0; i < _disCardsTrans.childCount; i++)
                {
                    Destroy(_disCardsTrans.GetChild(i).gameObject);
                }
            }
            ChangeWinCardFilter(0);
        }

        /// <summary>
        /// Every child of the win and discard areas must carry a GuideXLDisCardComponent, or
        /// GetComponent returns null and the call throws.
        /// </summary>
        public void RefreshTableCardBao()
        {
            if (_winCardsTrans != null)
            {
                for (int i = 0; i < _winCardsTrans.childCount; i++)
                {
                    _winCardsTrans.GetChild(i).GetComponent<GuideXLDisCardComponent>().RefreshBao();
                }
            }
            if (_bombCardsTrans != null)
            {
                if (bombCards != null)
                {
                    bombCards.RefreshBao();
                }
            }

            if (_disCardsTrans != null)
            {
                for (int i = 0; i < _disCardsTrans.childCount; i++)
                {
                    _disCardsTrans.GetChild(i).GetComponent<GuideXLDisCardComponent>().RefreshBao();
                }
            }
        }
        /// <summary>
        /// Format string used by ShowBreakMultiple. The local path in BurstCards and
        /// PlayWinCardEffect hides this field.
        /// </summary>
        string path = "UI/Atlas/hundredFlowers/baihuaqixing_poxian_{0}.png";
        private Image breakMultiple;
        /// <summary>
        /// mode 1 marks the maximum score display. The flight starts after a one-second delay.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0, List<List<long>> zhuLuChips = null)
        {
            StartCoroutine(IEFlyScore(num, mode == 1, burstCount, zhuLuChips));

        }

        /// <summary>
        /// When zhulu chip lists are given, they take over from num. Otherwise a positive num flies
        /// as a win, a negative num as a loss, and 0 shows nothing.
        /// </summary>
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0, List<List<long>> zhuLuChips = null)
        {
            yield return new WaitForSeconds(1.0f);
            if (zhuLuChips != null && zhuLuChips.Count > 0)
            {
                zhuluFlyScore.FlyNumberHandler(zhuLuChips);
            }
            else
            {
                if (num > 0)
                    flyScore.FlyWinNumber(num, isMax, burstCount);
                else if (num < 0)
                    flyScore.FlyLoseNumber(num, isMax);
            }
        }
        public void FlyScoreLingji(long num, int mode, List<List<long>> zhuLuChips = null)
        {
            StartCoroutine(IEFlyScoreLingji(num, mode, zhuLuChips));
        }

        /// <summary>
        /// Same branching as IEFlyScore, with mode passed to the lingji variants.
        /// </summary>
        public IEnumerator IEFlyScoreLingji(long num, int mode, List<List<long>> zhuLuChips = null)
        {
            yield return new WaitForSeconds(1.0f);
            if (zhuLuChips != null && zhuLuChips.Count > 0)
            {
                zhuluFlyScore.FlyNumberHandler(zhuLuChips);
            }
            else
            {
                if (num > 0)
                    flyScore.FlyWinNumberLingji(num, mode);
                else if (num < 0)
                    flyScore.FlyLoseNumberLingji(num, mode);
            }
        }
        /// <summary>
        /// Shows a loss of num after 0.6 s and the same amount as a win 0.8 s later. num is negated
        /// for the loss, so it is expected to be positive.
        /// </summary>
        public IEnumerator IEFlyScore2(long num, bool isMax)
        {
            yield return new WaitForSeconds(0.6f);
            flyScore.FlyLoseNumber(-num, isMax);

            yield return new WaitForSeconds(0.8f);
            flyScore.FlyWinNumber(num, isMax, 0);
        }

        /// <summary>
        /// Takes the active hand children in sibling order and does nothing if their number differs
        /// from cardArr. cardArr is sorted in place with CompareFunc, so the caller's list is
        /// reordered, and the highest card lands on the first active slot.
        /// </summary>
        public void GameOverLiangPai(List<int> cardArr)
        {

            List<Transform> oldCards = new List<Transform>();
            int count = _handCardsTrans.childCount;
            for (int i = 0; i < count; i++)
            {
                if (_handCardsTrans.GetChild(i).gameObject.activeSelf)
                {
                    oldCards.Add(_handCardsTrans.GetChild(i));
                }
            }

            int cardCount = cardArr.Count;
            if (oldCards.Count != cardCount)
                return;

            cardArr.Sort(CompareFunc);
            for (int i = 0; i < cardCount; i++)
            {
                GuideXLMyCardComponent mycard = oldCards[i].GetComponent<GuideXLMyCardComponent>();
                mycard.SetCardInfoByServerNum(cardArr[i], false);
                mycard.GameOverLiang();

            }
        }

        /// <summary>
        /// Counts only slots whose GameObject is active and skips destroyed entries.
        /// </summary>
        public int GetActiveCardsCount()
        {
            int activeCount = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                if (cardComponent)
                {
                    if (cardComponent.gameObject.activeSelf)
                    {
                        activeCount++;
                    }
                }
            }
            return activeCount;
        }

        /// <summary>
        /// One clone of the formation effect is made per entry. For seat 2 each new clone goes last
        /// in sibling order; for other seats it goes first. The loop waits for the formation name
        /// texture before starting the animation; a failed load leaves the texture unset. One
        /// second after each start, the light point flies toward the seat, and clones start 0.2 s
        /// apart.
        /// </summary>
        public IEnumerator PlayZhuLuZhenFaEff(List<XLZhuLuAddFormation> infos)
        {
            zhuLuZhenFaEffRoot.SetActiveEx(true);
            for (int i = 0; i < infos.Count; i++)
            {
                var eff = Instantiate(zhuLuZhenFaEff.transform, zhuLuZhenFaEffRoot.transform);
                eff.name = i.ToString();
                if (seatID == 2)
                {
                    eff.SetAsLastSibling();
                }
                else
                {
                    eff.SetAsFirstSibling();
                }
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(xlTable.GetZhuLuZhenfaNameImgPath(infos[i].formId), typeof(Texture), (loadPrefab) =>
                {
                    if (loadPrefab == null)
                    {
                        return;
                    }
                    Texture spr = loadPrefab as Texture;
                    eff.Find("zhenxing/zhengfa_hxbd").GetComponent<RawImage>().texture = spr;
                });
                eff.Find("zhenxing/jia2_JD/hxba_jia2").GetComponent<Text>().text = $"+{infos[i].value}";
                eff.gameObject.SetActiveEx(true);
                eff.GetComponent<Animator>().Play("DDZ_hengxingbadaozhen");
                Sequence seq = DOTween.Sequence();
                seq.AppendInterval(1.0f);
                seq.AppendCallback(() => { xlTable.ZhuLuFlyGuangDian(eff, seatID); });
                yield return new WaitForSeconds(0.2f);
            }

        }

        private GuideUIHundredFlowerFlowerCard hundredFlowerCard;
        private Sequence seqFlower = DOTween.Sequence();
        /// <summary>
        /// The flower card view is created once under flowerCardsPosition. On later calls, card 1's
        /// position and scale, changed by FlyFlower, are put back first. Any flight still running
        /// is killed before the new view is set.
        /// </summary>
        public void ShowFlowerCards(List<int> card, int index)
        {
            if (hundredFlowerCard == null)
            {
                hundredFlowerCard = Instantiate(MonoSingleton<GuideXLManager>.Instance.hundredFlowersCardPrefab, SelfTrans.Find("flowerCardsPosition")).TryAddComponent<GuideUIHundredFlowerFlowerCard>();
            }
            else
            {
                hundredFlowerCard.m_flowerCard1_RectTransform.localPosition = new Vector3(-50, 0, 0);
                hundredFlowerCard.m_flowerCard1_RectTransform.localScale = Vector3.one;
            }
            seqFlower.Kill();
            hundredFlowerCard.SetView(card, index);
        }


        /// <summary>
        /// Hides card 2, then moves card 1 to the top treasure position while it shrinks to 0.01
        /// over the same 0.5 s. The view is hidden at the end. The sequence is stored so that
        /// ShowFlowerCards and HideFlowerCards can kill it.
        /// </summary>
        public void FlyFlower()
        {
            seqFlower = DOTween.Sequence();

            seqFlower.AppendCallback(() =>
            {
                hundredFlowerCard.m_flowerCard2_RectTransform.gameObject.SetActiveEx(false);
            });
            seqFlower.Append(hundredFlowerCard.m_flowerCard1_RectTransform.DOMove(xlTable.topDuobao_8.position, 0.5f)).SetEase(Ease.OutSine);
            seqFlower.Join(hundredFlowerCard.m_flowerCard1_RectTransform.DOScale(0.01f, 0.5f));

            seqFlower.AppendCallback(() =>
            {
                hundredFlowerCard.HideSelf();
            });

        }

        /// <summary>
        /// Before the view has been created this does nothing.
        /// </summary>
        public void HideFlowerCards()
        {
            if (hundredFlowerCard != null)
            {
                seqFlower.Kill();
                hundredFlowerCard.HideSelf();
            }
        }
    }
}
