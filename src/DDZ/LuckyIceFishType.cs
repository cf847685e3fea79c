/*
 * Game modes: Normal is 0 and Luxury is 1.
 */
namespace DDZ
{
    public enum LuckyIceFishType
    {
        Normal = 0,
        Luxury = 1
    }
}
