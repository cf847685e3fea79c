namespace DDZ
{
    /// <summary>
    /// The share-table tip a head panel shows: 0 tips the player who shared the table, 1 thanks
    /// the user who tried the shared background, as the sibling head panels test them.
    /// </summary>
    public enum ShareTableTipType
    {
        tested = 0,
        use = 1,
    }
}
