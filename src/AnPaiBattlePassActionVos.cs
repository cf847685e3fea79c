/*
 * Outgoing requests that claim battle pass rewards, either one slot by index and column or all at
 * once.
 */
using DDZ;
public class AnPaiBattlePassGetSingleRewardActionVo : BaseSendActionVo
{
    public int index { get; set; }
    public int colIndex { get; set; }
    public string battlePassId { get; set; }
}

public class AnPaiBattlePassGetAllRewardActionVo : BaseSendActionVo
{
    public string battlePassId { get; set; }
}
