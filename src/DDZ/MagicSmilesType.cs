/*
 * Magic emoji tiers: Free, Diamond and Vip, numbered 0 to 2.
 */
namespace DDZ
{
    public enum MagicSmilesType
    {
        Free = 0,
        Diamond = 1,
        Vip = 2
    }
}
