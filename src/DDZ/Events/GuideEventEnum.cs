namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GuideEventEnum
    {
        public const int GuideRoomNextStep = 800001256;
    }
}
