namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
