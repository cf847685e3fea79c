namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameMsgDefine
    {
        public const int DefendingAnchorDonateNotify = 104102;
        public const int DefendingAnchorDonateRes = 104103;
        public const int DefendingAnchorUserInfoNotify = 104104;
        public const int LoadMainView = 800001246;
        public const int ZhongchuDouyinStoreView = 800001247;
    }
}
