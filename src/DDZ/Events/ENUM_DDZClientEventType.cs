namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ENUM_DDZClientEventType
    {
        public const int UI_ZHUBO_PK__CLOSE = 401800;
        public const int UI_ZHUBO_PK__REFRESH = 800000208;
        public const int UI_ZHUBO_PK__REFRESH_CHIPS = 800000209;
        public const int UI_ZHUBO_PK__START = 49032;
        public const int UI_ZHUBO_PK__TIP = 49033;
    }
}
