namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CommEventId
    {
        public const int HEG_DECORATION_SUCCESS = 800000028;
        public const int ON_CLICK_MIDDLE_BTN_CHANGE = 800000029;
    }
}
