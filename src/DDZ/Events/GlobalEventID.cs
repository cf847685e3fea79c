namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GlobalEventID
    {
        public const int EVENT_CALL_LANDLORD_CANT_AFFORD_BTN_SHOW_CHANGE = 4205;
        public const int EVENT_MY_DECORATION_CHANGED = 4206;
    }
}
