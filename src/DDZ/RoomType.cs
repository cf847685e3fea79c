namespace DDZ
{
    /// <summary>
    /// The room states the GuanEgg table passes to its bottom panel (10 before the round, 99 while matching, 20 once
    /// the round has started, 199 after it), and the room mode the double-landlord table sends the hall back to.
    /// </summary>
    public enum RoomType
    {
        TYPE_START = 10,
        TYPE_WAIT = 20,
        TYPE_WATCH = 99,
        TYPE_NOSTART_QUIT = 199,
        DL_TABLE = RoomModeLaizi.RoomModeLaizi_BombShuangdouzhu,
    }
}
