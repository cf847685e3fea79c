namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LorsaNexEventType
    {
        public const int PayResult = 800001562;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LorsanexEventType
    {
        public const int CancleBuyToUpdateView = 5121;
        public const int ChargeFailed = 5104;
        public const int ChargeSucceed = 5103;
        public const int CloseStoreView = 800001286;
        public const int CommonNotifyItemsRewards = 800001287;
        public const int OnReqDataStatus = 800001288;
        public const int OnReqSwitch = 800001289;
        public const int ReqDataOverAndUpdateText = 800001290;
        public const int StartCharge = 800001291;
        public const int StoreShowRewardAndClose = 800001292;
        public const int UpdateCumulativeRechargeView = 300510;
        public const int UpdateDailyTreasureHuntView = 800001294;
        public const int UpdateLeftTime = 800001295;
        public const int UpdateStoreDataStatus = 65409;
        public const int UpdateSupplyBag = 800001297;
        public const int UpdateTongshengka = 800001298;
    }
}
