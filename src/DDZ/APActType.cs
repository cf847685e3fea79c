/*
 * Activity type ids numbered 0 to 9, where None is 0.
 */
namespace DDZ
{
    public enum APActType
    {
        None = 0,
        Puzzle = 1,
        Character = 2,
        BattlePass = 3,
        FuXingZP = 4,
        MonopolyZhounian = 5,
        MysteryShop = 6,
        BajieZPV2 = 7,

        FKLianDan = 8,
        Mech = 9,
    }
}
