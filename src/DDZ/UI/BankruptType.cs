namespace DDZ.UI
{
    /// <summary>
    /// A seat's bankrupt state on the blood-flow table, as the playing table reads it: 0 normal,
    /// 1 recharging, 3 and 4 gave up.
    /// </summary>
    public enum BankruptType
    {
        BT_NORMAL = 0,
        BT_CHONGZHIZHONG = 1,
        BT_RENSHU_NO_DEC = 3,
        BT_RENSHU_HAS_DEC = 4,
    }
}
