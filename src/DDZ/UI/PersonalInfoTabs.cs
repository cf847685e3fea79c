namespace DDZ.UI
{
    /// <summary>
    /// Tabs of the personal info window, in the order of its tab buttons. The values are only
    /// compared with each other (the window's tab switch and its refresh event).
    /// </summary>
    public enum PersonalInfoTabs
    {
        ziliao,
        rongyu,
        designation,
        village,
    }
}
