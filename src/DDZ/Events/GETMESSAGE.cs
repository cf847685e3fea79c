namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GETMESSAGE
    {
        public const int PAY_ORDER = 1303;
    }
}
