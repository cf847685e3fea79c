namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GlobalEventID
    {
        public const int EVENT_CALL_LANDLORD_CANT_AFFORD_BTN_SHOW_CHANGE = 4205;
        public const int EVENT_MY_DECORATION_CHANGED = 4206;
    }
}
