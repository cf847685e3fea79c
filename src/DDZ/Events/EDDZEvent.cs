namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EDDZEvent
    {
        public const int onJDXianerFinishCircleAni = 800000142;
    }
}
