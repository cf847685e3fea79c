/*
 * Request object that adds a shelf id and a reward id to BaseSendActionVo for role collection.
 */
namespace DDZ
{
    public class RoleCollectSingleRewardActionVo : BaseSendActionVo
    {
        public string queryShelfId { get; set; }
        public int queryRewardId { get; set; }
    }
}
