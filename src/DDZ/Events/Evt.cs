namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Evt
    {
        public const int HIDE_16_SHADE = 800001118;
        public const int LOBBY_ANIM_END = 800001119;
        public const int SHOW_16_DAN = 800001120;
    }
}
