namespace DDZ.UI
{
    /// <summary>
    /// Picture quality levels, as UISettingMgr.Quality stores them: 0 high, 1 medium, 2 low
    /// (UISettingMgr.CheckQuality).
    /// </summary>
    public enum HuaZhiPz
    {
        Gao = 0,
        Zhong = 1,
        Di = 2,
    }
}
