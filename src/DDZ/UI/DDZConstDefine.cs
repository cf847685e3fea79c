namespace DDZ.UI
{
    /// <summary>
    /// Constants of the card tables.
    /// </summary>
    public static class DDZConstDefine
    {
        /// <summary>
        /// Logical seats of a three-player table, as the tables hand them to
        /// TableManager.SetPlayerTableSeatData: 1001 this player, 1002 the left, 1003 the right.
        /// </summary>
        public static class LogicSeatId
        {
            public const int MyPlayerSeatId = 1001;
            public const int LeftPlayerSeatId = 1002;
            public const int RightPlayerSeatId = 1003;
        }
    }
}
