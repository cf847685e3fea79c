namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class UIEventEnum
    {
        public const int Event_Hall_LuckyHunt = 800001467;
        public const int Event_Hall_LuckyHuntGuideReward = 800001468;
        public const int Event_Hall_LuckyHuntHideRedPointTips = 800001469;
        public const int Event_Hall_LuckyHuntOpenBox = 800001470;
        public const int Event_Hall_LuckyHuntTipsShowGuide = 800001471;
    }
}
