namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class JDTEventEnum
    {
        public const int ShowAnimation_Open = 800001264;
    }
}
