/*
 * Runs the local player's action area and hand at a card table. Awake calls Init once, which finds
 * the six action buttons, attaches their click handlers and hides them; later, server-driven calls
 * to SetButtonState show or hide them, and each click reports an analytics event, sends a request
 * through XLManager.Instance and closes the buttons. The hand is a pool of card components in
 * handCardComponents: AddOneCard creates them hidden, cards leave play by being deactivated rather
 * than destroyed, and InsertOneCard or CuoPaiAndInsertCard reuse an inactive one and fly a shared
 * flyObj into its slot. Most decisions read shared state on XLManager.Instance, such as hasWinned,
 * cardCount, tingInfo and the play-mode flags. ShowTips runs only between OnEnable and OnDisable,
 * when it is registered for the arrow-hint event.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 操作区
    /// </summary>
    public class XLMyOperator : XLBaseOperator
    {
        /// <summary>
        /// 操作区的6个操作按钮
        /// </summary>
        public Transform[] ops = new Transform[6];

        /// <summary>
        /// Loop bound for ops, equal to the array length. Init fills ops[0..5] from
        /// "Op/op1".."Op/op6": 0 is pass, 1 holds the two bomb buttons zha1/zha2, 2 is zimo win, 3
        /// is win on another player's card, 4 is burst and 5 is lingji.
        /// </summary>
        private const int opsCount = 6;

        /// <summary>
        /// Time badge under the lingji button (ops[5]), found at the end of Init.
        /// StartTimerInLingjiBtn shows it; CloseAllButton, SetButtonState and the countdown's
        /// finish callback hide it.
        /// </summary>
        public GameObject _lingjiBgTime;
        /// <summary>
        /// Countdown text in the lingji time badge. It is set up in Init with an empty prefix and
        /// an "s" suffix, and it is stopped whenever the buttons are closed or reset.
        /// </summary>
        public QUICountdown _clockCountdown;

        /// <summary>
        /// 缩小退回原牌型 tip
        /// </summary>
        private Sequence _refundSeq;

        /// <summary>
        /// Lazily filled cache behind FirstOpTip.
        /// </summary>
        private Transform _firstOpTip;
        /// <summary>
        /// Looks up the "FirstOpTip" child of SelfTrans on first access and caches it. If the
        /// lookup returns null, the next access tries again.
        /// </summary>
        public Transform FirstOpTip
        {
            get
            {
                if (_firstOpTip == null)
                    _firstOpTip = SelfTrans.Find("FirstOpTip");
                return _firstOpTip;
            }
        }
        /// <summary>
        /// Caches behind HeCardHint and HeNum. Both are filled on first use from the "Hint"
        /// subtree.
        /// </summary>
        private XLDisCardComponent _heCardHint;
        private Text _heNum;
        /// <summary>
        /// 显示第一手操作的tip
        /// </summary>
        public void ShowFirstOpTip()
        {
            // The tip must be active before the tweens start. The sequence grows it to scale 1 in
            // 0.2 s, holds it for 2 s and shrinks it to 0 in 0.2 s, so it stays visible about 2.4
            // s before the callback hides it and clears _refundSeq.
            FirstOpTip.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(FirstOpTip.DOScale(1, 0.2f));
            _refundSeq.AppendInterval(2f);
            _refundSeq.Append(FirstOpTip.DOScale(0, 0.2f));
            _refundSeq.AppendCallback(() =>
            {
                FirstOpTip.gameObject.SetActive(false);
                _refundSeq = null;
            });
        }
        /// <summary>
        /// Gets the card display inside "Hint/Card" through TryAddComponent on first access and
        /// caches it. ShowWinHint uses it to draw the hinted card.
        /// </summary>
        public XLDisCardComponent HeCardHint
        {
            get
            {
                if (_heCardHint == null)
                    _heCardHint = SelfTrans.Find("Hint/Card").gameObject.TryAddComponent<XLDisCardComponent>();
                return _heCardHint;
            }
        }

        public Text HeNum
        {
            get
            {
                if (_heNum == null)
                    _heNum = SelfTrans.Find("Hint/num").GetComponent<Text>();
                return _heNum;
            }
        }
        /// <summary>
        /// Burst count at which SetButtonState switches the burst button from effect_bao_01 to
        /// effect_bao_02. It is 10 in HundredFlowers rooms and 6 in every other room; for example,
        /// with 6, burstCount 5 shows 01 and burstCount 6 shows 02.
        /// </summary>
        public int fireCount
        {
            get
            {
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                    return 10;
                return 6;
            }
        }

        /// <summary>
        /// 显示胡牌提示界面
        /// </summary>
        /// <param name="times"></param>
        public void ShowWinHint(long times,int type)
        {
            // Once the player has won, no hint is shown; the panel is forced closed instead.
            if (XLManager.Instance.hasWinned)
            {
                CloseWinHint();
                return;
            }
            // The Hint panel is shown and hidden by scale (one here, zero in CloseWinHint) instead
            // of by active state.
            SelfTrans.Find("Hint").localScale = Vector3.one;
            // The multiplier is formatted by ConvertLongNum2DisplayStrStore, and "倍" is appended
            // after it.
            HeNum.text = GameCommon.ConvertLongNum2DisplayStrStore(times) + "倍";
            HeCardHint.SetCardInfoByServerNum(type,true);
        }
        /// <summary>
        /// 关闭胡牌提示界面
        /// </summary>
        public void CloseWinHint()
        {
            SelfTrans.Find("Hint").localScale = Vector3.zero;
        }

        /// <summary>
        /// 玩家自己的牌大小
        /// </summary>
        protected override Vector3 flyCardScale
        {
            get { return new Vector3(0.8f, 0.8f, 0.8f); }
        }

        /// <summary>
        /// Weighted total of a hint list: the sum of multiple × remaining over its entries. For
        /// entries (multiple 2, remaining 3) and (4, 1) the result is 2·3 + 4·1 = 10. An empty list
        /// gives 0.
        /// </summary>
        private long GetScore(List<XLHintCardData> xLHintCardDatas)
        {
            long sum = 0;
            for (int i = 0; i < xLHintCardDatas.Count; i++)
            {
                XLHintCardData xLHintCardData = xLHintCardDatas[i];
                sum = sum + xLHintCardData.multiple * xLHintCardData.remaining;
            }
            return sum;
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        public void ShowTips()
        {
            // Without hand cards there is nothing to mark.
            if (handCardComponents == null || handCardComponents.Count == 0)
            {
                return;
            }
            List<int> bestScoreTips = new List<int>();
            List<int> normalTips = new List<int>();
            // ScoreToCardDic keeps only the first card seen for each score. Only its Count is read
            // later, as the number of distinct scores. CardToScoreDic maps each card to its score.
            Dictionary<long, int> ScoreToCardDic = new Dictionary<long, int>();
            Dictionary<int, long> CardToScoreDic = new Dictionary<int, long>();
            // Starting at long.MinValue makes the first score seen the maximum, even when it is 0.
            long maxScore = long.MinValue;
            if (XLManager.Instance.tingInfo != null)
            {
                foreach (var item in XLManager.Instance.tingInfo)
                {
                    long score = GetScore(item.Value);
                    if (score > maxScore)
                    {
                        maxScore = score;
                    }
                    // tingInfo keys are strings holding server card numbers; int.Parse throws if a
                    // key is not numeric.
                    int cardServerNum = int.Parse(item.Key);
                    if (!ScoreToCardDic.ContainsKey(score))
                    {
                        ScoreToCardDic.Add(score, cardServerNum);
                    }
                    if (!CardToScoreDic.ContainsKey(cardServerNum))
                    {
                        CardToScoreDic.Add(cardServerNum, score);
                    }
                }
            }

            // With zero or one distinct score there is no best choice, so every card gets the
            // normal hint. For scores {A:10, B:10} both are normal; for {A:10, B:5}, A gets the
            // best hint and B the normal one.
            if (ScoreToCardDic.Count <= 1)
            {
                foreach (var kvp in CardToScoreDic)
                {
                    normalTips.Add(kvp.Key);
                }
            }
            else
            {
                foreach (var kvp in CardToScoreDic)
                {
                    if (kvp.Value != maxScore)
                    {
                        normalTips.Add(kvp.Key);
                    }
                    else
                    {
                        bestScoreTips.Add(kvp.Key);
                    }
                }
            }

            // Only active cards are updated; inactive pooled cards keep whatever hint state they
            // had. Every active card with a matching ServerNum gets the same style: 1 for best, 2
            // for normal, and StopHint for the rest.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (cardComponent.gameObject.activeSelf)
                {
                    if (bestScoreTips.Contains(cardComponent.ServerNum))
                    {
                        cardComponent.StartHint(1);
                    }
                    else if (normalTips.Contains(cardComponent.ServerNum))
                    {
                        cardComponent.StartHint(2);
                    }
                    else
                    {
                        cardComponent.StopHint();
                    }
                }
            }
        }
        /// <summary>
        /// Init adds click listeners each time it runs, so it must run only once per instance,
        /// which Awake ensures.
        /// </summary>
        private void Awake()
        {
            Init(0);
        }

        /// <summary>
        /// Paired with OnDisable, so ShowTips answers the XL_ShowArrowHint event only while this
        /// object is enabled.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.XL_ShowArrowHint, ShowTips);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.XL_ShowArrowHint, ShowTips);
        }


        public override void Init(int seatId)
        {
            // base.Init is given 0 whatever seatId is passed.
            base.Init(0);
            //给操作区域的6个按钮赋值
            for (int i = 0; i < opsCount; i++)
            {
                // Slot i takes "Op/op{i+1}", so ops[0] is op1 and ops[5] is op6. Code below relies
                // on this fixed mapping.
                ops[i] = SelfTrans.Find($"Op/op{i + 1}");
            }

            // The two bomb buttons are children of op2 (ops[1]), which has no listener of its own.
            // They send bomb index 0 or 1, matching zhaList[0] and zhaList[1], whose labels
            // SetButtonState writes.
            Button zha1Btn = SelfTrans.Find("Op/op2/zha1").GetComponent<Button>();

            Button zha2Btn = SelfTrans.Find("Op/op2/zha2").GetComponent<Button>();


            Button passBtn = ops[0].GetComponent<Button>();
            Button winBySelfBtn = ops[2].GetComponent<Button>();
            Button winByOtherPlayerBtn = ops[3].GetComponent<Button>();
            Button burstCardBtn = ops[4].GetComponent<Button>();
            Button lingjiBtn = ops[5].GetComponent<Button>();

            // Hides the action buttons at startup: with all flags false, every branch of
            // SetButtonState leaves all six inactive. It runs before _lingjiBgTime and
            // _clockCountdown are looked up below, so the null checks inside it matter here.
            SetButtonState(false, false, false);

            passBtn.onClick.AddListener(OnClickPass);
            zha1Btn.onClick.AddListener(() => { OnClickBombButton(0); });
            zha2Btn.onClick.AddListener(() => { OnClickBombButton(1); });
            winBySelfBtn.onClick.AddListener(OnClickWinBySelf);
            winByOtherPlayerBtn.onClick.AddListener(OnClickWinByOtherPlayer);
            burstCardBtn.onClick.AddListener(OnClickBurstBySelf);

            lingjiBtn.onClick.AddListener(OnClickLingji);

            // Swaps the artwork of each button by key. The lingji button is not included and keeps
            // its own image.
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(passBtn.GetComponent<Image>(), "guo");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(zha1Btn.GetComponent<Image>(), "zha");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(zha2Btn.GetComponent<Image>(), "zha");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(winBySelfBtn.GetComponent<Image>(), "zimo");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(winByOtherPlayerBtn.GetComponent<Image>(), "hu");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(burstCardBtn.GetComponent<Image>(), "bao");


            // The lingji time badge and its countdown live under ops[5]. They are looked up at the
            // end of Init, after the buttons are wired.
            _lingjiBgTime = ops[5].Find("DDZ_xiyou_btn_lingji/root/bg_time").gameObject;
            _clockCountdown = ops[5].Find("DDZ_xiyou_btn_lingji/root/bg_time/txt_time").GetComponent<QUICountdown>();
            _clockCountdown.InitUI();
            _clockCountdown.SetLeftAndRightStr("", "s");
        }

        /// <summary>
        /// 把一张新牌插入手牌中
        /// </summary>
        /// <param name="index"></param>
        public override void AddOneCard(int index)
        {
            //初始化卡牌对象 绑定组件
            GameObject cardObj = Instantiate(_cardPrefab, _handCardsTrans);
            // The new card takes sibling position index, but it is appended to the end of
            // handCardComponents. It starts hidden at flyCardScale (0.8), face up, clickable, and
            // it points back to this operator.
            cardObj.transform.localRotation = Quaternion.identity;
            cardObj.transform.SetSiblingIndex(index);
            cardObj.transform.localScale = flyCardScale;
            XLMyCardComponent cardComponent = cardObj.AddComponent<XLMyCardComponent>();
            handCardComponents.Add(cardComponent);
            //初始化时直接隐藏
            cardComponent.SetPanelActive(false);
            cardComponent.ShowBack(false);
            cardComponent.AddButton();
            cardComponent.Operator = this;
        }

        /// <summary>
        /// 刷新手牌的夺宝标记
        /// </summary>
        public void RefreshHandDuoBaoCards()
        {
            // Re-applies the card info to each hand card that XLManager reports as a bao card, so
            // its marking is redrawn. Every child of _handCardsTrans is expected to carry an
            // XLMyCardComponent.
            if (_handCardsTrans != null)
            {
                for (int i = 0; i < _handCardsTrans.childCount; i++)
                {
                    XLMyCardComponent baseCard = _handCardsTrans.GetChild(i).GetComponent<XLMyCardComponent>();
                    int serverNum = baseCard.ServerNum;
                    if (XLManager.Instance.isBaoCard(serverNum))
                    {
                        baseCard.SetCardInfoByServerNum(serverNum, false);
                    }
                }
            }
        }


        /// <summary>
        /// 更新手牌和炸牌
        /// </summary>
        /// <param name="handPile"></param>
        /// <param name="zhaPile"></param>
        public void CheckAndModifyHandCards(List<int> handPile, List<int> zhaPile)
        {
            // An empty or null hand from the server is logged and ignored, so the current hand
            // stays on screen.
            if (handPile == null || handPile.Count <= 0)
            {
                GameCommon.ColorDebug("fenrovia say server data error");
                return;
            }

            // Sorts the caller's list in place. Component i then shows handPile[i] and moves to
            // sibling index i, so list order and display order match.
            handPile.Sort(CompareFunc);
            // Components past the end of handPile are deselected and hidden. For example, with 14
            // components and 13 cards, the last component is hidden. If handPile is longer than
            // the pool, the extra cards are not shown.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent myCardComponent = handCardComponents[i];
                if (myCardComponent)
                {
                    if (i < handPile.Count)
                    {
                        myCardComponent.gameObject.SetActiveEx(true);
                        myCardComponent.SetPanelActive(true);
                        myCardComponent.SetCardInfoByServerNum(handPile[i]);
                        myCardComponent.SetSelect(false);
                        myCardComponent.transform.SetSiblingIndex(i);
                    }
                    else
                    {
                        myCardComponent.SetSelect(false);
                        myCardComponent.SetPanelActive(false);
                        myCardComponent.gameObject.SetActiveEx(false);
                    }
                }
            }

            // Bombs are refreshed only when zhaPile has entries and the bomb area has a child, and
            // only the first bomb child is rebuilt. RefreshMirrorCards passes an empty list, so it
            // leaves bombs alone.
            if (zhaPile == null || zhaPile.Count <= 0 || _bombCardsTrans.childCount <= 0)
            {
                GameCommon.ColorDebug("fenrovia say no zhaPile");
                return;
            }

            zhaPile.Sort(CompareFunc);
            Transform firstBomb = _bombCardsTrans.GetChild(0);
            if (firstBomb)
                firstBomb.GetComponent<XLBombCardsComponent>().InitBomb(zhaPile);
        }





        /// <summary>
        /// 获取自己性别
        /// </summary>
        /// <returns></returns>
        public override int GetMySex()
        {
            return XLManager.Instance.myGender;
        }

        /// <summary>
        /// 获取一张牌在手牌中应该插入的位置
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public override int GetCardPosition(int serverNum)
        {
            // Counts the active cards that sort before serverNum, stopping at the first active
            // card that compares equal or greater. Inactive pool slots are skipped, so the result
            // indexes active cards only. For an active hand comparing as [3, 5, 9], inserting 6
            // gives position 2. InsertOneCard converts this with GetRealIndex.
            int position = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != null && handCardComponents[i].gameObject != null && handCardComponents[i].gameObject.activeSelf)
                {
                    if (CompareFunc(handCardComponents[i].ServerNum, serverNum) >= 0)
                    {
                        break;
                    }
                    position++;
                }
            }
            return position;
        }

        /// <summary>
        /// 子类重写，执行飞的动画
        /// </summary>
        protected override void StartFly(XLBaseCardComponent cardCompnent, int currentTime)
        {
            //播放出牌音效
            SoundMgr.Instance.PlayVoice("click_cards");
            // The sound plays even when the fly animation is then skipped by the null checks.
            if (flyObj == null)
            {
                return;
            }
            Transform flyTrans = flyObj.transform;
            if (flyTrans == null)
            {
                return;
            }
            //设置初始位置
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            //将移动到的位置
            if (cardCompnent == null)
            {
                return;
            }
            //飞翔动画
            Vector3 endPos = cardCompnent.transform.position;
            // The fly card moves from sendCardPosition to the target card's world position over
            // flyTime. Only when it lands is the real card activated and shown, so the hand does
            // not show the card before the animation arrives.
            flyTrans.DOMove(endPos, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);
                    //相关动画全部执行完毕kill之前动画不再执行
                    flyTrans.DOKill();
                }
            });
            RectTransform rectTransform = flyTrans.GetComponent<RectTransform>();
            // This replaces the scale of one set above, on the same transform. The card grows from
            // 0.8 to 1 during the first two-thirds of flyTime and is sized 129×175.
            rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            rectTransform.DOScale(new Vector3(1, 1, 1), flyTime * 2 / 3);
            rectTransform.SetSizeDeltaWidth(129);
            rectTransform.SetSizeDeltaHeight(175);
        }

        /// <summary>
        /// 刷新当前手牌
        /// </summary>
        /// <returns></returns>
        public override IEnumerator DoRotate()
        {
            // Waits one frame, then turns the grid layout off while cards are revealed one by one,
            // and turns it back on at the end.
            yield return null;
            handCardsgrid.enabled = false;
            int index = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                XLMyCardComponent card = handCardComponents[i];
                //把有牌的数据展示到界面
                if (index < XLManager.Instance.MyStartCards.Count && card.gameObject.activeSelf)
                {
                    card.gameObject.SetActiveEx(true);
                    card.SetPanelActive(true);
                    card.SetCardInfoByServerNum(XLManager.Instance.MyStartCards[index], true);
                    index++;
                    yield return new WaitForSeconds(0.047f);
                }
                else
                {
                    card.SetSelect(false);
                    card.SetPanelActive(false);
                    card.gameObject.SetActiveEx(false);
                }
            }
            handCardsgrid.enabled = true;
            // Marks the deal animation as done, whether or not any card was shown.
            XLManager.Instance.faPaiFinish = true;
            // Diagnostic case: no hand card components exist. It sends an analytics event and logs
            // the start cards.
            if (handCardComponents.Count <= 0)
            {
                var zengsong = new[]
                {
                                     "card1", "noHandCard",
                                     "card2", string.Join("_", XLManager.Instance.MyStartCards)
                                 };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "xueliuCardRotateEvent", zengsong);
                GameCommon.ColorDebugError("fenrovia say handCardComponents error:" + handCardComponents.Count + "   " + string.Join("_", XLManager.Instance.MyStartCards));
            }
            // Diagnostic case: no start card was shown, either because no component was active or
            // because MyStartCards is empty.
            if (index == 0)
            {
                var zengsong = new[]
                                 {
                                     "card1", "handCardNotActive",
                                     "card2", string.Join("_", XLManager.Instance.MyStartCards)
                                 };

                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "xueliuCardRotateEvent", zengsong);
                GameCommon.ColorDebugError("fenrovia say handCardComponents error:" + string.Join("_", XLManager.Instance.MyStartCards));
            }
        }

        /// <summary>
        /// 摸牌动画展示自己摸的牌
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public override IEnumerator InsertOneCard(int serverNum)
        {
            //获取插入的position和真实位置
            int position = GetCardPosition(serverNum);
            //获取一张未激活的手牌
            int unActiveCardindex = GetOneUnActiveCard();
            //节点层级更改为当前位置
            XLMyCardComponent myCardComponent = handCardComponents[unActiveCardindex];
            // Takes an inactive pooled component out of the list and reinserts it at
            // GetRealIndex(position), which maps the active-only position to an index in the full
            // list after the removal. The sibling index is set to the same value, so list order
            // and display order stay aligned.
            handCardComponents.RemoveAt(unActiveCardindex);
            int realPosition = GetRealIndex(position);
            handCardComponents.Insert(realPosition, myCardComponent);
            myCardComponent.SetCardInfoByServerNum(serverNum);
            // The slot is active but its panel stays hidden until the fly card lands in the
            // completion callback.
            myCardComponent.SetPanelActive(false);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false, false);
            myCardComponent.SetActive(true);
            myCardComponent.isLocked = false;
            // Lets a frame pass before the grid is frozen and the slot's world position is read as
            // the fly target.
            yield return null;
            handCardsgrid.enabled = false;
            //抓的牌 飞行牌
            flyObj.TryAddComponent<XLBaseCardComponent>().SetCardInfoByServerNum(serverNum, true);
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localScale = Vector3.one;
            flyTrans.localRotation = Quaternion.identity;
            //设置父亲和兄弟节点
            flyTrans.SetParent(_handCardsTrans, true);
            flyTrans.SetSiblingIndex(realPosition);
            //运动方向
            Vector3 nextPosition = myCardComponent != null ? myCardComponent.transform.position : Vector3.zero;
            SoundMgr.Instance.PlayVoice("click_cards");
            //飞行动画
            flyTrans.DOMove(nextPosition, flyInsertTime).OnComplete(() =>
            {
                //摸的牌回到初始状态
                flyTrans.SetParent(sendCardTrans, false);
                if (myCardComponent)
                    myCardComponent.SetPanelActive(true);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                //插牌动画结束
                xlTable.isInsertOneCard = false;
                handCardsgrid.enabled = true;
            });
            RectTransform rectTransform = flyTrans.GetComponent<RectTransform>();
            // The fly card grows from 0.6 to 0.8 during the first two-thirds of flyInsertTime and
            // is sized 166×214.
            rectTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            rectTransform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), flyInsertTime * 2 / 3);
            rectTransform.SetSizeDeltaWidth(166);
            rectTransform.SetSizeDeltaHeight(214);
        }

        /// <summary>
        /// 切牌后插入牌
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public IEnumerator CuoPaiAndInsertCard(int serverNum)
        {
            //获取插入的position和真实位置
            int position = GetCardPosition(serverNum);
            // Same slot handling as InsertOneCard. The card is placed at its sorted position among
            // active cards with its panel hidden until the fly card lands.
            int unActiveCardindex = GetOneUnActiveCard();
            //节点层级更改为当前位置
            XLMyCardComponent myCardComponent = handCardComponents[unActiveCardindex];
            handCardComponents.RemoveAt(unActiveCardindex);
            int realPosition = GetRealIndex(position);
            handCardComponents.Insert(realPosition, myCardComponent);
            myCardComponent.SetCardInfoByServerNum(serverNum);
            myCardComponent.SetPanelActive(false);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false, false);
            myCardComponent.SetActive(true);
            myCardComponent.isLocked = false;
            // Waits three frames, instead of InsertOneCard's one, before freezing the grid and
            // reading the target position.
            yield return null;
            yield return null;
            yield return null;
            handCardsgrid.enabled = false;
            //飞行牌 由切牌牌飞出
            XLBaseCardComponent baseCardComponent = flyObj.TryAddComponent<XLBaseCardComponent>();
            baseCardComponent.SetCardInfoByServerNum(serverNum);
            Transform flyTrans = baseCardComponent.transform;
            // The fly card starts at xlTable.nodeCuoPai instead of the draw position, and it keeps
            // a fixed 0.8 scale with no grow tween.
            flyTrans.position = xlTable.nodeCuoPai.position;
            flyTrans.localRotation = Quaternion.identity;
            //设置层级
            flyTrans.SetParent(_handCardsTrans, true);
            flyTrans.SetSiblingIndex(realPosition);
            //要移动的位置
            Vector3 nextPosition = myCardComponent.transform.position;
            //播放插牌音效
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(nextPosition, flyInsertTime).OnComplete(() =>
            {
                //设置回初始状态
                flyTrans.SetParent(xlTable.nodeCuoPai, false);
                myCardComponent.SetPanelActive(true);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
                //插牌动画结束
                xlTable.isInsertOneCard = false;
                xlTable.HideCuoPai();
            });
            RectTransform rectTransform = flyTrans.GetComponent<RectTransform>();
            rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            rectTransform.SetSizeDeltaWidth(166);
            rectTransform.SetSizeDeltaHeight(214);
            yield return null;
        }

        public override void SetBurstPos()
        {
            // The bomb area sits at x 250 once bombCards.isBombed is set and at x 320 otherwise; y
            // and z are kept.
            int posX = bombCards.isBombed ? 250 : 320;
            _bombCardsTrans.localPosition = new Vector3(posX, _bombCardsTrans.localPosition.y, _bombCardsTrans.localPosition.z);
        }

        /// <summary>
        /// 夺宝监听回调
        /// </summary>
        /// <param name="bursrInfo"></param>
        public override void BurstCards(XLBurstInfo bursrInfo)
        {
            // The base class handles the burst first; this override only removes the card from the
            // hand.
            base.BurstCards(bursrInfo);
            bool checkOther = true;
            // First pass. For a tile of 51 or below, it hides the first active card with that
            // ServerNum. For a tile above 51, it hides a matching card only if that card is
            // selected. The loop reads handCardComponents up to cardCount, so the list must hold
            // at least that many entries.
            for (int i = 0; i < XLManager.Instance.cardCount; i++)
            {
                XLMyCardComponent cardComponent = handCardComponents[i];
                if (cardComponent.gameObject.activeSelf && cardComponent.ServerNum == bursrInfo.tile)
                {
                    if (bursrInfo.tile > 51)
                    {
                        //大小鬼为被选中时再夺宝 捋开点击的牌
                        if (cardComponent.isSelected)
                        {
                            checkOther = false;
                            cardComponent.gameObject.SetActiveEx(false);
                            break;
                        }
                    }
                    else
                    {
                        checkOther = false;
                        cardComponent.gameObject.SetActiveEx(false);
                        break;
                    }
                }
            }

            // Second pass, reached only for a tile above 51 when no matching card was selected. It
            // hides the first active match. For example, for tile 52 with two matches of which the
            // second is selected, the first pass hides the second; with none selected, this pass
            // hides the first.
            if (checkOther)
            {
                for (int i = 0; i < XLManager.Instance.cardCount; i++)
                {
                    XLMyCardComponent cardComponent = handCardComponents[i];
                    if (cardComponent.gameObject.activeSelf && cardComponent.ServerNum == bursrInfo.tile)
                    {
                        cardComponent.gameObject.SetActiveEx(false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 抢了四张牌加入到炸牌中 皇上必抵
        /// </summary>
        /// <param name="serverNums"></param>
        /// <param name="isZiMo"></param>
        /// <param name="fromSeatID"></param>
        public override void BombCards(bool isZiMo, List<int> serverNums, int fromSeatID, RoleEffects roleEffects = null)
        {
            // Sorts the four cards in descending order, because the comparison is right − left.
            // The lists below are walked in that order.
            serverNums.Sort((int left, int right) => { return right - left; });
            //获取最后一个出的牌
            int lastNum = GetDisCardNum(fromSeatID);
            // Zimo case: all four cards come from the hand. The hand is walked once, and each
            // active card equal to the next expected value is hidden. The walk stops once four
            // cards are hidden or cardCount slots have been checked.
            if (isZiMo)
            {
                //从小到大的排序后的数据  加入到炸牌中
                int index = 0;
                for (int i = 0; i < XLManager.Instance.cardCount; i++)
                {
                    if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNums[index])
                    {
                        handCardComponents[i].gameObject.SetActiveEx(false);
                        index++;
                    }

                    if (index == 4)
                        break;
                }
            }
            else
            {
                //处理出牌数据
                List<int> _serverNums = new List<int>();
                // Non-zimo case: one copy equal to the last card discarded by fromSeatID is
                // skipped, because it comes from that seat's discards. The other three are taken
                // from the hand. For [7, 7, 7, 7] with lastNum 7, _serverNums is [7, 7, 7].
                bool findOut = false;
                for (int i = 0; i < 4; i++)
                {
                    if (!findOut && serverNums[i] == lastNum)
                    {
                        findOut = true;
                    }
                    else
                    {
                        _serverNums.Add(serverNums[i]);
                    }
                }
                //从小到大的排序后的数据  加入到炸牌中
                int index = 0;
                for (int i = 0; i < XLManager.Instance.cardCount; i++)
                {
                    if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == _serverNums[index])
                    {
                        // Here the card's own SetActive is used, not gameObject.SetActiveEx as in
                        // the zimo branch. The walk stops after three matches.
                        handCardComponents[i].SetActive(false);
                        index++;
                    }
                    if (index == 3)
                    {
                        break;
                    }
                }
                //从出的牌中移除
                RemoveOneDisCard(fromSeatID);
            }
            // All four cards, including the one taken from the discards, go to the bomb area.
            AddFourCardsToBombCards(serverNums, true, roleEffects);
        }

        /// <summary>
        /// 赢一张牌 isZiMo 确定是否是自摸
        /// </summary>
        /// <param name="isZiMo"></param>
        /// <param name="serverNum"></param>
        /// <param name="type"></param>
        /// <param name="fromSeatId"></param>
        /// <param name="huSeatId"></param>
        /// <param name="kaihu"></param>
        public override void WinOneCard(bool isZiMo, int serverNum, int type, int fromSeatId, int huSeatId, int kaihu = 0, RoleEffects roleEffects = null)
        {
            // A zimo card is taken from the hand, searching from the end for the last active
            // match. Otherwise the card is removed from fromSeatId's discard area. In both cases
            // it is then added to the win cards before the effect plays.
            if (isZiMo)
            {
                //如果是自己摸的 从手牌中移除
                for (int i = XLManager.Instance.cardCount - 1; i >= 0; i--)
                {
                    if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNum)
                    {
                        handCardComponents[i].gameObject.SetActiveEx(false);
                        break;
                    }
                }
            }
            else
            {
                //赢的是被别人打出的牌 出的牌要从打出区移除
                RemoveOneDisCard(fromSeatId);
            }
            //加到赢牌牌姿中
            AddOneCardToWinCards(serverNum);
            PlayWinCardEffect(isZiMo, type, huSeatId, kaihu, roleEffects);
        }

        /// <summary>
        /// 出牌成功后移除自己手牌中的该牌
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="playerId"></param>
        public override void RemoveOneCard(int serverNum,int playerId, bool dbqjFlag, bool isNotShowToDisCards = true)
        {
            // The card is added to the discard area before the hand is searched, so it appears
            // there even if no hand card matches.
            SoundMgr.Instance.PlayVoice("play_cards_xl");
            ZhengLiPai();

            AddOneCardToDisCards(serverNum, dbqjFlag);

            // A selected matching card, the one the player picked, is removed first; both passes
            // search from the end. Only if none is selected is any active match removed. If
            // nothing matches, an error is logged.
            for (int i = XLManager.Instance.cardCount - 1; i >= 0; i--)
            {
                if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNum && handCardComponents[i].isSelected)
                {
                    RemoveOneCard(handCardComponents[i], serverNum);
                    return;
                }
            }

            for (int i = XLManager.Instance.cardCount - 1; i >= 0; i--)
            {
                if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNum)
                {
                    RemoveOneCard(handCardComponents[i], serverNum);
                    return;
                }
            }

            Debug.LogError($"没找到牌:{serverNum}");
        }

        /// <summary>
        /// 移除一张牌
        /// </summary>
        /// <param name="xLMyCardComponent"></param>
        /// <param name="serverNum"></param>
        public override void RemoveOneCard(XLMyCardComponent xLMyCardComponent, int serverNum)
        {
            // Deselects without the default behaviour selected by the second argument, then hides
            // the card. This keeps it in the pool for reuse.
            xLMyCardComponent.SetSelect(false, false);
            xLMyCardComponent.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 关闭操作区展示的所有按钮
        /// </summary>
        public void CloseAllButton()
        {
            // Hides all six buttons and the lingji time badge and stops its countdown. Every
            // reference is null-checked, so this is safe to call before Init has filled them.
            for (int i = 0; i < opsCount; i++)
            {
                Transform tran = ops[i];
                if (tran)
                {
                    tran.gameObject.SetActiveEx(false);
                }
            }
            if (_lingjiBgTime)
            {
                _lingjiBgTime.gameObject.SetActiveEx(false);
            }
            if (_clockCountdown)
            {
                _clockCountdown.Stop();
            }
        }

        /// <summary>
        /// Zimo and win-on-discard both send the same SendHe request; only the analytics label
        /// differs ("zimo" here, "he" below).
        /// </summary>
        public void OnClickWinBySelf()
        {
            CloseWinHint();
            var zengsong = new[]
                 {
                     "card1", "table",
                     "card2", "zimo"
                 };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", zengsong);
            XLManager.Instance.SendHe();
            CloseAllButton();
        }

        public void OnClickWinByOtherPlayer()
        {
            CloseWinHint();
            var zengsong = new[]
                 {
                     "card1", "table",
                     "card2", "he"
                 };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", zengsong);
            XLManager.Instance.SendHe();
            CloseAllButton();
        }

        /// <summary>
        /// Sends a pass only when skipping is allowed, the player has not won and auto-pass is on.
        /// Unlike OnClickPass, it plays no pass voice.
        /// </summary>
        public void SendAutoPassMsg(bool canSkip)
        {
            if (!canSkip)
                return;
            if (XLManager.Instance.hasWinned)
                return;
            if (!XLManager.Instance.isAutoPass)
                return;
            var gamaData = new[]
                 {
                     "card1", "table",
                     "card2", "guo"
                 };
            CloseWinHint();
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", gamaData);
            XLManager.Instance.SendGuo();
            CloseAllButton();
        }

        public void OnClickPass()
        {
            var gamaData = new[]
                 {
                     "card1", "table",
                     "card2", "guo"
                 };
            CloseWinHint();
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", gamaData);
            XLManager.Instance.SendGuo();

            // myGender 0 selects the male pass voice; any other value selects the female one.
            string voiceType = XLManager.Instance.myGender == 0 ? "table_voice_male_card_guo" : "table_voice_female_card_guo";
            SoundMgr.Instance.PlayVoice(voiceType);
            CloseAllButton();
        }

        public void OnClickBombButton(int index)
        {
            CloseWinHint();
            var gamaData = new[]
                 {
                     "card1", "table",
                     "card2", "zha"
                 };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", gamaData);
            // index is 0 for zha1 and 1 for zha2, as wired in Init, and selects the bomb from
            // zhaList.
            XLManager.Instance.SendZha(index);
            CloseAllButton();
        }

        public void OnClickBurstBySelf()
        {
            // The buttons close before burstInfo is checked, so a missing burstInfo leaves them
            // closed without sending anything.
            CloseAllButton();
            CloseWinHint();
            if (XLManager.Instance.burstInfo == null)
            {
                return;
            }
            XLManager.Instance.SendBurst(XLManager.Instance.burstInfo.tile);
        }

        public void OnClickLingji()
        {
            GameCommon.ColorDebug("fenrovia say 灵击");
            CloseAllButton();
            CloseWinHint();
            var gamaData = new[]
                 {
                     "card1", "table",
                     "card2", "lingji"
                 };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", gamaData);
            // Buttons and hint are closed before the lingji request is sent.
            XLManager.Instance.SendLingji(1);
        }

        /// <summary>
        /// 设置操作按钮的状态
        /// 如果可以胡，点击时给出提示
        /// </summary>
        /// <param name="canWin"></param>
        /// <param name="canBoom"></param>
        /// <param name="isZiMo"></param>
        /// <param name="canBurst"></param>
        /// <param name="burstCount"></param>
        /// <param name="tile"></param>
        /// <param name="canLingji"></param>
        public void SetButtonState(bool canWin, bool canBoom, bool isZiMo, bool canBurst = false, int burstCount = 0, int tile = 0, bool canLingji = false)
        {
            //镜像和7星情况下的操作 ↓
            if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId) || MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                // After a win, mirror and HundredFlowers rooms keep the buttons only for a burst
                // (canBurst) or a tile above 51. The lingji mode keeps them only when canLingji is
                // set. Every other mode closes everything and returns.
                if (XLManager.Instance.hasWinned)
                {
                    //如果玩家已经胡牌 关闭所有按钮，剩下过夺宝
                    if (!canBurst && tile <= 51)
                    {
                        CloseAllButton();
                        return;
                    }
                }
            }
            else if (XLManager.Instance.isDuoBaoLingjiPlayMode)//夺宝灵击情况下的操作 ↓
            {
                if (XLManager.Instance.hasWinned)
                {
                    //如果玩家已经胡牌 关闭所有按钮，剩下过夺宝
                    if (!canLingji)
                    {
                        CloseAllButton();
                        return;
                    }
                }
            }
            else
            {
                if (XLManager.Instance.hasWinned)
                {
                    //如果玩家已经胡牌 关闭所有按钮
                    CloseAllButton();
                    return;
                }
            }
            // When canBurst is false, the burst button is hidden and its effects are left as they
            // were. When isShowBurstEff is false, effect 01 is always used, whatever the count.
            ops[4].gameObject.SetActiveEx(canBurst);
            if (canBurst)
            {
                if (XLManager.Instance.isShowBurstEff)
                {
                    ops[4].Find("DDZ_jingxiang7xing_effect_bao_01").gameObject.SetActiveEx(burstCount < fireCount);
                    ops[4].Find("DDZ_jingxiang7xing_effect_bao_02").gameObject.SetActiveEx(burstCount >= fireCount);
                }
                else
                {
                    ops[4].Find("DDZ_jingxiang7xing_effect_bao_02").gameObject.SetActiveEx(false);
                    ops[4].Find("DDZ_jingxiang7xing_effect_bao_01").gameObject.SetActiveEx(true);
                }
            }
            // When winning is possible, exactly one of the zimo button (ops[2]) and the
            // win-on-discard button (ops[3]) is shown, chosen by isZiMo; otherwise both are
            // hidden.
            if (canWin)
            {
                //区分自摸和非自摸
                if (isZiMo)
                {
                    ops[2].gameObject.SetActiveEx(true);
                    ops[3].gameObject.SetActiveEx(false);
                }
                else
                {
                    ops[3].gameObject.SetActiveEx(true);
                    ops[2].gameObject.SetActiveEx(false);
                }
            }
            else
            {
                ops[3].gameObject.SetActiveEx(false);
                ops[2].gameObject.SetActiveEx(false);
            }
            // Lingji needs both canWin and canLingji. Its badge and countdown are reset here;
            // StartTimerInLingjiBtn starts them afterwards.
            ops[5].gameObject.SetActiveEx(canWin && canLingji);
            if (_lingjiBgTime)
            {
                _lingjiBgTime.gameObject.SetActiveEx(false);
            }
            if (_clockCountdown)
            {
                _clockCountdown.Stop();
            }
            // With canBoom, zhaList must contain at least one bomb. zha1 always shows bombs[0].
            // zha2 shows bombs[1] only when there are exactly two bombs, so a third bomb would not
            // get a button.
            ops[1].gameObject.SetActiveEx(canBoom);
            if (canBoom)
            {
                //设置炸牌的显示
                var bombs = XLManager.Instance.zhaList;
                int count = bombs.Count;
                var zha1 = ops[1].Find("zha1");
                var zha2 = ops[1].Find("zha2");
                var lbNum1 = zha1.Find("TipCardBg/TipCardNum").GetComponent<Text>();
                var lbNum2 = zha2.Find("TipCardBg/TipCardNum").GetComponent<Text>();

                zha1.gameObject.SetActiveEx(true);
                zha2.gameObject.SetActiveEx(count == 2);
                var firstShowNum = XLManager.Instance.GetCardShowNum(bombs[0].bombTile);
                lbNum1.text = firstShowNum;
                if (count == 2)
                {
                    var secondShowNum = XLManager.Instance.GetCardShowNum(bombs[1].bombTile);
                    lbNum2.text = secondShowNum;
                }
            }
                
            // The pass button after a win is only ever hidden here. In mirror and HundredFlowers
            // rooms it is hidden for a tile above 51 or when both win and burst are possible; in
            // the lingji mode it is hidden when win or lingji is possible. Otherwise it keeps its
            // previous state.
            if (XLManager.Instance.hasWinned)
            {
                if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId) || MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    //当前可以胡牌 碰牌可以操作时 GUO隐藏
                    if (tile > 51 || (canWin && canBurst))
                    {
                        ops[0].gameObject.SetActiveEx(false);
                    }
                }
                else if(XLManager.Instance.isDuoBaoLingjiPlayMode)
                {
                    if (canWin || canLingji)
                    {
                        ops[0].gameObject.SetActiveEx(false);
                    }
                }
            }
            else
            {
                //可以做任何一个操作的时候展示GUO按钮
                if (canWin || canBoom || canBurst)
                {
                    ops[0].gameObject.SetActiveEx(true);
                }
                else
                {
                    ops[0].gameObject.SetActiveEx(false);
                }
            }
        }
        public void StartTimerInLingjiBtn(int time)
        {
            // Does nothing unless the lingji button is showing. The countdown is restarted only
            // after a win with autoLingjiState off; otherwise the badge is hidden.
            if (ops[5].gameObject.activeSelf)
            {
                if (XLManager.Instance.hasWinned && !XLManager.Instance.autoLingjiState)
                {
                    _lingjiBgTime.gameObject.SetActiveEx(true);
                    _clockCountdown.Stop();
                    _clockCountdown.Play(time, CountdownFormat.SS, -1, CountDownTimeFinish);
                }
                else
                {
                    _lingjiBgTime.gameObject.SetActiveEx(false);
                }
            }
        }

        private void CountDownTimeFinish(object param)
        {
            // Hides the time badge when the countdown ends; the callback parameter is not used.
            _lingjiBgTime.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 获取我身上剩余的手牌
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, List<int>> GetMyHandCards()
        {
            // Groups the active hand cards by GetCardRealNum, keyed in transform sibling order,
            // and keeps every server number. For example, two cards with the same real number give
            // one key holding both server numbers. Cards whose ServerNum is -1 are left out.
            Dictionary<int, List<int>> kvp = new Dictionary<int, List<int>>();
            for (int i = 0; i < _handCardsTrans.childCount; i++)
            {
                Transform child = _handCardsTrans.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    int serverNum = child.GetComponent<XLMyCardComponent>().ServerNum;
                    int realNum = XLManager.Instance.GetCardRealNum(serverNum);
                    if (serverNum != -1)
                    {
                        if (!kvp.ContainsKey(realNum))
                        {
                            kvp[realNum] = new List<int>();
                        }
                        kvp[realNum].Add(serverNum);
                    }
                }
            }
            return kvp;
        }
        public override void ChangeWinCardFilter(int count = -1)
        {
            // A count of -1 means the current number of win cards. Up to 56 cards gives constraint
            // 14 with spacing (-12.1, -19). Up to 80 gives 16, and more gives 18, both with
            // spacing (-15, -21). For example, 60 cards select 16.
            if (_winCardsTrans == null)
            {
                return;
            }
            if (count == -1)
                count = _winCardsTrans.childCount;
            if (count <= 56)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19f);
                winCardsgrid.constraintCount = 14;
            }
            else if (count <= 80)
            {
                winCardsgrid.spacing = new Vector2(-15f, -21f);
                winCardsgrid.constraintCount = 16;
            }
            else
            {
                winCardsgrid.spacing = new Vector2(-15f, -21f);
                winCardsgrid.constraintCount = 18;
            }
        }
        /// <summary>
        /// 重连数据刷新处理
        /// </summary>
        /// <param name="playerInfo"></param>
        public override void ChongLian(XLReconnectPlayerInfo playerInfo)
        {
            // After a reconnect, everything is rebuilt from the server snapshot in a fixed order:
            // win cards, discards with their golden indexes (an empty list when there are none),
            // the sorted hand, bombs, formation, then burst nodes.
            ClearCards();
            Debug.Log("Clear成功");
            var tiles = playerInfo.tiles;

            var myCards = tiles.handPile;
            List<int> winCards = new List<int>();
            for (int i = 0; i < tiles.huPiles.Length; i++)
            {
                winCards.Add(tiles.huPiles[i].tile);
            }
            RefreshWinCards(winCards);
            List<int> goldenIndexList = new List<int>();
            if (tiles.dropPileGoldenIndex != null)
            {
                goldenIndexList = tiles.dropPileGoldenIndex;
            }
            RefreshDisCards(tiles.dropPile, goldenIndexList);
            // RefreshHandCards does not sort, so the hand is sorted here first.
            myCards.Sort(CompareFunc);
            RefreshHandCards(myCards);
            RefreshBombCards(tiles.zhaPile);

            XLManager.Instance.SetZhuLuFormation(0, playerInfo.formation);
            //Burst Info
            if (tiles.baoPile != null)
            {
                // When a baoPile is present it must hold at least two entries, because baoPile[1]
                // is read for the multiple.
                ShowBurstNode(tiles.baoPile);
                ShowBreakMultiple(tiles.baoPile[1].Length);
            }
        }


        /// <summary>
        /// 重连刷新手牌
        /// </summary>
        /// <param name="serverNums"></param>
        public override void RefreshHandCards(List<int> serverNums)
        {
            // Fills the first serverNums.Count pooled slots in list order, without changing
            // sibling indexes, and deselects and hides the rest. The loop runs over cardCount
            // slots, so the pool must be at least that large.
            int myCardCount = serverNums.Count;
            for (int i = 0; i < XLManager.Instance.cardCount; i++)
            {
                XLMyCardComponent card = handCardComponents[i];
                //把有牌的数据展示到界面
                if (i < myCardCount)
                {
                    //切牌及插牌结束后,再显示手牌数据
                    card.gameObject.SetActiveEx(true);
                    card.SetPanelActive(true);
                    card.SetCardInfoByServerNum(serverNums[i]);
                }
                else
                {
                    card.SetSelect(false, true);
                    card.SetPanelActive(false);
                    card.gameObject.SetActiveEx(false);
                }
            }
        }


        /// <summary>
        /// 玩家赢牌特效
        /// </summary>
        /// <param name="isZimo"></param>
        /// <param name="type"></param>
        /// <param name="huSeatId"></param>
        /// <param name="kaihu"></param>
        /// <param name="roleEffects"></param>
        public override void PlayWinCardEffect(bool isZimo, int type, int huSeatId, int kaihu = 0, RoleEffects roleEffects = null)
        {
            // The fallback win prefab depends on zimo. It is used only when no role effect is
            // given and kaihu is not 1.
            string yanse_self = isZimo ? "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo_self.prefab" : "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he_self.prefab";

            // Types 24, 25, 26 and 30 skip the pooled hu effect at the last win card; all other
            // types load it.
            if (type != 24 && type != 25 && type != 26 && type != 30)
            {
                StartCoroutine(xlTable.LoadHeEffectFromPool(lastWinCard.transform, huSeatId));
            }
            
            // The delay before the type effect and its voice accumulates: a base of 0.6 s, plus
            // 1.3 s for kaihu 1, plus 1.3 s for breakLimit. With both set it is 3.2 s.
            float delay = 0.6f;
            // With kaihu 1, the role's "killAct" effect plays if the role has effects_kaihu;
            // without a role, a special effect plays. No hu voice plays on this path. Otherwise
            // the role's "tipsAct" effect plays with 2 for zimo and 0 otherwise, or the fallback
            // prefab, and the hu voice follows.
            if (kaihu == 1)
            {
                delay += 1.3f;
                if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId))
                {
                    if (roleEffects.effects.Contains(SkillEffectType.effects_kaihu))
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "killAct", 2);
                    }
                }
                else
                {
                    xlTable.LoadSpecialEffect("DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab", 1.3f, null, 0.6f, Vector3.zero, false, "", false, roleId);
                }
            }
            else
            {
                if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId))
                {
                    if (isZimo)
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 2);
                    }
                    else
                    {
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 0);
                    }
                }
                else
                {
                    xlTable.LoadEffect(yanse_self, 1.2f, SelfTrans.parent, 0.1f, Vector3.zero, false, false, roleId);
                }
                //播放胡牌语音
                StartCoroutine(PlayWinHuVoice(isZimo));
            }
            // The breakLimit effect and its voice play alongside the other effects and push the
            // type effect back by 1.3 s.
            if (XLManager.Instance.lingjiInfo != null && XLManager.Instance.lingjiInfo.breakLimit)
            {
                GameCommon.ColorDebug("fenrovia say 破封");
                delay += 1.3f;
                xlTable.LoadEffect(FxName.WinEffectNames[39], 1.3f, null, 0.6f);
                StartCoroutine(PlayPoFengVoice(0.6f));
            }
            // type must be a valid index into WinEffectNames; otherwise no type effect or voice
            // plays.
            if (type >= 0 && type < FxName.WinEffectNames.Length)
            {
                //加载赢的特效 到站起显示 默认展示一次
                int burstState = CheckShowBurstState(huSeatId);
                string specialType = CheckSpecialType(type);
                // A special effect is chosen only for zimo, with a non-empty specialType and a
                // positive burst state. In HundredFlowers rooms during high time, the fanxing or
                // normal type effect plays instead and the method returns. Otherwise burstState 1
                // selects the first path and any other positive value the second.
                if (!string.IsNullOrEmpty(specialType) && burstState > 0 && isZimo)
                {
                    string path;
                    bool containTrans = false;
                    if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                    {
                        if (XLManager.Instance.inHighTime)
                        {
                            if (FxName.FanxingDic.ContainsKey(type))
                            {
                                xlTable.LoadFanxingEffect(FxName.FanxingDic[type]);
                            }
                            else
                            {
                                xlTable.LoadEffect(FxName.WinEffectNames[type], 2, null, delay, Vector3.zero, true);
                            }
                            //播放特效音效
                            StartCoroutine(PlayWinEffectVoice(type, delay));
                            return;
                        }
                        path = burstState == 1 ? "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab" : "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab";
                    }
                    else
                    {
                        path = burstState == 1 ? "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab" : "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab";
                    }
                    xlTable.LoadSpecialEffect(path, 2, null, delay, Vector3.zero, true, specialType, containTrans, roleId);
                    return;
                }
                // Ordinary path: during high time a type listed in FanxingDic plays its fanxing
                // effect; otherwise the WinEffectNames entry plays after the accumulated delay.
                if (XLManager.Instance.inHighTime && FxName.FanxingDic.ContainsKey(type))
                {
                    xlTable.LoadFanxingEffect(FxName.FanxingDic[type]);
                }
                else
                {
                    xlTable.LoadEffect(FxName.WinEffectNames[type], 2, null, delay, Vector3.zero, true);
                }
                //播放特效音效
                StartCoroutine(PlayWinEffectVoice(type, delay));
            }

        }

        /// <summary>
        /// 刷新镜像玩法中的手牌
        /// </summary>
        public void RefreshMirrorCards()
        {
            // Each hand card with a mirror target gets its own sequence. It is selected at once;
            // after 0.2 s it shows the target and a 1.2× effect that is destroyed after 1 s; after
            // another 1.5 s it is deselected and the hand is rebuilt from cardsAfterTrans. The
            // rebuild therefore runs once per transformed card.
            if (_handCardsTrans != null)
            {
                bool localBurst = false;
                for (int i = 0; i < _handCardsTrans.childCount; i++)
                {
                    Transform child = _handCardsTrans.GetChild(i);
                    XLMyCardComponent baseCard = child.GetComponent<XLMyCardComponent>();
                    int serverNum = baseCard.ServerNum;
                    int target = CheckMirrorCards(serverNum);
                    if (target != -1)
                    {
                        localBurst = true;
                        Sequence sequence = DOTween.Sequence();
                        baseCard.SetSelect(true);
                        sequence.AppendInterval(0.2f);
                        sequence.AppendCallback(() =>
                        {
                            baseCard.SetCardInfoByServerNum(target);
                            //生成一个特效
                            GameObject effGo = Instantiate(XLManager.Instance.mirrorTransformEffPrefab, baseCard.transform.Find("Panel"));
                            effGo.transform.localPosition = Vector3.zero;
                            effGo.transform.localScale *= 1.2f;
                            effGo.AddComponent<DestroyByTime>().destroyTime = 1.0f;
                        });
                        sequence.AppendInterval(1.5f);
                        sequence.AppendCallback(() =>
                        {
                            baseCard.SetSelect(false);
                            // The empty bomb list makes CheckAndModifyHandCards skip the bomb
                            // refresh.
                            CheckAndModifyHandCards(XLManager.Instance.mirrorInfo.cardsAfterTrans, new List<int>());

                        });
                    }
                }
                // The mirror sound plays once, 0.2 s after the start, however many cards changed.
                if (localBurst)
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.2f);
                    sequence.AppendCallback(() =>
                    {
                        SoundMgr.Instance.PlayVoice("table_voice_burst_mirror_fsecond");
                    });
                }
            }
        }

        public int CheckMirrorCards(int serverNum)
        {
            // Returns -1 when there is no mapping, for numbers above 51, or when the point is not
            // in from. Otherwise the point is replaced by the matching entry of to and the type is
            // kept. For example, 17 gives type 1 and point 4; with from [4] and to [9] the result
            // is 1·13 + 9 = 22. to must have at least as many entries as from.
            if (XLManager.Instance.mirrorInfo.from == null)
            {
                return -1;
            }
            if (serverNum > 51)
            {
                return -1;
            }
            int point = serverNum % 13;
            int type = serverNum / 13;
            for (int i = 0; i < XLManager.Instance.mirrorInfo.from.Count; i++)
            {
                if (XLManager.Instance.mirrorInfo.from[i] == point)
                {
                    return type * 13 + XLManager.Instance.mirrorInfo.to[i];
                }
            }
            return -1;
        }
    }
}
