namespace DDZ
{
    /// <summary>
    /// Which table a complaint is about (ReportMgr.tableType); 1 is the four-seat table, as the
    /// complaint window reads it.
    /// </summary>
    public enum ReportType
    {
        Type1 = 1,
    }
}
