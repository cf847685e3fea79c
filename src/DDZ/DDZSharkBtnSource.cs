namespace DDZ
{
    /// <summary>
    /// Where a shake-to-recharge button sits (the charge scene: 1 hall, 2 table, 3 settlement).
    /// </summary>
    public enum DDZSharkBtnSource
    {
        JiesuanBtn = 3,
    }
}
