namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ENUM_DDZClientEventType
    {
        public const int UI_ZHUBO_PK__CLOSE = 401800;
        public const int UI_ZHUBO_PK__REFRESH = 800000208;
        public const int UI_ZHUBO_PK__REFRESH_CHIPS = 800000209;
        public const int UI_ZHUBO_PK__START = 800000210;
        public const int UI_ZHUBO_PK__TIP = 800000211;
    }
}
