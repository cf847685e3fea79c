/*
 * ZhuBoBiSai starts at 1, so its default value 0 has no name; the difficulty levels run from 0 to
 * 2.
 */
namespace DDZ.UI
{
    public enum ZhuBoBiSai
    {
        JuJi = 1,
        PK = 2,
    }

    public enum CanjuMatchLevelDifficulty
    {
        normal,
        difficult,
        expert,
    }
}
