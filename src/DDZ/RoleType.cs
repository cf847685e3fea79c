/*
 * Role kinds: Normal is 0 and Anchor is 1.
 */
namespace DDZ
{
    public enum RoleType
    {
        Normal = 0,
        Anchor = 1
    }
}
