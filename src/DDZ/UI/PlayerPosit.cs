namespace DDZ.UI
{
    /// <summary>
    /// Screen positions of a three-player table as SetDefendIcon counts them: me, left, right.
    /// </summary>
    public enum PlayerPosit
    {
        Me = 0,
        Left = 1,
        Right = 2,
    }
}
