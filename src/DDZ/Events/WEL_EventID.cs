namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class WEL_EventID
    {
        public const int ONREVCEIVED_SECCESSED = 800001494;
        public const int ONREWARD_GET_CHARGE_SUCCEED = 800001495;
        public const int UIWIN_DATA_INIT = 170000;
    }
}
