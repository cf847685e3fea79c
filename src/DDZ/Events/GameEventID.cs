namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameEventID
    {
        public const int Bankrup = 400301;
    }

    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameEventId
    {
        public const int EventCloseSiXiangZhuanpanMainClick = 800001230;
        public const int EventRefrashSystemMainView = 71001;
    }
}
