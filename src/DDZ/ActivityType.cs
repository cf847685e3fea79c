/*
 * Activity type ids numbered 0 to 14. Several names match APActType entries but have different
 * numbers.
 */
namespace DDZ
{
    public enum ActivityType
    {
        None = 0,
        Puzzle = 1,
        Character = 2,
        BattlePass = 3,
        SiXiangZP = 4,
        BaJieZP = 5,
        XianHeZP = 6,
        Monopoly = 7,
        FKLianDan = 8,
        FeedMonkey = 9,
        Stl = 10,
        WestRoad = 11,
        GoldenTower = 12,
        FuXingZP = 13,
        MonopolyZhounian = 14,
    }
}
