namespace DDZ.UI
{
    /// <summary>
    /// Table states the guide tables hand to their seat, tip, top and bottom panels: the server's
    /// table states that those panels switch on, as the playing tables pass them.
    /// </summary>
    public static class Operation
    {
        public const int EAE_NULL = 10;
        public const int EAE_WAITATLEFT = 11;
        public const int EAE_WAITATLEFTBET = 12;
        public const int EAE_WAITATRIGHT = 13;
        public const int EAE_WAITATRIGHTBET = 14;
        public const int EAE_ASCERTAINDIZHU = 20;
        public const int EAE_SELFGAMEQUITED = 199;
        public const int GDY = DDZ.Table.TableState.TABLE_STAT_GDY_PLAY;
    }
}
