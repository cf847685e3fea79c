/*
 * Adds one string, method, to what BaseSendActionVo already carries.
 */
namespace DDZ
{
    public class FeedMonkeyActionVo : BaseSendActionVo
    {
        public string method { get; set; }
    }
}
