namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TianDiWildCardEventType
    {
        public const int LZAniStop = 800001457;
    }
}
