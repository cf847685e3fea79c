namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventType2
    {
        public const int OnRuChangKaChanged = 3003;
    }
}
