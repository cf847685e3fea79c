/*
 * Shared enums and two callback delegates. XLTableState numbers skip 4, so the integer 4 cast to
 * it gives an unnamed value.
 */
namespace DDZ
{
    public enum UIModeReturnView
    {
        Lobby = 0,
        DualDanTask = 1,
    }

    public enum UnderLineType
    {
        Bottom = 0,
        Center = 1,
    }

    public enum UserIdentityEnum
    {
        Normal = 0,
        Anchor = 1,
        Defender = 2,
        SignIn = 3,
    }

    public delegate void VoidDelegateArg0();
    public delegate void VoidDelegateArg1(object param);

    public enum XLTableState
    {
        S_START = 1,
        S_SELECT = 2,
        S_SEND = 3,
        S_NOT_SELECT = 5,
        S_END = 6,
    }
}
