namespace DDZ.UI
{
    /// <summary>
    /// The classic-mode card types the double-landlord table compares a selection with, numbered as the
    /// classic table compares them: 9 three with one (311), 12 four with one (411), 13 a bomb.
    /// </summary>
    public enum JDCardType
    {
        Normal_311 = 9,
        Normal_411 = 12,
        Bomb = 13,
    }
}
