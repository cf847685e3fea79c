namespace DDZ
{
    /// <summary>
    /// The run-fast table's phases (stat.state) as its top bar reads them: 10 waiting, 40 matching,
    /// 18 the start, 20 play.
    /// </summary>
    public static class TableConstDefine
    {
        public const int STAT_WAITPLAYER = 10;
        public const int STAT_READY = 40;
        public const int STAT_START = 18;
        public const int STAT_PLAY = 20;
    }
}
