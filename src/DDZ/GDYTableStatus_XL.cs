namespace DDZ
{
    /// <summary>
    /// Table states of the gandengyan XL table, as GDYRightPlayerComment_XL switches on them: ready, the
    /// hand's dealing rest, the play, the starting roll and the round's end.
    /// </summary>
    public enum GDYTableStatus_XL
    {
        StatusReady = 10,
        StatusDealRest = 12,
        StatusTableRun = 20,
        StatusStartGun = 21,
        StatusEndOne = 199
    }
}
