namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DaFuWengEvent
    {
        public const int DiceCountUpdate = 800000108;
        public const int DiceShopOpen = 800000109;
        public const int MapRefresh = 800000110;
        public const int RedPointUpdate = 800000111;
        public const int SomeOneRollFinish = 800000112;
        public const int TaskDetailRefresh = 800000113;
        public const int TaskListRefreh = 800000114;
        public const int TurnTableUserOperateState = 800000115;
        public const int TurntableFinish = 800000116;
        public const int TurntableLottery = 800000117;
        public const int UserOperateState = 800000118;
    }
}
