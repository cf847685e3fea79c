/*
 * A lobby entry button that sets room-selection mode 10 and opens the "BigBang" secondary hall,
 * unless a title refresh is pending; Show loads the static background sprite.
 */
using DDZ;

namespace DDZ
{
    public class LobbyEnterBtnBigbang : LobbyEnterBtn
    {
        
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 10;

            // A pending refresh sends only the request and keeps the lobby open; no push-window
            // list is requested on either path.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("BigBang");




        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
