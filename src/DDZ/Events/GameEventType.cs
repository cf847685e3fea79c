namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameEventType
    {
        public const int ChangeBgFromShareTemp = 800001231;
        public const int ClearBgKindId = 800001232;
        public const int LeaveMatching = 800001233;
        public const int RefreshTableBg = 800001234;
        public const int Set2DTableVisible = 800001235;
        public const int ShowMatchingBG = 800001236;
        public const int ShowMatchingLocalBG = 800001237;
        public const int SwitchTableBg = 800001238;
        public const int TableBgChanged = 800001239;
        public const int TableCloth = 800001240;
        public const int TableClothOver = 800001241;
    }
}
