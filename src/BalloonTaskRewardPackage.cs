/*
 * Wraps a balloon task reward reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonTaskRewardPackage : BaseNetReadPackage
    {
        public BalloonTaskReward result {  get; set; }
    }
