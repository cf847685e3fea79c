/*
 * Kinds of settlement popup, numbered 0 to 3.
 */
namespace DDZ
{
    public enum JiesuanPopType
    {
        SPECIAL_JIESUAN = 0,
        NORMAL_JIESUAN_POP = 1,
        EFFECT_WIN_POP = 2,
        EFFECT_GOLD_POP = 3
    }
}
