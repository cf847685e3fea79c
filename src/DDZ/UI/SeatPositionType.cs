namespace DDZ.UI
{
    /// <summary>
    /// Where a checked player sits at the table, as the table managers' SeatIdToIntSeatPosition
    /// numbers it (1001 is the player's own seat).
    /// </summary>
    public enum SeatPositionType
    {
        Left = 1002,
        Right = 1003,
        Top = 1004,
    }
}
