/*
 * Client-side helpers for the endgame card mode. StartEndGame and SendCardEndGame build "dizhu"
 * requests and send them, and CanPlayCard asks CardUtil for the valid groups and takes the first
 * one. GetStreakList turns selected card ids into rank names through _READABLE_CARD_MAP and marks
 * which ranks of the run order are present. It then finds the longest run of at least five
 * consecutive ranks and returns, for each rank in that run, the position of one selected card.
 */
using DDZ;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;

namespace DDZ
{
    public class EndGameMgr : Singleton<EndGameMgr>
    {
        /// <summary>
        /// Keys are card ids as strings. Each id below 52 maps to the rank at id mod 13 in the
        /// order A, 2 … K; for example, 27 mod 13 = 1 gives "2". Ids 52 and 53 map to the two
        /// jokers, and GetReadableList drops any id outside 0–53.
        /// </summary>
        public Dictionary<string, string> _READABLE_CARD_MAP = new Dictionary<string, string>
        {
            { "0", "A" }, { "1", "2" }, { "2", "3" }, { "3", "4" }, { "4", "5" }, { "5", "6" }, { "6", "7" },
            { "7", "8" }, { "8", "9" }, { "9", "10" }, { "10", "J" }, { "11", "Q" }, { "12", "K" },
            { "13", "A" }, { "14", "2" }, { "15", "3" }, { "16", "4" }, { "17", "5" }, { "18", "6" }, { "19", "7" },
            { "20", "8" }, { "21", "9" }, { "22", "10" }, { "23", "J" }, { "24", "Q" }, { "25", "K" },
            { "26", "A" }, { "27", "2" }, { "28", "3" }, { "29", "4" }, { "30", "5" }, { "31", "6" }, { "32", "7" },
            { "33", "8" }, { "34", "9" }, { "35", "10" }, { "36", "J" }, { "37", "Q" }, { "38", "K" },
            { "39", "A" }, { "40", "2" }, { "41", "3" }, { "42", "4" }, { "43", "5" }, { "44", "6" }, { "45", "7" },
            { "46", "8" }, { "47", "9" }, { "48", "10" }, { "49", "J" }, { "50", "Q" }, { "51", "K" },
            { "52", "joker" }, { "53", "JOKER" },
        };

        /// <summary>
        /// Rank order used for runs, from 3 up to A. 2 and the jokers are not in it, so they never
        /// join a run.
        /// </summary>
        public List<string> STREAKABLE = new List<string> { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };


        // 发送开特牌请求
        public void StartEndGame(int roundNum)
        {
            var data = QMessageTools.GetBaseSendPackage<EndgameStartSendVo>("dizhu", "endgame_start");

            EndgameStartSendVo baseSendActionVoImpl = data.@params as EndgameStartSendVo;

            baseSendActionVoImpl.roundNum = roundNum;

            // This method always sends isHelp as false.
            baseSendActionVoImpl.isHelp = false;

            QMsgService.Instance.SendMsg(data);
        }

        public void SendCardEndGame(List<int> cards)
        {
            var data = QMessageTools.GetBaseSendPackage<EndgameCardSendVo>("dizhu", "endgame_card");

            EndgameCardSendVo baseSendActionVoImpl = data.@params as EndgameCardSendVo;

            baseSendActionVoImpl.cards = cards;

            QMsgService.Instance.SendMsg(data);
        }

        public bool CanPlayCard(List<CardInfo> selectedCards, List<CardInfo> latestPlayedCard, out List<CardInfo> finalCardsList)
        {
            List<CardGroup> playableCardsGroups = DDZ.CardUtil.GetAllValidCardGroupList(selectedCards, latestPlayedCard);
            // A null or empty list means there is no legal play: the out list is null and the
            // result is false.
            if (playableCardsGroups == null || playableCardsGroups.Count == 0)
            {
                finalCardsList = null;
                return false;
            }
            else
            {
                // Only the first group that CardUtil returns is played; any other valid groupings
                // are ignored.
                finalCardsList = playableCardsGroups[0].CardList;
                return true;
            }
        }

