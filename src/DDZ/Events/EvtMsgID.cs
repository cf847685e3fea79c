namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EvtMsgID
    {
        public const int GUIDE_NEED_CHANGE = 800001121;
    }
}
