namespace DDZ
{
    public class DoushenBuyLevelActionVo : BaseSendActionVo
    {
        /// <summary>
        /// This is the level to reach, not the number of levels bought.
        /// </summary>
        public int toLevel { get; set; } //购买等级足够升至的等级
        public int scene {  get; set; }  //一键解锁场景. 1:商店 2:微信小游戏VIP 3:付费千分赛弹窗 4:夺宝 5:设置页 6:关卡海妖活动
    }
}
