/*
 * Base table helper that holds the current played cards and each seat's hand, and turns drag
 * gestures on the bottom hand into card selection. PokerCard handlers write the static
 * CardSelStartIdx, CardSelEndIdx and CardSelEnd. Update reads them each frame, marking cards
 * within the SortIndex range as selecting and toggling their selected state once the drag ends.
 * GetSelectedCards reports the server numbers of selected cards, and Clear resets the drag state
 * and destroys the hand card objects.
 */
using System.Collections.Generic;
using QFramework;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class TableTools : MonoBehaviour  
    {
        /// <summary>
        /// 当前的出牌
        /// </summary>
        public List<int> curOutCards;
        /// <summary>
        /// 各个玩家的手牌
        /// </summary>
        public Dictionary<CanjuMgr.PlayerPos, List<PokerCard>> handCards;

        public static int CardSelStartIdx { get; set; }
        public static int CardSelEndIdx { get; set; }
        public static bool CardSelEnd { get; set; }
        public bool IsGameStarted { get; set; }
        /// <summary>
        /// Fills handCards with an empty list for each of the four seats, so the Down lookups in
        /// Update and GetSelectedCards find a key.
        /// </summary>
        public TableTools()
        {
            curOutCards = new List<int>();
            Dictionary<CanjuMgr.PlayerPos, List<PokerCard>> handCards = new Dictionary<CanjuMgr.PlayerPos, List<PokerCard>>();
            handCards.Add(CanjuMgr.PlayerPos.Down, new List<PokerCard>());
            handCards.Add(CanjuMgr.PlayerPos.Right, new List<PokerCard>());
            handCards.Add(CanjuMgr.PlayerPos.Up, new List<PokerCard>());
            handCards.Add(CanjuMgr.PlayerPos.Left, new List<PokerCard>());
            this.handCards = handCards;
        }
     
        protected void Awake()
        {
            // -1 means no drag is in progress; these values are static, so every table instance
            // shares them.
            CardSelStartIdx = -1;
            CardSelEndIdx = -1;
            CardSelEnd = false;
        }
        protected virtual void Update()
        {
            if (CardSelStartIdx != -1 && CardSelEndIdx != -1)
            {
                var min = Mathf.Min(CardSelStartIdx, CardSelEndIdx);
                var max = Mathf.Max(CardSelStartIdx, CardSelEndIdx);

                var list = handCards[CanjuMgr.PlayerPos.Down];
                for (int i = 0; i < list.Count; ++i)
                {
                    // The range is inclusive and order-free: dragging from SortIndex 5 back to 2
                    // marks cards 2, 3, 4 and 5.
                    var selecting = list[i].SortIndex >= min && list[i].SortIndex <= max;
                    list[i].cardClickable.SetSelecting(selecting);
                }

                // Only the end is reset, so the start survives while the pointer is held and the
                // next enter event recomputes the range.
                CardSelEndIdx = -1;
              
            }
            if (CardSelEnd)
            {
                var list = handCards[CanjuMgr.PlayerPos.Down];
                for (int i = 0; i < list.Count; ++i)
                {
                    var clickable = list[i].cardClickable;
                    if (clickable.IsSelecting())
                    {
                        // Toggles rather than sets, so dragging across already selected cards
                        // deselects them.
                        list[i].cardClickable.SetSelected(!clickable.IsSelected(),true);
                    }
                    list[i].cardClickable.SetSelecting(false);
                }
                CardSelEnd = false;
            }
        }

        public List<int> GetSelectedCards()
        {
            var cardNumSelected = new List<int>();
            var list = handCards[CanjuMgr.PlayerPos.Down];
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].cardClickable.IsSelected())
                {
                    cardNumSelected.Add(list[i].cardInfo.ServerNum);
                }
            }

            return cardNumSelected;
        }

        public void Clear()
        {
            CardSelStartIdx = -1;
            CardSelEndIdx = -1;
            CardSelEnd = false;
            curOutCards.Clear();
            // Only the lists are emptied and the seat keys stay, so the dictionary lookups keep
            // working after Clear.
            foreach (var pokerCards in handCards.Values)
            {
                foreach (var pokerCard in pokerCards)
                {
                    Destroy(pokerCard.gameObject);
                }
                pokerCards.Clear();
            }
        }
    }
}
