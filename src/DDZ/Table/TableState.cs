namespace DDZ.Table
{
    /// <summary>
    /// The server's table states of a gandengyan table (stat.state), in the order a hand goes through them:
    /// ready, deal, play, the round's close and the game's end; the seat panels switch on these numbers.
    /// </summary>
    public static class TableState
    {
        public const int TABLE_STAT_GDY_READY_GAME = 10;
        public const int TABLE_STAT_GDY_TRADE = 12;
        public const int TABLE_STAT_GDY_PLAY = 20;
        public const int TABLE_STAT_GDY_CL = 21;
        public const int TABLE_STAT_GDY_GAMEEND = 198;
    }
}
