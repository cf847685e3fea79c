namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EGameUI
    {
        public const int CLOSE_UPGRADEUI = 800000203;
        public const int SHOW_TIMELIMITEDTASK_GAME = 800000204;
    }
}
