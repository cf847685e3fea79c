namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UI_EVENT
    {
        public const int REFRESH_DECORATION = 12008;
    }
}
