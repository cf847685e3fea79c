namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCenterDefine
    {
        public const int UpDateBuyCoin = 1100;
        public const int UpdateFuDaiRedPoint = 800000274;
        public const int VillageAnchor_AddOneSheep = 800000275;
        public const int VillageAnchor_Collect = 800000276;
        public const int VillageAnchor_CollectTimes = 800000682;
        public const int VillageAnchor_Collect_Notice = 800000685;
        public const int VillageAnchor_Feed = 800000279;
        public const int VillageAnchor_FeedTimes = 800000683;
        public const int VillageAnchor_Introduction = 800000693;
        public const int VillageAnchor_News = 800000696;
        public const int VillageAnchor_ResetSheepfold = 800000283;
        public const int VillageAnchor_UpDateSelectState = 121002;
        public const int VillageAnchor_UpDateSheepWorth = 800000680;
        public const int VillageAnchor_UpDateSheeps = 800000286;
    }
}
