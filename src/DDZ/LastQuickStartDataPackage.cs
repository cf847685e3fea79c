/*
 * Subclass of BaseNetReadPackage whose result property carries a LastQuickStartDataVo.
 */
namespace DDZ
{
    public class LastQuickStartDataPackage : BaseNetReadPackage
    {
        public LastQuickStartDataVo result { get; set; }
    }
}
