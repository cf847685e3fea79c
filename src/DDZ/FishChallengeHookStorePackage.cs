/*
 * Hook store result, adding a single DualDanTurntableProduct to the base action and userId.
 */
namespace DDZ
{
    public class FishChallengeHookStorePackage : BaseNetReadPackage
    {
        public FishChallengeHookStoreResult result { get; set; }
    }

    public class FishChallengeHookStoreResult : FishChallengeResultBase
    {
        public DualDanTurntableProduct product { get; set; }
    }
}
