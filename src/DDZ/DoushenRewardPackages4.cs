/*
 * Level-change reply: the result reports the level before and after, plus the current exp and
 * levelExp counters.
 */
namespace DDZ
{
    public class DoushenLevelUpPackage : BaseNetReadPackage
    {
        public DoushenLevelUpPackageResult result { get; set; }
    }

    public class DoushenLevelUpPackageResult
    {
        public int oldLevel { get; set; }
        public int newLevel { get; set; }
        public int exp { get; set; }
        public int levelExp { get; set; }
    }
}
