/*
 * UI delegates and enums. TimerCallBack takes params object[], so it can be called with any number
 * of arguments, including none.
 */
namespace DDZ.UI
{
    public delegate void ClickRewardHandler();

    public enum SpecialPanel
    {
        None = 0,
        DecorationScene = 1,
    }

    public delegate void TimerCallBack(params object[] objs);

    public enum WinType
    {
        WithNull = 0,
        WithWrongTip = 1,
    }
}
