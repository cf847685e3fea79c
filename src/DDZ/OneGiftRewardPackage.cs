/*
 * Wraps a plain OneGiftInfoPackage as the result of a BaseNetReadPackage subclass.
 */
namespace DDZ
{
    public class OneGiftRewardPackage: BaseNetReadPackage
    {
        public OneGiftInfoPackage result { get; set; }
    }
}
