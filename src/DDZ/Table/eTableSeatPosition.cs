namespace DDZ
{
    /// <summary>Screen positions that the fast-run chip table keys its fly targets by, as its manager gives them.</summary>
    public enum eTableSeatPosition
    {
        ROLE_MYSELF = 1001,
        ROLE_LEFT = 1002,
        ROLE_RIGHT = 1003,
        ROLE_OPPOSITE = 1004,
    }
}
