namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MessageTypeEnum
    {
        public const int DDZ_BIG_BANG_INNER_QUIT_OTHER = 800001318;
        public const int JD_QUIT_OTHER = 800001319;
        public const int PDK_QUIT_OTHER = 800001320;
        public const int RFDDZ_QUIT_OTHER = 800001321;
        public const int TDLZ_QUIT_OTHER = 800001322;
    }
}
