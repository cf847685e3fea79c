namespace DDZ.UI
{
    /// <summary>
    /// Where a player sits at the table, seen from this client, as the table managers' SeatIdToIntSeatPosition
    /// numbers it.
    /// </summary>
    public enum SeatPositionType
    {
        Self = 1001,
        Left = 1002,
        Right = 1003,
        Top = 1004,
    }
}
