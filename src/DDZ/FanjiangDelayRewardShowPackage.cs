/*
 * Wraps the delayed-reward display response, carrying DelayRewardShowPackage in result.
 */
namespace DDZ
{
    public class FanjiangDelayRewardShowPackage : BaseNetReadPackage
    {
        public DelayRewardShowPackage result { get; set; }
    }
}
