namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameEventEnum
    {
        public const int ChangeMyDecoration = 4206;
        public const int LOBBY_DECORATION_CHANGE = 4206;
        public const int NeedReplayActionList = 15004;
        public const int TableAboutUsingProp = 4011;
    }
}
