/*
 * Computes suggested plays that can beat the cards just played, running the search on a worker
 * thread driven by a Unity coroutine. Tips waits for any earlier run, copies its arguments into
 * static fields, resets allTips and starts THTips, then yields each frame until THTips clears
 * isRunning. THTips picks a search by the played type, fills allTips from the unlocked cards, then
 * appends locked groups that can beat the play. All state is static and shared, so runs are
 * serialized and allTips holds the latest result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;



namespace DDZ
{
    public class DDZSuperGuanEggCardHelperIE
    {
        /// <summary>
        /// Read by callers once Tips finishes; each inner list is one suggested set of cards, with
        /// search results first and qualifying locked groups after them.
        /// </summary>
        public static List<List<int>> allTips;

        static List<int> _unLockedCards;
        static List<List<int>> _lockedGroupCards;
        static List<int> _upcards;
        static int _outedCardType;
        static bool _outedIsTonghua;
        /// <summary>
        /// Cleared only by THTips as its last step; the coroutine polls it to learn the worker is
        /// done.
        /// </summary>
        static bool isRunning;
        static Thread runningTh;
        static int _fengRenPeiNum;
        public static IEnumerator Tips(List<int> unLockedCards, List<List<int>> lockGroupCards, List<int> upcards, int outedCardType, int fengRenPeiNum, bool isOutCardTongHua)
        {
            // runningTh stays set until the earlier Tips resumes and clears it, which is at least
            // a frame after isRunning drops, so checking both keeps a new run from starting during
            // that gap.
            while (isRunning || runningTh != null)
                yield return null;
            // Claimed right away so another Tips call in the same frame keeps waiting.
            isRunning = true;
            yield return null;
            _unLockedCards = unLockedCards;
            _lockedGroupCards = lockGroupCards;
            _upcards = upcards;
            _outedCardType = outedCardType;
            _outedIsTonghua = isOutCardTongHua;
            _fengRenPeiNum = fengRenPeiNum;

            // Reset so anything reading allTips during the run sees an empty list, not the
            // previous result; played types with no case below leave it empty.
            allTips = new List<List<int>>();

            isRunning = true;

            runningTh = new Thread(new ThreadStart(THTips));
            runningTh.Start();

            while (isRunning)
                yield return null;
            runningTh = null;
        }

        static void THTips()
        {
            Dictionary<int, List<int>> cardsInfo;
            Dictionary<int, int> cardsSum;
            List<int> cards_tonghua;
            DDZSuperGuanEggCardHelperVersion2.GetCardsInfo(_unLockedCards, _fengRenPeiNum, out cardsInfo, out cardsSum, out cards_tonghua);
            // When the played cards are tonghua, type 15 is passed in place of the played type to
            // get their value.
            int upcardvalue = DDZSuperGuanEggCardHelperVersion2.GetTopCardsValue(_upcards, _outedIsTonghua ? 15 : _outedCardType, _fengRenPeiNum);
            // Types 1 to 3 and 5 pass only the value to beat; types 6 to 8 also pass how many
            // cards were played.
            switch (_outedCardType)
            {
                case 1: allTips = DDZSuperGuanEggCardHelperVersion2.GetDanTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _fengRenPeiNum); AddLockedCardsToAllTips(1, upcardvalue); break;
                case 2: allTips = DDZSuperGuanEggCardHelperVersion2.GetDuiTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _fengRenPeiNum); AddLockedCardsToAllTips(2, upcardvalue); break;
                case 3: allTips = DDZSuperGuanEggCardHelperVersion2.GetSanzhangTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _fengRenPeiNum); AddLockedCardsToAllTips(3, upcardvalue); break;
                case 5: allTips = DDZSuperGuanEggCardHelperVersion2.GetSanDai2TipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _fengRenPeiNum); AddLockedCardsToAllTips(5, upcardvalue); break;
                case 6: allTips = DDZSuperGuanEggCardHelperVersion2.GetDanShunTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _upcards.Count, _fengRenPeiNum); AddLockedCardsToAllTips(6, upcardvalue); break;
                case 7: allTips = DDZSuperGuanEggCardHelperVersion2.GetShuangShunTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _upcards.Count, _fengRenPeiNum); AddLockedCardsToAllTips(7, upcardvalue); break;
                case 8: allTips = DDZSuperGuanEggCardHelperVersion2.GetSanShunTipBySort(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _upcards.Count, _fengRenPeiNum); AddLockedCardsToAllTips(8, upcardvalue); break;
                case 13:
                    allTips = DDZSuperGuanEggCardHelperVersion2.GetAllZha(_unLockedCards, cardsInfo, cardsSum, cards_tonghua, upcardvalue, _upcards.Count, _fengRenPeiNum, _outedIsTonghua);

                    int upqipais = 0;
                    // The played bomb's type is the baseline each locked bomb is checked against
                    // below.
                    int upcardType, upbombType = DDZSuperGuanEggCardHelper.GetBombType(_upcards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out upqipais, upcardvalue);

                    for (int i = 0; i < _lockedGroupCards.Count; i++)
                    {
                        List<int> lockedcards = _lockedGroupCards[i];
                        DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(lockedcards);
                        int qipais = 0;
                        // upcardType is reused to hold each locked group's type, and the qipais
                        // count it returns is fed to GetBombType for that group.
                        if ((upcardType = DDZSuperGuanEggCardHelper.GetCardType(lockedcards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out qipais, 0)) == 13)
                        {
                            int bombqipais = 0;
                            int bombtype = DDZSuperGuanEggCardHelper.GetBombType(lockedcards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out bombqipais, qipais);

                            // A higher bomb type always wins; on equal type the first card
                            // decides, so a locked 9 against a played 7 is added, while 7 against
                            // 7 is not.
                            if (bombtype > upbombType)
                                allTips.Add(lockedcards);
                            else if (bombtype == upbombType && lockedcards[0] > _upcards[0])
                                allTips.Add(lockedcards);
                        }
                        else if (upcardType == 14)
                        {
                            //王炸总能碾压
                            allTips.Add(lockedcards);
                        }

                    }
                    break;
                default: break;
            }
            // Cleared only after allTips is final, so the coroutine resumes only once every tip,
            // locked groups included, has been added.
            isRunning = false;
        }
        /// <summary>
        /// 把锁定牌组中能压过上家的牌组添加进入所有的Tips列表
        /// </summary>
        static void AddLockedCardsToAllTips(int compareCardType, int upcardvalue)
        {
            // Groups are checked in stored order and appended after the search results; with
            // compareCardType 13 nothing is added here, since bombs are handled inside THTips.
            for (int i = 0; i < _lockedGroupCards.Count; i++)
            {
                List<int> lockedcards = _lockedGroupCards[i];
                DDZSuperGuanEggCardHelper.ConvertServerCardNumToLocal(lockedcards);
                int cardType, upbombType;
                cardType = DDZSuperGuanEggCardHelper.GetCardType(lockedcards, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum, out upbombType, 0);
                // Example: against a played five-card straight (type 6), a higher six-card locked
                // straight is skipped because the counts differ, while a higher locked pair
                // against a played pair (type 2) needs no count check.
                if (compareCardType != 13)//outedCardType不是炸弹情况
                {
                    // Locked bombs (13) and king bombs (14) are always offered against a non-bomb
                    // play. A group of the same type is offered only if the value from GetCardType
                    // is above upcardvalue and, for straights, its length matches the played cards.
                    if (cardType == 13 || cardType == 14 || (cardType == compareCardType && upbombType > upcardvalue && (compareCardType < 6 || lockedcards.Count == _upcards.Count)))
                        allTips.Add(lockedcards);
                }
            }
        }
    }
}
