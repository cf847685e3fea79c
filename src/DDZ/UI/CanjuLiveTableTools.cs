/*
 * Extends TableTools for the live endgame table. Card selection works on the robot hand (Up) or
 * the player hand (Down), depending on canjuTable.IsRobotTurn. Static members hold round state and
 * the table reference across instances. Update turns drag indices into selection in two stages:
 * cards whose SortIndex lies in the dragged range are marked selecting, and when CardSelEnd is
 * raised every selecting card toggles its selected state. GetSelectedCardsZB then gathers the
 * ServerNum values of the selected cards in the active hand.
 */
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class CanjuLiveTableTools : TableTools
    {

        public static int StartTime { get; set; }
        public static int PlayTime { get; set; }
        public static int PlayCount { get; set; }
        public static float Surpass { get; set; } = 0;
        public static bool IsWin { get; set; } = false;
        /// <summary>
        /// Used by BackToLevelSelectWindow and ReplayLevel, which skip the table when it is null;
        /// selection code expects it set.
        /// </summary>
        public static UITableCanjuLive canjuTable { get; set; }

        public int robotLastOutCardsType = 0;
        public int playerLastOutCardsType = 0;

        public static List<int> playerOriCards = new List<int>();
        public static List<int> robotOriCards = new List<int>();

        public List<int> robotLastOutCards = new List<int>();
        public List<int> playerLastOutCards = new List<int>();


        public static void BackToLevelSelectWindow()
        {
            if (canjuTable != null)
            {
                canjuTable.ClearTable();
            }
            // The table is cleared before its window closes and the level-select window opens.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanjuLive>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLiveLevelSelView>(null, null);
        }

        public static void ReplayLevel()
        {
            if (canjuTable != null)
            {
                canjuTable.Replay();
            }
        }

        public List<int> GetSelectedCardsZB()
        { // ZB就是主播
            List<int> serverIDList = new List<int>();
            // Requires canjuTable to be set, and reads the hand of whichever side is to move.
            var cardList = canjuTable.IsRobotTurn ? handCards[CanjuMgr.PlayerPos.Up] : handCards[CanjuMgr.PlayerPos.Down];
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i].cardClickable.IsSelected())
                {
                    serverIDList.Add(cardList[i].cardInfo.ServerNum);
                }
            }
            return serverIDList;
        }

        protected override void Update()
        {
            // Only the end index is reset, so the range is reapplied whenever a new end arrives:
            // start 3 and end 7 marks SortIndex 3 to 7, and a later end of 1 marks 1 to 3.
            if (CardSelStartIdx != -1 && CardSelEndIdx != -1)
            {
                // 批量选中手牌
                int min = Mathf.Min(CardSelStartIdx, CardSelEndIdx);
                int max = Mathf.Max(CardSelStartIdx, CardSelEndIdx);
                var cardList = canjuTable.IsRobotTurn ? handCards[CanjuMgr.PlayerPos.Up] : handCards[CanjuMgr.PlayerPos.Down];
                for (int i = 0; i < cardList.Count; i++)
                {
                    bool isSelecting = cardList[i].SortIndex >= min && cardList[i].SortIndex <= max ? true : false;
                    cardList[i].cardClickable.SetSelecting(isSelecting);
                }
                CardSelEndIdx = -1;
            }

            // Toggles instead of setting, so dragging over selected cards deselects them; every
            // selecting flag is cleared afterwards.
            if (CardSelEnd)
            {
                var cardList = canjuTable.IsRobotTurn ? handCards[CanjuMgr.PlayerPos.Up] : handCards[CanjuMgr.PlayerPos.Down];
                for (int i = 0; i < cardList.Count; i++)
                {
                    var clickable = cardList[i].cardClickable;
                    if (clickable.IsSelecting())
                    {
                        cardList[i].cardClickable.SetSelected(!clickable.IsSelected());
                    }
                    cardList[i].cardClickable.SetSelecting(false);
                }

                CardSelEnd = false;

                
            }
        }
    }
}
