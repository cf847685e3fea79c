namespace DDZ
{
    /// <summary>
    /// MonthCard is 0, so an unset gift type reads as MonthCard.
    /// </summary>
    public enum GiftType
    {
        MonthCard = 0,  //  月卡
        DouShen = 1,  //  赛季通行证
        ActiveityPass = 2,  //  本周活动-活动通行证
        ChargeRole = 3,
        Pay0 = 4  ,
        MondayAutoGift = 5,  // 周一自动弹的臻享大礼
        MysteryShop  = 6,  // _神秘商人
        FirstPay = 7,// 首充豪礼
        LuckyEgg = 8// 点击福蛋进入收费礼包
    }
}
