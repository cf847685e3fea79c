namespace DDZ.UI
{
    /// <summary>
    /// Decoration store tabs, by the server's tab ids (the numbers DecorationType gives the same tabs).
    /// LOOSE_COIN is a spacer tab that no server tab id takes.
    /// </summary>
    public enum DecorationTabType
    {
        LOOSE_COIN = 0,
        USER_ROLE = DecorationType.Role,
        DISCOUNT_COIN = DecorationType.Treasure,
        BLIND_COIN_SUPPREME = DecorationType.SupremeBlindBox,
        BLIND_COIN_LEGEND = DecorationType.RoleBlindBox,
        JI_JIA_CHOU_JIANG = DecorationType.JiJiaChouJiang,
        LEGENDWISH = DecorationType.LegendWish,
    }
}
