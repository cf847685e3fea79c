namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EVENT_TYPE
    {
        public const int CHARGE_TIPS = 800000219;
        public const int DEF_ANCHOR_INFO_REFRESH = 49012;
        public const int DEF_ANCHOR_RANK_REFRESH = 104100;
        public const int DEF_ANCHOR_ROUND_START = 800000220;
        public const int ON_USER_PROPERTY_CHANGED_INT = 1100;
        public const int USER_COIN_NOT_ENOUGH = 800000221;
        public const int VIDEOCOLLECTION_RIGHT_TAB = 800000222;
        public const int VIDEOCOLLECTION_UP_TAB = 800000223;
    }
}
