namespace DDZ
{
    /// <summary>
    /// A request's result code (errcode); 0 is success, as the other replies read it.
    /// </summary>
    public enum ReqResult
    {
        Success = 0,
    }
}
