/*
 * Special windows to push when a scene is entered; PSW_NULL (0) means none.
 */
namespace DDZ
{
    public enum PushOnSpecilWinows
    {
        PSW_NULL = 0,
        PSW_LOGIN_TO_HALL = 1,
        PSW_BACK_TO_HALL = 2,
        PSW_DDZ_SUB_HALL = 3,
        PSW_DESK_BACK_SUB_HALL = 4,
        PSW_STORE = 5
    }
}
