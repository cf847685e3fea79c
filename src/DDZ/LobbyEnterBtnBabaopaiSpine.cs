/*
 * A Spine entry that always opens the "xueliubabao" secondary hall and sets room-list mode 9. On
 * click it either requests a title refresh and stops, or closes the lobby view, opens the hall and
 * requests the pop-up queue. Show clears the skeleton's tracks and either loops "qixingpai" or
 * shows the static sprite.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace DDZ
{
    public class LobbyEnterBtnBabaopaiSpine : LobbyEnterBtn
    {
	    private GameObject _tipL;
	    private GameObject _tipM;
	    private GameObject _tipS;
	    private SkeletonGraphic _ske;
	    protected override void InitUI()
	    {
		    base.InitUI();
		    _tipL = transform.Find("tip/tip_l").gameObject;
		    _tipM = transform.Find("tip/tip_m").gameObject;
		    _tipS = transform.Find("tip/tip_s").gameObject;
		    _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();
		    
	    }

	    protected override void OnClickBtn()
        {
            base.OnClickBtn();
	        Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
		    HallInfo.Instance.roomList.selectModeInit = 9;
		    // With a pending title refresh, only the request is sent and the lobby stays open.
		    if (UserData.Instance.userTitleInfo.needRefresh)
		    {
			    Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();//请求是否点亮成就和领奖
			    return;
		    }
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>(true);
		    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
		    
		    //打开识图推送指定窗口
		    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");//请求排队队列
	    }

	    protected override void Show()
	    {
		    base.Show();
		    _ske?.AnimationState.ClearTracks();
		    // showType 1 loops "qixingpai" on track 0; any other value hides the skeleton and
		    // loads the clientPic sprite into bg. The early returns in base.Show do not skip these
		    // steps.
		    if (MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1) == 1)
		    {
			    
			    _ske?.AnimationState.ClearTracks();
			    _ske?.AnimationState.SetAnimation(0, "qixingpai", true);
		    }
		    else
		    {
			    _ske?.gameObject.SetActiveEx(false);
			    LoadSprite(_bgImage);
		    }
	    }
    }
}
