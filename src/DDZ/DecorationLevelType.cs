/*
 * Four decoration levels valued 1 to 4, in the order C, B, A, S.
 */
namespace DDZ
{
    public enum DecorationLevelType
    {
        C = 1,
        B = 2,
        A = 3,
        S = 4
    }
}
