namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EGameUI
    {
        public const int CLOSE_UPGRADEUI = 800000203;
        public const int SHOW_TIMELIMITEDTASK_GAME = 800000204;
    }
}
