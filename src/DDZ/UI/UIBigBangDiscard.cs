/*
 * Shows each seat's discarded cards in a four-seat layout under objNode. initView finds the four
 * seat nodes and their ImageNotDiscard markers, and initDiscardDetail supplies the card prefab.
 * initDiscardCard reads DDZBigBangManager's discard lists, maps each list to a seat, fills that
 * seat's card slots and parks the panel off-screen. SetSelfState moves the panel into view only
 * after initDiscardCard has set isInited, and resetPos parks it again. The card prefab must be
 * supplied before any seat needs more cards than it has slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBigBangDiscard : UIBaseView
    {
        private Transform leftDiscard;
        private Transform selfDiscard;
        private Transform rightDiscard;
        private Transform upDiscard;

        private Transform leftNotDiscard;
        private Transform selfNotDiscard;
        private Transform rightNotDiscard;
        private Transform upNotDiscard;

        private GameObject _cardPrefab;

        public Transform gameObj;

        public bool isInited = false;

        public override void initView()
        {
            gameObj = transform.Find("objNode").transform;
            leftDiscard = transform.Find("objNode/left").transform;
            selfDiscard = transform.Find("objNode/self").transform;
            rightDiscard = transform.Find("objNode/right").transform;
            upDiscard = transform.Find("objNode/up").transform;

            leftNotDiscard = leftDiscard.Find("ImageNotDiscard").transform;
            selfNotDiscard = selfDiscard.Find("ImageNotDiscard").transform;
            rightNotDiscard = rightDiscard.Find("ImageNotDiscard").transform;
            upNotDiscard = upDiscard.Find("ImageNotDiscard").transform;
        }


        public void initDiscardDetail(GameObject _discardDetailPrefab)
        {
            _cardPrefab = _discardDetailPrefab;
        }

        /// <summary>
        /// Park position: x 10001 moves the panel far outside the visible area without deactivating
        /// it.
        /// </summary>
        private Vector3 hidePos = new Vector3(10001, 0f, 0f);

        /// <summary>
        /// Acts only when state is true and the view is initialized; false does nothing. x is 76
        /// minus half the panel width, so a 400-wide panel gives 76 − 200 = −124. The width comes
        /// from the layout rebuild in initDiscardCard.
        /// </summary>
        public void SetSelfState(bool state)
        {
            if (state)
            {
                if (isInited)
                {
                    var width = gameObj.GetComponent<RectTransform>().rect.width * 0.5f;
                    width = 76f - width;
                    gameObj.localPosition = new Vector3(width, 0f, 0f);
                }
            }
        }

        public void resetPos()
        {
            gameObj.localPosition = hidePos;
        }

        public void initDiscardCard()
        {
            // Runs initView on first use, so this method also works when the view's nodes have not
            // been found yet.
            if (selfNotDiscard == null)
            {
                initView();
            }

            // List index i is seat i + 1, so index 0 is seat 1. A list whose seat matches none of
            // the four seat ids is skipped.
            for (var i = 0; i < MonoSingleton<DDZBigBangManager>.Instance.discardCard.Count; i++)
            {
                var seatId = i + 1;
                var cards = MonoSingleton<DDZBigBangManager>.Instance.discardCard[i];
                if (seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId)
                {
                    // The marker shows only when the seat discarded nothing.
                    selfNotDiscard.gameObject.SetActive(cards.Count == 0);
                    initPlayerDiscard(selfDiscard, cards);
                }
                else if (seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId)
                {
                    leftNotDiscard.gameObject.SetActive(cards.Count == 0);
                    initPlayerDiscard(leftDiscard, cards);
                }
                else if (seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId)
                {
                    rightNotDiscard.gameObject.SetActive(cards.Count == 0);
                    initPlayerDiscard(rightDiscard, cards);
                }
                else if (seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId)
                {
                    upNotDiscard.gameObject.SetActive(cards.Count == 0);
                    initPlayerDiscard(upDiscard, cards);
                }
            }

            // Forces the layout now so the panel's rect width is current when SetSelfState reads
            // it. Then the panel is parked off-screen and isInited lets SetSelfState move it.
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObj.gameObject.GetComponent<RectTransform>());
            gameObj.localPosition = hidePos;
            isInited = true;
        }

        /// <summary>
        /// A seat node's first two children are not card slots; cards go into children from index 2
        /// on. Existing slots are reused, and extra cards are made from _cardPrefab at half scale.
        /// For example, with 5 children and 4 cards, cards 0–2 reuse children 2–4 and card 3 is a
        /// new instance. Slots beyond the card count stay hidden from HidePlayerDiscard.
        /// </summary>
        public void initPlayerDiscard(Transform _transform, List<int> cards)
        {
            HidePlayerDiscard(_transform);
            var childCount = _transform.childCount;
            Transform card;
            for (var i = 0; i < cards.Count; i++)
            {
                card = null;
                if (i + 2 < childCount)
                {
                    card = _transform.GetChild(i + 2);
                    card.gameObject.SetActive(true);
                }
                else
                {
                    card = Object.Instantiate(_cardPrefab, _transform).transform;
                    card.LocalNormalize();
                    card.localScale *= 0.5f;
                }


                // The card component already on a reused card object is kept; one is added only
                // when none exists.
                var tmp = card.gameObject.GetComponent<DDZBigBangCardEndComponent>();
                if (tmp == null)
                {
                    tmp = card.gameObject.AddComponent<DDZBigBangCardEndComponent>();
                }
                // Each card is set from its server number, and SetDizhuShow, SetAnDizhuShow and
                // SetGrayShow are all called with false, so reused cards carry no markers from an
                // earlier fill.
                tmp.SetCardInfoByServerNum(cards[i],false);
                tmp.SetDizhuShow(false);
                tmp.SetAnDizhuShow(false);
                tmp.SetGrayShow(false);
            }
        }

        public void HidePlayerDiscard(Transform _transform)
        {
            // Deactivates every child from index 2 on; a node with two or fewer children has
            // nothing to hide.
            for (int i = 0; i < _transform.childCount - 2; i++)
            {
                _transform.GetChild(i + 2).gameObject.SetActive(false);
            }
        }
    }
}
