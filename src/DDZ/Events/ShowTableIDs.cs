namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ShowTableIDs
    {
        public const int GUIDE_RETURN_FAKE_TABLE = 800001437;
    }
}
