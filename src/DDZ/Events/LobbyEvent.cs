namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LobbyEvent
    {
        public const int Game_Exit_WuWangZha = 800001267;
    }
}
