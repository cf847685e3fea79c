namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZ_Message
    {
        public const int RESPONSE_UPDATE_CHIP = 800000106;
    }
}
