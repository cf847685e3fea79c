/*
 * What to do after signing out: default, or return to the match room.
 */
namespace DDZ
{
    public enum SignOutType
    {
        // 默认类型
        Default = 0,
        // 回到匹配页面
        BackMatchRoom = 1
    }
}
