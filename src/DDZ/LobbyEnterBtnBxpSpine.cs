/*
 * A lobby entry button for the "bomb" secondary hall with the same click path as the static
 * version. It sets mode 0 and requests a title refresh when one is pending; otherwise it closes
 * the lobby, opens the hall and requests push windows. Show loops the buxipairukou skeleton
 * animation when the lobby show type is 1, and otherwise hides the skeleton and loads a static
 * sprite. SetGuide, whose body is empty, is called once at init and on each guide-change event.
 */
using DDZ;

using Spine.Unity;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBxpSpine : LobbyEnterBtn
    {
        private GameObject _guideObj = null;

        SkeletonGraphic _ske = null;

        protected override void InitUI()
        {
            base.InitUI();

            // GetComponent can return null, which the null-conditional calls in Show tolerate, but
            // a missing bg/ske path throws here instead.
            _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();

            SetGuide(0);
        }

        protected override void AddListener()
        {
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

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "bomb");
        }



        protected override void Show()
        {
            base.Show();


            // Tracks are cleared before the branch, so the fallback branch leaves no animation
            // running on the hidden skeleton.
            _ske?.AnimationState.ClearTracks();
            if (MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1) == 1)
            {
                _ske?.AnimationState.ClearTracks();
                _ske?.AnimationState.SetAnimation(0, "buxipairukou", true);
            }
            else
            {
                _ske?.gameObject.SetActiveEx(false);
                LoadSprite(_bgImage);
            }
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
