namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class LogicEventDef
    {
        public const int LOGIC_CATEGORY_PAY_TYPE_CURNUM_BILLNO = 800001278;
        public const int LOGIC_EVENT_BUY_PRODUCT_SUCCESS = 30210;
        public const int LOGIC_EVENT_NC_FINISH_MISSION = 800001279;
        public const int LOGIC_EVENT_NC_GET_ROOM_LIST = 40305;
        public const int LOGIC_EVENT_USERDATA_UPDATE = 1100;
        public const int RED_POINT_REFRESH_CANJU_SHOW = 800001281;
    }
}
