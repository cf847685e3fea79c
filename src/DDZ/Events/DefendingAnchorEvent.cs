namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DefendingAnchorEvent
    {
        public const int DefendingAnchorAttack = 800000120;
        public const int DefendingAnchorDestroy = 800000121;
        public const int DefendingAnchorDonateResult = 800000122;
        public const int DefendingAnchorInfo = 49012;
        public const int DefendingAnchorRank = 104100;
        public const int DefendingAnchorRevive = 800000123;
        public const int DefendingAnchorRoundStart = 800000124;
        public const int DefendingAnchorSignIn = 800000125;
        public const int DefendingAnchorSignOut = 800000126;
    }
}
