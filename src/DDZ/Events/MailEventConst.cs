namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MailEventConst
    {
        public const int BTN_CLICK_IN_GAMING_EVENT = 800001310;
    }
}