        /// <summary>
        /// 选牌之后处理连子类型的选择
        /// </summary>
        /// <param name="selectedCards">选择的卡牌中文值</param>
        /// <param name="selectedCardIndexs">选择的卡牌序号</param>
        /// <returns>结算的卡牌序号</returns>
        public List<int> GetStreakList(List<int> selectedCards, List<int> selectedCardIndexs)
        {
            // 筛选并转换值是中文
            var tmp = GetReadableList(selectedCards);

            // 归集
            var maps = groupby(tmp);

            List<bool> tmpa = new List<bool>();

            for(int i = 0; i < STREAKABLE.Count; i++)
            {
                // tmpa[i] records whether the rank at position i of CardTransfer.STREAKABLE
                // appears among the selected cards. Only presence matters here, not how many
                // copies there are.
                tmpa.Add(maps.ContainsKey(CardTransfer.STREAKABLE[i]));
            }

            // 顺子
            List<int> stx = new List<int>();
            int beginsx = -1;
            int endsx = -1;

            for(int i = 0; i < tmpa.Count; i++)
            {
                if (tmpa[i])
                {
                    if (-1 == beginsx)
                    {
                        beginsx = i;
                    }
                    endsx = i;
                    // A run that reaches the last position has no false entry after it, so it is
                    // closed here. The test endsx - beginsx >= 4 means the run spans at least five
                    // ranks.
                    if (i == tmpa.Count - 1 && -1 != beginsx && -1 != endsx && endsx - beginsx >= 4)
                    {
                        stx.Add(beginsx);
                        stx.Add(endsx);
                    }
                }
                else
                {
                    // A false entry closes the current run, which is kept only if it spans five or
                    // more ranks, e.g. begin 2 and end 6.
                    if (-1 != beginsx && -1 != endsx && endsx - beginsx >= 4)
                    {
                        stx.Add(beginsx);
                        stx.Add(endsx);
                    }
                    beginsx = -1;
                    endsx = -1;
                }
            }

            // 转换序号
            List<int> rt = new List<int>();

            if(stx.Count == 0)
            {
                return rt;
            }

            // stx holds begin/end pairs in order. The widest pair wins, and a tie keeps the
            // earlier pair because the test is strict. For example, tmpa true at 0–4 and at 6–11
            // gives pairs (0,4) and (6,11), and (6,11) is chosen.
            int rtbx = stx[0];
            int rtex = stx[1];

            for(int i = 2; i < stx.Count; i += 2)
            {
                if(stx[i+1] - stx[i] > rtex - rtbx)
                {
                    rtbx = stx[i];
                    rtex = stx[i + 1];
                }
            }

            for(int i = rtbx; i <= rtex; i++)
            {
                // For each rank in the run, only the first matching selected card is taken. Extra
                // copies of a rank stay out, so the result holds at most one index per rank, in
                // rank order.
                for(int j = 0; j < tmp.Count; j++)
                {
                    if (tmp[j].Equals(STREAKABLE[i]))
                    {
                        rt.Add(selectedCardIndexs[j]);
                        break;
                    }
                }
            }

            return rt;
        }

        /// <summary>
        /// 取中文值
        /// </summary>
        /// <param name="cardList">卡牌序号</param>
        /// <returns>对应中文值</returns>
        List<string> GetReadableList(List<int> cardList)
        {
            List<string> readableList = new List<string>(); 
            for (int i = 0; i < cardList.Count; i++)
            {
                string index = cardList[i].ToString();
                if(_READABLE_CARD_MAP.ContainsKey(index))
                {
                    readableList.Add(_READABLE_CARD_MAP[index]);
                }
            }

            return readableList;
        }

        /// <summary>
        /// Counts how often each rank name occurs; GetStreakList only checks which keys exist.
        /// </summary>
        Dictionary<string, int> groupby(List<string> deckCards)
        {
            Dictionary<string, int> recorder = new Dictionary<string, int>();

            for (int i = 0; i < deckCards.Count; i++)
            {
                var card = deckCards[i];

                if (recorder.ContainsKey(card))
                {
                    recorder[card] += 1;
                }
                else
                {
                    recorder[card] = 1;
                }
            }

            return recorder;
        }
    }
}
