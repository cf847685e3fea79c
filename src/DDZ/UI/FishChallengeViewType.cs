/*
 * None is -1, so a default value of zero is Idle, not None.
 */
namespace DDZ.UI
{
    public enum FishChallengeViewType
    {
        None = -1,
        //空载空闲界面
        Idle = 0,
        //启航
        Fishing = 1,
        //战胜归航界面
        Win = 2,
        //失败界面
        Lose = 3,
    }
}
