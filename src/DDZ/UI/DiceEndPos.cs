/*
 * Three dice end positions with explicit values from 0 to 2.
 */
namespace DDZ.UI
{
    public enum DiceEndPos
    {
        Left = 0,
        Right = 1,
        My = 2,
    }
}
