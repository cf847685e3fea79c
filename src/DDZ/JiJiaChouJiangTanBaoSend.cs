/*
 * Request that pairs a roleItemId string with an int count.
 */
namespace DDZ
{
    public class JiJiaChouJiangTanBaoSend : BaseSendActionVo
    {
        public string roleItemId { get; set; }
        public int count { get; set; }
    }
}
