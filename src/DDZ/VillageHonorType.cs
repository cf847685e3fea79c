namespace DDZ
{
    /// <summary>
    /// A player's anchor-village honour (VillageOfAnchorMgr.GetUserHonorType): 0 for none, which
    /// the head panels test for, then the sniper (juji) honour that picks its own picture and
    /// designation effect.
    /// </summary>
    public enum VillageHonorType
    {
        Null = 0,
        Detain = 1,
    }
}
