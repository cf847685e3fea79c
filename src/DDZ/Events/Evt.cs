namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class Evt
    {
        public const int HIDE_16_SHADE = 800001118;
        public const int LOBBY_ANIM_END = 800001119;
        public const int SHOW_16_DAN = 800001120;
    }
}
