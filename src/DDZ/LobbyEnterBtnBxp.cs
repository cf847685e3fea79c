/*
 * A lobby entry button that sets room-selection mode 0. Unless a title refresh is pending, it
 * opens the "bomb" secondary hall and requests its push-window list. SetGuide is subscribed to the
 * guide-change event, and RemoveListener undoes that subscription.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBxp : LobbyEnterBtn
    {
        private GameObject _guideObj = null;

        protected override void InitUI()
        {
            base.InitUI();
            // SetGuide has an empty body, so this initial call and every guide-change event leave
            // the button unchanged.
            SetGuide(0);
        }

        protected override void AddListener()
        {
            // The base listeners are registered before this class's own, and RemoveListener also
            // removes them before its own.
            base.AddListener();
            //系统指引状态改变事件
            EventCenter.Instance.Register(Guidance.EventCenterEnumGuidance.OGuideChangeEvent, SetGuide);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            //系统指引状态改变事件
            EventCenter.Instance.Unregister(Guidance.EventCenterEnumGuidance.OGuideChangeEvent, SetGuide);
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            UserTitleMgr.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 0;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                UserTitleMgr.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            else
            {
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
                MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("bomb");
            }

            // This line is reached only when no refresh was needed, because that branch returns
            // first.
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "bomb");
        }



        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();
        }

        private void SetGuide(int isRefreshPlayModeLock)
        {
        }
    }
}
