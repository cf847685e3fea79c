/*
 * Subclass of BaseNetReadPackage whose result property carries a PrivilegeLevelUpVo.
 */
namespace DDZ
{
    public class PrivilegeLevelUpPackage : BaseNetReadPackage
    {
        public PrivilegeLevelUpVo result { get; set; }
    }
}
