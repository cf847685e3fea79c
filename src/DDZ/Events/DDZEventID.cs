namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEventID
    {
        public const int EVENT_BUTTON_STATUS_RESET = 800000070;
        public const int EVENT_CHANGE_TABLECLOTH = 800000071;
        public const int EVENT_GDY_JINRU_WATING_ROOM = 180052;
        public const int EVENT_UPDATE_RUCHANGKA_TIP = 3003;
    }
}
