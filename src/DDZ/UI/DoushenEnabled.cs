namespace DDZ.UI
{
    /// <summary>
    /// DoushenMgr.GetDoushenEnabled values; the other Doushen view treats 1 as open.
    /// </summary>
    public enum DoushenEnabled
    {
        Open = 1,
    }
}
