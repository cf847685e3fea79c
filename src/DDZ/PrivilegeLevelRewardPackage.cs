/*
 * Subclass of BaseNetReadPackage whose result property carries a PrivilegeLevelRewardVo.
 */
namespace DDZ
{
    public class PrivilegeLevelRewardPackage : BaseNetReadPackage
    {
        public PrivilegeLevelRewardVo result { get; set; }
    }
}
