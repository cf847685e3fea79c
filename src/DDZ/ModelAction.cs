/*
 * Model animation actions numbered 0 to 8.
 */
namespace DDZ
{
    public enum ModelAction
    {
        Idle = 0,
        IdleA = 1,
        IdleB = 2,
        Atk = 3,
        Dizzy = 4,
        Lose = 5,
        Win = 6,
        Show = 7,
        Last = 8,
    }
}
