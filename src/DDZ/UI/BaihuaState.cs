namespace DDZ.UI
{
    /// <summary>
    /// The hundred-flower exchange state of a blood-flow table (TableInfo.baihuaState), numbered as the
    /// guide table reads it: 0 while the server waits for the exchange choice.
    /// </summary>
    public enum BaihuaState
    {
        WAIT = 0,
    }
}
