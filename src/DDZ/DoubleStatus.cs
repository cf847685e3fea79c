namespace DDZ
{
    /// <summary>
    /// A seat's doubling multiplier (TableSeat.double): 1 no doubling, 2 doubled, 4 super doubled,
    /// as the seat views and the head panels read it.
    /// </summary>
    public enum DoubleStatus
    {
        DOUBLESTATUS_READY = 1,
        DOUBLESTATUS_CALLED = 2,
        DOUBLESTATUS_SUPER,
        DOUBLESTATUS_SUPERED = 4,
        Service_OpenDouble1 = DOUBLESTATUS_CALLED,
        Service_OpenDouble2 = DOUBLESTATUS_SUPERED,
    }
}
