namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
