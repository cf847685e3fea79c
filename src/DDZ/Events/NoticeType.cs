namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class NoticeType
    {
        public const int BF_Chat_GetTryOut = 40602;
        public const int BF_Chat_WearForever = 40601;
        public const int Base_HideCard_Change_ShowPos = 20130;
        public const int CardRecorder_DialogUpdateCardRecorder = 800001354;
        public const int Decoration = 12008;
        public const int DiverseOutCard_SelectCardGroup = 20203;
        public const int DoubleChick_View = 800001355;
        public const int Ft_CreateFriendTable_Ret = 800001217;
        public const int Jiesuan_ShowFriendJiesuanButton = 800001357;
        public const int LinkToFriend_ReturnFakeTable = 800001358;
        public const int Reconnect2Lobby = 800001359;
        public const int Table_Union_Close = 800001360;
        public const int Table_Union_Close_HideLayer = 800001361;
        public const int UIFriendRoomView_friendListUpdate = 30207;
        public const int UIFriendRoomView_update_achieveredpoint = 800001362;
        public const int UIFriendRoomView_update_onlinestate = 800001363;
        public const int UIFriendRoomView_updatefriend = 30208;
        public const int UIFriendRoomView_updatefriend0 = 800001364;
    }
}
