/*
 * Drives the card-swap panel of a four-seat table through two phases, a select phase and a discard
 * phase. In the select phase the local player confirms the cards held in
 * DDZBigBangManager.selectCards, then each node is shown as its seat finishes. When selection
 * ends, the nodes are tweened past each other according to swapMode, snapped back, and the
 * received cards are shown. In the discard phase the player toggles cards, whose server numbers
 * are collected in willGetCard and sent with the get-cards button. Finally every seat's cards fly
 * to a stored world position and OnMemberSwapCardsEnd is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using DDZ;
using DDZ.Table;

namespace DDZ
{
    public class DDZBigBangSwapComment : MonoBehaviour
    {
        /// <summary>
        /// Resting scale of the local player's node; the three other nodes rest at otherInitScale,
        /// and the node that lands in the local slot during the exchange grows from that to this.
        /// </summary>
        private Vector3 InitScale = new Vector3(0.7f, 0.7f, 0.7f);
        private Vector3 otherInitScale = new Vector3(0.47f, 0.47f, 0.47f);
        /// <summary>
        /// Scale every node shrinks to while flying to discardEndPos in ShowDiscardCardsAni.
        /// </summary>
        private Vector3 endScale = new Vector3(0.2f, 0.2f, 0.2f);
        /// <summary>
        /// World position set by OnSelectEnd and used as the target of ShowDiscardCardsAni; it
        /// stays at the origin until OnSelectEnd has run.
        /// </summary>
        private Vector3 discardEndPos = Vector3.zero;
        private Transform swapOpTrans;

        private Transform swapDiscardOpTrans;

        private UIButtonScale btn_hint, btn_confirm, btn_getCards;

        private Transform swapClockTrans;

        public TableClock tableClock;

        private Transform getCardsClockTrans;

        /// <summary>
        /// Countdown for the discard phase, started by initDiscardStartData; tableClock above
        /// serves the select phase.
        /// </summary>
        public TableClock getCardsClock;
        private GameObject _cardPrefab_M;
        private Transform myCardNode;
        private Transform leftCardNode;
        private Transform rightCardNode;
        private Transform oppositeCardNode;
        private GameObject unSelectNode;
        private GameObject unGetCardsNode;
        private Text GetCardsTextNum;
        private GameObject leftSelectImage;
        private GameObject rightSelectImage;
        private GameObject oppositeSelectImage;
        /// <summary>
        /// Server numbers of the local cards whose select background is active, rebuilt by
        /// CheckSelectCard and sent by OnclickGetCards.
        /// </summary>
        private List<int> willGetCard = new List<int>();
        /// <summary>
        /// Local positions read in Awake; ResetCardNodeState restores them after tweens move the
        /// nodes, and DoExchangeAni uses them as targets.
        /// </summary>
        private Vector3 myInitPos;
        private Vector3 leftInitPos;
        private Vector3 rightInitPos;
        private Vector3 oppositeInitPos;
        /// <summary>
        /// Direction from TableSelectCardsStart; values 0 to 2 pick one des label and one exchange
        /// pattern in DoExchangeAni.
        /// </summary>
        private int swapMode;
        /// <summary>
        /// When true, initDiscardCardsData returns at once, so the discard view is not rebuilt
        /// after the exchange animation.
        /// </summary>
        private bool swapIsFinish;

        /// <summary>
        /// Card clicks toggle a highlight only in swapStateDiscard; both other states make
        /// OnPointerClock_Handler return early.
        /// </summary>
        private const int swapStateNull = 0;
        private const int swapStateSelect = 1;
        private const int swapStateDiscard = 2;
        private int swapState = swapStateNull;
        /// <summary>
        /// Holds the card component from the most recent click; it is read only within that click
        /// handler.
        /// </summary>
        private DDZBigBangCardEndComponent idnexCards;
        /// <summary>
        /// Each child is found by name, so a missing child makes Find return null and the later
        /// member access throws. No cards exist yet; they are created when SetCardPrefab is called.
        /// </summary>
        public void Awake()
        {
            myCardNode = transform.Find("myCardNode");
            leftCardNode = transform.Find("leftCardNode");
            rightCardNode = transform.Find("rightCardNode");
            oppositeCardNode = transform.Find("oppositeCardNode");

            leftSelectImage = transform.Find("leftTextChoose").gameObject;
            rightSelectImage = transform.Find("rightTextChoose").gameObject;
            oppositeSelectImage = transform.Find("oppositeTextChoose").gameObject;

            swapOpTrans = transform.Find("Op");
            swapDiscardOpTrans = transform.Find("discardOp");
            btn_getCards = swapDiscardOpTrans.Find("btn_getCards").GetComponent<UIButtonScale>();
            GetCardsTextNum = swapDiscardOpTrans.Find("btn_getCards/TextNum").GetComponent<Text>();
            btn_hint = swapOpTrans.Find("btn_hint").GetComponent<UIButtonScale>();
            btn_confirm = swapOpTrans.Find("btn_confirm").GetComponent<UIButtonScale>();
            swapClockTrans = swapOpTrans.Find("clock");
            tableClock = swapClockTrans.gameObject.AddComponent<TableClock>();
            getCardsClockTrans = swapDiscardOpTrans.Find("clock");
            getCardsClock = getCardsClockTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();
            getCardsClock.Init();
            tableClock.SetDecoration(1001);
            getCardsClock.SetDecoration(1001);
            unSelectNode = swapOpTrans.Find("unSelectNode").gameObject;
            unGetCardsNode = swapDiscardOpTrans.Find("unSelectNode").gameObject;

            // Captured before any tween runs, so later resets return the nodes to their
            // scene-authored layout.
            myInitPos = myCardNode.localPosition;
            leftInitPos = leftCardNode.localPosition;
            rightInitPos = rightCardNode.localPosition;
            oppositeInitPos = oppositeCardNode.localPosition;

            GameCommon.RegisterButtonClickEvent(btn_hint, OnclickCardsHint, true);
            GameCommon.RegisterButtonClickEvent(btn_confirm, OnclickConfirm, true);
            GameCommon.RegisterButtonClickEvent(btn_getCards, OnclickGetCards, true);
            // The panel starts hidden; initSelectStartData, initDiscardCardsData and
            // initDiscardStartData make it visible again.
            SetSwapCommentState(false);
        }
        /// <summary>
        /// Returning to swapStateNull also stops card clicks from toggling highlights.
        /// </summary>
        public void SetSwapFinish(bool state)
        {
            swapIsFinish = state;
            swapState = swapStateNull;
        }
        public void SetSwapCommentState(bool state)
        {
            gameObject.SetActive(state);
        }
        /// <summary>
        /// Starts the select phase: everything is reset and hidden, only the des label whose index
        /// equals the direction stays visible, and the select countdown starts from the current
        /// local time.
        /// </summary>
        public void initSelectStartData(TableSelectCardsStart selectStartData)
        {
            swapState = swapStateSelect;
            // ResetCardNodeState runs after SetAllSelectImageState, so all four card nodes end up
            // hidden and only the choose labels and the select buttons stay visible.
            ResetState();

            swapDiscardOpTrans.gameObject.SetActive(false);
            swapMode = selectStartData.direction;
            // For example direction 1 shows des1 and hides des0 and des2; a direction outside 0 to
            // 2 hides all three.
            for (var i = 0; i < 3; i++)
            {
                transform.Find(string.Format("des{0}", i)).gameObject.SetActive(swapMode == i);
            }
            tableClock.PlayCountdown(System.DateTime.Now, selectStartData.opTime);

        }

        /// <summary>
        /// Shows the local node and all other nodes (SetAllSelectImageState(false) activates them)
        /// while hiding the select buttons and choose labels.
        /// </summary>
        void ShowCardsNode()
        {
            myCardNode.gameObject.SetActive(true);
            SetSelectOpState(false);
            SetAllSelectImageState(false);
        }
        /// <summary>
        /// Puts the panel back to its select-phase layout; the confirm button starts disabled, with
        /// unSelectNode shown in its place.
        /// </summary>
        private void ResetState()
        {
            SetSwapCommentState(true);
            SetSelectOpState(true);
            SetAllSelectImageState(true);
            SetConfirmCanState();
            ResetCardNodeState();
            ResetCardBg();
        }

        /// <summary>
        /// Reactivates every card slot and turns it face-down, undoing slots hidden by
        /// ShowPlayerCards or ShowPlayerDiscardCardsBg.
        /// </summary>
        private void ResetCardBg()
        {
            for (var i = 0; i < myCardNode.childCount; i++)
            {
                var card = myCardNode.GetChild(i).GetComponent<DDZBigBangCardEndComponent>();
                card.gameObject.SetActive(true);
                card.ShowBack();

            }
            for (var i = 0; i < leftCardNode.childCount; i++)
            {
                var card = leftCardNode.GetChild(i).GetComponent<DDZBigBangCardEndComponent>();
                card.gameObject.SetActive(true);
                card.ShowBack();
            }
            for (var i = 0; i < rightCardNode.childCount; i++)
            {
                var card = rightCardNode.GetChild(i).GetComponent<DDZBigBangCardEndComponent>();
                card.gameObject.SetActive(true);
                card.ShowBack();
            }
            for (var i = 0; i < oppositeCardNode.childCount; i++)
            {
                var card = oppositeCardNode.GetChild(i).GetComponent<DDZBigBangCardEndComponent>();
                card.gameObject.SetActive(true);
                card.ShowBack();
            }
        }

        /// <summary>
        /// Restores the positions and scales that the exchange and discard tweens change, then
        /// hides all four nodes; callers re-show whichever nodes they need.
        /// </summary>
        private void ResetCardNodeState()
        {
            myCardNode.localPosition = myInitPos;
            leftCardNode.localPosition = leftInitPos;
            rightCardNode.localPosition = rightInitPos;
            oppositeCardNode.localPosition = oppositeInitPos;
            myCardNode.localScale = InitScale;
            leftCardNode.localScale = otherInitScale;
            rightCardNode.localScale = otherInitScale;
            oppositeCardNode.localScale = otherInitScale;
            myCardNode.gameObject.SetActive(false);
            leftCardNode.gameObject.SetActive(false);
            rightCardNode.gameObject.SetActive(false);
            oppositeCardNode.gameObject.SetActive(false);
        }
        /// <summary>
        /// Labels and the other seats' nodes are kept opposite: true shows the choose labels and
        /// hides the left, right and opposite nodes, false does the reverse. The local node is not
        /// touched.
        /// </summary>
        private void SetAllSelectImageState(bool state)
        {
            leftSelectImage.SetActive(state);
            rightSelectImage.SetActive(state);
            oppositeSelectImage.SetActive(state);
            leftCardNode.gameObject.SetActive(!state);
            rightCardNode.gameObject.SetActive(!state);
            oppositeCardNode.gameObject.SetActive(!state);
        }
        /// <summary>
        /// Must be called before any display method, because the card slots those methods walk are
        /// only created here; each call adds four more slots to every node.
        /// </summary>
        public void SetCardPrefab(GameObject cardPrefab)
        {
            _cardPrefab_M = cardPrefab;
            InitAllCards();
        }
        public void SetSelectOpState(bool state)
        {
            swapOpTrans.gameObject.SetActive(state);
        }
        /// <summary>
        /// 显示出牌
        /// </summary>
        /// <param name="seatId"></param>
        public void ShowSelectCardsBg(int seatId)
        {
            // Called as each seat finishes selecting: the local seat shows its chosen cards
            // face-up, other seats only reveal their face-down node and drop their choose label. A
            // seat id matching none of the four changes nothing.
            if (seatId == DDZBigBangManager.Instance.mySeatId)
            {
                myCardNode.gameObject.SetActive(true);
                ShowPlayerCards(DDZBigBangManager.Instance.selectCards, myCardNode);
            }
            else if (seatId == DDZBigBangManager.Instance.leftSeatId)
            {
                leftCardNode.gameObject.SetActive(true);
                leftSelectImage.SetActive(false);
            }
            else if (seatId == DDZBigBangManager.Instance.rightSeatId)
            {
                rightCardNode.gameObject.SetActive(true);
                rightSelectImage.SetActive(false);
            }
            else if (seatId == DDZBigBangManager.Instance.oppositeSeatId)
            {
                oppositeCardNode.gameObject.SetActive(true);
                oppositeSelectImage.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化全部倒扣的牌
        /// </summary>
        private void InitAllCards()
        {
            InitPlayerCards(myCardNode);
            InitPlayerCards(leftCardNode);
            InitPlayerCards(rightCardNode);
            InitPlayerCards(oppositeCardNode);
        }
        /// <summary>
        /// Creates four face-down slots under the node; the display methods show or hide them, so
        /// at most four cards per seat can appear.
        /// </summary>
        private void InitPlayerCards(Transform tsf)
        {
            for (var i = 0; i < 4; i++)
            {
                var goCard = GameObject.Instantiate(_cardPrefab_M, tsf);
                goCard.transform.LocalNormalize();
                var bigBangCard = goCard.AddComponent<DDZBigBangCardEndComponent>();
                bigBangCard.ShowBack();
                // Only the local player's slots get a click listener; other seats' cards cannot be
                // toggled.
                if (tsf == myCardNode)
                {
                    EventTriggerListener.GetListener(bigBangCard.gameObject).onPointerClick += OnPointerClock_Handler;
                }

            }
        }
        /// <summary>
        /// Fills slots in order and hides the rest, clearing any highlight first. For example two
        /// cards on a four-slot node show slots 0 and 1 and hide 2 and 3; cards beyond the slot
        /// count are not shown.
        /// </summary>
        private void ShowPlayerCards(List<int> cards, Transform cardNode, bool isRotate = false)
        {
            for (var i = 0; i < cardNode.childCount; i++)
            {
                GameObject goCard = cardNode.GetChild(i).gameObject;
                DDZBigBangCardEndComponent cardComponent = goCard.GetComponent<DDZBigBangCardEndComponent>();
                cardComponent.ShowSelectBg(false);
                if (i < cards.Count)
                {
                    int cardInfo = cards[i];
                    goCard.SetActive(true);
                    cardComponent.SetCardInfoByServerNum(cardInfo, isRotate);
                    cardComponent.SetDizhuShow(false);
                    cardComponent.SetAnDizhuShow(false);
                }
                else
                {
                    goCard.SetActive(false);
                }

            }
        }
        /// <summary>
        /// Default false disables and hides the confirm button and shows unSelectNode instead; true
        /// reverses all three.
        /// </summary>
        public void SetConfirmCanState(bool state = false)
        {
            btn_confirm.enabled = state;
            btn_confirm.gameObject.SetActive(state);
            unSelectNode.SetActive(!state);
        }

        private void OnclickCardsHint()
        {
            EventCenter.Instance.SendEvent(TableLogicEvent.selectCardHintOk);
        }
        /// <summary>
        /// Sends whatever DDZBigBangManager currently holds as selectCards, with room, table and
        /// seat ids.
        /// </summary>
        private void OnclickConfirm()
        {
            //发选择完成协议
            TableMsgSender.Instance.SendMsg_SelectCards(DDZBigBangManager.Instance.selectCards,
             RoomMgr.Instance.curRoomId, DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
        }

        /// <summary>
        /// Sends the server numbers collected by the last CheckSelectCard call.
        /// </summary>
        private void OnclickGetCards()
        {
            //领牌
            TableMsgSender.Instance.SendMsg_DiscardCards(willGetCard, RoomMgr.Instance.curRoomId,
            DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
        }

        /// <summary>
        /// 回合结束
        /// </summary>
        /// <param name="selectEndData"></param>
        /// <param name="discardBtnPos"></param>
        public void OnSelectEnd(TableSelectCardsEnd selectEndData, Vector3 discardBtnPos)
        {
            // Reveals all nodes face-down before the timeline starts so the flip and exchange are
            // visible.
            ShowCardsNode();
            // Stored here because ShowDiscardCardsAni, which runs later, has no argument for the
            // target.
            discardEndPos = discardBtnPos;
            // Timeline: flip the local cards at 0.5 s, start the one-second exchange at 1.0 s, so
            // the discard view begins about 2.0 s after this call.
            var seq = DOTween.Sequence();
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() =>
            {
                flipCards(myCardNode);
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() =>
            {
                DoExchangeAni(selectEndData);
            });
        }
        /// <summary>
        /// Walks slots from last to first and touches only active ones; with show false each card
        /// gets HideBack followed by Rotate2Back, otherwise Rotate.
        /// </summary>
        private void flipCards(Transform cardNode, bool show = false)
        {
            for (var i = cardNode.childCount - 1; i >= 0; i--)
            {
                var card = cardNode.GetChild(i).gameObject;
                {
                    if (card.activeSelf)
                    {
                        if (show)
                        {
                            card.GetComponent<DDZBigBangCardEndComponent>().Rotate();
                        }
                        else
                        {
                            card.GetComponent<DDZBigBangCardEndComponent>().HideBack();
                            card.GetComponent<DDZBigBangCardEndComponent>().Rotate2Back();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tweens the nodes into each other's slots. In mode 0 the local and opposite nodes trade
        /// places and so do left and right; the node arriving in the local slot grows to InitScale
        /// while the local node shrinks to otherInitScale.
        /// </summary>
        private void DoExchangeAni(TableSelectCardsEnd selectEndData)
        {
            float animTime = 1;
            if (swapMode == 0)
            {
                myCardNode.DOLocalMove(oppositeInitPos, animTime);
                leftCardNode.DOLocalMove(rightInitPos, animTime);
                rightCardNode.DOLocalMove(leftInitPos, animTime);
                oppositeCardNode.DOLocalMove(myInitPos, animTime);
                myCardNode.DOScale(otherInitScale, animTime);
                oppositeCardNode.DOScale(InitScale, animTime);
            }
            else if (swapMode == 1)
            {
                // Mode 1: the left node moves into the local slot, the local node to the right
                // slot, right to opposite and opposite to left.
                myCardNode.DOLocalMove(rightInitPos, animTime);
                leftCardNode.DOLocalMove(myInitPos, animTime);
                rightCardNode.DOLocalMove(oppositeInitPos, animTime);
                oppositeCardNode.DOLocalMove(leftInitPos, animTime);
                myCardNode.DOScale(otherInitScale, animTime);
                leftCardNode.DOScale(InitScale, animTime);
            }
            else if (swapMode == 2)
            {
                // Mode 2: the right node moves into the local slot, the local node to the left
                // slot, left to opposite and opposite to right.
                myCardNode.DOLocalMove(leftInitPos, animTime);
                leftCardNode.DOLocalMove(oppositeInitPos, animTime);
                rightCardNode.DOLocalMove(myInitPos, animTime);
                oppositeCardNode.DOLocalMove(rightInitPos, animTime);
                myCardNode.DOScale(otherInitScale, animTime);
                rightCardNode.DOScale(InitScale, animTime);
            }
            // Runs after the same duration as the tweens, even when swapMode matched no branch and
            // nothing moved.
            var seq = DOTween.Sequence();
            seq.AppendInterval(animTime);
            seq.AppendCallback(() =>
            {
                // Snaps nodes back to their home slots and scales so the local node can be
                // refilled with the received cards in place rather than left where the tween put
                // it.
                ResetCardNodeState();
                SetAllSelectImageState(true);
                myCardNode.gameObject.SetActive(true);
                initDiscardCardsData(selectEndData);
            });

        }
        /// <summary>
        /// 开始放牌或者丢牌数据协议
        /// </summary>
        /// <param name="selectEndData"></param>
        public void initDiscardCardsData(TableSelectCardsEnd selectEndData)
        {

            // Also reached from the DoExchangeAni callback, so calling SetSwapFinish(true) before
            // it fires leaves the panel as the exchange left it.
            if (swapIsFinish == true) return;
            SetSwapCommentState(true);
            SetSelectOpState(false);
            SetAllSelectImageState(true);

            swapDiscardOpTrans.gameObject.SetActive(true);
            for (var i = 0; i < 3; i++)
            {
                transform.Find(string.Format("des{0}", i)).gameObject.SetActive(false);
            }

            // After 1 s the received inCards appear on the local node, and after one more second
            // the saveCardsTip cards are highlighted, which also fills willGetCard and the count
            // text.
            var seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() =>
            {
                myCardNode.gameObject.SetActive(true);
                ShowPlayerCards(selectEndData.inCards, myCardNode, true);
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() =>
            {
                ShowPlayerCardsSelected(selectEndData.saveCardsTip, myCardNode);
            });
        }
        /// <summary>
        /// Unlike initDiscardCardsData, this sets swapStateDiscard, so card clicks toggle
        /// highlights only after this call.
        /// </summary>
        public void initDiscardStartData(TableDiscardCardsStart discardCardsStart)
        {
            swapState = swapStateDiscard;
            SetSwapCommentState(true);
            SetSelectOpState(false);
            SetAllSelectImageState(true);
            swapDiscardOpTrans.gameObject.SetActive(true);
            getCardsClock.PlayCountdown(System.DateTime.Now, discardCardsStart.opTime);
            for (var i = 0; i < 3; i++)
            {
                transform.Find(string.Format("des{0}", i)).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 显示AI建议选择的牌
        /// </summary>
        /// <param name="cards"></param>
        private void ShowPlayerCardsSelected(List<int> cards, Transform cardNode)
        {
            // A slot is highlighted when its ServerNum equals any entry in cards; all others are
            // cleared, and duplicates in cards make no difference.
            for (var i = 0; i < cardNode.childCount; i++)
            {
                var cardComponent = cardNode.GetChild(i).gameObject.GetComponent<DDZBigBangCardEndComponent>();
                cardComponent.ShowSelectBg(false);
                for (var j = 0; j < cards.Count; j++)
                {
                    int cardValue = cards[j];
                    if (cardComponent.ServerNum == cardValue)
                    {
                        cardComponent.ShowSelectBg(true);
                        break;
                    }
                }
                // For the local node the count is recomputed after each slot, so once the loop
                // ends willGetCard and the button reflect every highlight.
                if (cardNode == myCardNode)
                {
                    CheckSelectCard();
                }
            }
        }
        /// <summary>
        /// 计算选择的初是
        /// </summary>
        private void CheckSelectCard()
        {
            // Counts slots whose select background object is active and rebuilds willGetCard from
            // them. For example two highlighted cards give the text "2" and enable the get-cards
            // button; zero hides it and shows unGetCardsNode.
            int selectNum = 0;
            willGetCard.Clear();
            for (var i = 0; i < myCardNode.childCount; i++)
            {
                DDZBigBangCardEndComponent cComponent = myCardNode.GetChild(i).GetComponent<DDZBigBangCardEndComponent>();
                if (cComponent._selectBg.gameObject.activeSelf)
                {
                    selectNum++;
                    willGetCard.Add(cComponent.ServerNum);
                }

            }
            GetCardsTextNum.text = selectNum.ToString();
            SetGetCardsCanState(selectNum > 0);
        }
        public void SetGetCardsCanState(bool state = false)
        {
            btn_getCards.enabled = state;
            btn_getCards.gameObject.SetActive(state);
            unGetCardsNode.SetActive(!state);
        }
        /// <summary>
        /// 显示每个位置换牌的点
        /// </summary>
        /// <param name="discardCardsUser"></param>
        public void ShowDiscardCardsBg(TableDiscardCardsUser discardCardsUser)
        {
            // Called once per seat as it discards; the seat id chooses which node to fill, and an
            // unmatched id is ignored.
            int seatId = discardCardsUser.seatId;
            if (seatId == DDZBigBangManager.Instance.mySeatId)
            {
                // The local seat sees its own dropped cards face values, and the discard buttons
                // are hidden so the choice cannot be sent again.
                ShowPlayerDiscardCardsBg(discardCardsUser.dropCards, myCardNode, true);
                swapDiscardOpTrans.gameObject.SetActive(false);
            }
            else if (seatId == DDZBigBangManager.Instance.leftSeatId)
            {
                leftCardNode.gameObject.SetActive(true);
                leftSelectImage.SetActive(false);
                ShowPlayerDiscardCardsBg(discardCardsUser.dropCards, leftCardNode);
            }
            else if (seatId == DDZBigBangManager.Instance.rightSeatId)
            {
                rightCardNode.gameObject.SetActive(true);
                rightSelectImage.SetActive(false);
                ShowPlayerDiscardCardsBg(discardCardsUser.dropCards, rightCardNode);
            }
            else if (seatId == DDZBigBangManager.Instance.oppositeSeatId)
            {
                oppositeCardNode.gameObject.SetActive(true);
                oppositeSelectImage.SetActive(false);
                ShowPlayerDiscardCardsBg(discardCardsUser.dropCards, oppositeCardNode);
            }
        }
        /// <summary>
        /// Only the local node gets card values; other seats just show as many face-down slots as
        /// they dropped.
        /// </summary>
        private void ShowPlayerDiscardCardsBg(List<int> Cards, Transform cardNode, bool isSelf = false)
        {
            for (var i = 0; i < cardNode.childCount; i++)
            {
                GameObject goCard = cardNode.GetChild(i).gameObject;
                if (isSelf)
                {
                    DDZBigBangCardEndComponent cardComponent = goCard.GetComponent<DDZBigBangCardEndComponent>();
                    cardComponent.ShowSelectBg(false);
                    if (i < Cards.Count)
                    {
                        int cardInfo = Cards[i];
                        goCard.SetActive(true);
                        cardComponent.SetCardInfoByServerNum(cardInfo , false);
                    }
                }
                // For example three dropped cards leave slots 0 to 2 visible and slot 3 hidden.
                goCard.SetActive(i < Cards.Count);

            }
        }

        /// <summary>
        /// 显示所有牌的数组
        /// </summary>
        /// <param name="discardCard"></param>
        public void ShowAllPlayerDiscardCards(List<List<int>> discardCard)
        {
            // ShowCardsNode makes all four nodes visible before their cards are filled.
            ShowCardsNode();
            for (var i = 0; i < discardCard.Count; i++)
            {

                // The list is indexed by seat minus one, so entry 0 belongs to seat 1; entries
                // whose seat matches none of the four are skipped.
                var seatId = i + 1;
                if (seatId == DDZBigBangManager.Instance.mySeatId)
                {
                    ShowPlayerCards(discardCard[i], myCardNode, true);
                }
                else if (seatId == DDZBigBangManager.Instance.leftSeatId)
                {
                    ShowPlayerCards(discardCard[i], leftCardNode, true);
                }
                else if (seatId == DDZBigBangManager.Instance.rightSeatId)
                {
                    ShowPlayerCards(discardCard[i], rightCardNode, true);
                }
                else if (seatId == DDZBigBangManager.Instance.oppositeSeatId)
                {
                    ShowPlayerCards(discardCard[i], oppositeCardNode, true);
                }
            }
        }
        /// <summary>
        /// Flies every node to discardEndPos while shrinking to endScale, then resets the nodes and
        /// raises OnMemberSwapCardsEnd.
        /// </summary>
        public void ShowDiscardCardsAni()
        {
            float animTime = 0.75f;
            // DOMove works in world space, matching discardEndPos, which is given as a world
            // position rather than a local one.
            myCardNode.DOMove(discardEndPos, animTime).SetEase(Ease.OutQuart);
            leftCardNode.DOMove(discardEndPos, animTime).SetEase(Ease.OutQuart);
            rightCardNode.DOMove(discardEndPos, animTime).SetEase(Ease.OutQuart);
            oppositeCardNode.DOMove(discardEndPos, animTime).SetEase(Ease.OutQuart);
            myCardNode.DOScale(endScale, animTime);
            oppositeCardNode.DOScale(endScale, animTime);
            rightCardNode.DOScale(endScale, animTime);
            // All eight tweens share one duration, so this one completion stands for the whole
            // animation and the end event is sent once.
            leftCardNode.DOScale(endScale, animTime).onComplete = () =>
            {
                ResetCardNodeState();
                EventCenter.Instance.SendEvent(TableLogicEvent.OnMemberSwapCardsEnd);
            };
        }
        public void OnPointerClock_Handler(GameObject go, PointerEventData eventData)
        {
            // Outside the discard phase a click on a local card changes nothing.
            if (swapState != swapStateDiscard) return;
            idnexCards = go.GetComponent<DDZBigBangCardEndComponent>();
            // Flips the highlight of the clicked card, then recounts so willGetCard, the count
            // text and the get-cards button stay in step.
            if (idnexCards._selectBg.gameObject.activeSelf)
            {
                idnexCards.ShowSelectBg(false);
            }
            else
            {
                idnexCards.ShowSelectBg(true);
            }
            CheckSelectCard();
        }
    }
}
