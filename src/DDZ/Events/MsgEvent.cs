namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MsgEvent
    {
        public const int MatchRoom_SigninFee = 800001323;
    }
}
