namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Dialog
    {
        public static class WndEvent
        {
            public const int SIGN_IN_FOR_FRESH_WND = 800000136;
        }
    }
}
