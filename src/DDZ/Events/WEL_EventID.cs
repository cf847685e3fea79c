namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class WEL_EventID
    {
        public const int ONREVCEIVED_SECCESSED = 800001494;
        public const int ONREWARD_GET_CHARGE_SUCCEED = 800001495;
        public const int UIWIN_DATA_INIT = 800001496;
    }
}
