namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EnumEventCode
    {
        public const int GuideSystem_GuideStep_Often = 800000225;
        public const int UIDoushenViewClose = 800000226;
    }
}
