namespace DDZ
{
    /// <summary>
    /// Village honor titles as VillageOfAnchorMgr.GetUserHonorType returns them; 1 is the one the seat
    /// heads show with the honor_juji image (GDYHeadPlayerInfo, JDHeadPlayerInfo).
    /// </summary>
    public enum HonorType
    {
        Juji_Mangzhu = 1
    }
}
