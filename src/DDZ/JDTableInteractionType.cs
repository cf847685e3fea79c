namespace DDZ
{
    /// <summary>
    /// What a table interaction event reports; the menu button sends 3, as the other tables' menus do.
    /// </summary>
    public enum JDTableInteractionType
    {
        JDMenuClick = 3,
    }
}
