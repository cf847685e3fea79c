/*
 * Task view tabs: default (0) or achievement (1).
 */
namespace DDZ
{
    public enum TaskOpenView
    {
        Default = 0,
        Achievement = 1
    }
}
