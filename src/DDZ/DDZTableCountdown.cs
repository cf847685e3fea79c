namespace DDZ
{
    /// <summary>
    /// The classic table's countdowns, in seconds, that the seats start their clocks with: 10 to
    /// call and to play, 5 to double, as the sibling seats pass them.
    /// </summary>
    public static class DDZTableCountdown
    {
        public enum TableCountdownTime
        {
            OP_JIABEI = 5,
            OP_CALL = 10,
            OP_OUT_CARD = 10,
        }
    }
}
