namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NewbieGuideEvent
    {
        public const int HIDE_NEWUSER2HONGBAO = 800001342;
        public const int HIDE_NEWUSERHONGBAO = 800001343;
    }
}
