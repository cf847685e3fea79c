namespace DDZ
{
    /// <summary>
    /// GoFast bomb tiers as GoFastCardHelper.GetBombType returns them: the joker pair 2, then the tiers
    /// that pick the 5, 6, 7, 8, 3W and 4W effects (3, 5, 6, 10, 7, 11), as MJ.CardHelper.CardType and the
    /// other GoFast seat views number them.
    /// </summary>
    public enum EBombType
    {
        炸弹类型_王炸 = 2,
        炸弹类型_飞机 = 3,
        炸弹类型_七对 = 5,
        炸弹类型_顺子 = 6,
        炸弹类型_四带 = 7,
        炸弹类型_三顺 = 10,
        炸弹类型_六带 = 11
    }
}
