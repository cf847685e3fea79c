/*
 * Defines request bodies for a hosted room. They cover creating it with a mode, delay and bonus
 * total, and raising its bonus pool. They also cover fetching a password or table info, and
 * sign-up or withdrawal steps keyed by an int code.
 */
namespace DDZ
{
    public class AhchorCreateSendVo : BaseSendActionVo
    {
        public int participantsId {get; set;}//参赛人id
        public int startDelayTimeId {get; set;}//延时开赛时间id
        public int playDescId {get; set;}//玩法描述id
        public string matchModeId {get; set;}//比赛模式id
        /// <summary>
        /// This is a long, so a total above int range fits; incrBonus is long as well.
        /// </summary>
        public long totalBonus {get; set;}//奖金总额
    }
    public class AhchorAddBonusSendVo : BaseSendActionVo
    {
        public long incrBonus {get; set;}//增加奖池数
    }
    public class AhchorSendPassWordSendVo : BaseSendActionVo
    {
        public int code {get; set;}//桌子房间id
        public int infoType {get; set;}//要求的详细类型 0:获取密码 other:手动刷新并更新私人房的revision
    }
    public class AnchorTableInfoSendVo : BaseSendActionVo
    {
         public int clientRoomId {get; set;}//房间ID
    }
    public class AhchorSendSignUoOrWithdrawalVo : BaseSendActionVo
    {
        public int code {get; set;}//桌子房间id
        public int actionType {get; set;}//主播发出的action类型 1：报名  2：撤回 3：主播发起游戏 8:流程通知
        public string matchId {get; set;}//比赛期数
    }
}
