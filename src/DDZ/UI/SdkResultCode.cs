namespace DDZ.UI
{
    /// <summary>
    /// First field of an SDK result string "code#..."; any other code is a failure.
    /// </summary>
    public enum SdkResultCode
    {
        Success = 0,
    }
}
