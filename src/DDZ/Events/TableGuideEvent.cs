namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TableGuideEvent
    {
        public const int GuideCantAfford = 4201;
        public const int ReSelectCards = 4202;
    }
}
