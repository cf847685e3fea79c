namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventId_Tuokai
    {
        public const int TUOKAI_SHARETABLE_TIP = 800001051;
    }
}
