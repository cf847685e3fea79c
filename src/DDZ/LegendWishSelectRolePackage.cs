/*
 * Carries a LegendWishSelectRoleResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishSelectRolePackage : BaseNetReadPackage
    {
        public LegendWishSelectRoleResult result { get; set; }
    }
}
