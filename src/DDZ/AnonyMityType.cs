namespace DDZ
{
    /// <summary>
    /// Numbering starts at 1, so a zero value matches no member.
    /// </summary>
    public enum AnonyMityType
    {
        Notice = 1,  // 警告
        JiPaiQi = 2,  // 记牌器
        KanDiPai = 3,  // 看底牌
        JinZhongZhao = 4,  // 防作弊,禁用大中招
        UserInfo = 5,  // 查资料
        Expression = 6,  // 抽表情
        Designation = 7  // 抽称号
    }
}
