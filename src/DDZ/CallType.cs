namespace DDZ
{
    /// <summary>
    /// A seat's bid (tseat.call): no call, or the points called; in grab mode 1 is the call or grab.
    /// </summary>
    public enum CallType
    {
        NO_CALL = 0,
        CALL = 1,
        CALL2 = 2,
        CALL3 = 3,
    }
}
