namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameCommonOther
    {
        public const int PLAY_TEN_VFX = 800001134;
    }
}
