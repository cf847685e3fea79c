namespace DDZ
{
    /// <summary>
    /// Seat states of the TALVARIO table, with the numbers of TALVARIOMyPlayerComment's STATE_* constants:
    /// waiting to start 10, busy 12, playing 20, conceded 21.
    /// </summary>
    public static class CommonDefine
    {
        public const int TS_WAITSTART = 10;
        public const int TS_WAITCALL = 12;
        public const int TS_WAITOUT = 20;
        public const int TS_RENSHU = 21;
    }
}
