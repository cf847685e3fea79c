namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NotifyEventType
    {
        public const int ChangeMyDecoration = 4206;
    }
}
