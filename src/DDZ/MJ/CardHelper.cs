namespace MJ
{
    public static class CardHelper
    {
        /// <summary>
        /// The GoFast bomb tiers that the table's bomb effects and voices name; the values are the
        /// tiers GoFastCardHelper.GetBombType gives (five of a kind 3, six 5, seven 6, eight 10,
        /// three jokers 7, four jokers 11).
        /// </summary>
        public enum CardType
        {
            CT_DOUBLE_THREE = 3,
            CT_CONTINUE_THREE = 5,
            CT_CONTINUE_FOUR = 6,
            CT_THREE = 7,
            CT_THREE_CONTINUE_FOUR = 10,
            CT_COUPLE_CONTINUE_FOUR = 11,
        }
    }
}
