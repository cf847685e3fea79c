namespace DDZ.UI
{
    /// <summary>
    /// States the two-player table hands to its panels' UpdateState, in the numbers of ErDouManager's
    /// table and seat states: 10 before the start, 99 in the queue, 199 after the game, and for the
    /// seats 0 idle, 15 at the start, 30 playing.
    /// </summary>
    public enum TableStateType
    {
        GOLD = 0,
        PRE_START = 10,
        START_SIGNING = 15,
        PLAYING = 30,
        QUEUE_ING = 99,
        READY_DOING = 199,
    }
}
