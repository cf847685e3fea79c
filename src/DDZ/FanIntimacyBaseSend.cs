/*
 * Empty request type, so only the inherited BaseSendActionVo fields are sent.
 */
namespace DDZ
{
    public class FanIntimacyBaseSend : BaseSendActionVo
    {
    }
}
