namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameEventType
    {
        public const int ChangeBgFromShareTemp = 3024;
        public const int ClearBgKindId = 800001232;
        public const int LeaveMatching = 800001233;
        public const int RefreshTableBg = 800001234;
        public const int Set2DTableVisible = 800001235;
        public const int ShowMatchingBG = 3022;
        public const int ShowMatchingLocalBG = 3023;
        public const int SwitchTableBg = 800001238;
        public const int TableBgChanged = 800001239;
        public const int TableCloth = 101001;
        public const int TableClothOver = 101002;
    }
}
