namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LogicEventDef
    {
        public const int LOGIC_CATEGORY_PAY_TYPE_CURNUM_BILLNO = 800001278;
        public const int LOGIC_EVENT_BUY_PRODUCT_SUCCESS = 30210;
        public const int LOGIC_EVENT_NC_FINISH_MISSION = 800001279;
        public const int LOGIC_EVENT_NC_GET_ROOM_LIST = 800001280;
        public const int LOGIC_EVENT_USERDATA_UPDATE = 1100;
        public const int RED_POINT_REFRESH_CANJU_SHOW = 800001281;
    }
}
