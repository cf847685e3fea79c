/*
 * Wraps the delayed-reward claim response, carrying GetDelayRewardPackage in result.
 */
namespace DDZ
{
    public class FanjiangGetDelayRewardPackage : BaseNetReadPackage
    {
        public GetDelayRewardPackage result { get; set; }
    }
}
