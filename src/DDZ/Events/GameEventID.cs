namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameEventID
    {
        public const int Bankrup = 400301;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class GameEventId
    {
        public const int EventCloseSiXiangZhuanpanMainClick = 800001230;
        public const int EventRefrashSystemMainView = 71001;
    }
}
