namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ConstantEvent
    {
        public const int GLORY_ROAD_INIT_SUCC = 48000;
        public const int GLORY_ROAD_RANK_SET_DATA = 800000044;
    }
}
