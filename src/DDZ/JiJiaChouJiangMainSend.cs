/*
 * Main request that adds a single roleItemId string to the base fields.
 */
namespace DDZ
{
    public class JiJiaChouJiangMainSend : BaseSendActionVo
    {
        public string roleItemId { get; set; }
    }
}
