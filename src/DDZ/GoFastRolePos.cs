/*
 * Role seats around the table: own seat 0, left 1, right 2.
 */
namespace DDZ
{
    public enum GoFastRolePos
    {
        my = 0,
        left = 1,
        right = 2,
    }
}
