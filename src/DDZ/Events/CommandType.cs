namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CommandType
    {
        public const int SELECT_PERSONINFO_DECORATION_TAB = 800000030;
        public const int UPDATE_USER = 800000031;
    }
}
