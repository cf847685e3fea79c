/*
 * Hook store request that carries a single int hookType field.
 */
namespace DDZ
{
    public class FishChallengeHookStoreSendPackage : BaseSendActionVo
    {
        public int hookType { get; set; }
    }
}
