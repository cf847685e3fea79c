/*
 * Adds an int day to the fields that BaseSendActionVo already sends.
 */
namespace DDZ
{
    public class FirstChargeRewardVo : BaseSendActionVo
    {
        public int day { get; set; }
    }
}
