namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class PDKUIEvent
    {
        public const int PDK_GUIDE_SEND_CARDS = 150002;
        public const int PDK_SETGUIDECARDS = 150005;
    }
}
