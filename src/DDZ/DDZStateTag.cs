namespace DDZ
{
    /// <summary>
    /// The GoFast table's states as its top bar switches on them; the numbers are those of
    /// GoFastChipTopComment.updateState (idle 10, deal 18, the round's end 20, play 40).
    /// </summary>
    public static class DDZStateTag
    {
        public const int DDZ_STATE_IDLE = 10;
        public const int DDZ_STATE_DEAL = 18;
        public const int DDZ_STATE_END = 20;
        public const int DDZ_STATE_PLAY = 40;
    }
}
