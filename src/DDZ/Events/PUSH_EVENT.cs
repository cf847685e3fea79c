namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class PUSH_EVENT
    {
        public const int CHECK_SIGNINFRESH_FINISHED = 800001419;
    }
}
