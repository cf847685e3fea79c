namespace DDZ.UI
{
    /// <summary>
    /// Indexes into FxName.WinEffectNames; 30 is the full-screen golden bell.
    /// </summary>
    public enum XL_WinEffect
    {
        GoldBellFullScreen = 30,
    }
}
