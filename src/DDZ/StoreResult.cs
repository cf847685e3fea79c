namespace DDZ
{
    /// <summary>
    /// The store's purchase result code, the first field of a buy result; the other revival views
    /// read 0 as success.
    /// </summary>
    public enum StoreResult
    {
        EStoreResult_Success = 0,
    }
}
