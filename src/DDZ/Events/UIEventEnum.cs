namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UIEventEnum
    {
        public const int Event_Hall_LuckyHunt = 800001478;
        public const int Event_Hall_LuckyHuntGuideReward = 800001468;
        public const int Event_Hall_LuckyHuntHideRedPointTips = 800001469;
        public const int Event_Hall_LuckyHuntOpenBox = 300402;
        public const int Event_Hall_LuckyHuntTipsShowGuide = 800001471;
    }
}
