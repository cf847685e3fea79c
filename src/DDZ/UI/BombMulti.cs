namespace DDZ.UI
{
    /// <summary>
    /// Kinds of bomb multiplier (stat.bombCurrentMulti) that the wild-card table gives a first-time tip for.
    /// </summary>
    public enum BombMulti
    {
        Stick6,
        Lz1Multi,
    }
}
