/*
 * Request payload carrying one integer, matching the needCount field of PuzzleProcessItemInfo.
 */
using Newtonsoft.Json;
namespace DDZ
{
    public class PuzzleGetProcessRewardsActionVo:BaseSendActionVo
    {
        public int needCount;
    }
}
