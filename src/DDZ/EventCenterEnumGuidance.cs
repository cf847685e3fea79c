namespace DDZ.Guidance
{
    /// <summary>
    /// Event ids of the system guides, in the one int space all events share.
    /// </summary>
    public static class EventCenterEnumGuidance
    {
        /// <summary>A system guide's state changed; the lobby buttons that show a guide refresh it.</summary>
        public const int OGuideChangeEvent = 800001702;
    }
}
