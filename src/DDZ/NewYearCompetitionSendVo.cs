namespace DDZ
{
    /** 新春争霸赛相关 */
    public class NewYearCompetitionSendVo : BaseSendActionVo
    {
        /**
        *比赛期数
        */
        public string matchId { get; set; }
    }
}
