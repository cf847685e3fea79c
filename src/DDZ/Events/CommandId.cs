namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CommandId
    {
        public const int HAND_BUY_RESULT = 1303;
    }
}
