/*
 * Match description request modes: default, or go to the sign-up view.
 */
namespace DDZ
{
    public enum MatchDesGetType
    {
        // 默认类型
        Default = 0,
        // 跳转报名接口
        GoSignUpRoomView = 1
    }
}
