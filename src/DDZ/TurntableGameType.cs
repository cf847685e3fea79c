/*
 * Tiers: Low is 1 and Luxury is 2.
 */
namespace DDZ
{
    public enum TurntableGameType
    {
        Low = 1,
        Luxury = 2
    }
}
