namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZEventID
    {
        public const int EVENT_BUTTON_STATUS_RESET = 800000070;
        public const int EVENT_CHANGE_TABLECLOTH = 800000071;
        public const int EVENT_GDY_JINRU_WATING_ROOM = 180052;
        public const int EVENT_UPDATE_RUCHANGKA_TIP = 3003;
    }
}
