namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ENUM_SSS_EVENT
    {
        public const int BACK_TO_GAME = 800000215;
        public const int ENTER_CANJU_GAME = 40300;
        public const int ENTER_GAME = 800000216;
    }
}
