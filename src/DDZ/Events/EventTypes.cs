namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventTypes
    {
        public const int ExitDDZGameMainViewEvent = 800001110;
        public const int SendGetSettlementRewardMsg = 800001111;
        public const int SpecialSettlementRewardResultFailed = 800001112;
        public const int SpecialSettlementRewardResultSuccess = 800001113;
        public const int StoreSwitchTab = 800001114;
        public const int UpdateUserInfoSuccess = 800001115;
    }
}
