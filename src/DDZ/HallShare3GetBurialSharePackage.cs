/*
 * Carries a GetBurialSharePackage, a burial id with its share data, as the result.
 */
namespace DDZ
{
    public class HallShare3GetBurialSharePackage : BaseNetReadPackage
    {
        public GetBurialSharePackage result { get; set; }
    }
}
