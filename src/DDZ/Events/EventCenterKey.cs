namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventCenterKey
    {
        public const int AcGoldenTowerWipeEnd = 800000301;
        public const int HidePiPei = 800000302;
    }
}
