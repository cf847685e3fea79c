namespace DDZ.UI
{
    /// <summary>
    /// States of the friends' table, as FriendJingdianManager numbers them.
    /// </summary>
    public static class GameConstDefi
    {
        /// <summary>
        /// Table states (FriendJingdianManager.TABLE_STATE_*).
        /// </summary>
        public static class GameState
        {
            public const int IDEL = 10;
            // Not one of the manager's TABLE_STATE_* numbers.
            public const int READY = 0;
        }

        /// <summary>
        /// Seat states (FriendJingdianManager.ST_*), which the seat comments switch on.
        /// </summary>
        public static class PlayerState
        {
            public const int IDEL = 0;
            public const int READY = 20;
        }
    }
}
