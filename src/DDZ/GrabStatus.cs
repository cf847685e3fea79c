namespace DDZ
{
    /// <summary>
    /// A seat's answer in the grab-the-landlord round (TableSeat.call2).
    /// </summary>
    public enum GrabStatus
    {
        GRABSTATUS_DIDNT_GRAB = 0,
        GRABSTATUS_GRABED = 1,
    }
}
