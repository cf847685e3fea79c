namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DefendingAnchorEvent
    {
        public const int DefendingAnchorAttack = 104007;
        public const int DefendingAnchorDestroy = 10416;
        public const int DefendingAnchorDonateResult = 104103;
        public const int DefendingAnchorInfo = 104002;
        public const int DefendingAnchorRank = 104100;
        public const int DefendingAnchorRevive = 10408;
        public const int DefendingAnchorRoundStart = 10409;
        public const int DefendingAnchorSignIn = 104005;
        public const int DefendingAnchorSignOut = 104006;
    }
}
