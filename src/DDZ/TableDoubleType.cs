namespace DDZ
{
    /// <summary>
    /// A seat's double multiplier (tseat.double) as DDZSuperGuanEggLeftPlayerComment.OutShowJiabei reads it:
    /// 1 no double, 2 double, 4 super double.
    /// </summary>
    public enum TableDoubleType
    {
        DOUBLE_NONE = 1,
        DOUBLE_NORMAL = 2,
        DOUBLE_SUPER_2 = 4
    }
}
