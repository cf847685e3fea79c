/*
 * PDK seats: own seat 0, left 1, right 2.
 */
namespace DDZ
{
    public enum PDKRolePos
    {
        my = 0,
        left = 1,
        right = 2,
    }
}
