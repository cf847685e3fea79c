/*
 * Dice play request parameters that DiceGameMgr.SendTurnReq fills from its stored enter type.
 */
namespace DDZ
{
    public class DiceGameActionVo : BaseSendActionVo
    {
        public int ticketType { get; set; }
        public bool useBuff { get; set; }
    }
}
