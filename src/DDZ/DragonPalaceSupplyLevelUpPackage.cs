/*
 * Level-up notice for the supply pass: the new level, the current exp and the exp figure for that
 * level.
 */
namespace DDZ
{
    public class DragonPalaceSupplyLevelUpPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyLevelUpPackageResult result { get; set; }
    }

    public class DragonPalaceSupplyLevelUpPackageResult
    {
        public int newLevel { get; set; }
        public int exp { get; set; }
        public int levelExp { get; set; }
    }
}
