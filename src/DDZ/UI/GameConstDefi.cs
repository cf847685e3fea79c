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
        /// Seat states (FriendJingdianManager.ST_*), which the seat comments switch on. IDEL is the seat in a hand
        /// (ST_PLAYING): the deal, the landlord's start and a reconnect mid-hand put the seats in it, as the classic
        /// table puts them in 30; a seat's plays show only in it.
        /// </summary>
        public static class PlayerState
        {
            public const int IDEL = 30;
            public const int READY = 20;
        }
    }
}
