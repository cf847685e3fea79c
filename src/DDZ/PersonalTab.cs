namespace DDZ
{
    /// <summary>
    /// Values run from 0 to 6 without gaps; InfoData is the default.
    /// </summary>
    public enum PersonalTab
    {
        InfoData = 0,  // 信息资料
        InfoGlory = 1,  // 成就
        InfoRecord = 2,  // 牌局战绩
        InfoDecoration = 3,  // 装饰
        InfoDesignation = 4,  // 称号
        InfoBag = 5,  // 背包
        InfoVillage = 6  // 村长
    }
}
