namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ConstantEvent
    {
        public const int GLORY_ROAD_INIT_SUCC = 800000043;
        public const int GLORY_ROAD_RANK_SET_DATA = 800000044;
    }
}
