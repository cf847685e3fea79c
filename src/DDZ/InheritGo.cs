/*
 * Targets for title inheritance: room is 0 and table is 1.
 */
namespace DDZ
{
    public enum InheritGo
    {
        TitleInheritRoom = 0,
        TitleInheritTable = 1
    }
}
