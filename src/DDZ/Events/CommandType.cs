namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CommandType
    {
        public const int SELECT_PERSONINFO_DECORATION_TAB = 800000030;
        public const int UPDATE_USER = 800000031;
    }
}
