/*
 * A lobby entry button that sets room-selection mode 11. Unless a title refresh is pending, it
 * closes the lobby, opens the "combo_bomb" secondary hall and requests its push-window list. Show
 * loads the static sprite instead of an animation.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnGoGoGoImg : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // This lookup throws if the prefab lacks this path.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            // The value is written before the refresh check, so it is already set if the click
            // ends with only the refresh request.
            HallInfo.Instance.roomList.selectModeInit = 11;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
