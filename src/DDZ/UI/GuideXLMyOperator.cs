/*
 * Drives the local player's side of a guided table: hand card views, the six operation buttons,
 * the win hint and the win, bomb and mirror effects. Awake calls Init, which caches the op
 * transforms and wires their clicks; each click handler hides the hint, records a track event,
 * sends a request through the GuideXLManager singleton and hides the buttons. Cards that leave the
 * hand are deactivated rather than destroyed, and the insert coroutines reuse an inactive one. The
 * component relies on handCardComponents staying sorted by CompareFunc and matching sibling order.
 * Shared state such as hasWinned, tingInfo, zhaList, mirrorInfo and cardCount is read from
 * GuideXLManager, and the SCMirrorUserSeeTing event re-runs ShowTips only while the component is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class GuideXLMyOperator : GuideXLBaseOperator
    {
        /// <summary>
        /// Assigned by ShowFirstOpTip and reset to null by the sequence's last callback, so it is
        /// non-null only while the tip animation is running.
        /// </summary>
        private Sequence _refundSeq; // 退费动画序列（DOTween）
        private Transform _firstOpTip; // 退费提示框对象
        /// <summary>
        /// Bounds the loops in Init and CloseAllButton, so it must match the length of ops and the
        /// number of Op/opN children in the prefab.
        /// </summary>
        private const int opsCount = 6;
        /// <summary>
        /// Public, but Init overwrites it from the op6 button hierarchy, so an inspector value does
        /// not survive Init.
        /// </summary>
        public GameObject _lingjiBgTime;
        public QUICountdown _clockCountdown;
                                       /// <summary>
                                       /// 回退提示
                                       /// [表示当前操作为玩家第一次操作。退费规则是若当前第一次操作失败（例如宝牌打3张，不破封情况下打出4张），退还操作金币。]
                                       /// </summary>
        public Transform FirstOpTip
        {
            get
            {
                // The lookup is cached after the first hit; if the child is missing, Find runs
                // again on every get.
                if (_firstOpTip == null)
                {
                    _firstOpTip = SelfTrans.Find("FirstOpTip");
                }
                return _firstOpTip;
            }
        }

        /// <summary>
        /// SetButtonState compares this threshold with burstCount to choose between the two burst
        /// button effects.
        /// </summary>
        public int fireCount
        {
            get
            {
                // 百花玩法为10 其他为6
                return MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId) ? 10 : 6;
            }
        }

        /// <summary>
        /// The timeline is a 0.2 s scale to 1, a 2 s hold, a 0.2 s scale to 0, then the object is
        /// hidden, about 2.4 s in all. The first tween starts from whatever scale the tip already
        /// has.
        /// </summary>
        public void ShowFirstOpTip()
        {
            FirstOpTip.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(FirstOpTip.DOScale(1f, 0.2f));
            _refundSeq.AppendInterval(2f);
            _refundSeq.Append(FirstOpTip.DOScale(0f, 0.2f));
            _refundSeq.AppendCallback(() =>
            {
                FirstOpTip.gameObject.SetActive(false);
                _refundSeq = null;
            });
        }
        /// <summary>
        /// Index map set up in Init: 0 pass, 1 container holding the zha1 and zha2 buttons, 2
        /// OnClickWinBySelf, 3 OnClickWinByOtherPlayer, 4 OnClickBurstBySelf, 5 OnClickLingji.
        /// </summary>
        public Transform[] ops = new Transform[6];
        private XLDisCardComponent _heCardHint;
        private Text _heNum;
        public XLDisCardComponent HeCardHint
        {
            get
            {
                if (this._heCardHint == null)
                {
                    // TryAddComponent attaches the disc-card component to the Hint/Card child on
                    // first use, so the prefab does not need it already.
                    this._heCardHint = SelfTrans.Find("Hint/Card").gameObject.TryAddComponent<XLDisCardComponent>();
                }
                return this._heCardHint;
            }
        }

        public Text HeNum
        {
            get
            {
                if (this._heNum == null)
                {
                    this._heNum = SelfTrans.Find("Hint/num").GetComponent<Text>();
                }
                return _heNum;
            }
        }
        /// <summary>
        /// Once hasWinned is set, a call only hides the hint. Otherwise it shows the multiplier
        /// text and the card for the given type.
        /// </summary>
        public void ShowWinHint(long times, int type)
        {
            if (MonoSingleton<GuideXLManager>.Instance.hasWinned)
            {
                this.CloseWinHint();
                return;
            }
            // The hint is shown and hidden by scale (one here, zero in CloseWinHint) rather than
            // SetActive, so its children stay active while it is invisible.
            SelfTrans.Find("Hint").localScale = Vector3.one;
            HeNum.text = GameCommon.ConvertLongNum2DisplayStrStore(times) + "倍";
            HeCardHint.SetCardInfoByServerNum(type, true);
        }

        public void CloseWinHint()
        {
            SelfTrans.Find("Hint").localScale = Vector3.zero;
        }
        /// <summary>
        /// AddOneCard uses this as the starting scale of every new hand card.
        /// </summary>
        protected override Vector3 flyCardScale
        {
            get
            {
                return new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        /// <summary>
        /// Sums multiple times remaining over all entries; an empty list gives 0. Example: entries
        /// (multiple 2, remaining 3) and (4, 1) give 6 + 4 = 10.
        /// </summary>
        private long GetScore(List<XLHintCardData> xLHintCardDatas)
        {
            long score = 0;
            for (int i = 0; i < xLHintCardDatas.Count; i++)
            {
                XLHintCardData data = xLHintCardDatas[i];
                score += data.multiple * data.remaining;
            }
            return score;
        }
        /// <summary>
        /// 广播听牌结果
        /// </summary>
        public void ShowTips()
        {
            // With no hand card views there is nothing to mark, so tingInfo is not read at all.
            if (handCardComponents == null || handCardComponents.Count == 0)
            {
                return;
            }
            List<int> huDes = new List<int>();//听牌结果
            List<int> huNos = new List<int>();//非最大番型
            // scoreMapTile keeps only the first tile seen for each score. Only its count is used
            // below, to tell whether the scores differ.
            Dictionary<long, int> scoreMapTile = new Dictionary<long, int>();
            // tileMapScore keeps the first score for each tile key; the later loops take the tiles
            // to mark from here.
            Dictionary<int, long> tileMapScore = new Dictionary<int, long>();
            // Starts at long.MinValue so the first entry always becomes the maximum, including
            // when scores are zero or negative.
            long maxScore = long.MinValue;
            if (MonoSingleton<GuideXLManager>.Instance.tingInfo != null)
            {
                foreach (KeyValuePair<string, List<XLHintCardData>> item in MonoSingleton<GuideXLManager>.Instance.tingInfo)
                {
                    long score = GetScore(item.Value);
                    if (score > maxScore)
                    {
                        maxScore = score;
                    }
                    // Keys are parsed as integers, and int.Parse throws on a key that is not
                    // numeric.
                    int tile = int.Parse(item.Key);
                    if (!scoreMapTile.ContainsKey(score))
                    {
                        scoreMapTile.Add(score, tile);
                    }
                    if (!tileMapScore.ContainsKey(tile))
                    {
                        tileMapScore.Add(tile, score);
                    }
                }
            }
            // When every tile gives the same score (or tingInfo is empty), there is no best
            // choice, so all tiles go into huNos. Example: "5" scores 10 and "7" scores 10, so
            // both get hint 2.
            if (scoreMapTile.Count <= 1)
            {
                foreach (var item in tileMapScore)
                {
                    huNos.Add(item.Key);
                }
            }
            else
            {
                // Otherwise tiles with the maximum score go to huDes and the rest to huNos.
                // Example: "5" scores 10 and "7" scores 4, so 5 gets hint 1 and 7 gets hint 2.
                foreach (var item in tileMapScore)
                {
                    if (item.Value != maxScore)
                    {
                        huNos.Add(item.Key);
                    }
                    else
                    {
                        huDes.Add(item.Key);
                    }
                }
            }

            for (int i = 0; i < handCardComponents.Count; i++)
            {
                GuideXLMyCardComponent cardComponent = handCardComponents[i];
                // Inactive card views are skipped and keep whatever hint state they had before.
                if (cardComponent.gameObject.activeSelf)
                {
                    // Matching is on ServerNum, so every active copy of a listed tile gets the
                    // same hint.
                    if (huDes.Contains(cardComponent.ServerNum))
                    {
                        cardComponent.StartHint(1);
                    }
                    else if (huNos.Contains(cardComponent.ServerNum))
                    {
                        cardComponent.StartHint(2);
                    }
                    else
                    {
                        // Active cards not in either list lose any earlier hint.
                        cardComponent.StopHint();
                    }
                }
            }

        }


        void Awake()
        {
            // Init runs here, before OnEnable registers the event handler.
            this.Init();
        }

        void OnEnable()
        {
            // Paired with the Unregister in OnDisable with the same cast, so the handler is only
            // registered while the component is enabled.
            EventCenter.Instance.Register(NetMessage.ProtoCode.SCMirrorUserSeeTing, (EventCenter.EventNoneHandler)ShowTips);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(NetMessage.ProtoCode.SCMirrorUserSeeTing, (EventCenter.EventNoneHandler)ShowTips);
        }

        /// <summary>
        /// seatId is ignored; the base class is always initialised with seat 0.
        /// </summary>
        public override void Init(int seatId = 0)
        {
            base.Init(0);
            for (int i = 0; i < opsCount; i++)
            {
                ops[i] = SelfTrans.Find($"Op/op{i + 1}");
            }
            // These two buttons sit under op2 (ops[1]). They pass index 0 or 1 to SendZha, which
            // lines up with zhaList[0] and zhaList[1] in SetButtonState.
            var zhaBtn1 = SelfTrans.Find("Op/op2/zha1").GetComponent<Button>();
            var zhaBtn2 = SelfTrans.Find("Op/op2/zha2").GetComponent<Button>();
            // With all flags false, every branch of SetButtonState ends with all six op objects
            // hidden. The countdown fields are only assigned below, which is why CloseAllButton
            // and SetButtonState null-check them.
            this.SetButtonState(false, false, false);
            ops[0].GetComponent<Button>().onClick.AddListener(this.OnClickPass);
            zhaBtn1.onClick.AddListener(() => this.OnClickBombButton(0));
            zhaBtn2.onClick.AddListener(() => this.OnClickBombButton(1));
            ops[2].GetComponent<Button>().onClick.AddListener(this.OnClickWinBySelf);
            ops[3].GetComponent<Button>().onClick.AddListener(this.OnClickWinByOtherPlayer);
            ops[4].GetComponent<Button>().onClick.AddListener(this.OnClickBurstBySelf);
            ops[5].GetComponent<Button>().onClick.AddListener(this.OnClickLingji);

            _lingjiBgTime = ops[5].Find("DDZ_xiyou_btn_lingji/root/bg_time").gameObject;
            // The countdown lives inside the lingji button and shows seconds with an "s" suffix.
            // StartTimerInLingjiBtn starts it.
            _clockCountdown = ops[5].Find("DDZ_xiyou_btn_lingji/root/bg_time/txt_time").GetComponent<QUICountdown>();
            _clockCountdown.InitUI();
            _clockCountdown.SetLeftAndRightStr("", "s");
        }

        /// <summary>
        /// Uses index only for the sibling position. The component is appended to the end of
        /// handCardComponents whatever index is.
        /// </summary>
        public override void AddOneCard(int index)
        {
            var cardGo = Instantiate(this._cardPrefab, this._handCardsTrans);
            cardGo.transform.localRotation = Quaternion.identity;
            cardGo.transform.SetSiblingIndex(index);
            // The view starts hidden (panel off) at flyCardScale. StartFly or DoRotate reveals it
            // later.
            cardGo.transform.localScale = flyCardScale;
            var cardComponent = cardGo.AddComponent<GuideXLMyCardComponent>();
            handCardComponents.Add(cardComponent);
            cardComponent.SetPanelActive(false);
            cardComponent.ShowBack(false);
            cardComponent.AddButton();
            // Setting Operator is how the card view reaches back to this operator.
            cardComponent.Operator = this;
        }

        /// <summary>
        /// 更新掌牌上的宝牌标识（七星回归）
        /// </summary>
        public void RefreshHandDuoBaoCards()
        {
            // Walks the transform children, not handCardComponents, and expects every child to
            // carry a GuideXLMyCardComponent. Only cards that isBaoCard reports as bao are
            // refreshed, with false as the second argument.
            if (_handCardsTrans != null)
            {
                for (int i = 0; i < _handCardsTrans.childCount; i++)
                {
                    var cardGo = _handCardsTrans.GetChild(i);
                    var GuideXLMyCardComponent = cardGo.GetComponent<GuideXLMyCardComponent>();
                    var tile = GuideXLMyCardComponent.ServerNum;
                    if (MonoSingleton<GuideXLManager>.Instance.isBaoCard(tile))
                    {
                        GuideXLMyCardComponent.SetCardInfoByServerNum(tile, false);
                    }
                }
            }
        }
        /// <summary>
        /// 修改手牌，让显示的牌和实际的牌保持一致
        /// 出牌的时候检查
        /// 摸牌时检查
        /// 打炸弹后检查
        /// </summary>
        /// <param name="handPile">手牌</param>
        /// <param name="zhaPile">炸弹</param>
        public void CheckAndModifyHandCards(List<int> handPile, List<int> zhaPile)
        {
            // An empty or null hand is logged and ignored, so the current views are left as they
            // are.
            if (handPile == null || handPile.Count <= 0)
            {
                GameCommon.ColorDebug("fenrovia say server data error");
                return;
            }
            // Sorts the caller's list in place, so the caller sees the sorted order afterwards.
            handPile.Sort(CompareFunc);
            // The i-th sorted value goes to the i-th component and to sibling index i, keeping
            // list order, sibling order and card order the same. Example: 3 values and 14
            // components show the first 3 and hide and deselect the other 11.
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var GuideXLMyCardComponent = handCardComponents[i];
                if (GuideXLMyCardComponent)
                {
                    if (i < handPile.Count)
                    {
                        GuideXLMyCardComponent.gameObject.SetActiveEx(true);
                        GuideXLMyCardComponent.SetPanelActive(true);
                        GuideXLMyCardComponent.SetCardInfoByServerNum(handPile[i]);
                        GuideXLMyCardComponent.SetSelect(false);
                        GuideXLMyCardComponent.transform.SetSiblingIndex(i);
                    }
                    else
                    {
                        GuideXLMyCardComponent.SetSelect(false);
                        GuideXLMyCardComponent.SetPanelActive(false);
                        GuideXLMyCardComponent.gameObject.SetActiveEx(false);
                    }
                }
            }
            // The bomb area is only rebuilt when zhaPile has cards and a bomb child already
            // exists. Passing an empty list skips this step.
            if (zhaPile == null || zhaPile.Count <= 0 || _bombCardsTrans.childCount <= 0)
            {
                GameCommon.ColorDebug("fenrovia say no zhaPile");
                return;
            }
            zhaPile.Sort(CompareFunc);
            // Only the first child of the bomb area is rebuilt.
            var bombSeqGo = _bombCardsTrans.GetChild(0);
            if (bombSeqGo)
            {
                bombSeqGo.GetComponent<GuideXLBombCardsComponent>().InitBomb(zhaPile);
            }
        }

        public override int GetMySex()
        {
            return MonoSingleton<GuideXLManager>.Instance.myGender;
        }

        /// <summary>
        /// Counts the active cards that CompareFunc ranks before serverNum and stops at the first
        /// active card that does not rank before it. Inactive cards are skipped without ending the
        /// scan. This relies on the active cards already being in CompareFunc order. Example: if
        /// the first four active cards rank lower and the fifth does not, the result is 4.
        /// </summary>
        public override int GetCardPosition(int serverNum)
        {
            int index = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i] != null &&
                    handCardComponents[i].gameObject != null &&
                    handCardComponents[i].gameObject.activeSelf)
                {
                    if (CompareFunc(handCardComponents[i].ServerNum, serverNum) < 0)
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return index;
        }

        protected override void StartFly(GuideXLBaseCardComponent cardCompnent, int currentTime)
        {
            // The sound plays before any of the early returns below, so it is heard even when no
            // fly happens.
            SoundMgr.Instance.PlayVoice("click_cards");
            if (flyObj == null) { return; }
            var flyTrans = flyObj.transform;
            if (flyTrans == null) { return; }
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;

            if (cardCompnent == null) { return; }
           
            //主玩家初始化
            var toPos = cardCompnent.transform.position;
            // The target card's panel is only switched on when the fly tween completes. Until then
            // the card occupies its slot without a visible face.
            flyTrans.DOMove(toPos, GuideXLBaseOperator.flyTime).OnComplete(() =>
            {
                if (cardCompnent != null)
                {
                    if (flyTrans != null)
                    {
                        cardCompnent.gameObject.SetActiveEx(true);
                        cardCompnent.SetPanelActive(true);
                        flyTrans.DOKill();
                    }
                }
            });
            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // The fly object grows from 0.8 to 1 over the first two thirds of flyTime, at a size
            // of 129x175.
            rect.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            rect.DOScale(new Vector3(1f, 1f, 1f), GuideXLBaseOperator.flyTime * 2.0f / 3.0f);
            rect.SetSizeDeltaWidth(129);
            rect.SetSizeDeltaHeight(175);
        }
        public override IEnumerator DoRotate()
        {
            // Waits one frame before freezing the grid so the layout can first place the cards.
            yield return null;
            // The grid stays disabled during the reveal so the layout does not move cards while
            // they are flipped one by one.
            this.handCardsgrid.enabled = false;
            int index = 0;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var GuideXLMyCardComponent = handCardComponents[i];
                // Start cards are handed out in order to active components only. Components that
                // are inactive, or beyond the number of start cards, are hidden and deselected.
                if (index < MonoSingleton<GuideXLManager>.Instance.MyStartCards.Count &&
                    GuideXLMyCardComponent.gameObject.activeSelf)
                {
                    GuideXLMyCardComponent.gameObject.SetActiveEx(true);
                    GuideXLMyCardComponent.SetPanelActive(true);
                    GuideXLMyCardComponent.SetCardInfoByServerNum(MonoSingleton<GuideXLManager>.Instance.MyStartCards[index], true);
                    index++;
                    // Each reveal is 0.047 s apart. Example: 13 start cards take about 0.61 s.
                    yield return new WaitForSeconds(0.047f);
                }
                else
                {
                    GuideXLMyCardComponent.SetSelect(false);
                    GuideXLMyCardComponent.SetPanelActive(false);
                    GuideXLMyCardComponent.gameObject.SetActiveEx(false);
                }
            }
            this.handCardsgrid.enabled = true;
            // faPaiFinish is set even when the reveal found nothing to show. The two checks below
            // only log and track those cases.
            MonoSingleton<GuideXLManager>.Instance.faPaiFinish = true;
            // An empty list also leaves index at 0, so in that case both tracking events are sent.
            if (handCardComponents.Count <= 0)
            {
                string[] trackDatas = new string[]
                {
                    "card1","noHandCard","card2",string.Join("_",MonoSingleton<GuideXLManager>.Instance.MyStartCards)
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "xueliuCardRotateEvent", trackDatas);
                GameCommon.ColorDebugError("fenrovia say handCardComponents error:" + handCardComponents.Count + "   " + string.Join("_", MonoSingleton<GuideXLManager>.Instance.MyStartCards));
            }
            if (index == 0)
            {
                string[] trackDatas = new string[]
                {
                    "card1","handCardNotActive","card2",string.Join("_",MonoSingleton<GuideXLManager>.Instance.MyStartCards)
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "xueliuCardRotateEvent", trackDatas);
                GameCommon.ColorDebugError("fenrovia say handCardComponents error:" + string.Join("_", MonoSingleton<GuideXLManager>.Instance.MyStartCards));
            }
        }

        /// <summary>
        /// The new card reuses an inactive view. It is removed from the list first and reinserted
        /// at the index returned by GetRealIndex(pos), computed after the removal. That same index
        /// is used as the sibling index so list and hierarchy stay aligned.
        /// </summary>
        public override IEnumerator InsertOneCard(int serverNum)
        {
            int pos = GetCardPosition(serverNum);
            int unActiveIndex = GetOneUnActiveCard();
            var GuideXLMyCardComponent = handCardComponents[unActiveIndex];
            handCardComponents.RemoveAt(unActiveIndex);
            int realPosition = GetRealIndex(pos);
            handCardComponents.Insert(realPosition, GuideXLMyCardComponent);
            GuideXLMyCardComponent.SetCardInfoByServerNum(serverNum);
            // The panel stays hidden until the fly animation lands.
            GuideXLMyCardComponent.SetPanelActive(false);
            GuideXLMyCardComponent.transform.SetSiblingIndex(realPosition);
            GuideXLMyCardComponent.SetSelect(false, false);
            GuideXLMyCardComponent.SetActive(true);
            GuideXLMyCardComponent.isLocked = false;
            // One frame with the grid still enabled lets the layout place the reactivated card.
            // The grid is then frozen so toPos stays valid during the fly.
            yield return null;
            handCardsgrid.enabled = false;

            // The shared fly object is given this card's face, with true as the second argument.
            flyObj.TryAddComponent<GuideXLBaseCardComponent>().SetCardInfoByServerNum(serverNum, true);

            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localScale = Vector3.one;
            flyTrans.localRotation = Quaternion.identity;
            // The fly object is parented into the hand at the same sibling index so it draws in
            // that slot's order during the flight.
            flyTrans.SetParent(_handCardsTrans);
            flyTrans.SetSiblingIndex(realPosition);
            Vector3 toPos = GuideXLMyCardComponent != null ? GuideXLMyCardComponent.transform.position : Vector3.zero;
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(toPos, flyInsertTime).OnComplete(() =>
            {
                // On landing the fly object goes back under sendCardTrans and is moved far off
                // screen to (10000, 10000). isInsertOneCard is cleared and the grid is re-enabled.
                flyTrans.SetParent(sendCardTrans, false);
                if (GuideXLMyCardComponent)
                {
                    GuideXLMyCardComponent.SetPanelActive(true);
                }
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                xlTable.isInsertOneCard = false;
                handCardsgrid.enabled = true;
            });
            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            rect.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // The fly object grows from 0.6 to 0.8 over two thirds of flyInsertTime, at a size of
            // 166x214.
            rect.DOScale(new Vector3(0.8f, 0.8f, 0.8f), flyInsertTime * 2.0f / 3.0f);
            rect.SetSizeDeltaWidth(166);
            rect.SetSizeDeltaHeight(214);
        }
        /// <summary>
        /// 翻牌上浮并在手牌中插入
        /// [翻牌并处理手牌]
        /// </summary>
        public IEnumerator CuoPaiAndInsertCard(int serverNum)
        {
            // Same slot reuse and list/sibling realignment as InsertOneCard, but the card flies
            // from xlTable.nodeCuoPai.
            int pos = GetCardPosition(serverNum);
            int unActiveIndex = GetOneUnActiveCard();
            GuideXLMyCardComponent myCardComponent = handCardComponents[unActiveIndex];
            handCardComponents.RemoveAt(unActiveIndex);
            int realPosition = GetRealIndex(pos);
            handCardComponents.Insert(realPosition, myCardComponent);
            myCardComponent.SetCardInfoByServerNum(serverNum);
            myCardComponent.SetPanelActive(false);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false, false);
            myCardComponent.SetActive(true);
            myCardComponent.isLocked = false;
            // Waits three frames instead of one before the grid is frozen and the target position
            // is read.
            yield return null;
            yield return null;
            yield return null;
            handCardsgrid.enabled = false;
            var baseCard = flyObj.TryAddComponent<GuideXLBaseCardComponent>();
            // Here the face is set with false, where InsertOneCard uses true.
            baseCard.SetCardInfoByServerNum(serverNum, false);

            var flyTrans = baseCard.transform;
            flyTrans.position = xlTable.nodeCuoPai.position;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.SetParent(_handCardsTrans);
            flyTrans.SetSiblingIndex(realPosition);
            Vector3 toPos = myCardComponent.transform.position;
            SoundMgr.Instance.PlayVoice("click_cards");
            flyTrans.DOMove(toPos, flyInsertTime).OnComplete(() =>
            {
                // The fly object returns under nodeCuoPai rather than sendCardTrans. HideCuoPai
                // runs once the card has landed.
                flyTrans.SetParent(xlTable.nodeCuoPai, false);
                myCardComponent.SetPanelActive(true);
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
                xlTable.isInsertOneCard = false;
                xlTable.HideCuoPai();
            });
            RectTransform rect = flyTrans.GetComponent<RectTransform>();
            // Unlike InsertOneCard there is no scale tween; the card flies at a fixed 0.8 scale.
            rect.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            rect.SetSizeDeltaWidth(166);
            rect.SetSizeDeltaHeight(214);
            yield return null;
        }

        public override void SetBurstPos()
        {
            // The bomb area sits at x 250 once bombCards.isBombed is true, otherwise at 320. y and
            // z are kept.
            int x = this.bombCards.isBombed ? 250 : 320;
            _bombCardsTrans.localPosition = new Vector3(x, _bombCardsTrans.localPosition.y, _bombCardsTrans.localPosition.z);
        }

        /// <summary>
        /// The base class runs first. The loops index handCardComponents up to cardCount, so the
        /// list must hold at least that many views.
        /// </summary>
        public override void BurstCards(XLBurstInfo bursrInfo)
        {
            base.BurstCards(bursrInfo);
            // Despite its name, isFound stays true until a card has been hidden. It triggers the
            // fallback loop below.
            bool isFound = true;
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
            {
                var GuideXLMyCardComponent = handCardComponents[i];
                if (!GuideXLMyCardComponent.gameObject.activeSelf || GuideXLMyCardComponent.ServerNum != bursrInfo.tile) { continue; }
                // For tiles above 51 only a selected copy is hidden by the first pass. Example:
                // two active copies of tile 60 where the second is selected hides the second.
                if (bursrInfo.tile > 51)
                {
                    if (!GuideXLMyCardComponent.isSelected) { continue; }
                    isFound = false;
                    GuideXLMyCardComponent.gameObject.SetActiveEx(false);
                    break;
                }
                isFound = false;
                GuideXLMyCardComponent.gameObject.SetActiveEx(false);
                break;
            }
            // If no copy was hidden, for example a tile above 51 with no selected copy, the first
            // active matching card is hidden regardless of selection.
            if (isFound)
            {
                for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
                {
                    var GuideXLMyCardComponent = handCardComponents[i];
                    if (GuideXLMyCardComponent.gameObject.activeSelf && GuideXLMyCardComponent.ServerNum == bursrInfo.tile)
                    {
                        GuideXLMyCardComponent.gameObject.SetActiveEx(false);
                        return;
                    }
                }
            }
        }

        public override void BombCards(bool isZiMo, List<int> serverNums, int fromSeatID)
        {
            // Sorts the caller's list in place in descending order before matching.
            serverNums.Sort((left, right) => right - left);
            int disCardtile = this.GetDisCardNum(fromSeatID);
            if (isZiMo)
            {
                // The hand is walked once, hiding a card only when it equals the next expected
                // value. The match therefore depends on the hand order agreeing with that
                // descending order. It stops after four cards.
                int index = 0;
                for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
                {
                    if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNums[index])
                    {
                        handCardComponents[i].gameObject.SetActiveEx(false);
                        index++;
                    }
                    if (index == 4)
                    {
                        break;
                    }
                }
            }
            else
            {
                // One occurrence of the discarded tile is dropped from the first four values,
                // leaving the cards that must come from the hand. Example: {20,20,20,20} with
                // discard 20 gives {20,20,20}.
                List<int> newServerNums = new List<int>();
                bool isConstructed = false;
                for (int i = 0; i < 4; i++)
                {
                    if (isConstructed || serverNums[i] != disCardtile)
                    {
                        newServerNums.Add(serverNums[i]);
                    }
                    else
                    {
                        isConstructed = true;
                    }
                }
                // Up to three hand cards are hidden, this time through the component's SetActive
                // rather than SetActiveEx on the GameObject.
                int index = 0;
                for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
                {
                    if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == newServerNums[index])
                    {
                        handCardComponents[i].SetActive(false);
                        index++;
                    }
                    if (index == 3)
                    {
                        break;
                    }
                }
                // The discard pile of fromSeatID loses its card. All four values, including the
                // discard, still go to the bomb area below.
                this.RemoveOneDisCard(fromSeatID);
            }
            this.AddFourCardsToBombCards(serverNums);
        }

        public override void WinOneCard(bool isZiMo, int serverNum, int type, int fromSeatId, int huSeatId, int kaihu = 0)
        {
            if (isZiMo)
            {
                // Self-drawn wins hide the last active matching card, scanning from the end.
                // Otherwise the card comes from fromSeatId's discards.
                for (int i = MonoSingleton<GuideXLManager>.Instance.cardCount - 1; i >= 0; i--)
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
                RemoveOneDisCard(fromSeatId);
            }
            AddOneCardToWinCards(serverNum);
            // The card is added to the win area before the effect plays.
            PlayWinCardEffect(isZiMo, type, huSeatId, kaihu);
        }

        public override void RemoveOneCard(int serverNum, int playerId, bool isNotShowToDisCards = true)
        {
            // The sound, the ZhengLiPai call and the discard entry all happen before the hand is
            // searched. They happen even when no matching card is found and only the error is
            // logged.
            SoundMgr.Instance.PlayVoice("play_cards_xl");
            ZhengLiPai();
            AddOneCardToDisCards(serverNum);

            // A selected matching card is preferred, scanning from the end. This pass does not
            // rely on the hand being sorted.
            for (int i = MonoSingleton<GuideXLManager>.Instance.cardCount - 1; i >= 0; i--)
            {
                if (handCardComponents[i].gameObject.activeSelf && handCardComponents[i].ServerNum == serverNum && handCardComponents[i].isSelected)
                {
                    RemoveOneCard(handCardComponents[i], serverNum);
                    return;
                }
            }
            // Falls back to the last active card with the same number when none is selected.
            for (int i = MonoSingleton<GuideXLManager>.Instance.cardCount - 1; i >= 0; i--)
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
        /// Only deselects and hides the view. The slot stays in handCardComponents for reuse by the
        /// insert methods.
        /// </summary>
        public override void RemoveOneCard(GuideXLMyCardComponent GuideXLMyCardComponent, int serverNum)
        {
            GuideXLMyCardComponent.SetSelect(false, false);
            GuideXLMyCardComponent.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Hides the six op roots and the lingji countdown. The null checks let it run before Init
        /// has assigned the countdown fields.
        /// </summary>
        public void CloseAllButton()
        {
            for (int i = 0; i < opsCount; i++)
            {
                var transform = this.ops[i];
                if (transform)
                {
                    transform.gameObject.SetActiveEx(false);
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
        /// Sends the same SendHe request as OnClickWinByOtherPlayer; only the tracked tag differs
        /// ("zimo" here, "he" there).
        /// </summary>
        public void OnClickWinBySelf()
        {
            this.CloseWinHint();
            string[] trackDatas = new string[]
            {
                "card1","table","card2","zimo"
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
            MonoSingleton<GuideXLManager>.Instance.SendHe();
            CloseAllButton();
        }

        public void OnClickWinByOtherPlayer()
        {
            this.CloseWinHint();
            string[] trackDatas = new string[]
            {
                "card1","table","card2","he"
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
            MonoSingleton<GuideXLManager>.Instance.SendHe();
            CloseAllButton();
        }
        /// <summary>
        /// Acts only when the caller allows skipping, the player has not won and auto pass is on.
        /// It then mirrors OnClickPass without the voice line.
        /// </summary>
        public void SendAutoPassMsg(bool canSkip)
        {
            if (canSkip && !MonoSingleton<GuideXLManager>.Instance.hasWinned && MonoSingleton<GuideXLManager>.Instance.isAutoPass)
            {
                string[] trackDatas = new string[]
                {
                    "card1","table","card2","guo"
                };
                CloseWinHint();
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
                MonoSingleton<GuideXLManager>.Instance.SendGuo();
                CloseAllButton();
            }
        }

        public void OnClickPass()
        {
            string[] trackDatas = new string[]
            {
                "card1","table","card2","guo"
            };
            CloseWinHint();
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
            MonoSingleton<GuideXLManager>.Instance.SendGuo();
            // myGender 0 selects the male voice; any other value selects the female one.
            string audioName = MonoSingleton<GuideXLManager>.Instance.myGender == 0 ? "table_voice_male_card_guo" : "table_voice_female_card_guo";
            SoundMgr.Instance.PlayVoice(audioName);
            CloseAllButton();
        }

        public void OnClickBombButton(int index)
        {
            this.CloseWinHint();
            string[] trackDatas = new string[]
            {
                "card1","table","card2","zha"
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
            // index 0 or 1 selects which zhaList entry is requested, matching the zha1 and zha2
            // buttons.
            MonoSingleton<GuideXLManager>.Instance.SendZha(index);
            CloseAllButton();
        }

        public void OnClickBurstBySelf()
        {
            // Buttons and hint are closed before the null check. With no burstInfo nothing is
            // sent, but the buttons stay hidden.
            CloseAllButton();
            this.CloseWinHint();
            if (MonoSingleton<GuideXLManager>.Instance.burstInfo == null) { return; }
            MonoSingleton<GuideXLManager>.Instance.SendBurst(MonoSingleton<GuideXLManager>.Instance.burstInfo.tile);
        }

        public void OnClickLingji()
        {
            GameCommon.ColorDebug("fenrovia say 灵击");
            CloseAllButton();
            this.CloseWinHint();
            string[] trackDatas = new string[]
            {
                "card1","table","card2","lingji"
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", trackDatas);
            // The lingji request is always sent with 1.
            MonoSingleton<GuideXLManager>.Instance.SendLingji(1);
        }
        /// <summary>
        /// 按钮的显示状态 消息中基本上已经处理过普通玩家/七星/灵击的合法性判定
        /// </summary>
        public void SetButtonState(bool canWin, bool canBoom, bool isZiMo, bool canBurst = false, int burstCount = 0, int tile = 0, bool canLingji = false)
        {
            // First gate, by mode. In the two mirror/baihua modes, after a win all buttons close
            // unless a burst is possible or the tile is above 51. In lingji mode they close unless
            // canLingji is set. In other modes any win closes them.
            if(MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_mirror" ||
               MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
            {
                //七星普通牌
                if(MonoSingleton<GuideXLManager>.Instance.hasWinned && !canBurst && tile <= 51)
                {
                    CloseAllButton();
                    return;
                }
            }
            else if(MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                //灵击
                if(MonoSingleton<GuideXLManager>.Instance.hasWinned && !canLingji)
                {
                    CloseAllButton();
                    return;
                }
            }
            else
            {
                //普通
                if (MonoSingleton<GuideXLManager>.Instance.hasWinned)
                {
                    CloseAllButton();
                    return;
                }
            }
            //七星回归宝牌出现
            this.ops[4].gameObject.SetActiveEx(canBurst);
            if (canBurst)
            {
                // With the effect flag on, bao_01 shows while fireCount exceeds burstCount and
                // bao_02 from there on. Example: outside hundred-flowers mode fireCount is 6, so
                // burstCount 5 shows bao_01 and 6 shows bao_02.
                if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff)
                {
                    this.ops[4].Find("DDZ_jingxiang7xing_effect_bao_01").gameObject.SetActiveEx(this.fireCount > burstCount);
                    this.ops[4].Find("DDZ_jingxiang7xing_effect_bao_02").gameObject.SetActiveEx(this.fireCount <= burstCount);
                }
                else
                {
                    this.ops[4].Find("DDZ_jingxiang7xing_effect_bao_02").gameObject.SetActiveEx(false);
                    this.ops[4].Find("DDZ_jingxiang7xing_effect_bao_01").gameObject.SetActiveEx(true);
                }
            }

            // Only one of the two win buttons is shown: ops[2] for self-drawn, ops[3] otherwise.
            if (canWin)
            {
                if (isZiMo)
                {
                    this.ops[2].gameObject.SetActiveEx(true);
                    this.ops[3].gameObject.SetActiveEx(false);
                }
                else
                {
                    this.ops[3].gameObject.SetActiveEx(true);
                    this.ops[2].gameObject.SetActiveEx(false);
                }
            }
            else
            {
                this.ops[3].gameObject.SetActiveEx(false);
                this.ops[2].gameObject.SetActiveEx(false);
            }
            //灵击
            this.ops[5].gameObject.SetActiveEx(canWin & canLingji);
            if (_lingjiBgTime)
            {
                _lingjiBgTime.gameObject.SetActiveEx(false);
            }
            if (_clockCountdown)
            {
                _clockCountdown.Stop();
            }
            //炸
            this.ops[1].gameObject.SetActiveEx(canBoom);
            if (canBoom)
            {
                // When canBoom is set, zhaList must hold at least one entry. zha1 is always shown
                // and zha2 only when there are exactly two entries, each labelled through
                // GetCardShowNum.
                var list = MonoSingleton<GuideXLManager>.Instance.zhaList;
                int count = list.Count;
                Transform zhaOp1 = this.ops[1].Find("zha1");
                Transform zhaOp2 = this.ops[1].Find("zha2");
                Text cardNum1 = zhaOp1.Find("TipCardBg/TipCardNum").GetComponent<Text>();
                Text cardNum2 = zhaOp2.Find("TipCardBg/TipCardNum").GetComponent<Text>();
                zhaOp1.gameObject.SetActiveEx(true);
                zhaOp2.gameObject.SetActiveEx(count == 2);
                var cardReal1 = MonoSingleton<GuideXLManager>.Instance.GetCardShowNum(list[0].bombTile);
                cardNum1.text = cardReal1;
                if (count == 2)
                {
                    var cardReal2 = MonoSingleton<GuideXLManager>.Instance.GetCardShowNum(list[1].bombTile);
                    cardNum2.text = cardReal2;
                }
            }
            // Pass button rules. Before a win it shows whenever any action is offered. After a win
            // it is hidden in mirror or hundred-flowers rooms for a tile above 51 or canWin with
            // canBurst, and in lingji mode when canWin or canLingji. In any other post-win case it
            // keeps its previous state.
            if (MonoSingleton<GuideXLManager>.Instance.hasWinned)
            {
                // This check reads the room type from RoomMgr, while the first gate read
                // curModeStr from GuideManager.
                if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId) ||
                    MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    if (tile > 51 || (canWin & canBurst))//宝牌/七星胡牌
                    {
                        this.ops[0].gameObject.SetActiveEx(false);
                        return;
                    }
                }
                else if (MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode &&
                        (canWin || canLingji))//灵击
                {
                    this.ops[0].gameObject.SetActiveEx(false);
                    return;
                }
            }
            else
            {
                this.ops[0].gameObject.SetActiveEx(canWin | canBoom | canBurst);
            }
        }

        public void StartTimerInLingjiBtn(int time)
        {
            // Does nothing unless the lingji button is showing. The countdown only runs after a
            // win when autoLingjiState is off; otherwise its background is hidden.
            if (ops[5].gameObject.activeSelf)
            {
                if (MonoSingleton<GuideXLManager>.Instance.hasWinned && !MonoSingleton<GuideXLManager>.Instance.autoLingjiState)
                {
                    _lingjiBgTime.gameObject.SetActiveEx(true);
                    _clockCountdown.Stop();
                    // Restarts the countdown for time seconds. CountDownTimeFinish hides the
                    // background when it ends.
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
            _lingjiBgTime.gameObject.SetActiveEx(false);
        }

        //返还当前手牌
        public Dictionary<int, List<int>> GetMyHandCards()
        {
            // Groups the active hand cards by the real number from GetCardRealNum, keeping each
            // server number. Example: two active cards that map to the same real number end up in
            // one list under that key.
            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
            for (int i = 0; i < _handCardsTrans.childCount; i++)
            {
                var child = _handCardsTrans.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    var serverNum = child.GetComponent<GuideXLMyCardComponent>().ServerNum;
                    var realNum = MonoSingleton<GuideXLManager>.Instance.GetCardRealNum(serverNum);
                    // Cards whose server number is -1 are left out, although their real number has
                    // already been looked up.
                    if (serverNum != -1)
                    {
                        if (!cards.ContainsKey(realNum))
                        {
                            cards[realNum] = new List<int>();
                        }
                        cards[realNum].Add(serverNum);
                    }
                }
            }
            return cards;
        }
        /// <summary>
        /// 修改胡牌区上面的过滤器
        /// </summary>
        public override void ChangeWinCardFilter(int count = -1)
        {
            // count defaults to -1, meaning the current number of win cards.
            if (_winCardsTrans == null) { return; }
            if (count == -1)
            {
                count = _winCardsTrans.childCount;
            }
            // Columns grow with the card count: up to 56 gives 14 columns, up to 80 gives 16, more
            // gives 18. Example: 60 cards give 16 columns with spacing (-15, -21).
            if (count <= 56)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19);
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
        /// 分三个区域，1手牌区、2胡牌区、3丢牌区
        /// </summary>
        public override void ChongLian(XLReconnectPlayerInfo playerInfo)
        {
            // Rebuilds the player's side after reconnecting: everything is cleared, then the win,
            // discard, hand and bomb areas are refilled from the server snapshot.
            ClearCards();
            Debug.Log("Clear成功");
            var tile = playerInfo.tiles;
            //1、手牌区
            List<int> handPile = tile.handPile;
            //2、和牌区
            List<int> winPile = new List<int>();
            for (int i = 0; i < tile.huPiles.Length; i++)
            {
                winPile.Add(tile.huPiles[i].tile);
            }
            RefreshWinCards(winPile);
            //3、丢牌区
            RefreshDisCards(tile.dropPile);
            //排序去升序再显示
            handPile.Sort(CompareFunc);
            RefreshHandCards(handPile);
            RefreshBombCards(tile.zhaPile);
            // The formation is set for seat 0, the same seat Init passes to the base class.
            MonoSingleton<GuideXLManager>.Instance.SetZhuLuFormation(0, playerInfo.formation);
            if (tile.baoPile != null)
            {
                ShowBurstNode(tile.baoPile);
                // ShowBreakMultiple takes the length of baoPile[1], so a non-null bao pile needs
                // at least two entries.
                ShowBreakMultiple(tile.baoPile[1].Length);
            }
        }

        public override void RefreshHandCards(List<int> serverNums)
        {
            // Fills views in list order without moving siblings or sorting, so callers pass an
            // already sorted list. Example: 5 values over 14 slots show 5 and hide 9.
            int serverNumCount = serverNums.Count;
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.cardCount; i++)
            {
                var cardGo = this.handCardComponents[i];
                if (i < serverNumCount)
                {
                    cardGo.gameObject.SetActiveEx(true);
                    cardGo.SetPanelActive(true);
                    cardGo.SetCardInfoByServerNum(serverNums[i]);
                }
                else
                {
                    cardGo.SetSelect(false);
                    cardGo.SetPanelActive(false);
                    cardGo.gameObject.SetActiveEx(false);
                }
            }
        }

        public override void PlayWinCardEffect(bool isZimo, int type, int huSeatId, int kaihu = 0)
        {
            var baseFileName = isZimo ? "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo_self.prefab" : "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he_self.prefab";
            // Type values 24, 25, 26 and 30 skip the pooled win effect on the last win card.
            if (type != 24 && type != 25 && type != 26 && type != 30)
            {
                StartCoroutine(xlTable.LoadHeEffectFromPool(lastWinCard.transform, huSeatId));
            }

            // delay is the time before the type effect below. Example: kaihu 1 plus breakLimit
            // gives 0.6 + 1.3 + 1.3 = 3.2 s.
            float delay = 0.6f;
            // kaihu 1 replaces the regular self or other win effect and its voice with a special
            // effect, and pushes the type effect back by 1.3 s.
            if (kaihu == 1)
            {
                delay += 1.3f;
                this.xlTable.LoadSpecialEffect("DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab", 1.3f, null, 0.6f, Vector3.zero, false, "", false, roleId);
            }
            else
            {
                this.xlTable.LoadEffect(baseFileName, 1.2f, SelfTrans.parent, 0.1f, Vector3.zero, false, false, roleId);
                StartCoroutine(PlayWinHuVoice(isZimo, 0));
            }
            // When lingjiInfo reports breakLimit, entry 39 of WinEffectNames plays with its voice,
            // adding another 1.3 s of delay.
            if (MonoSingleton<GuideXLManager>.Instance.lingjiInfo != null && MonoSingleton<GuideXLManager>.Instance.lingjiInfo.breakLimit)
            {
                GameCommon.ColorDebug("fenrovia say 破封");
                delay += 1.3f;
                this.xlTable.LoadEffect(FxName.WinEffectNames[39], 1.3f, null, 0.6f);
                StartCoroutine(PlayPoFengVoice(0.6f));
            }
            // A type outside the bounds of WinEffectNames plays no type effect at all.
            if (type >= 0 && type < FxName.WinEffectNames.Length)
            {
                int burstState = CheckShowBurstState(0);
                var typeName = CheckSpecialType(type);
                // A special effect replaces the regular type effect only for a self-drawn win when
                // CheckSpecialType returns a name and CheckShowBurstState is positive. burstState
                // 1 and other positive values pick different prefabs per room type.
                if (!string.IsNullOrEmpty(typeName) && (burstState > 0) && isZimo)
                {
                    string aiType;
                    var isWin = false;
                    if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                    {
                        aiType = burstState == 1 ? "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab" : "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab";
                    }
                    else
                    {
                        aiType = burstState == 1 ? "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab" : "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab";
                    }
                    this.xlTable.LoadSpecialEffect(aiType, 2.0f, null, delay, Vector3.zero, true, typeName, isWin, "item:17999");
                }
                else
                {
                    this.xlTable.LoadEffect(FxName.WinEffectNames[type], 2.0f, null, delay, Vector3.zero, true);
                    StartCoroutine(PlayWinEffectVoice(type, delay));
                }
            }
        }

        /// <summary>
        /// 镜象翻牌
        /// </summary>
        public void RefreshMirrorCards()
        {
            // For each hand card with a mirror mapping, the card is selected, changes face after
            // 0.2 s with a 1 s effect under its Panel, and after another 1.5 s is deselected and
            // the whole hand resynced.
            if (_handCardsTrans != null)
            {
                bool isFind = false;
                for (int i = 0; i < _handCardsTrans.childCount; i++)
                {
                    var cardGo = _handCardsTrans.GetChild(i);
                    var cardCom = cardGo.GetComponent<GuideXLMyCardComponent>();
                    var toNum = CheckMirrorCards(cardCom.ServerNum);
                    if (toNum != -1)
                    {
                        isFind = true;
                        var sequence = DOTween.Sequence();
                        cardCom.SetSelect(true);
                        sequence.AppendInterval(0.2f).AppendCallback(() =>
                        {
                            cardCom.SetCardInfoByServerNum(toNum);
                            // The effect is spawned under the card's Panel child, scaled by 1.2
                            // and destroyed after 1 s.
                            var eff = Instantiate(MonoSingleton<GuideXLManager>.Instance.mirrorTransformEffPrefab, cardCom.transform.Find("Panel"));
                            eff.transform.localPosition = Vector3.zero;
                            eff.transform.localScale *= 1.2f;
                            eff.AddComponent<DestroyByTime>().destroyTime = 1f;
                        });
                        sequence.AppendInterval(1.5f).AppendCallback(() =>
                        {
                            cardCom.SetSelect(false);
                            // Runs once per converted card, each time resyncing the full hand from
                            // cardsAfterTrans and sorting that list in place. The empty bomb list
                            // makes CheckAndModifyHandCards skip its bomb step.
                            this.CheckAndModifyHandCards(MonoSingleton<GuideXLManager>.Instance.mirrorInfo.cardsAfterTrans, new List<int>());
                        });
                    }
                }
                // The sound plays once, 0.2 s in, however many cards were converted.
                if (isFind)
                {
                    var sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.2f).AppendCallback(() =>
                    {
                        SoundMgr.Instance.PlayVoice("table_voice_burst_mirror_fsecond");
                    });
                }
            }
        }

        /// <summary>
        /// 查看是否在翻牌列表中
        /// </summary>
        /// <returns>无对应关系返回-1，否则返回对应牌</returns>
        public int CheckMirrorCards(int serverNum)
        {
            // Without a from list nothing maps, and tiles above 51 never map either.
            if (MonoSingleton<GuideXLManager>.Instance.mirrorInfo.from == null)
            {
                return -1;
            }
            if (serverNum > 51) { return -1; }
            // Splits the number into remainder and quotient by 13 and swaps the remainder via the
            // first matching from/to pair. Example: 30 gives remainder 4 and quotient 2; if
            // from[k] is 4 the result is 26 + to[k].
            var color = serverNum % 13;
            var num = serverNum / 13;
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.mirrorInfo.from.Count; i++)
            {
                if (MonoSingleton<GuideXLManager>.Instance.mirrorInfo.from[i] == color)
                {
                    return num * 13 + MonoSingleton<GuideXLManager>.Instance.mirrorInfo.to[i];
                }
            }
            return -1;
        }
    }
}
