namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GoFastEvent
    {
        public const int COMMONT_BOTTOM_SHOW_RANK_TAG_EFFFECT = 800001255;
    }
}
