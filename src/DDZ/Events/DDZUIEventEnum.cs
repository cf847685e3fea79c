namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZUIEventEnum
    {
        public const int DDZUI_BALINKO_ZHANLING_SUCCESS_EVENT = 800000664;
        public const int DDZUI_BLESSING_BAG_REQ_DATA_SUCCESS = 800000102;
        public const int DDZUI_BLESSING_BAG_REQ_EXTRACT_SUCCESS = 800000103;
        public const int DDZUI_BUY_SUCCESS_EVENT = 30210;
        public const int DDZ_UI_BALINKO_ZHANLING_CELL_CLICK = 400435;
    }
}
