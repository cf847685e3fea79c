/*
 * Entry button for the classic mode. A click tracks an analytics event and stores
 * RoomModeType_Normal. Unless a user-title refresh is needed, it then closes UIModeView, rather
 * than the lobby view, and opens the secondary hall keyed "123". Show loads the background sprite
 * after the base display.
 */
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// 经典斗地主 LobbyEnterBtn
    /// </summary>
    public class LobbyEnterBtnJingdian : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            // Tracked before the refresh check, so the event is sent on every click, even when
            // navigation is skipped.
            MonoSingleton<GAManager>.Instance.track("ClickJDButtonInSubHall");
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeType_Normal;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<UIModeView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("123");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "123");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
