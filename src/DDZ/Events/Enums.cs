namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Enums
    {
        public static class EventMsg
        {
            public const int CloseJieSuanInfo = 40915;
            public const int KickOutClear = 40922;
            public const int RefreshGameType = 800000228;
            public const int RefreshTableDecoration = 800000229;
            public const int SetTuoGuan = 800000230;
            public const int ShowLockHint = 40913;
            public const int StartGameCards = 40912;
        }
    }
}
