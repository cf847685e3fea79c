namespace DDZ
{
    /// <summary>
    /// Room-list indexes of the modes that lobby buttons preselect (HallInfo.roomList.selectModeInit);
    /// the same numbers as RoomMgr.GetListIndex and the lobby buttons that set them directly.
    /// </summary>
    public static class RoomModeLaizi
    {
        public const int RoomModeType_Normal = 1;
        public const int RoomModeLaizi_Pdk = 5;
        public const int RoomModeLaizi_Guandan = 12;
        public const int RoomModeLaizi_Gogogo = 14;
        public const int RoomModeLaizi_SuperGuandan = 15;
        public const int RoomModeLaizi_BombShuangdouzhu = 16;
        public const int RoomModeLaizi_ZHY = 18;
        public const int RoomModeLaizi_Qiwangwuersan = 19;
        public const int RoomModeLaizi_XueliubabaoMirror = 20;
        public const int RoomModeLaizi_XueliubabaoBaihua = 21;
        public const int RoomModeLaizi_Dragonking = 25;
    }
}
