namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ECommand
    {
        public const int ClickOverlayRewardsView = 800000138;
        public const int ReceiveReward = 800000139;
        public const int ScreenAdjust = 190000;
        public const int ShowRewardsView = 800000140;
        public const int TurnableBuySuccess = 30210;
        public const int XishenZPUpdateView = 800000141;
    }
}
