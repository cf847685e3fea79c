/*
 * Bridges CardInfo lists to integer-based tip search: CardTipSimTransfer turns cards into
 * ServerNum lists, asks FollowTipsHandler.Instance for all follow tips against the top cards, and
 * maps each returned number list back to the player's own CardInfo objects. TestTopCard holds
 * fixed ServerNum lists and a counter in static fields, set once by its static constructor;
 * NewFollow is an empty component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CardTipSimTransfer
    {
        public static List<List<CardInfo>> GetFollowTips(List<CardInfo> myCards, List<CardInfo> topCards)
        {
            var simNums = FollowTipsHandler.Instance.GetAllTips(GetServerNums(myCards), GetServerNums(topCards));
            return TransIntRetToCi(simNums, myCards);
        }

        public static List<int> GetServerNums(List<CardInfo> cardInfos)
        {
            // Keeps input order, so the i-th number belongs to the i-th card.
            List<int> ret = new List<int>();
            foreach (var c in cardInfos)
            {
                ret.Add(c.ServerNum);
            }
            return ret;
        }

        public static List<List<CardInfo>> TransIntRetToCi(List<List<int>> srvNumRet,List<CardInfo> myCards)
        {
            List<List<CardInfo>> ret = new List<List<CardInfo>>();
            foreach (List<int> intRet in srvNumRet)
            {
                List<CardInfo> cL = new List<CardInfo>();
                // Each number adds every card in myCards with that ServerNum: a number missing
                // from myCards adds nothing, and one repeated in the tip adds its card again.
                foreach (var o in intRet)
                {
                    foreach (var card in myCards)
                    {
                        if (card.ServerNum == o)
                        {
                            cL.Add(card);
                        }
                    }
                }
                ret.Add(cL);
            }

            return ret;
        }
    }

    public class NewFollow : MonoBehaviour
    {

    }

    public class TestTopCard
    {
        public static List<List<int>> topCardsL;
        public static int groupCount;
        
        static TestTopCard()
        {
            topCardsL = new List<List<int>>()
            {
                new List<int>(){2},//single
                new List<int>(){2,15},//pair
                new List<int>(){2,15,28},
                new List<int>(){2,15,28,3},
                new List<int>(){2,15,28,3,16},
                new List<int>(){2, 3, 4, 5, 6},
                new List<int>(){2,15,28,3,16,29},
                new List<int>(){2,15,28,3,16,29, 4, 5},
                new List<int>(){2,15,28,3,16,29, 4,17, 5, 18},
                new List<int>(){2,15, 28, 41},
                new List<int>(){2,15,28,41, 3, 4},
                new List<int>(){2,15,28,41, 3,16, 4, 17}
            };
            groupCount = 0;
        }
    }
}
