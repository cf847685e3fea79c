/*
 * Reward kinds numbered 0 to 3.
 */
namespace DDZ
{
    public enum RewardType
    {
        COIN = 0,
        STAR_BEAN = 1,
        CHEST = 2,
        BIG_CHEST = 3
    }
}
