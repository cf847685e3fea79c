/*
 * Reward kinds numbered 0 to 10, starting at empty.
 */
namespace DDZ
{
    public enum DFWRewardType
    {
        empty = 0,
        start = 1,
        coin = 2,
        starBean = 3,
        chest = 4,
        extraStep = 5,
        ctrlDice = 6,
        magnet = 7,
        diceNumDouble = 8,
        rewardsDouble = 9,
        diceBonus = 10
    }
}
