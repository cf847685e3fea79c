using System.Collections;
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL
    {
        // central_card: the drawn cards and the order the seats take them in.
        private TableCallCentralCard centralCardMsgResult;
        private int newCard;
        private List<int> cardList;
        private bool isPeekCard;
        private bool noPlayTip;
        private bool peekSuccess;
        private List<int> drawSequence;
        private List<int> handCards;
        private int trunCount;
        private int trunIndex;
        private int remainCard;
        private float waitSecs;
        private bool isTablePeekCard;
        private int lastPeek;
        // player_game_win: my own win, settled once its animation has played.
        private TableCallGameWin gameWin_player;

        /// <summary>
        /// Deals remainCard cards in trunCount rounds over drawSequence, one card a step, each step
        /// waitSecs after the one before and the first after delay. An entry above 10 is the seat
        /// that takes the centre card (the entry less 10); when that seat is mine and the card is
        /// peeked, the peek plays instead of the deal, and isTablePeekCard and lastPeek (its step)
        /// are set before the first yield, for the hold the caller works out.
        /// </summary>
        private IEnumerator DrawNewCard(float waitSecs, float delay)
        {
            var manager = MonoSingleton<GDYManager_XL>.Instance;
            int step = 0;
            for (trunIndex = 0; trunIndex < trunCount && remainCard > 0; trunIndex++)
            {
                foreach (int entry in drawSequence)
                {
                    if (remainCard <= 0)
                        break;
                    step++;
                    remainCard--;
                    bool isCenterCard = entry > 10;
                    int seatId = isCenterCard ? entry - 10 : entry;
                    float at = delay + (step - 1) * waitSecs;
                    if (seatId == manager.mySeatId)
                    {
                        if (isPeekCard && isCenterCard)
                        {
                            isTablePeekCard = true;
                            lastPeek = step;
                            StartCoroutine(ShowCuoPai(newCard, peekSuccess, at));
                        }
                        else
                        {
                            StartCoroutine(DealCentralCard(handCards, newCard, at));
                        }
                    }
                    else if (seatId == manager.leftSeatId)
                    {
                        tipCom.leftSeatCard += 1;
                        StartCoroutine(SendOtherCard(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, at, tipCom.leftSeatCard, 3));
                    }
                    else if (seatId == manager.rightSeatId)
                    {
                        tipCom.rightSeatCard += 1;
                        StartCoroutine(SendOtherCard(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, at, tipCom.rightSeatCard, 1));
                    }
                    else if (seatId == manager.oppositeSeatId)
                    {
                        tipCom.oppositeSeatCard += 1;
                        StartCoroutine(SendOtherCard(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, at, tipCom.oppositeSeatCard, 2));
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// The hold after a draw is over: the no-play tip shows if the draw asked for it, and the
        /// message queue moves on.
        /// </summary>
        private void PeekCardFinish(object[] callbackParams)
        {
            if (noPlayTip)
            {
                bottomCom.ShowNoPlayTip();
            }
            canNext = true;
        }

        /// <summary>
        /// My early win has played its animation: it is settled, which moves the queue on.
        /// </summary>
        private void PlayerGameWinDelayFinish(object[] callbackParams)
        {
            StartCoroutine(GameWinHandler(gameWin_player, false));
        }
    }
}
