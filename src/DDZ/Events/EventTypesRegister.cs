namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventTypesRegister
    {
        public const int OpenStoreWinds = 800001116;
        public const int UpdateCoin = 1100;
    }
}
