namespace DDZ
{
    /// <summary>
    /// The guan-egg table's bomb kinds from the server, as the other seats switch on them: 2 and 4 have an effect
    /// each, 5 to 8 share one.
    /// </summary>
    public enum EggBombType
    {
        HAOHUA_SIWANG = 2,
        FUSIWANG = 4,
        SEPAIXING_WUZHANG = 5,
        SEPAIXING_WUZHANGJIAWANG = 6,
        SHIYING = 7,
        SEPAIXING_WUZHANGJIAWANGJIASHIYING = 8,
    }
}
