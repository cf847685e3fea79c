/*
 * Carries a LegendWishRoleResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishRolePackage : BaseNetReadPackage
    {
        public LegendWishRoleResult result { get; set; }
    }
}
