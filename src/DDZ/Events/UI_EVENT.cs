namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class UI_EVENT
    {
        public const int REFRESH_DECORATION = 12008;
    }
}
