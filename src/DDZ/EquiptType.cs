namespace DDZ
{
    /// <summary>
    /// Decoration tab that a table's decoration button opens; the other tables' buttons ask for tab 2.
    /// </summary>
    public enum EquiptType
    {
        EQUIPT_TABLE = 2,
    }
}
