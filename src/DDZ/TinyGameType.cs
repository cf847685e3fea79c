/*
 * Mini-game kinds numbered 1 to 4.
 */
namespace DDZ
{
    public enum TinyGameType
    {
        QUESTION = 1,
        FINGER = 2,
        LOTTERY = 3,
        STORY = 4,
    }
}
