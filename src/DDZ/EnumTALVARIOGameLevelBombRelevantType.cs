namespace DDZ
{
    /// <summary>
    /// Bomb kinds of the TALVARIO table (a play's outBombType), which pick the bomb effect; every
    /// kind from BombTypeNormal up shares the normal bomb effect.
    /// </summary>
    public enum EnumTALVARIOGameLevelBombRelevantType
    {
        BombTypePerfectJokerWithLaizi = 2,
        BombTypePerfectJoker = 3,
        BombTypePerfectLaizi = 4,
        BombTypeNormal = 5,
    }
}
