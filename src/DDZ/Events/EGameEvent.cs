namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EGameEvent
    {
        public const int EGameEvent_SetCardBackAndShow = 4206;
        public const int Event_PopwndCloseOne = 800000189;
        public const int Event_Store_BuySuccess = 30210;
        public const int Event_Update_UserInfo = 1100;
        public const int Event_Watch_Video_Result = 1307;
        public const int JumpToGameStore = 800000191;
        public const int LDResult = 401750;
        public const int OPEN_APPDOWNLOADTIP = 150001;
        public const int RefreshMoreFortuneInfo = 800000193;
        public const int RefreshMoreFortuneView = 800000604;
        public const int SpeedupSuccese = 800000195;
        public const int TopUserDataChange = 1100;
        public const int TrackingSystemOptions = 800000196;
        public const int TurntableReopenCoinBubbleTips = 800000197;
        public const int UI_MAIl_Adjust = 6005;
        public const int UI_MAIl_All = 6004;
        public const int UI_MAIl_Item = 6006;
        public const int UpdateMainUI = 800000201;
        public const int User_UpdateUserVipLevel = 400500;
    }
}
