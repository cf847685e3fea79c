namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EnumEventCode
    {
        public const int GuideSystem_GuideStep_Often = 800000225;
        public const int UIDoushenViewClose = 800000226;
    }
}
