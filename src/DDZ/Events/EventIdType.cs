namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventIdType
    {
        public const int TABLE_CLEAN_SNIPER_EFFECT = 800001047;
    }
}
