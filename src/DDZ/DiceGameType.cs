/*
 * Game tiers: Low is 1 and Luxury is 2.
 */
namespace DDZ
{
    public enum DiceGameType
    {
        Low = 1,
        Luxury = 2
    }
}
