/*
 * An entry button that opens the secondary hall for its configured play mode. On click it runs the
 * base handling, sets the title follow-up target and room-list mode. It then either requests a
 * title refresh and stops, or closes the lobby view, opens the hall and requests the pop-up window
 * queue. Show loads the background sprite and activates one of three tips.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace DDZ
{
    public class LobbyEnterBtnBabaopai : LobbyEnterBtn
    {
	    private GameObject _tipL;
	    private GameObject _tipM;
	    private GameObject _tipS;
	    protected override void InitUI()
	    {
		    base.InitUI();
		    _tipL = transform.Find("tip/tip_l").gameObject;
		    _tipM = transform.Find("tip/tip_m").gameObject;
		    _tipS = transform.Find("tip/tip_s").gameObject;
	    }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
	        Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
		    HallInfo.Instance.roomList.selectModeInit = 9;
		    // When title info needs a refresh, only the request is sent; the lobby stays open and
		    // the hall is not entered on this click.
		    if (UserData.Instance.userTitleInfo.needRefresh)
		    {
			    Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();//请求是否点亮成就和领奖
			    return;
		    }
		    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>(true);
		    LobbyEnterData bp = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1);
		    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(bp.playMode);
		    
		    //打开识图推送指定窗口
		    Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");//请求排队队列
	    }

	    protected override void Show()
	    {
		    base.Show();
		    LoadSprite(_bgImage);
		    // _index1 0 picks tip_l, 1 picks tip_m and any other value tip_s; none of the three is
		    // deactivated here.
		    if (_index1 == 0)
		    {
				_tipL.SetActive(true);
		    }
		    else if (_index1 == 1)
		    {
                _tipM.SetActive(true);
            }
		    else
		    {
                _tipS.SetActive(true);
			}
	    }
    }
}
