namespace DDZ
{
    /// <summary>
    /// Decoration list tabs that a table's decoration button asks DecorationMgr for; 2 is the
    /// in-table list, the tab every mode's top bar opens.
    /// </summary>
    public enum eDecorationType
    {
        DecorationTypeTable = 2,
    }
}
