namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class SocketToUINumber
    {
        public const int SocketStateChg = 1005;
    }
}
