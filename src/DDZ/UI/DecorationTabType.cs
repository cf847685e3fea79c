namespace DDZ.UI
{
    /// <summary>
    /// Decoration store tabs, by the server's tab ids (the numbers DecorationType gives the same tabs).
    /// LOOSE_COIN is a spacer tab that no server tab id takes.
    /// </summary>
    public enum DecorationTabType
    {
        LOOSE_COIN = 0,
        USER_ROLE = (int)DecorationType.Role,
        DISCOUNT_COIN = (int)DecorationType.Treasure,
        BLIND_COIN_SUPPREME = (int)DecorationType.SupremeBlindBox,
        BLIND_COIN_LEGEND = (int)DecorationType.RoleBlindBox,
        JI_JIA_CHOU_JIANG = (int)DecorationType.JiJiaChouJiang,
        LEGENDWISH = (int)DecorationType.LegendWish,
    }
}
