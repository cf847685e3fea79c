namespace DDZ.UI
{
    /// <summary>
    /// A decoration item's isSystemDefault value; 1 marks a system default item (DecorationMgr),
    /// which is not a privilege item.
    /// </summary>
    public enum DecorationSystemDefault
    {
        Privilege,
    }
}
