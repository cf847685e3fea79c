/*
 * Board grid cell kinds, numbered 0 to 7.
 */
namespace DDZ
{
    public enum GridType
    {
        EMPTY = 0,
        START = 1,
        COIN = 2,
        STAR_BEAN = 3,
        CHEST = 4,
        BIG_CHEST = 5,
        RANDOM = 6,
        COLLECTION = 7
    }
}
