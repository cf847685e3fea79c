/*
 * Chat content kinds: none, voice or emoji.
 */
namespace DDZ
{
    public enum ChatType
    {
        None = 0,
        Voice = 1,
        Emoji = 2
    }
}
