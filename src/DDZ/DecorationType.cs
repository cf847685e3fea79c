namespace DDZ
{
    /*
    * 与服务端采用和统一编号
    * 进入团队皮肤后购买列表只显示单品（不包含套装中的）
    * 已购列表显示全部
    */
    public enum DecorationType
    {
        /// <summary>
        /// Numbers must stay equal to the server's, so existing members must keep their values.
        /// </summary>
        Scene = 1,                                  // 场景
        Clock = 2,                                  // 倒计时
        HeadFrame = 3,                              // 头像框
        Bubble = 4,                                 // 气泡框
        Emoji = 5,                                  // 表情
        Pendant = 6,                                // 挂件
        Designation = 7,                            // 称号
        UserHead = 8,                               // 头像
        Effect = 9,                                 // 特效
        Voice = 10,                                 // 语音（单品无团队皮肤）
        Scene3d = 11,                               // 场景3D装饰
        /// <summary>
        /// 12 is unused; Role jumps from Scene3d at 11 to 13.
        /// </summary>
        Role = 13,                                  // 主播模型
        Treasure = 14,                              // 中奖特效
        SupremeBlindBox = 15,                       // 至尊盲盒
        RoleBlindBox = 16,                          // 主播盲盒
        CardBack = 17,                              // 牌背
        Entrance = 18,                              // 入场动画
        TableButton = 19,                           // 按钮
        MatchScene = 20,                            // 比赛场景装饰
        TableStartEffect = 21,                      // 开始特效
        JiJiaChouJiang = 22,                        // 我的世界
        LegendWish = 23,                            // 传世祝福
        /// <summary>
        /// Prop is 100, apart from the 1 to 23 decoration range.
        /// </summary>
        Prop = 100,                                 // 道具
        // The table-top decoration list, which the tables' top bars fetch as type 2.
        Table = 2,
        xinling_jiban = 101,
        LUDAN,
        TableCloth,
        Medal,
        HonourMedal,
        WeiChip,
        DT_RoomBackground,
        DT_RoomDoll,
    }
}
