namespace DDZ
{
    public static class CardConstant
    {
        /// <summary>The seat positions of a table, as the tables and their effects number them (1001 is the player).</summary>
        public enum SeatPosition
        {
            MY_SELF = 1001,
            LEFT_PERSON = 1002,
            RIGHT_PERSON = 1003,
            FRONT_PERSON = 1004,
        }

        /// <summary>The kind of table; only the match (arena) table is told apart, by GameCommon.IsTableType_Arena.</summary>
        public enum TABLE_TYPE
        {
            TABLE_TYPE_MATCH,
        }
    }
}
