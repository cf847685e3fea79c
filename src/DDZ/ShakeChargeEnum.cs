namespace DDZ
{
    /// <summary>
    /// Where a shake-to-recharge click comes from (the charge scene: 1 hall, 2 table, 3 settlement).
    /// </summary>
    public enum ShakeChargeEnum
    {
        tableResult = 3,
    }
}
