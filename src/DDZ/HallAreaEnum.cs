namespace DDZ
{
    /// <summary>
    /// Room-list indexes that a table preselects on its way back to the hall (HallInfo.roomList.selectModeInit);
    /// gandengyan is 13, as GDYTopComment and LobbyEnterBtnGDYNew set it.
    /// </summary>
    public static class HallAreaEnum
    {
        public const int GDY = 13;
    }
}
