namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCodeEnum
    {
        public const int BoxExpUpdate = 160009;
        public const int BuyProduct = 160005;
        public const int DoushenClosePreView = 160012;
        public const int DoushenCloseView = 800000327;
        public const int DoushenDataInfo = 160001;
        public const int DoushenRefreshCollectionButton = 160013;
        public const int Doushen_ReturnStar_Close = 403303;
        public const int EventBGBlur = 800000328;
        public const int GetAllReward = 800000329;
        public const int GetBoxReward = 160008;
        public const int GetSingleReward = 800000330;
        public const int GetTaskAllReward = 160023;
        public const int GetTaskRefreshInfo = 160024;
        public const int GetTaskSingleReward = 160022;
        public const int LevelUpdate = 160004;
        public const int ShowRewardTip = 160007;
        public const int TaskDataInfo = 160021;
        public const int ToShowRewardPanel = 160010;
        public const int UpdateUserAssets = 1100;
    }
}
