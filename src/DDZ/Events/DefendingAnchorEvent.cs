namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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
