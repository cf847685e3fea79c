namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ENUM_SSS_EVENT
    {
        public const int BACK_TO_GAME = 800000215;
        public const int ENTER_CANJU_GAME = 40300;
        public const int ENTER_GAME = 800000216;
    }
}
