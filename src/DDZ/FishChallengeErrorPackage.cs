/*
 * Error reply of the fishing challenge; its result declares action and userId itself instead of
 * deriving from FishChallengeResultBase.
 */
namespace DDZ
{
    public class FishChallengeErrorPackage : BaseNetReadPackage
    {
        public FishChallengeErrorResult result { get; set; }
    }

    public class FishChallengeErrorResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string errMsg { get; set; }
    }
}
