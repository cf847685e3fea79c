/*
 * Drives the right-hand opponent's seat display at a card table. Unity's Awake caches child
 * objects, hides every indicator and registers for the card-back refresh event; OnDestroy removes
 * that registration. The public handlers are called from outside as the game runs: they show
 * double/no-double, reset or give-up badges, the turn clock, the cards-left counter with its
 * warning light, and the cards this player played. The field curStat, set by UpdateByTableSeat or
 * UpdateState, gates several handlers so they act only while the seat is in state 30. Played cards
 * are built as prefab copies under outCardList and animated with DOTween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// View component for one seat. Its child objects are resolved once in Awake, so later handlers
    /// assume they exist.
    /// </summary>
    public class PDKRightPlayerComment : MonoBehaviour
    {
        private Transform outcardsTran;
        /// <summary>
        /// Anchor for the effects of this seat. It is looked up from the grandparent, not from this
        /// object, so it depends on the wider table hierarchy.
        /// </summary>
        private Transform fxUiPosTran;
        private GameObject buchuObj;
        private GameObject jiabeiObj;
        private GameObject bujiabeiObj;
        private GameObject chongzhiObj;
        private GameObject naozhongObj;
        private GameObject paishuObj;
        private GameObject heisanObj;
        private Image heisanImg;
        private GameObject renshuObj;
        private GameObject jingshidengObj;
        /// <summary>
        /// Last count passed to updateCardsNum. The value of 16 is kept only until the first call.
        /// </summary>
        public int cardnum = 16;
        private Text cardNumTxt;
        public UI.TableClock _tableClock;
        public UI.TableRunPlayerInfo playerinfo;
        /// <summary>
        /// Seat state last applied by UpdateByTableSeat or UpdateState. JiabeiEnd, NaozhongShow and
        /// OutCardsHandler (unless islast) return early when it is not 30.
        /// </summary>
        private int curStat;

        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Path is relative to transform.parent.parent. Find returns null if the layout
            // differs, and every effect that uses this anchor would then fail.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
            buchuObj = transform.Find("buchu").gameObject;
            jiabeiObj = transform.Find("jiabei").gameObject;
            bujiabeiObj = transform.Find("bujiabei").gameObject;
            renshuObj = transform.Find("renshu").gameObject;
            chongzhiObj = transform.Find("chongzhi").gameObject;
            naozhongObj = transform.Find("DisplayTrans/Clock").gameObject;
            // The clock component is added and initialised here, before naozhongObj is hidden, so
            // later PlayCountdown calls find it ready.
            _tableClock = naozhongObj.AddComponent<UI.TableClock>();
            _tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            // Every indicator starts hidden. Only later handler calls or state updates turn them
            // on.
            buchuObj.SetActive(false);
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            // Applies the current card back at once. OnAddListener keeps it current after that.
            UpdateCardBack();
            OnAddListener();
        }
        void OnDestroy()
        {
            // Pairs with OnAddListener so the event center no longer calls into this component
            // once it is destroyed.
            OnRemoveListener();
        }

        void OnAddListener()
        {
            // Event 4206 re-applies the card back through UpdateMyDecoration whenever it is
            // raised.
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        //要直接把UI设置到牌的背景上,必须传直接引用不然会出现顺序问题
        public void UpdateCardBack()
        {
            // The CardCount Image is looked up again on each call instead of using the cached
            // paishuObj, so TableManager always receives the live component.
            var _cardBack = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (_cardBack != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(_cardBack);
            }
        }


        /// <summary>
        /// Shows the double result: any mul of 2 or more shows the double badge, and anything
        /// lower, including 0 or negative, shows the no-double badge. Both paths clear the reset
        /// and give-up badges and the operate image, then hide the clock because the decision is
        /// made.
        /// </summary>
        public void JiabeiHandler(int mul)
        {
            heisanObj.SetActive(false);
            if (mul >= 2)
            {
                jiabeiObj.SetActive(true);
                bujiabeiObj.SetActive(false);
                chongzhiObj.SetActive(false);
                renshuObj.SetActive(false);
                
            }
            else
            {
                jiabeiObj.SetActive(false);
                bujiabeiObj.SetActive(true);
                chongzhiObj.SetActive(false);
                renshuObj.SetActive(false);
            }
            NaozhongHide();
        }
        /// <summary>
        /// Shows only the reset badge among the four mutually exclusive badges. The clock and
        /// operate image are left as they are.
        /// </summary>
        public void ChongzhiHandler()
        {
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(true);
            renshuObj.SetActive(false);
        }
        public void ChongzhiEndHandler()
        {
            chongzhiObj.SetActive(false);
        }

        /// <summary>
        /// Alpha is set to 0 before activating, so each call fades in from transparent to opaque
        /// over 0.2 seconds rather than from whatever alpha a previous fade left.
        /// </summary>
        public void HeiSanShow()
        {
            heisanImg.color = new Color(1, 1, 1, 0);
            heisanObj.gameObject.SetActive(true);
            heisanImg.DOColor(new Color(1, 1, 1, 1), 0.2f);
            
        }
        public void HeiSanHide()
        {
            heisanObj.SetActive(false);
        }
        /// <summary>
        /// Makes the give-up badge the only one of the four badges shown.
        /// </summary>
        public void RenshuHandler()
        {
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(false);
            renshuObj.SetActive(true);
        }

        /// <summary>
        /// Remembers the count the low-card warning voice last ran for, so a repeated count does
        /// not replay it.
        /// </summary>
        int localCardNumSave;

        /// <summary>
        /// Updates the cards-left counter and shows it. With 1 or 2 cards the warning light is on
        /// and the voice plays only when the count differs from localCardNumSave. Example: 3 then 2
        /// plays the voice for 2, another 2 plays nothing, then 1 plays it for 1. Any other count,
        /// 0 included, hides the light and stores the count, so a later drop to 2 plays again.
        /// </summary>
        public void updateCardsNum(int num)
        {
            cardnum = num;
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                jingshidengObj.SetActive(true);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    PDKTableVoiceHelper.BaoPai(MonoSingleton<PaodekuaiManager>.Instance.rightGender, num);
                }

            }
            else
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        /// <summary>
        /// Clears all badges, the operate image and the clock when doubling ends. It does nothing
        /// unless curStat is 30.
        /// </summary>
        public void JiabeiEnd()
        {
            if (curStat != 30) return;
            heisanObj.SetActive(false);
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            renshuObj.SetActive(false);
            chongzhiObj.SetActive(false);
            NaozhongHide();
        }

        /// <summary>
        /// Starts a countdown of time seconds measured from now and hides the operate image. It is
        /// ignored outside state 30.
        /// </summary>
        public void NaozhongShow(int time)
        {
            if (curStat != 30) return;
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            _tableClock.PlayCountdown(System.DateTime.Now, time);
        }
        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }

        //清理桌面
        public void ClearOutCards()
        {
            // Each child is hidden first because Destroy only removes objects at the end of the
            // frame. Because of that delay, childCount and the indices stay fixed during the loop,
            // so every child is reached.
            buchuObj.SetActive(false);
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Lays out and animates the cards this seat just played. With islast set, the call runs in
        /// any state and uses the staggered layout of OneCardShowLastAni with no type effects or
        /// voices. Otherwise it only runs in state 30, classifies the play, orders the cards for
        /// display, pops each in and plays the matching effect and voice.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
        {
            if (curStat != 30 && !islast) return;
            // A null or empty play shows the pass badge and, for a live play, the pass voice.
            // Execution then continues into the layout code below.
            if (outcards == null || outcards.Count == 0)
            {
                buchuObj.SetActive(!islast);
                if (!islast)
                {
                    PDKTableVoiceHelper.YaoBuQi(MonoSingleton<PaodekuaiManager>.Instance.rightGender);
                }
            }

            List<CardInfo> cardInfoSort = CardCommon.GetCardListSorted(outcards, false);
            int maxnum;
            int minnum;
            // Stays 0 when islast is set, because classification is skipped for the final reveal.
            // That routes the final reveal into the plain sorted branch.
            int cardType = 0;
            if (!islast)
            {
                cardType = PDKCardHelper.GetCardType(outcards, out maxnum, out minnum);
            }
            // Types 3 and 6 have their server numbers reordered by SortSandai before display
            // instead of showing plain sorted order.
            if ((cardType == 3 || cardType == 6) && !islast)
            {
                List<int> _serNums = new List<int>();
                for (int i = 0; i < cardInfoSort.Count; i++)
                {
                    _serNums.Add(cardInfoSort[i].ServerNum);
                }
                var _outCards = PDKCardHelper.SortSandai(_serNums);
                int i_ = 0;
                foreach (var item in _outCards)
                {
                    // Each card is a fresh prefab copy parented under outCardList. ClearOutCards
                    // is what removes these copies.
                    GameObject tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cardComp = tmpcopy.AddComponent<UI.CardEndComponent>();
                    cardComp.SetCardInfoByServerNum(item);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        // Live pop-in for each card: it starts invisible at scale 1.08, then fades
                        // in and shrinks to TableManager's OutCardNarrowScale over 0.035 seconds,
                        // then settles to scale 1 over 0.1 seconds.
                        canvasGroup.alpha = 0;//先隐藏
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        canvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.Linear).onComplete += (() =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
                        });
                        var panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        // The inner Panel rises 4 units in 0.035 seconds and then returns to its
                        // saved Y in 0.1 seconds. The start Y is captured before any tween, so the
                        // bounce ends where it began.
                        float endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.OutQuint).onComplete += (() =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.OutQuint);
                        });
                    }
                    else
                    {
                        OneCardShowLastAni(i_, tmpcopy.transform.Find("Panel"), _serNums.Count);
                    }
                    i_++;
                }
            }
            else if (cardType == 4)
            {//顺子
                List<int> _serNums = new List<int>();
                for (int i = 0; i < cardInfoSort.Count; i++)
                {
                    _serNums.Add(cardInfoSort[i].ServerNum);
                }
                // Straights are reordered by SortShunzi before display, not shown in the plain
                // sorted order.
                var _outCards = PDKCardHelper.SortShunzi(_serNums);
                int i_ = 0;
                foreach (var item in _outCards)
                {
                    GameObject tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cardComp = tmpcopy.AddComponent<UI.CardEndComponent>();
                    cardComp.SetCardInfoByServerNum(item);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;//先隐藏
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        canvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.Linear).onComplete += (() =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
                        });
                        var panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.OutQuint).onComplete += (() =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.OutQuint);
                        });
                    }
                    else
                    {
                        OneCardShowLastAni(i_, tmpcopy.transform.Find("Panel"), _serNums.Count);
                    }
                    i_++;
                }
            }
            else
            {
                // All other types, and every final reveal, use CardCommon's sorted order as it is.
                int i_ = 0;
                foreach (var item in cardInfoSort)
                {
                    GameObject tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cardComp = tmpcopy.AddComponent<UI.CardEndComponent>();
                    cardComp.SetCardInfoByServerNum(item.ServerNum);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;//先隐藏
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        canvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.Linear).onComplete += (() =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
                        });
                        var panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.OutQuint).onComplete += (() =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.OutQuint);
                        });
                    }
                    else
                    {
                        // The total passed is the sorted card count, which the staggered layout
                        // uses with the index of each card.
                        OneCardShowLastAni(i_, tmpcopy.transform.Find("Panel"), cardInfoSort.Count);
                    }
                    i_++;
                }
            }

            if (islast)
            {
                // The final reveal clears the give-up badge so it does not cover the revealed
                // cards.
                renshuObj.SetActive(false);
            }
            else
            {
                if (cardType == 7)
                {//炸弹
                    // Type 7 plays the bomb effect at the seat's effect anchor. Types 5 and 4 play
                    // their prefab effects there for 3 seconds.
                    PDKTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, fxUiPosTran);
                    SoundMgr.Instance.PlayVoice("bomb");
                }
                else if (cardType == 5)
                {
                    MonoSingleton<PaodekuaiManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                    SoundMgr.Instance.PlayVoice("liandui");
                }
                else if (cardType == 4)
                {
                    MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                    SoundMgr.Instance.PlayVoice("shunzi");
                }
                else if (cardType == 6)
                {
                    // Type 6 places its effect under the grandparent transform, not the seat's
                    // effect anchor.
                    MonoSingleton<PaodekuaiManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                    SoundMgr.Instance.PlayVoice("plane");
                }
            }

            if (!islast)
            {
                // The play-card voice gets the full outcards list, empty or not, for every live
                // play.
                PDKTableVoiceHelper.ChuPai(MonoSingleton<PaodekuaiManager>.Instance.rightGender, outcards);
            }
        }

        #region 需要一次性刷新整个桌面
        /// <summary>
        /// 根据台上的桌子信息刷新表现（仅用于重连时右玩家）
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            // curStat takes the seat state before the switch, so the gated handlers follow the
            // restored state at once. Every state clears the out-card area and hides the card
            // counter. Any state not listed changes only curStat before SetPlayerNormalInfo runs.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0://等待
                case 10:
                case 20:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    // States 0, 10 and 20 reset every indicator and pass 0 to JudgeJiabeiFunc.
                    playerinfo.JudgeJiabeiFunc(0);
                    break;
                case 30://正在出牌
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    // In state 30 the player info reflects the seat's restored double value rather
                    // than 0.
                    playerinfo.JudgeJiabeiFunc(tseat.@double);
                    // When tablestat is 18, a double value of 0 means no choice yet, so a 3-second
                    // clock is shown. A value of 2 shows the double badge and 1 shows the
                    // no-double badge.
                    if (tablestat == 18)
                    {//先叫
                        if (tseat.@double == 0)
                        {
                            naozhongObj.SetActive(true);
                            _tableClock.PlayCountdown(System.DateTime.Now, 3);
                        }
                        else
                        {
                            jiabeiObj.SetActive(tseat.@double == 2);
                            bujiabeiObj.SetActive(tseat.@double == 1);
                        }
                    }
                    else if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.nowop == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                    {
                        naozhongObj.SetActive(true);
                        _tableClock.PlayCountdown(System.DateTime.Now, 10);
                    }
                    else
                    {
                        naozhongObj.SetActive(false);
                        // If this seat holds the current top play, those cards are rebuilt in
                        // sorted order without any animation.
                        if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topseat == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                        {
                            List<CardInfo> cardInfoSort = CardCommon.GetCardListSorted(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topcard, false);
                            foreach (var item in cardInfoSort)
                            {
                                GameObject tmpcopy = GameObject.Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                var cardComp = tmpcopy.AddComponent<UI.CardEndComponent>();
                                cardComp.SetCardInfoByServerNum(item.ServerNum);
                            }
                        }
                    }
                    break;
                // State 40 shows only the reset badge.
                case 40://等待加倍
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(true);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    playerinfo.JudgeJiabeiFunc(0);
                    break;
                // State 50 shows only the give-up badge.
                case 50://炸弹倍数
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(true);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    playerinfo.JudgeJiabeiFunc(0);
                    break;
            }
            // Runs for every state, including ones the switch does not handle.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one);
        }
        #endregion

        #region 只用于刷新表现状态
        /// <summary>
        /// 只用于刷新表现状态
        /// </summary>
        /// <param name="state"></param>
        public void UpdateState(int state)
        {
            // Repeating the current state is a no-op, so the panels are reset once per change and
            // not on every call.
            if (curStat == state) return;
            curStat = state;
            switch (state)
            {
                case 10:
                case 20:
                case 0:
                    // Returning to state 0 keeps the cards already on the table and hides the
                    // player info. States 10 and 20 clear the played cards and keep the player
                    // info visible.
                    if(state != 0) ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(state != 0);
                    playerinfo.JudgeJiabeiFunc(0);
                    break;
                // Entering state 30 changes no visuals; only curStat is updated, which enables the
                // gated play handlers.
                case 30:
                    break;
                case 40:
                case 50:
                    // States 40 and 50 clear played cards and show the reset or give-up badge.
                    // Unlike UpdateByTableSeat, they leave the card counter, warning light and
                    // player info as they were.
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(40 == state);
                    renshuObj.SetActive(50 == state);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    break;
            }
        }
        #endregion

       

        public void GameEndQuanguan()
        {
            // The effect loads through a callback, so it may appear later. A null prefab is
            // skipped, and each spawned copy is set to be removed by DestroyByTime after 3.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab",
            (GameObject pre) =>
            {
                if (pre != null)
                {
                    var obj = GameObject.Instantiate(pre, playerinfo._userAvatarInfo);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3;
                }
            }
            );
        }

        public void GameEndBaopei()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab",
            (GameObject pre) =>
            {
                if (pre != null)
                {
                    // Unlike GameEndQuanguan, which parents to the avatar, this effect is placed
                    // at the seat's effect anchor.
                    var obj = GameObject.Instantiate(pre, fxUiPosTran.transform);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3;
                }
            }
            );
        }


        //连续显示牌的动画
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Staggers a revealed card. Cards flow nine per row, and index 0 starts farthest
            // right. Example: index 0 starts 8×43.8 = 350.4 right and slides over 0.16 + 8×0.016 −
            // 0.016 = 0.272 seconds. Index 8 starts at its rest X and takes 0.144 seconds. Each
            // card overshoots 10 left, then snaps back in 0.016 seconds.
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int _cardNumInEveryRow = 9;

            var _moveXPos = (_cardNumInEveryRow - 1 - index % _cardNumInEveryRow) * 43.8f;
            // Integer division gives the row. Index 9 begins a second row 46.5 higher, and index
            // 18 starts a third row 93 higher.
            var _moveYPos = (index / _cardNumInEveryRow * 46.5f);

            float _closeTime = 0.016f;
            float dtime = 0.16f + (_cardNumInEveryRow - 1 - index % _cardNumInEveryRow) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + _moveXPos, _panelPosY + _moveYPos, _panel.localPosition.z);

            // Cards past the first row stay hidden until their row's delay ends (0.33 seconds per
            // row: 0.33 for index 9, 0.66 for index 18). A 0.01-second drop to the rest Y then
            // shows them. The first row moves at once, with no Y offset to remove.
            if (index >= _cardNumInEveryRow)
            {
                _panel.gameObject.SetActive(false);

                // DOKill stops any tweens already on this panel before the new moves begin.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10f, dtime).SetEase(Ease.OutQuint).SetDelay(index / (_cardNumInEveryRow) * 0.33f).onComplete += (() =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.OutQuint);
                });

                
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.OutQuint).SetDelay(index / (_cardNumInEveryRow) * 0.33f).onComplete += (() =>
                {
                    _panel.gameObject.SetActive(true);
                });
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10f, dtime).SetEase(Ease.OutQuint).onComplete += (() =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.OutQuint);
                });
            }
        }
    }

    
}
