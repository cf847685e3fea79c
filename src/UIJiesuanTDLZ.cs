/*
 * Adapts the shared result screen to the TDLZ table. It attaches the mode's user title component,
 * and wires the return, continue and show-cards start buttons to close the window and, for the
 * last two, start another game through TiandilaiziManager. It listens for the end of the result
 * animation to show the buttons, and its win-streak hooks update TDLZJiesuanMgr flags around the
 * base behaviour.
 */
using UnityEngine.UI;
using DDZ.UI;
using UnityEngine;
using DDZ;

public class UIJiesuanTDLZ : UIJiesuanNode
{
    protected override void AddUserTitle(Transform parent)
    {
        // The component is stored in jiesuanUserData and initialised at once.
        jiesuanUserData = parent.gameObject.AddComponent<TDLZJiesuanUserTitle>();
        jiesuanUserData.Init();
    }

    protected override void OnClickBtnReturn(Button btn)
    {
        EventCenter.Instance.SendEvent(EventTypeEnum.CloseJiesuanEffect.ToInt());//关闭动画
        //关闭界面
        DDZUIMgr.Instance.CloseWindow<UIJiesuanTDLZ>();
        //开启广告
        EventCenter.Instance.SendEvent(EventTypeEnum.OpenGeneralAd.ToInt(), 1);
    }

    /// <summary>
    /// Unlike return, the window closes before the effect event, and a normal StartGame follows the
    /// ad event.
    /// </summary>
    protected override void OnClickBtnContinue(Button btn)
    {
        //关闭界面
        DDZUIMgr.Instance.CloseWindow<UIJiesuanTDLZ>();
        //播放关闭动画
        EventCenter.Instance.SendEvent(EventTypeEnum.CloseJiesuanEffect.ToInt());
        //开启自动显示广告
        EventCenter.Instance.SendEvent(EventTypeEnum.OpenGeneralAd.ToInt(), 1);
        //开始游戏
        TiandilaiziManager.Instance.StartGame();
    }

    /// <summary>
    /// Starts with the show-cards flag and sends neither the effect event nor the ad event.
    /// </summary>
    protected override void OnClickBtnMingPaiStart(Button btn)
    {
        //关闭界面
        DDZUIMgr.Instance.CloseWindow<UIJiesuanTDLZ>();
        //开始游戏
        TiandilaiziManager.Instance.StartGame(true);
    }
    public override void OnAddListener()
    {
        base.OnAddListener();
        EventCenter.Instance.Register(EventTypeEnum.OnJiesuanAnimationEnd.ToInt(), ShowJiesuanBtn);
    }
    public override void OnRemoveListener()
    {
        base.OnRemoveListener();
        // Removes the same ShowJiesuanBtn handler that OnAddListener registered.
        EventCenter.Instance.Unregister(EventTypeEnum.OnJiesuanAnimationEnd.ToInt(), ShowJiesuanBtn);
    }

    protected override void KeepWinStreakSuccess()
    {
        TDLZJiesuanMgr.Instance.isKeepWin = true;
        TDLZJiesuanMgr.Instance.isWin = true;
        base.KeepWinStreakSuccess();
    }

    protected override void PaySuccessForKeepWinStreak()
    {
        // The base handler runs first, then keepWinPay is cleared and the streak request is sent.
        base.PaySuccessForKeepWinStreak();
        TDLZJiesuanMgr.Instance.keepWinPay = false;
        //20220105 连胜成绩不包括此次购买
        Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
    }
}
