namespace DDZ
{
    /// <summary>
    /// The screen sides of a two-seat table, numbered as the other tables number them
    /// (CardConstant.SeatPosition): the player 1001, the other seat on the left 1002.
    /// </summary>
    public static class IntSeatPosition
    {
        public const int Bottom = 1001;
        public const int Left = 1002;
    }
}
