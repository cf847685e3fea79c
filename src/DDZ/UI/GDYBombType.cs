namespace DDZ.UI
{
    /// <summary>
    /// The bomb round (bombLun) a gandengyan bomb is played in, as the tables pick its voice: 1 to 4,
    /// numbered as the other gandengyan tables compare bombLun.
    /// </summary>
    public enum GDYBombType
    {
        SoftBomb = 1,
        WhiteBomb = 2,
        RootBomb = 3,
        King = 4,
    }
}
