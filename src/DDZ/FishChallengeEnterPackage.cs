/*
 * Enter result of the fishing challenge, adding a countdown in seconds and a scene flag to the
 * base action and userId.
 */
namespace DDZ
{
    public class FishChallengeEnterPackage : BaseNetReadPackage
    {
        public FishChallengeEnterResult result { get; set; }
    }

    public class FishChallengeEnterResult : FishChallengeResultBase
    {
        public int leftSeconds { get; set; }    // 剩余多少秒开始
        public int scene { get; set; }  // 0 未开始 1 开始了
    }
}
