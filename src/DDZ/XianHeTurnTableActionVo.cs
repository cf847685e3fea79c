/*
 * Adds one string, method, to what BaseSendActionVo already carries.
 */
namespace DDZ
{
    public class XianHeTurnTableActionVo : BaseSendActionVo
    {
        public string method { get; set; }
    }
}
