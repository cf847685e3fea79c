/*
 * Card-type classes for suggesting plays: four-card types score a play by its first card via
 * CARD_SCORE_MAP, the rocket type offers none, and the normal four-card type gathers tips from
 * myCardGroup and wangCard.
 */
using UnityEngine;
using QFramework;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace DDZ
{
    public class CardTypeAAAA : CardTypeBase
    {
        protected override int Priority4(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return SortOnValueCommon(left, right);
        }
        /// <summary>
        /// Reads only the first card, so the list must be non-empty and all its cards are taken to
        /// share one value.
        /// </summary>
        protected override int GetCardValue(List<AllCardInfo> cardInfos)
        {
            return CardTransfer.CARD_SCORE_MAP[cardInfos[0].readableNum];
        }
    }
    public class CardTypeRocket : CardTypeBase
    {
        protected override List<List<AllCardInfo>> GetValidTips()
        {
            return new List<List<AllCardInfo>>();
        }
    }
    
    public class CardTypeAAAAPureLaizi : CardTypeAAAA
    {
        
    }
    public class CardTypeAAAALaizi : CardTypeAAAA
    {
        
    }
    public class CardTypeAAAANormal : CardTypeAAAA
    {
        protected override List<List<AllCardInfo>> GetValidTips()
        {
            List<List<AllCardInfo>> totalTips = new List<List<AllCardInfo>>();
            foreach (var key in myCardGroup.Keys)
            {
                int count = myCardGroup[key].Count;
                // Only groups of exactly four count, and a group whose score merely equals that of
                // topCards[0] does not beat it.
                if (4 == count)
                {
                    if (CardTransfer.CARD_SCORE_MAP[key] > CardTransfer.CARD_SCORE_MAP[topCards[0].readableNum])
                    {
                        totalTips.Add(myCardGroup[key]);
                    }
                }
            }
            // The two wangCard cards are appended last as one tip, whatever the top cards are.
            if (2 == wangCard.Count)
            {
                totalTips.Add(wangCard);
            }
            return totalTips;
        }
    }
    public class CardTypeAAAANormalLaizi : CardTypeAAAA
    {
        
    }
}
