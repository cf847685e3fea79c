namespace DDZ
{
    /// <summary>
    /// The screen sides of a fans-match table's seats, numbered as the other tables number them
    /// (CardConstant.SeatPosition): the player 1001, the left seat 1002, the right seat 1003.
    /// </summary>
    public static class FansMatchJDPlayerActionPosition
    {
        public const int BOTTOM = 1001;
        public const int LEFT = 1002;
        public const int RIGHT = 1003;
    }
}
