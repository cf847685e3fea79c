namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GEC
    {
        public static class Jiesuan
        {
            public const int EVENT_OPEN_JIESUAN = 800001132;
        }
        public static class Table
        {
            public const int EVENT_PLAYER_CHAT_DATA_RECEIVE = 3090;
        }
    }
}
