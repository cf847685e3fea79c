namespace DDZ.UI
{
    /// <summary>
    /// Calling state of a seven-card table (GDYManager_XL.called); a new game starts uncalled.
    /// </summary>
    public enum GDYCalling_XL
    {
        INIT = 0,
    }
}
