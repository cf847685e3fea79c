namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LocalSocketEvent
    {
        public const int NewGameNotice = 1311;
        public const int PlayCardRequest = 20203;
        public const int QuickStartError = 1312;
        public const int Reconnent2Lobby = 800001276;
        public const int RefreshMyChipInfo = 1100;
        public const int ReturnFakeTable = 800001277;
        public const int UpdateSelectedCad = 60001;
    }
}
