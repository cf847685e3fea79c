namespace DDZ.UI
{
    /// <summary>
    /// Whether a blood-flow draw is revealed by rubbing (XLMoPaiInfo.isNianpai), numbered as the tables
    /// read it: 0 a plain draw.
    /// </summary>
    public enum NianPaiType
    {
        None = 0,
    }
}
