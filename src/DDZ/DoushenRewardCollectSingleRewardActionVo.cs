/*
 * Request object that adds a shelf id and a reward id to BaseSendActionVo.
 */
namespace DDZ
{
    public class DoushenRewardCollectSingleRewardActionVo : BaseSendActionVo
    {
        public string queryShelfId { get; set; }
        public int queryRewardId { get; set; }
    }
}
