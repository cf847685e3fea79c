/*
 * Adds one string, actId, to what BaseSendActionVo already carries.
 */
namespace DDZ
{
    public class DaldalinActActionVo : BaseSendActionVo
    {
        public string actId { get; set; }
    }
}
