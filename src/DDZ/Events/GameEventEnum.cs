namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameEventEnum
    {
        public const int ChangeMyDecoration = 4206;
        public const int LOBBY_DECORATION_CHANGE = 4206;
        public const int NeedReplayActionList = 15004;
        public const int TableAboutUsingProp = 4011;
    }
}
