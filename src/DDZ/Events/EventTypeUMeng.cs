namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventTypeUMeng
    {
        public const int Game_Guide_Doushen_Show = 800001109;
    }
}
