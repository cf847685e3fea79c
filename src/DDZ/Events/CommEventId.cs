namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CommEventId
    {
        public const int HEG_DECORATION_SUCCESS = 800000028;
        public const int ON_CLICK_MIDDLE_BTN_CHANGE = 800000029;
    }
}
